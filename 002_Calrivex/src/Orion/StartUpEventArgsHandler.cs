/*
 * Startup event handler signature taking a sender and StartUpEventArgs.
 */
using Calrivex.Lib.App;

namespace Calrivex.Orion {
    public delegate void StartUpEventArgsHandler(object sender, StartUpEventArgs eventArgs);

}
