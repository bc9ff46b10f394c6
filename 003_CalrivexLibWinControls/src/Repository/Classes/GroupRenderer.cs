/*
 * Renderer subclass meant to hold child renderers; each child query here returns an empty result,
 * and Render draws nothing.
 */
using System.Drawing;

namespace Calrivex.Lib.WinControls.Repository.Classes
{
    public class GroupRenderer : Renderer
    {
        public Point GetChildLocation(Renderer Child)
        {
            return Point.Empty;
        }
        public Size GetChildSize(Renderer Child)
        {
            return Size.Empty;
        }

        /// <summary>
        /// Returns null for any location, so a caller hit-testing a group finds no child.
        /// </summary>
        public Renderer GetChildAtLocation(Point Location)
        {
            return null;
        }

        public override void Render(Graphics Graphics, Rectangle Source, Point Destination)
        {
            
        }

        public override Size GetSize(Graphics Graphics)
        {
            return Size.Empty;
        }
    }
}
