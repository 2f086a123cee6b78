using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Selravel.Util
{
    public class BoxBlur
    {
        private int iterations;
        private int size;

        public BoxBlur()
        {
            iterations = 1;
            size = 3;
        }

        /// <summary>
        /// Draws the text at every offset across a kernelSize square, each copy with low alpha
        /// (20 times 1/kernelSize² of full), so the overlaps form a soft shadow.
        /// </summary>
        public static Bitmap ChrisMethod(Graphics g, string text, int clientAreaWidth, Font font, Color color, int kernelSize)
        {
            int blurFactor = 20;

            int imageSize = kernelSize;
            //Initialize brush and draw the text to bitmap
            byte transparency = (byte)Math.Min(255f, 254f * blurFactor / (kernelSize * kernelSize) + 1f);
            color = Color.FromArgb(transparency, color);
            Brush brush = new SolidBrush(color);
            Graphics graphics;
            //now calculate the image size
            SizeF size1 = g.MeasureString(text, font, clientAreaWidth);
            // The bitmap gets kernelSize extra pixels each way so offset copies stay inside it.
            Size bmpSize = new Size(clientAreaWidth + imageSize, (int)size1.Height + imageSize);
            //Bitmap is returned as a bitmap of the calculated size
            Bitmap bmp = new Bitmap(bmpSize.Width, bmpSize.Height);
            //create graphics object and draw 
            graphics = Graphics.FromImage(bmp);
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            BoxBlur boxBlur = new BoxBlur();
            boxBlur.iterations = 1;

            imageSize = kernelSize / 2;
            Rectangle rect = new Rectangle(imageSize, imageSize, clientAreaWidth, (int)size1.Height);

            for (int i = 0; i < kernelSize; i++)
                for (int j = 0; j < kernelSize; j++)
                {
                    Rectangle rect2 = rect;
                    // Offsets run from -kernelSize/2 upward, centring the copies around the text
                    // position.
                    rect2.Offset(i - imageSize, j - imageSize);
                    graphics.DrawString(text, font, brush, rect2);
                }

            brush.Dispose();
            graphics.Dispose();

            return bmp;
        }

        /// <summary>
        /// Add Shadow notations
        /// </summary>
        public static Bitmap OldCreateShadowText(Graphics g, string text, Font font, Color color, int kernelSize)
        {
            int clientAreaWidth = 0;

            // Margin of half the kernel plus one, so the blur has room to spread beyond the
            // glyphs.
            int imageSize = kernelSize / 2 + 1;
            //Initialize brush and draw the text to bitmap
            Brush brush = new SolidBrush(color);

            //now calculate the image size
            SizeF size1 = g.MeasureString(text, font, clientAreaWidth);
            Size bmpSize = new Size((int)size1.Width + imageSize, (int)size1.Height + imageSize);

            //calculate the center of the image
            int x = bmpSize.Width / 2 - (int)size1.Width / 2;
            int y = bmpSize.Height / 2 - (int)size1.Height / 2;

            //Bitmap is returned as a bitmap of the calculated size
            Bitmap bmp = new Bitmap(bmpSize.Width, bmpSize.Height);
            //create graphics object and draw 
            Graphics graph = Graphics.FromImage(bmp);
            graph.SmoothingMode = SmoothingMode.AntiAlias;
            graph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            graph.DrawString(text, font, brush, new Rectangle(imageSize, imageSize, clientAreaWidth, (int)size1.Height));
            brush.Dispose();
            graph.Dispose();

            BoxBlur boxBlur = new BoxBlur();
            boxBlur.iterations = 1;

            // Separable box blur: a horizontal pass, then a vertical pass on that result.
            bmp = boxBlur.Convolve(boxBlur.Convolve(bmp, boxBlur.GetHorizontalFilter(kernelSize)), boxBlur.GetVerticalFilter(kernelSize));

            return bmp;
        }

        public static Bitmap CreateShadowText(Graphics g, string text, Font font, Color color, int kernelSize)
        {
            // A width of 0 passes no wrap width to the measurement.
            return CreateShadowText(g, text, 0, font, color, kernelSize);
        }

        public static Bitmap CreateShadowText(Graphics g, string text, int clientAreaWidth, Font font, Color color, int kernelSize)
        {
            // kernelSize 5 gives a margin of 5 / 2 + 1 = 3 pixels.
            int imageSize = kernelSize / 2 + 1;
            //Initialize brush and draw the text to bitmap
            Brush brush = new SolidBrush(color);

            //now calculate the image size
            SizeF size1 = g.MeasureString(text, font, clientAreaWidth);
            Size bmpSize = new Size((int)size1.Width + imageSize, (int)size1.Height + imageSize);

            //calculate the center of the image
            int x = bmpSize.Width / 2 - (int)size1.Width / 2;
            int y = bmpSize.Height / 2 - (int)size1.Height / 2;

            //Bitmap is returned as a bitmap of the calculated size
            Bitmap bmp = new Bitmap(bmpSize.Width, bmpSize.Height);
            //create graphics object and draw 
            Graphics graph = Graphics.FromImage(bmp);
            graph.SmoothingMode = SmoothingMode.AntiAlias;
            graph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // Text is placed at the margin offset, leaving room only on its top and left, with the
            // bitmap extended by the same margin on the other sides.
            graph.DrawString(text, font, brush, new Rectangle(imageSize, imageSize, clientAreaWidth, (int)size1.Height));
            brush.Dispose();
            graph.Dispose();

            BoxBlur boxBlur = new BoxBlur();
            boxBlur.iterations = 1;

            bmp = boxBlur.FastBoxBlur(bmp, kernelSize);

            return bmp;
        }

        public int Iterations
        {
            get { return iterations; }
            set { iterations = value; }
        }

        public int KernelSize
        {
            get { return size; }
            set { size = value; }
        }

        public Bitmap ApplyFilter(Bitmap bitmap)
        {
            for (int i = 0; i < iterations; i++)
            {
                // Each pass returns a new bitmap, which feeds the next pass.
                bitmap = FastBoxBlur(bitmap, size);
            }
            return bitmap;
        }

        private float[,] GetHorizontalFilter(int size)
        {
            float[,] filter = new float[size, 1];

            for (int i = 0; i < size; i++)
                filter[i, 0] = 1.0f / size;

            return filter;
        }

        private float[,] GetVerticalFilter(int size)
        {
            float[,] filter = new float[1, size];

            for (int i = 0; i < size; i++)
                filter[0, i] = 1.0f / size;

            return filter;
        }

        /// <summary>
        /// Sliding-window box blur: a running sum gains the pixel entering the window and loses the
        /// one leaving it, so each pixel costs the same regardless of size.
        /// </summary>
        public Bitmap FastBoxBlur(Bitmap input, int size)
        {
            int half_size = size / 2;
            Bitmap output = new Bitmap(input.Width, input.Height);

            FastBitmap input_bmp = new FastBitmap(input);
            FastBitmap output_bmp = new FastBitmap(output);
            Bitmap middle = new Bitmap(input.Width, input.Height);
            FastBitmap middle_bmp = new FastBitmap(middle);
            middle_bmp.LockImage();

            input_bmp.LockImage(); /* You must lock the images first, because of 
                                * performance issues, you can only to modify 
                                * the images with the images locked.
                                */
            output_bmp.LockImage(); /* see all pixels in a bitmap, operate in 
                                    * horizontal firstly, after that operate
                                    * in vertical.
                                    */

            float R = 0.0f;
            float G = 0.0f;
            float B = 0.0f;
            float A = 0.0f;
            Color? old_color = null; // Use nullable type

            // Sum the colors of the first pixels of the top row
            for (int j = 0; j < half_size; j++)
            {
                Color _new_color = input_bmp.GetPixel(j, 0);
                R += _new_color.R;
                G += _new_color.G;
                B += _new_color.B;
                A += _new_color.A;
            }
            // i delimits the output bitmap, while j delimits the colors used by size
            // Set an item of the bitmap
            for (int i = 0; i < input.Height; i++)
            {
                // Each row after the first restarts its sums from its own first pixels.
                old_color = null; // Reset nullable type
                if (i > 0)
                {
                    A = R = G = B = 0.0f;
                    for (int k = 0; k < half_size; k++)
                    {
                        Color _row_color = input_bmp.GetPixel(k, i);
                        R += _row_color.R;
                        G += _row_color.G;
                        B += _row_color.B;
                        A += _row_color.A;
                    }
                }
                for (int j = 0; j < input.Width; j++)
                {
                    // Using the last color values, don't need recalculate all the colors
                    if (old_color.HasValue)
                    {
                        A -= old_color.Value.A;
                        R -= old_color.Value.R;
                        G -= old_color.Value.G;
                        B -= old_color.Value.B;
                    }
                    // Uses the next adjacency color if the limit is not broken
                    // So the sum will be adding by the next color value
                    if (j + half_size < input.Width)
                    {
                        Color temp_color = input_bmp.GetPixel(j + half_size, i);
                        A += temp_color.A;
                        R += temp_color.R;
                        G += temp_color.G;
                        B += temp_color.B;
                    }
                    // The old color will same the last color, because we are moving the sample window
                    // one index from left to right.
                    if (j - half_size > -1)
                    {
                        old_color = input_bmp.GetPixel(j - half_size, i);
                    }
                    else
                    {
                        old_color = null; // Reset old_color if we reach the limit
                    }

                    // That is a division by n, that represent the number of elements used to calc
                    // the R, G and B value.
                    middle_bmp.SetPixel(j, i, Color.FromArgb((byte)(A / size), (byte)(R / size), (byte)(G / size), (byte)(B / size)));
                }
            }

            // Now, let's do the same thing, but calculate by columns
            A = R = G = B = 0.0f;
            old_color = null;

            for (int j = 0; j < input.Width; j++)
            {
                old_color = null; // Reset nullable type
                A = R = G = B = 0.0f;
                for (int k = 0; k < half_size && k < input.Height; k++)
                {
                    Color _col_color = middle_bmp.GetPixel(j, k);
                    R += _col_color.R;
                    G += _col_color.G;
                    B += _col_color.B;
                    A += _col_color.A;
                }
                for (int i = 0; i < input.Height; i++)
                {
                    if (old_color.HasValue)
                    {
                        A -= old_color.Value.A;
                        R -= old_color.Value.R;
                        G -= old_color.Value.G;
                        B -= old_color.Value.B;
                    }
                    if (i + half_size < input.Height)
                    {
                        Color temp_color = middle_bmp.GetPixel(j, i + half_size);
                        A += temp_color.A;
                        R += temp_color.R;
                        G += temp_color.G;
                        B += temp_color.B;
                    }
                    if (i - half_size > -1)
                    {
                        old_color = middle_bmp.GetPixel(j, i - half_size);
                    }
                    else
                    {
                        old_color = null; // Reset old_color if we reach the limit
                    }

                    output_bmp.SetPixel(j, i, Color.FromArgb((byte)(A / size), (byte)(R / size), (byte)(G / size), (byte)(B / size)));
                }
            }
            // Needs unlock, else it will throw an exception in the system
            input_bmp.UnlockImage();
            output_bmp.UnlockImage();
            middle_bmp.UnlockImage();
            middle.Dispose();
            return output;
        }

        private Bitmap Convolve(Bitmap input, float[,] filter)
        {
            // A filter of width 5 gives a half size of 2, so the window covers the pixel and 2 on
            // each side.
            int halffilterSizeX = (int)Math.Floor(filter.GetLength(0) / 2.0);
            int halffilterSizeY = (int)Math.Floor(filter.GetLength(1) / 2.0);

            Bitmap output = new Bitmap(input.Width, input.Height);
            FastBitmap fo = new FastBitmap(input);
            FastBitmap fi = new FastBitmap(output);
            fo.LockImage();
            fi.LockImage();

            float R = 0.0f;
            float G = 0.0f;
            float B = 0.0f;
            float A = 0.0f;

            // Iterate all pixel
            for (int y = 0; y < input.Width; y++)
            {
                for (int x = 0; x < input.Height; x++)
                {
                    R = 0;
                    G = 0;
                    B = 0;
                    A = 0;

                    // Iterate filter
                    for (int filterX = 0; filterX < filter.GetLength(0); filterX++)
                    {
                        for (int filterY = 0; filterY < filter.GetLength(1); filterY++)
                        {
                            // Gets the pixel offset
                            int posX = y - halffilterSizeX + filterX;
                            int posY = x - halffilterSizeY + filterY;

                            // Ignore anything out of bounds
                            if (posX >= 0 && posX < input.Width && posY >= 0 && posY < input.Height)
                            {
                                Color pixel = fo.GetPixel(posX, posY);

                                // Apply filter
                                A += (pixel.A * filter[filterX, filterY]);
                                R += (pixel.R * filter[filterX, filterY]);
                                G += (pixel.G * filter[filterX, filterY]);
                                B += (pixel.B * filter[filterX, filterY]);
                            }
                        }
                    }

                    // Fix overflow
                    if (R > 255.0f) R = 255.0f;
                    if (G > 255.0f) G = 255.0f;
                    if (B > 255.0f) B = 255.0f;
                    if (A > 255.0f) A = 255.0f;

                    // Fix underflow
                    if (R < 0.0f) R = 0.0f;
                    if (G < 0.0f) G = 0.0f;
                    if (B < 0.0f) B = 0.0f;
                    if (A < 0.0f) A = 0.0f;

                    // Set pixel value
                    fi.SetPixel(y, x, Color.FromArgb((int)A, (int)R, (int)G, (int)B));
                }
            }
            fo.UnlockImage();
            fi.UnlockImage();

            return output;
        }
    }
}
