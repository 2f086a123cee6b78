/*
 * Holds one image with a drawing size and an opacity, draws it at a given point, and disposes the
 * image it was given. The size is fixed from the scale at construction and can then be changed
 * through Width and Height. Render always draws into that size, stretching the image if needed.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace GPSDisplay.MapGUI
{
    /// <summary>
    /// An image drawn at a size and opacity; the size starts at the image's size times the scale.
    /// </summary>
    public class ImageWrapper : IDisposable
    {
        private Image image;
        private float opacity;

        public ImageWrapper(Image image)
            : this(image, 1f)
        {
        }

        public ImageWrapper(Image image, float opacity)
            : this(image, opacity, 1)
        {
        }

        public ImageWrapper(Image image, float opacity, double scale)
        {
            this.image = image;
            this.opacity = opacity;
            if (image != null)
            {
                // The cast truncates, so a 25×25 image at scale 0.5 becomes 12×12. With a null
                // image, Width and Height stay 0.
                Width = (int)(image.Width * scale);
                Height = (int)(image.Height * scale);
            }
        }

        public Image Image
        {
            get { return image; }
        }

        public int Width { get; set; }

        public int Height { get; set; }

        public float Opacity
        {
            get { return opacity; }
            set { opacity = value; }
        }

        public void Render(Graphics g, long x, long y)
        {
            if (image == null)
                return;
            Rectangle dest = new Rectangle((int)x, (int)y, Width, Height);
            // Full opacity takes the plain draw. Below it, the colour matrix scales each pixel's
            // alpha by the opacity, so 0.5 halves it.
            if (opacity >= 1f)
            {
                g.DrawImage(image, dest);
                return;
            }
            ColorMatrix matrix = new ColorMatrix();
            matrix.Matrix33 = opacity;
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(matrix);
                g.DrawImage(image, dest, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        public void Dispose()
        {
            if (image != null)
            {
                image.Dispose();
                // Clearing the field makes a second Dispose and any later Render do nothing.
                image = null;
            }
        }
    }
}
