using System;
using System.Collections.Generic;

namespace Calrivex.Lib.Olap.Structure
{
    /// <summary>
    /// The hierarchies an element spans, in the order they were added (a named set lists its own).
    /// </summary>
    [Serializable]
    public class HierarchyCollection : List<Hierarchy>
    {
    }
}
