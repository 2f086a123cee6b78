/*
 * Recolours an image by drawing it through a GDI+ colour matrix onto a new bitmap of the same
 * size. The 5×5 matrix is given at construction and cannot be changed afterwards.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace SelvoRix
{
    public class ColorMatrixDrawer
    {
        private float[][] mat;

        public ColorMatrixDrawer()
        {
        }

        public ColorMatrixDrawer(float[][] matrix)
        {
            this.Matrix = matrix;
        }

        public float[][] Matrix
        {
            get { return mat; }
            private set { mat = value; }
        }

        public Image Apply(Image OriginalImage)
        {
            // The result is a new bitmap that the caller owns and should dispose, and the source
            // image is left unchanged.
            Bitmap bitmap = new Bitmap(OriginalImage.Width, OriginalImage.Height);

            using (Graphics g = Graphics.FromImage(bitmap))
            {
                //create the image attributes object and set it's color matrix
                ColorMatrix cm = new ColorMatrix(this.Matrix);
                using (ImageAttributes ia = new ImageAttributes())
                {
                    ia.SetColorMatrix(cm);

                    // Source and destination rectangles are the same size, so the image is copied
                    // pixel for pixel with no scaling.
                    g.DrawImage(OriginalImage, new Rectangle(0, 0, OriginalImage.Width, OriginalImage.Height), 0, 0, OriginalImage.Width, OriginalImage.Height, GraphicsUnit.Pixel, ia);
                }
            }

            return bitmap;
        }
    }
}
