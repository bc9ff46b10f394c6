using System;
using System.Drawing;

namespace Calrivex.Lib.WinControls.Table.Printable
{
    /// <summary>
    /// A printed page the owner draws itself: where to draw it and which page it is.
    /// </summary>
    internal class OwnerDrawPageEventArgs : EventArgs
    {
        public OwnerDrawPageEventArgs(Graphics graphics, Rectangle bounds, int page)
        {
            Graphics = graphics;
            Bounds = bounds;
            Page = page;
        }

        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public int Page { get; private set; }
    }
}
