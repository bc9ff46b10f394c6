/*
 * A serializable list of ExecuteCommand items with one attached executable. Execute puts the
 * executable on the queue first and then each command in list order. Dispose disposes every
 * command, empties the list, disposes the executable if it is disposable, and drops the reference
 * to it.
 */
using System;

using Calrivex.Lib.Core;


namespace Calrivex.Lib.WinControls.Commands
{
    [Serializable]
    public class ExecuteCommands : ParticleList<ExecuteCommand>, IExecutableProvider, IDisposable
    {
        #region IExecutableProvider Members

        public IExecutableObject Executable
        {
            get { return executable; }
            set { executable = value; }
        }

        #endregion
        IExecutableObject executable;

        public IExecutableObjectCollection Find(string key)
        {
            return ExecutableFinder.Find(Executable, key);
        }

        #region IExecutableObject Members


        public void Execute()
        {
            // The cast assumes the executable is also an ISubParticle; a different type throws
            // here before any command is queued.
            RENDARA.Enqueue((ISubParticle)executable);
            foreach (ExecuteCommand command in this)
                RENDARA.Enqueue((ISubParticle)command);

        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            foreach(ExecuteCommand command in this)
                command.Dispose();
            this.Clear();
            
            if (executable is IDisposable) ((IDisposable) executable).Dispose();
            executable = null;
        }

        #endregion
    }
}
