using System;

namespace Calrivex.Lib.App {
    /// <summary>
    /// Data of an application start-up event.
    /// </summary>
    public class StartUpEventArgs : EventArgs {
    }
}
