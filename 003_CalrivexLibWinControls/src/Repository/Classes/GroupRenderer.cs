using System.Drawing;

namespace Calrivex.Lib.WinControls.Repository.Classes
{
    public class GroupRenderer : Renderer
    {
        /// <summary>
        /// Returns (0,0) for every child.
        /// </summary>
        public Point GetChildLocation(Renderer Child)
        {
            return Point.Empty;
        }
        public Size GetChildSize(Renderer Child)
        {
            return Size.Empty;
        }

        /// <summary>
        /// Always returns null, so callers must treat null as no child at that point.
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

        /// <summary>
        /// This nested type is distinct from the namespace-level ImageRenderer, so which one is
        /// used depends on how the name is qualified.
        /// </summary>
        public class ImageRenderer : Renderer
        {
            public ImageRenderer()
            {
            }
            public ImageRenderer(Image Image)
            {
                mvarImage = Image;
            }

            /// <summary>
            /// Needs an image set first, because the size is read straight from it.
            /// </summary>
            public override Size GetSize(Graphics Graphics)
            {
                return mvarImage.Size;
            }

            private Image mvarImage;

            public Image Image { get { return mvarImage; } set { mvarImage = value; } }

            /// <summary>
            /// The destination rectangle takes Source's size, so pixels are copied 1:1 with no
            /// scaling.
            /// </summary>
            public override void Render(Graphics Graphics, Rectangle Source, Point Destination)
            {
                Graphics.DrawImage(mvarImage, new Rectangle(Destination, Source.Size),
                    Source, GraphicsUnit.Pixel);

            }
        }
    }
}
