using Calrivex.Lib.Core;

namespace Calrivex.Lib.Olap.Core.Parameters
{
    /// <summary>
    /// The parameters of a query, looked up by parameter ID.
    /// </summary>
    public interface IQueryParameters : IParameters
    {
    }
}
