/*
 * Returns an extension state each time GetStatus is called.
 */
namespace Calrivex.Lib.Extensions
{
    public interface IExtensionStatusProvider
    {
        IExtensionState GetStatus();
    }
}
