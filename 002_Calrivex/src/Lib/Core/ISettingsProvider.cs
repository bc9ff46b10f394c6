/*
 * Exposes a settable generic configuration object as Settings.
 */
using System.Xml.Serialization;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Core
{
    public interface ISettingsProvider
    {        
        IGenericConfiguration Settings { get; set; }
    }
}
