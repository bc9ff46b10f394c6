/*
 * Particle list of executable commands with a check whether all of them hold a given status, plus
 * a delegate for requesting execution.
 */
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Extensions
{
    public delegate void ExecutionRequestedDelegate(object sender, IExecutableCommand command);

    public interface IExecutableCommands : IParticleList<IExecutableCommand>
    {
        bool AllStatuses(CommandStatusEnum s);
    }
}
