/*
 * Enumerable OLAP collection that exposes its Code string and settable extended properties.
 */
using System.Collections;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Olap.Core
{
    public interface IOlapCollection : IEnumerable, IGeneratorElement
    {
        IGenericConfiguration ExtendedProperties { get; set;  }
    }
}
