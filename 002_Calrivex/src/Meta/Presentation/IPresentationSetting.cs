using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Presentation {
    /// <summary>
    /// One group of presentation settings (table, chart, legend ...) kept as keyed values.
    /// </summary>
    public interface IPresentationSetting : IGenericConfiguration {
    }
}
