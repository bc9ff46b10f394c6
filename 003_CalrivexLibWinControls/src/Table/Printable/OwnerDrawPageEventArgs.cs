using System;
using System.Drawing;

namespace Calrivex.Lib.WinControls.Table.Printable
{
    /// <summary>
    /// A printed page of a table offered for drawing by its owner.
    /// </summary>
    internal class OwnerDrawPageEventArgs : EventArgs
    {
        internal OwnerDrawPageEventArgs(Graphics graphics, Rectangle bounds, int page)
        {
            Graphics = graphics;
            Bounds = bounds;
            Page = page;
        }

        internal Graphics Graphics { get; private set; }
        internal Rectangle Bounds { get; private set; }
        internal int Page { get; private set; }
    }
}
