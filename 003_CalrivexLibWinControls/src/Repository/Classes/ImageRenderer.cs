/*
 * Renderer that draws a region of a single Image and reports the image's full size as its size.
 */
using System.Drawing;

namespace Calrivex.Lib.WinControls.Repository.Classes
{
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
        /// Throws if no image was set, as after the parameterless constructor.
        /// </summary>
        public override Size GetSize(Graphics Graphics)
        {
            return mvarImage.Size;
        }

        private Image mvarImage;

        public Image Image { get { return mvarImage; } set { mvarImage = value; } }

        public override void Render(Graphics Graphics, Rectangle Source, Point Destination)
        {
            // Copies Source at its own size to Destination, so no scaling occurs.
            Graphics.DrawImage(mvarImage, new Rectangle(Destination, Source.Size),
                Source, GraphicsUnit.Pixel);

        }

    }
}
