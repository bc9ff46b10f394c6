/*
 * Serializable sort direction, with None as the zero default.
 */
using System;
using Calrivex.Meta;

namespace Calrivex.Lib.Olap.Data
{
    [Serializable]
    public enum SortDirection
    {
        None = 0,
        Ascending,
        Descending
    }
}
