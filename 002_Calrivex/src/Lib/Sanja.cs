using System;
using System.Collections.Generic;
using System.Threading;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;

namespace Calrivex.Lib
{
    /// <summary>
    /// The engine's task queue (RENDARA.Organizer): particles are enqueued from any thread and
    /// taken, in order, by the worker loop that Start runs on its own thread (RENDARA.SanjaLoop).
    /// Events.QueuedForOutput is set whenever something is enqueued; the loop resets it before
    /// draining the queue.
    /// </summary>
    public class Sanja : SubParticle
    {
        /// <summary>
        /// The wait handles the worker loop waits on.
        /// </summary>
        public class SanjaEvents
        {
            public ManualResetEvent QueuedForOutput = new ManualResetEvent(false);
        }

        private readonly Queue<ISubParticle> queue = new Queue<ISubParticle>();
        private Thread thread;

        public Sanja()
        {
            Events = new SanjaEvents();
            ShutdownDone = new ManualResetEvent(false);
        }

        public string Name { get; set; }

        public SanjaEvents Events { get; private set; }

        public volatile bool Shutdown;

        public volatile bool Running;

        /// <summary>
        /// Set by the worker loop when it has ended normally.
        /// </summary>
        public ManualResetEvent ShutdownDone { get; private set; }

        public int Count
        {
            get { lock (queue) return queue.Count; }
        }

        /// <summary>
        /// Runs the worker loop on a new background thread, passing it this queue.
        /// </summary>
        public void Start(ParameterizedThreadStart loop)
        {
            Shutdown = false;
            ShutdownDone.Reset();
            thread = new Thread(loop);
            thread.Name = Name;
            thread.IsBackground = true;
            thread.Start(this);
        }

        /// <summary>
        /// Asks the loop to end and waits a little for it, unless called from the loop itself.
        /// Particles still queued are dropped.
        /// </summary>
        public void Stop()
        {
            Shutdown = true;
            if (thread != null && thread != Thread.CurrentThread && Running)
                ShutdownDone.WaitOne(2000, false);
            lock (queue)
                queue.Clear();
        }

        public void Enqueue(ISubParticle p)
        {
            lock (queue)
                queue.Enqueue(p);
            Events.QueuedForOutput.Set();
        }

        /// <summary>
        /// The next particle, or null when the queue is empty.
        /// </summary>
        public ISubParticle Dequeue()
        {
            lock (queue)
                return queue.Count > 0 ? queue.Dequeue() : null;
        }

        public IExtensionState GetStatus()
        {
            var s = new ExtensionState(GetType().Name, Identification.ToString(), Name,
                string.Format("running={0}; queued={1}", Running, Count));
            return s;
        }
    }
}
