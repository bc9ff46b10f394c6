/*
 * Exposes a settable IDataContainer through its Data property.
 */
using System.Xml.Serialization;

namespace Calrivex.Lib.Core
{
    public interface IDataContainerProvider
    {
        IDataContainer Data { get; set; }
    }
}
