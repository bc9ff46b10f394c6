/*
 * Connection data that adds server, database and cube names for OLAP.
 */
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Olap
{
    public interface IOlapConnectionData : IConnectionData
    {
        string Cube { get; set; }
        string Database { get; set; }
        string Server { get; set; }
    }
}
