using Calrivex.Lib.Core;

namespace Calrivex.Lib.WinControls.Commands
{
    /// <summary>
    /// Find of the commands and controls that hold one executable.
    /// </summary>
    internal static class ExecutableFinder
    {
        /// <summary>
        /// The executable alone when it has the key, else an empty collection.
        /// </summary>
        internal static IExecutableObjectCollection Find(IExecutableObject executable, string key)
        {
            ExecutableObjectCollection l = new ExecutableObjectCollection();
            if (executable != null && executable.Key == key)
                l.Add(executable);
            return l;
        }
    }
}
