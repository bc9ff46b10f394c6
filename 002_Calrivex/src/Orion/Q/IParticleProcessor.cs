/*
 * Handles one sub-particle per call, returns a bool, and reports extension status.
 */
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Core;

namespace Calrivex.Orion.Q {

    public interface IParticleProcessor : IExtensionStatusProvider {
        bool Process(ISubParticle p);
    }

}
