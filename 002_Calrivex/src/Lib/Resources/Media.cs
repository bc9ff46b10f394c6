using System.Drawing;

namespace Calrivex.Lib.Resources
{
    /// <summary>
    /// The library's images. Their art is not in the tree: each is a blank placeholder.
    /// </summary>
    public static class Media
    {
        static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        public static Bitmap book
        {
            get { return Blank(); }
        }
    }
}
