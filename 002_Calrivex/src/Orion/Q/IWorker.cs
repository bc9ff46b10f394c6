/*
 * Sub-particle that runs on a named thread started from a ParameterizedThreadStart, with running,
 * shutdown and clean-exit flags and a ShutdownDone event.
 */
using System.Threading;
using Calrivex.Lib.Core;

namespace Calrivex.Orion.Q {

    public interface IWorker : ISubParticle {
        string Name { get; set; }
        bool Running { get; set; }
        void StartThread(string name, ParameterizedThreadStart pts);

        void StopThread();
        ManualResetEvent ShutdownDone { get; set; }
        bool CleanExit { get; set; }
        bool Shutdown { get; set; }
    }
}
