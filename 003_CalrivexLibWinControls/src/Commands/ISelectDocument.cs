using Calrivex.Lib.Extensions;

namespace Calrivex.Lib.WinControls.Commands
{
    /// <summary>
    /// Marks a command that lets the user pick the document to open; Location holds the choice.
    /// </summary>
    public interface ISelectDocument : IExecutableCommand
    {
        string Location { get; set; }
    }
}
