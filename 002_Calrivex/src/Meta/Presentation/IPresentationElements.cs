using System.Collections.Generic;

namespace Calrivex.Meta.Presentation {
    /// <summary>
    /// The presentation elements of a document; Default is the one used when none is named.
    /// </summary>
    public interface IPresentationElements : IList<IPresentationElement> {
        IPresentationElement Default { get; }
    }
}
