/*
 * A list of executable commands that can check whether every command has one given status and can
 * release them all.
 */
using System;

namespace Calrivex.Lib.Extensions
{
    public class ExecutableCommands :
        Core.ParticleList<IExecutableCommand>, IExecutableCommands
    {

        /// <summary>
        /// Returns true for an empty list, since no command can differ.
        /// </summary>
        public bool AllStatuses(CommandStatusEnum s)
        {
            foreach (IExecutableCommand m in this)
            {   
                if (m.CommandStatus !=
                    s)
                    return false;
            }
            return true;
        }
 
        #region IDisposable Members

        /// <summary>
        /// Each command's Target is cleared first, and then commands that implement IDisposable are
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            foreach (IExecutableCommand addin in this)
            {
                addin.Target = null;

                if (addin is IDisposable)
                    ((IDisposable)addin).Dispose();
            }
        }
        #endregion                
    }
}
