using System.Drawing;
using System.Drawing.Imaging;

namespace Selravel.Util
{
    /// <summary>
    /// Direct pixel access to a bitmap. LockImage must be called before GetPixel/SetPixel and
    /// UnlockImage afterwards to write the pixels back.
    /// </summary>
    public unsafe class FastBitmap
    {
        private Bitmap bitmap;
        private BitmapData data;

        public FastBitmap(Bitmap bitmap)
        {
            this.bitmap = bitmap;
        }

        public void LockImage()
        {
            data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
        }

        public void UnlockImage()
        {
            bitmap.UnlockBits(data);
            data = null;
        }

        private int* PixelAt(int x, int y)
        {
            return (int*)((byte*)data.Scan0 + y * data.Stride) + x;
        }

        public Color GetPixel(int x, int y)
        {
            return Color.FromArgb(*PixelAt(x, y));
        }

        public void SetPixel(int x, int y, Color color)
        {
            *PixelAt(x, y) = color.ToArgb();
        }
    }
}
