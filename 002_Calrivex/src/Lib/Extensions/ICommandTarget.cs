/*
 * Exposes a settable, untyped Target object for a command.
 */
namespace Calrivex.Lib.Extensions
{
    public interface ICommandTarget
    {
        object Target { get; set; }
    }
}
