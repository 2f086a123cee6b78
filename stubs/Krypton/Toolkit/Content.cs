// Stand-in for the Krypton Toolkit (not served by NuGet): the Values objects and the drawing of image and text.
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("ComponentFactory.Krypton.Ribbon")]
[assembly: InternalsVisibleTo("ComponentFactory.Krypton.Navigator")]

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>What a control shows: its text is the control's Text; a new image is shown at once.</summary>
    public class ContentValues
    {
        private readonly Control owner;
        private readonly Action<Image> showImage;
        private Image image;

        internal ContentValues(Control owner, Action<Image> showImage)
        {
            this.owner = owner;
            this.showImage = showImage;
        }

        public string Text { get => owner.Text; set => owner.Text = value; }

        public Image Image
        {
            get => image;
            set
            {
                image = value;
                showImage?.Invoke(value);
            }
        }
    }

    /// <summary>The heading of a group box.</summary>
    public class HeaderValues
    {
        private readonly Control owner;

        internal HeaderValues(Control owner)
        {
            this.owner = owner;
        }

        public string Heading { get => owner.Text; set => owner.Text = value; }
    }

    /// <summary>Measures and draws an image beside (or above) a text inside a rectangle.</summary>
    internal static class ContentPainter
    {
        private const int Gap = 3;

        public static Size Measure(string text, Image image, Font font, bool vertical)
        {
            Size t = string.IsNullOrEmpty(text) ? Size.Empty : TextRenderer.MeasureText(text, font);
            Size i = image == null ? Size.Empty : image.Size;
            int gap = t.IsEmpty || i.IsEmpty ? 0 : Gap;
            return vertical
                ? new Size(Math.Max(t.Width, i.Width), t.Height + gap + i.Height)
                : new Size(t.Width + gap + i.Width, Math.Max(t.Height, i.Height));
        }

        /// <summary>
        /// Draws with TextRenderer and ControlPaint from the arguments alone and reads no palette,
        /// unlike the Krypton Toolkit, whose content drawing takes its text and image settings from
        /// the palette.
        /// </summary>
        public static void Draw(Graphics g, Rectangle r, string text, Image image, Font font, Color color,
            ContentAlignment align, bool vertical, bool grayImage, bool wrap)
        {
            Size t = string.IsNullOrEmpty(text) ? Size.Empty : TextRenderer.MeasureText(text, font);
            if (wrap && t.Width > r.Width)
                t = TextRenderer.MeasureText(text, font, new Size(r.Width, int.MaxValue), TextFormatFlags.WordBreak);
            t = new Size(Math.Min(t.Width, r.Width), Math.Min(t.Height, r.Height));
            Size i = image == null ? Size.Empty : image.Size;
            int gap = t.IsEmpty || i.IsEmpty ? 0 : Gap;
            Size block = vertical
                ? new Size(Math.Max(t.Width, i.Width), t.Height + gap + i.Height)
                : new Size(t.Width + gap + i.Width, Math.Max(t.Height, i.Height));

            int x = r.X, y = r.Y;
            int a = (int)align;
            if ((a & 0x222) != 0) x += (r.Width - block.Width) / 2;
            else if ((a & 0x444) != 0) x += r.Width - block.Width;
            if ((a & 0x070) != 0) y += (r.Height - block.Height) / 2;
            else if ((a & 0x700) != 0) y += r.Height - block.Height;

            Point ip, tp;
            if (vertical)
            {
                ip = new Point(x + (block.Width - i.Width) / 2, y);
                tp = new Point(x + (block.Width - t.Width) / 2, y + i.Height + gap);
            }
            else
            {
                ip = new Point(x, y + (block.Height - i.Height) / 2);
                tp = new Point(x + i.Width + gap, y + (block.Height - t.Height) / 2);
            }

            if (image != null)
            {
                if (grayImage) ControlPaint.DrawImageDisabled(g, image, ip.X, ip.Y, Color.Transparent);
                else g.DrawImage(image, new Rectangle(ip, i));
            }
            if (!t.IsEmpty)
            {
                TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
                if (wrap) flags |= TextFormatFlags.WordBreak;
                TextRenderer.DrawText(g, text, font, new Rectangle(tp, t), color, flags);
            }
        }
    }
}
