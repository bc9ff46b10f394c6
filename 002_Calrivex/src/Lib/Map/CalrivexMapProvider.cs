/*
 * Map tile provider for GMap.NET built on the Google provider base, exposing a shared Instance, a
 * per-instance Id and a fixed Name. MakeTileImageUrl combines URL parts set in the static
 * constructor with the tile position, zoom, Version and language to form a tile address.
 */
using System;
using GMap.NET.MapProviders;
using GMap.NET;

namespace Calrivex.Lib.Map
{
    public class CalrivexMapProvider : GoogleMapProviderBase
    {
        public static readonly CalrivexMapProvider Instance;

        private static readonly string UrlFormatServer;
        private static readonly string UrlFormatRequest;
        private static readonly string UrlFormat;

        public string Version = "m@318000000";
        /// <summary>
        /// A new Guid is made for each instance, so separate instances report different Ids even
        /// though they share the same Name.
        /// </summary>
        private readonly Guid id = Guid.NewGuid();
        private readonly string name = "GoogleMap";

        public CalrivexMapProvider() { }

        #region GMapProvider Members

        public override Guid Id
        {
            get
            {
                return this.id;
            }
        }

        public override string Name
        {
            get
            {
                return this.name;
            }
        }

        #endregion

        #region GMapProvider Methods

        public override PureImage GetTileImage(GPoint pos, int zoom)
        {
            string url = this.MakeTileImageUrl(pos, zoom, LanguageStr);
            return null;
        }

        private string MakeTileImageUrl(GPoint pos, int zoom, string language)
        {
            string galileo = String.Empty;
            string sec1 = String.Empty;
            // Placeholders do not follow argument order: {0}{1}.{10} forms the host mtN.Server,
            // where N comes from GetServerNum(pos, 4); {2} is vt, {3} Version, {4} language, {5}
            // and {7} tile X and Y, and {8} zoom.
            return string.Format(UrlFormat, new object[] { UrlFormatServer, GetServerNum(pos, 4), UrlFormatRequest, Version, language, pos.X, sec1, pos.Y, zoom, galileo, Server });
        }
        #endregion

        static CalrivexMapProvider()
        {
            UrlFormatServer = "mt";
            UrlFormatRequest = "vt";
            UrlFormat = "http://{0}{1}.{10}/{2}/lyrs={3}&hl={4}&x={5}{6}&y={7}&z={8}&s={9}";

            Instance = new CalrivexMapProvider();
        }
    }
}
