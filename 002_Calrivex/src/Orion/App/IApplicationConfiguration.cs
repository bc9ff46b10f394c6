using Calrivex.Lib.Configuration;

namespace Calrivex.Orion.App {
    /// <summary>
    /// Keyed settings of an application.
    /// </summary>
    public interface IApplicationConfiguration : IGenericConfiguration {
    }
}
