using System.Collections.Generic;

namespace Calrivex.Meta.Presentation {
    /// <summary>
    /// The styles of one presentation element.
    /// </summary>
    public interface IPresentationStyles : IList<IPresentationStyle> {
    }
}
