/*
 * Worker that holds three particle queues (incoming, for processing and outgoing), with
 * start/stop, a shutdown flag that can be reset, and a timed check of that flag.
 */
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;

namespace Calrivex.Orion.Q {

    public interface IQueueEngine : IWorker {
        IExtensionState GetStatus();
        IParticleQueue QueueIn { get; set; }
        IParticleQueue QueueForProcessing { get; set; }
        IParticleQueue QueueOut { get; set; }
        
        void Start();
        void Stop();

        void ResetShutdownFlag();
        bool CheckShutdownFlag(int ms, bool exitContext);

        string ToString();
    }
}
