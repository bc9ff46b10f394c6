using System;
using System.Collections.Generic;
using System.Threading;
using Calrivex.Lib.Core;
using Calrivex.Orion.Q;

namespace Calrivex.Lib
{
    /// <summary>
    /// The engine's single notification thread: notes enqueued from any thread are handed, in
    /// order, to the notification method. A failing method does not stop the thread.
    /// </summary>
    public class NotificationDispatcher
    {
        private readonly NotificationDelegate notificationMethod;
        private readonly Queue<ISubParticle> notes = new Queue<ISubParticle>();
        private readonly AutoResetEvent queued = new AutoResetEvent(false);
        private volatile bool shutdown;
        private Thread thread;

        public NotificationDispatcher(NotificationDelegate notificationMethod)
        {
            this.notificationMethod = notificationMethod;
        }

        public void Start()
        {
            shutdown = false;
            thread = new Thread(Run);
            thread.Name = GetType().Name;
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Ends the thread after the note being delivered; notes still queued are dropped.
        /// </summary>
        public void Stop()
        {
            shutdown = true;
            queued.Set();
            if (thread != null && thread != Thread.CurrentThread)
                thread.Join(2000);
            thread = null;
        }

        public void Enqueue(ISubParticle note)
        {
            lock (notes)
                notes.Enqueue(note);
            queued.Set();
        }

        private void Run()
        {
            while (!shutdown)
            {
                queued.WaitOne();
                ISubParticle note;
                while (!shutdown && (note = Next()) != null)
                {
                    try
                    {
                        notificationMethod(note);
                    }
                    catch (Exception ex)
                    {
                        Utility.Log("NotificationDispatcher: {0}", Utility.EMSG(ex));
                    }
                }
            }
        }

        private ISubParticle Next()
        {
            lock (notes)
                return notes.Count > 0 ? notes.Dequeue() : null;
        }
    }
}
