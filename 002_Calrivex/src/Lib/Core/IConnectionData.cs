/*
 * Connection settings with a location: server type, execution type, a UseExplicitConnectionString
 * flag and a method that builds the connection string.
 */
using System.Xml.Serialization;
using Calrivex.Lib.Objects;
using Calrivex.Lib.Olap.Core;
using Calrivex.Meta;
using Calrivex.Meta.Document;

namespace Calrivex.Lib.Core
{
    public interface IConnectionData : ISubParticle, IOID, ILocation
    {
        string ConstructConnectionString();
        ServerTypeEnum ServerType { get; set; }
        OlapDataSourceType ExecutionType { get; set; }

        bool UseExplicitConnectionString { get; set; }
    }
}
