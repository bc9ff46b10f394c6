/*
 * Exposes a settable data container provider under the name DataSource.
 */
using System.Xml.Serialization;
using Calrivex.Lib.Olap.Core;

namespace Calrivex.Lib.Core
{
    public interface IDataSourceProvider
    {
        IDataContainerProvider DataSource { get; set; }
    }
}
