using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Presentation {
    /// <summary>
    /// A named style that style rules point to through its Identification.
    /// </summary>
    public interface IPresentationStyle : IGenericConfiguration {
    }
}
