using System.Drawing;

namespace Calrivex.Lib.WinControls.Repository.Classes
{
    /// <summary>
    /// Draws one piece of a UI element: Render copies the Source part of it to Destination, and
    /// GetSize tells how large the whole piece is.
    /// </summary>
    public abstract class Renderer
    {
        public abstract void Render(Graphics Graphics, Rectangle Source, Point Destination);

        public abstract Size GetSize(Graphics Graphics);
    }
}
