/*
 * Exposes a settable command status taken from CommandStatusEnum.
 */
namespace Calrivex.Lib.Extensions
{
    public interface ICommandStatusProvider
    {   
        CommandStatusEnum CommandStatus { get; set; }
    }
}
