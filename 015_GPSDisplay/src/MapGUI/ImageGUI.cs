/*
 * Draws an image stretched over a latitude/longitude rectangle on a GMap.NET map control, with an
 * optional name label in a white rounded box above it. Render turns the two stored corners into
 * local pixels through LocalRect, shifts them by RenderOffset, and hands the rectangle to the
 * pixel-level Render overload. That overload resizes the wrapped image to fit, draws it, restores
 * its size, and then scales the label font by how much the width changed. The constructors and
 * Dispose set the Image property, so they must run on a thread that has a SynchronizationContext.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GMap.NET.WindowsForms;

namespace GPSDisplay.MapGUI
{
    /// <summary>
    /// Class for displaying an image to the map
    /// </summary>
    public class ImageGUI : AbstractRenderable, IDisposable
    {
        /// <summary>
        /// The missing image
        /// </summary>
        public static readonly Image MISSING_IMAGE = global::GPSDisplay.Properties.Resources.image_missing;

        /// <summary>
        /// The two geographic corners; their order is not enforced, since LocalRect sorts the
        /// projected points with Min and Max.
        /// </summary>
        private GMap.NET.PointLatLng topLeft;
        private GMap.NET.PointLatLng bottomRight;

        private Font NameFont;
        private Brush NameBrush;
        private Pen fontBorderPen;
        private ImageWrapper image;
        /// <summary>
        /// The label size is normalFontSize times the horizontal scale, clamped to the range
        /// minFontSize to maxFontSize.
        /// </summary>
        private int maxFontSize = 30;
        private int normalFontSize = 20;
        private int minFontSize = 1;

        private String _Name;
        private Point _RenderOffset;

        /// <summary>
        /// Space around the label text inside its box; padding.Bottom also sets part of the gap
        /// between the label and the top of the image.
        /// </summary>
        private Padding padding = new Padding(5);
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public String Name { get => _Name; set => _Name = value; }

        public ImageGUI(GMapControl map)
            : this(map, null)
        {
        }

        public ImageGUI(GMapControl map, ImageWrapper image)
            : this(map, image, 0, 0)
        {
        }

        public ImageGUI(GMapControl map, ImageWrapper image, GMap.NET.PointLatLng topLeft)
            : this(map, image, topLeft.Lat, topLeft.Lng)
        {
        }

        public ImageGUI(GMapControl map, ImageWrapper image, GMap.NET.PointLatLng topLeft, GMap.NET.PointLatLng bottomRight)
            : this(map, image, topLeft.Lat, topLeft.Lng, bottomRight.Lat, bottomRight.Lng,"")
        {
        }

        /// <summary>
        /// With one corner given, the other lies 5 degrees further in both axes, so (10, 20) yields
        /// (15, 25); the shorter constructors pass 0, 0 and get 0,0 to 5,5.
        /// </summary>
        public ImageGUI(GMapControl map, ImageWrapper image, double lat1, double lon1)
            : this(map, image, lat1, lon1, lat1+5, lon1+5,"")
        {
        }

        public ImageGUI(GMapControl map, ImageWrapper image, double lat1, double lon1, double lat2, double lon2, String name) : base(map)
        {
            // Goes through the Image setter, so construction throws on a thread without a
            // SynchronizationContext.
            Image = image;

            this.topLeft = new GMap.NET.PointLatLng(lat1, lon1);
            this.bottomRight = new GMap.NET.PointLatLng(lat2, lon2);
            this.Name = name;
            NameBrush = new SolidBrush(Color.Black);
            NameFont = new Font(FontFamily.GenericSansSerif, normalFontSize, FontStyle.Regular);
            fontBorderPen = new Pen(Color.Black, 2);
        }

        public GMap.NET.PointLatLng Position
        {
            get
            { return topLeft; }
            // Only topLeft moves; bottomRight stays put, so setting Position changes the drawn
            // size rather than translating the image.
            set
            { topLeft = value; }
        }
        /// <summary>
        /// Gets or sets the render offset.
        /// </summary>
        /// <value>The render offset.</value>
        public Point RenderOffset { get => _RenderOffset; set => _RenderOffset = value; }

        public ImageWrapper Image
        {
            get
            { return image; }
            set
            {
                // A null SynchronizationContext is the test for the GUI thread; assigning null in
                // Dispose passes through this check as well.
                if (System.Threading.SynchronizationContext.Current == null)
                {
                    throw new Exception("Only call on GUI thread.");
                }
                image = value;
            }
        }

        public override Rectangle InvadateBounds
        {
            get
            {
                Rectangle rect = LocalRect(topLeft, bottomRight);
                return rect;
            }
        }

        public virtual GMap.NET.RectLatLng GlobalBounds
        {
            get
            {
                // FromLTRB takes longitudes for left and right and latitudes for top and bottom.
                return GMap.NET.RectLatLng.FromLTRB(topLeft.Lng, topLeft.Lat, bottomRight.Lng, bottomRight.Lat);
            }
            set
            {
                // PointLatLng takes latitude first, so Top and Bottom are placed in the latitude
                // slot here.
                topLeft = new GMap.NET.PointLatLng(value.Top, value.Left);
                bottomRight = new GMap.NET.PointLatLng(value.Bottom, value.Right);
            }
        }

        public override void Dispose()
        {
            if (Image != null)
            {
                // MISSING_IMAGE is one static image shared by every instance, so it is left
                // undisposed.
                if (Image.Image != MISSING_IMAGE)
                {
                    Image.Dispose();
                }
                Image = null;
            }
        }

        public Rectangle LocalRect(double lat1, double lon1, double lat2, double lon2)
        {
            GMap.NET.GPoint p1 = Map.FromLatLngToLocal(new GMap.NET.PointLatLng(lat1, lon1));
            GMap.NET.GPoint p2 = Map.FromLatLngToLocal(new GMap.NET.PointLatLng(lat2, lon2));

            // Min and Max keep width and height non-negative whatever the corner order; the casts
            // drop fractional pixels.
            int x = (int)Math.Min(p1.X, p2.X);
            int x2 = (int)Math.Max(p1.X, p2.X);
            int y = (int)Math.Min(p1.Y, p2.Y);
            int y2 = (int)Math.Max(p1.Y, p2.Y);
            return new Rectangle(x, y, x2-x, y2-y);
        }

        public Rectangle LocalRect(GMap.NET.PointLatLng p1, GMap.NET.PointLatLng p2)
        {
            return LocalRect(p1.Lat, p1.Lng, p2.Lat, p2.Lng);
        }

        public override void Render(Graphics g)
        {
            if (IsVisible)
            {
                Rectangle rect = LocalRect(topLeft, bottomRight);
                // The whole rectangle is shifted here, and the label's top is then shifted by
                // RenderOffset.Y again inside the overload.
                rect.Offset(RenderOffset);
                Render(g, rect.X, rect.Y, rect.Width, rect.Height);
            }
        }

        Point GetLocationOfBottomCenterOfText(int x, int y, int height)
        {
            // x stays the horizontal centre; the anchor sits padding.Bottom plus 3 pixels above y.
            return new Point(x, y - padding.Bottom - 3);
        }

        private Rectangle CalculateNameBounds(Graphics g, String s, Font font, int x, int y, int height)
        {
            // Text bounds are placed centred above the anchor, truncated to whole pixels, then
            // grown by padding to form the box.
            RectangleF textRect = GraphicsUtil.GetAccurateTextBounds(g, s, font, GetLocationOfBottomCenterOfText(x, y, height), TextHorizontalAlign.Center, TextVerticalAlign.Above);
            Rectangle r = new Rectangle((int)textRect.Left, (int)textRect.Top, (int)textRect.Width, (int)textRect.Height);
            Rectangle newRect = GraphicsUtil.ExpandRectangleByPadding(r, padding);
            return newRect;
        }

        public void Render(Graphics g, int x, int y, int width, int height)
        {
            if (Image != null && IsVisible)
            {
                // The image is resized only while drawing, so its stored size stays the natural
                // size that the scale below compares against.
                int oldWidth = image.Width;
                int oldHeight = image.Height;
                image.Width = width;
                image.Height = height;
                image.Render(g, x, y);
                image.Width = oldWidth;
                image.Height = oldHeight;
                if (Name != null && Name.Trim() != "")
                {
                    double scale = 1;
                    if (width != 0)
                        scale = width / (double)oldWidth;
                    int centerX = x + width / 2;
                    int topY = y + RenderOffset.Y;
                    int desiredFontSize = (int)Math.Min(maxFontSize, Math.Max(minFontSize, ((normalFontSize * scale))));
                    // The previous font is released before each replacement, because a new one is
                    // created on every labelled draw.
                    NameFont.Dispose();
                    NameFont = new Font(FontFamily.GenericSansSerif, desiredFontSize, FontStyle.Regular);
                    Rectangle textBG = CalculateNameBounds(g, Name, NameFont, centerX, topY, height);
                    GraphicsPath gp = GraphicsUtil.ConstructRoundRectangle(textBG, 1000f);
                    // The box is filled white and outlined with the 2-pixel black pen before the
                    // text goes on top.
                    g.FillPath(Brushes.White, gp);
                    g.DrawPath(fontBorderPen, gp);
                    RectangleF textSize = GraphicsUtil.AccurateMeasureString(g, Name, NameFont);
                    // Uses the same anchor and alignment as CalculateNameBounds, so the text lands
                    // inside the box drawn above.
                    GraphicsUtil.DrawAccurateText(g, Name, NameFont, NameBrush, GetLocationOfBottomCenterOfText(centerX, topY, height), TextHorizontalAlign.Center, TextVerticalAlign.Above);
                }
            }
        }
    }
}
