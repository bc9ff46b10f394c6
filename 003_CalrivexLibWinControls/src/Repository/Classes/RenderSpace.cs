/*
 * Read-only pair of a location and a size; nothing in the class assigns either field, so both
 * properties return null.
 */
namespace Calrivex.Lib.WinControls.Repository.Classes
{
    public class RenderSpace
    {
        private RenderLocation mvarRenderLocation = null;
        private RenderSize mvarRenderSize;

        public RenderLocation Location { get { return mvarRenderLocation; } }
        public RenderSize Size { get { return mvarRenderSize; } }
    }
}
