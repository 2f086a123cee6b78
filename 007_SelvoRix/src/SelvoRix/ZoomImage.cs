using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Drawing.Drawing2D;

namespace SelvoRix
{
    /// <summary>
    /// The ZoomImage class provides static methods to aid in manipulating images.
    /// </summary>
    public class ZoomImage
    {
        /// <summary>
        /// Draw Image This static method paints the specified image into the specified
        /// rectangle with the specified layout and alignment.
        /// 
        /// For example:
        /// 
        /// ZoomImage.Draw(e.Graphics, Properties.Resources.ImFileFrame, this.BackColor, new Rectangle(0, 0, this.Width, this.Height), e.ClipRectangle);
        /// </summary>
        /// <param name="g"> The Graphic to draw on.  For OnPaint(PaintEventArgs e) graphics event method call:  e.graphics</param>
        /// <param name="backgroundImage">the image to draw</param>
        /// <param name="backColor">The color for which to fill the rectangle that you're drawing in</param>
        /// <param name="bounds">the bounds of the GraphicsPaino you're drawing in.</param>
        /// <param name="clipRect">the area to draw in - this is the "ClipRectangle";</param>
        public static void Draw(Graphics g, Image backgroundImage, Color backColor, Rectangle bounds, Rectangle clipRect)
        {
            if (g == null)
            {
                throw new ArgumentNullException("g");
            }

            // Done in two steps. First we paint a rectangle in our BackColor.
            // Then we paint the image over it (maybe multiple times).
            // This creates an appearance of transparency in our image
            Rectangle newBounds = ZoomImage.CalculateBackgroundImageRectangle(bounds, backgroundImage);

            using (SolidBrush backgroundBrush = new SolidBrush(backColor))
            {
                // Only the clip area is filled. Any area outside the image in bounds stays filled
                // with backColor.
                g.FillRectangle(backgroundBrush, clipRect);
            }

            // When the image extends beyond the clip, only the overlapping part of newBounds is
            // drawn, using the matching portion of the image.
            if (!clipRect.Contains(newBounds))
            {
                Rectangle imageBounds = newBounds;
                newBounds.Intersect(clipRect);

                float ratioX = (float)backgroundImage.Width / (float)imageBounds.Width;
                float ratioY = (float)backgroundImage.Height / (float)imageBounds.Height;
                RectangleF sourceRect = new RectangleF((newBounds.X - imageBounds.X) * ratioX, (newBounds.Y - imageBounds.Y) * ratioY, newBounds.Width * ratioX, newBounds.Height * ratioY);
                g.DrawImage(backgroundImage, (RectangleF)newBounds, sourceRect, GraphicsUnit.Pixel);
            }
            else
            {
                ImageAttributes attributes = new ImageAttributes();
                // TileFlipXY mirrors pixels at the edges, which prevents a faint border appearing
                // when the image is scaled.
                attributes.SetWrapMode(WrapMode.TileFlipXY);
                g.DrawImage(backgroundImage, newBounds, 0, 0, backgroundImage.Width, backgroundImage.Height, GraphicsUnit.Pixel, attributes);
                attributes.Dispose();
            }
        }

        /// <summary>
        /// Calculates the bounds of the image, scaled to fit and centered in the given bounds
        /// </summary>
        public static Rectangle CalculateBackgroundImageRectangle(Rectangle bounds, Image backgroundImage)
        {
            // A null image returns bounds unchanged.
            Rectangle result = bounds;
            if (backgroundImage != null)
            {
                Size imageSize = backgroundImage.Size;

                // A zero-sized image divides by zero here. Float division gives Infinity or NaN
                // rather than an exception.
                float scaleWidth = (float)bounds.Width / (float)imageSize.Width;
                float scaleHeight = (float)bounds.Height / (float)imageSize.Height;

                // The smaller scale wins, so the image fits. Example: bounds 200x100 and a 50x50
                // image give scales 4 and 2. Height becomes 100 and width 50*2 = 100, centered at
                // X + 50.
                if (scaleWidth >= scaleHeight)
                {
                    result.Height = bounds.Height;
                    result.Width = (int)(((float)imageSize.Width * scaleHeight) + 0.5);
                    // Centering is skipped for a negative X, so the left edge stays at bounds.X.
                    if (bounds.X >= 0)
                    {
                        result.X = bounds.X + (bounds.Width - result.Width) / 2;
                    }
                }
                else
                {
                    result.Width = bounds.Width;
                    result.Height = (int)(((float)imageSize.Height * scaleWidth) + 0.5);
                    if (bounds.Y >= 0)
                    {
                        result.Y = bounds.Y + (bounds.Height - result.Height) / 2;
                    }
                }
            }
            return result;
        }
    }
}
