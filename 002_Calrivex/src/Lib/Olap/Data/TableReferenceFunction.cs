/*
 * How a table reference acts: insert, copy or sum.
 */
using Calrivex.Meta;

namespace Calrivex.Lib.Olap.Data
{
    public enum TableReferenceFunction
    {
        Insert = 0,
        Copy = 1,
        Sum = 2
    }
}
