// Stand-in for GMap.NET.MapProviders.GoogleMapProviderBase: the base of a tile provider that
// builds tile addresses from a server number, a language and a host. No tiles are fetched.
using System;
using System.Globalization;

namespace GMap.NET.MapProviders
{
    public abstract class GoogleMapProviderBase
    {
        public abstract Guid Id { get; }

        public abstract string Name { get; }

        /// <summary>The image of the tile at a tile position and zoom, or null.</summary>
        public abstract PureImage GetTileImage(GPoint pos, int zoom);

        /// <summary>The host tile addresses are built on.</summary>
        public string Server { get; set; } = "localhost";

        /// <summary>The language tiles are asked for, from the current UI culture.</summary>
        public string LanguageStr
        {
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName; }
        }

        /// <summary>Spreads tile requests over max servers by tile position.</summary>
        protected int GetServerNum(GPoint pos, int max)
        {
            return (int)((pos.X + 2 * pos.Y) % max);
        }
    }
}
