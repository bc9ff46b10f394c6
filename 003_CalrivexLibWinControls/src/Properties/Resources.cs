using System.Drawing;

namespace Calrivex.Lib.WinControls.Properties
{
    /// <summary>
    /// Images of this library. The pictures themselves are not in the tree, so each is a blank
    /// placeholder of its size.
    /// </summary>
    internal class Resources
    {
        internal static Bitmap focus_icon
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
