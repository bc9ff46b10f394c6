/*
 * Concrete IApplicationConfiguration adding nothing beyond the inherited GenericConfiguration
 * store.
 */
using Calrivex.Lib.Configuration;

namespace Calrivex.Orion.App{
    public class ApplicationConfiguration : GenericConfiguration, IApplicationConfiguration{
    }
}
