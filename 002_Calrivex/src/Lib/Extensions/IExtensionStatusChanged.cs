/*
 * Delegate and event that pass the new extension state when the status changes.
 */
namespace Calrivex.Lib.Extensions
{    
    public delegate void ExtensionStatusChanged(IExtensionState newStatus);

    public interface IExtensionStatusChanged
    {
        event ExtensionStatusChanged StatusChanged;
    }
}
