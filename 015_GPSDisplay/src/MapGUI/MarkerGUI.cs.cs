using System.Drawing;

namespace GPSDisplay.MapGUI
{
    /// <summary>
    /// A simple marker that can be placed onto a GMap.  ie a marker that displays an image at a coordinate
    /// </summary>
    public class MarkerGUI : AbstractMarkerGUI
    {
        private ImageWrapper image;
        /// <summary>
        /// The no-image constructor passes a wrapper around null rather than a null wrapper, so
        /// Image is never null here.
        /// </summary>
        public MarkerGUI(GMap.NET.WindowsForms.GMapControl map) : this(map, new ImageWrapper(null))
        {
        }
        public MarkerGUI(GMap.NET.WindowsForms.GMapControl map, ImageWrapper image) : this(map, image, 0, 0)
        {
        }

        public MarkerGUI(GMap.NET.WindowsForms.GMapControl map, ImageWrapper image, GMap.NET.PointLatLng topLeft) : this(map, image, topLeft.Lat, topLeft.Lng)
        {
        }
        public MarkerGUI(GMap.NET.WindowsForms.GMapControl map, ImageWrapper image, double lat1, double lon1) : base(map)
        {
            // Assigning Image also sets Width and Height, so a marker is sized by its picture
            // unless a caller overrides them afterwards.
            Image = image;
            this.Position = new GMap.NET.PointLatLng(lat1, lon1);
        }

        /// <summary>
        /// Gets or sets the image property.  Setting the image updates the items dimensions to the images width/height
        /// </summary>
        public ImageWrapper Image
        {
            get { return image; }

            set 
            {
                this.image = value;
                if (this.image != null)
                {
                    this.Width = this.image.Width;
                    this.Height = this.image.Height;
                }
                else
                { 
                    // With no image the size is cleared to 0x0, so no size from an earlier picture
                    // remains.
                    this.Width = 0;
                    this.Height = 0;
                }
            }
        }

        public override void Dispose()
        {
            this.image = null;
        }
        /// <summary>
        /// base render method just renders the image
        /// </summary>
        /// <param name="g"></param>
        public override void Render(Graphics g)
        {
            if (image != null && this.IsVisible)
            {
                GMap.NET.GPoint p = this.LocalPosition;
                // RenderOffset moves the drawing origin away from the anchor point. An offset of
                // (-5,-5) draws the top-left corner 5 px up and 5 px left of the coordinate.
                p.Offset(RenderOffset.X, RenderOffset.Y);
                Render(g, p.X, p.Y, this.Image.Width, this.Image.Height);
            }
        }
        /// <summary>
        /// Same as render from the IRenderable interface - added here so derived classes may use it
        /// </summary>
        /// <param name="g"></param>
        public virtual void Render(Graphics g, long x, long y, long width, long height)
        {
            if (Image != null && this.IsVisible)
            {
                // This resizes the shared wrapper before drawing, so Image.Width and Image.Height
                // report the last size drawn.
                Image.Width = (int)width;
                Image.Height = (int)height;
                Image.Render(g, x, y);
            }
        }
    }
}
