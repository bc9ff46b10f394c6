using System.Collections.Generic;

namespace Calrivex.Meta.Presentation {
    /// <summary>
    /// The style rules of one presentation element.
    /// </summary>
    public interface IPresentationRules : IList<IStyleRule> {
    }
}
