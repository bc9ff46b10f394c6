/*
 * Worker-backed queue of sub-particles with immediate or delayed enqueue, dequeue by particle ID,
 * and listener registration that returns a ManualResetEvent to wait on, plus flush and start/stop
 * control.
 */
using System.Threading;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;

namespace Calrivex.Orion.Q {

    public interface IParticleQueue : IWorker {
        IExtensionState GetStatus();
        ManualResetEvent RegisterListener(IPID particleID);
        int Count { get; }
        ISubParticle Dequeue(IPID particleID);
        ISubParticle Dequeue();

        bool Enqueue(ISubParticle p);
        void Enqueue(ISubParticle p, int delay);

        void Clear();
        void Flush();

        void Start();
        void Stop();
    }

}
