/*
 * Exposes a settable IQueryCommand for objects that hold a query.
 */
using Calrivex.Lib.Olap.Mdx.Parameters;

namespace Calrivex.Lib.Core
{
    public interface IQueryCommandProvider
    {
        IQueryCommand QueryCommand { get; set; }
    }
}
