/*
 * Executable object exposing its query parameters as a read-only collection.
 */
using System.Xml.Serialization;
using Calrivex.Lib.Olap.Core.Parameters;

namespace Calrivex.Lib.Core
{
    public interface IParameterProvider : IExecutableObject
    {
        IQueryParameters Parameters { get; }
    }
}
