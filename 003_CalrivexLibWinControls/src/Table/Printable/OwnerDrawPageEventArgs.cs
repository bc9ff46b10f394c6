using System;

namespace Calrivex.Lib.WinControls.Table.Printable
{
    /// <summary>
    /// A printed page the owner draws itself.
    /// </summary>
    internal class OwnerDrawPageEventArgs : EventArgs
    {
    }
}
