/*
 * Serializable place of measures in a result: rows, columns or filter.
 */
using System;
using Calrivex.Meta;

namespace Calrivex.Lib.Olap.Data
{
    [Serializable]
    public enum MeasureLocation
    {
        Rows,
        Columns,
        Filter
    }
}
