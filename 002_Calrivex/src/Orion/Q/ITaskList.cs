/*
 * Sub-particle list queue that also reports its extension status.
 */
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;

namespace Calrivex.Orion.Q {
    public interface ITaskList : IListQueue<ISubParticle> {
        IExtensionState GetStatus();
    }
}
