using Calrivex.Lib.Extensions;

namespace Calrivex.Lib.WinControls.Commands
{
    /// <summary>
    /// Marks a command that cancels a running execution; the host refreshes its menus and tools
    /// when the notifier hands one on.
    /// </summary>
    public interface ICancelCommand : IExecutableCommand
    {
    }
}
