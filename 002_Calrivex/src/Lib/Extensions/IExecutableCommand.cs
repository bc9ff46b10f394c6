/*
 * Particle with a status and a target whose Execute takes an untyped argument and returns an
 * untyped result.
 */
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Extensions
{
    public interface IExecutableCommand : IParticle, ICommandStatusProvider, ICommandTarget
    {
        object Execute(object args);
    }
}
