using System;
using System.Windows.Forms;
using System.Drawing;

using GMap.NET.WindowsForms;
using GMap.NET;
using GMap.NET.WindowsForms.Markers;

namespace GPSDisplay.MapGUI
{
    /// <summary>
    /// A marker (icon and text) with additional settable fields
    /// </summary>
    public class LabeledMarkerGUI : MarkerGUI
    {
        private object tag;
        private string text;
        private TextStyle textStyle;
        private Padding textPadding;
        /// <summary>
        /// A fixed 4 px of horizontal space is added on each side of the label text; no space is
        /// added above or below.
        /// </summary>
        private static Padding PADDING = new Padding(4, 0, 4, 0);
        
        /// <summary>
        /// Cached for efficiency, not as a public api
        /// </summary>
        private Rectangle cachedNameBounds = new Rectangle();


        public LabeledMarkerGUI(GMapControl map, ImageWrapper wrapper)
            : base(map, wrapper)
        {
            TextPadding = new Padding();
            Text = "";
            TextStyle = new TextStyle();
        }


        /// <summary>
        /// User defined data can be tagged on here
        /// </summary>
        public object Tag
        {
            get { return tag; }
            set { this.tag = value; }
        }

        public string Text
        {
            get { return text; }
            set { this.text = value; }
        }

        /// <summary>
        /// How to draw the text
        /// </summary>
        public TextStyle TextStyle
        {
            get { return textStyle; }
            set { this.textStyle = value; }
        }

        /// <summary>
        /// Padding to apply around the text background
        /// </summary>
        public Padding TextPadding
        {
            get { return textPadding; }
            set { this.textPadding = value; }
        }
        /// <summary>
        /// Name bounds - in screen relative points x and y within the bounds are within the text background
        /// </summary>
        public Rectangle NameBounds
        {
            // Only updated when a non-empty Text is rendered. Before the first render it is an
            // empty rectangle, and after the marker moves it stays out of date until the next
            // render.
            get { return cachedNameBounds; }
        }

        /// <summary>
        /// Calculates the bounds for the text
        /// </summary>
        private Rectangle CalculateNameBounds(Graphics g, string text)
        {
            // The text is anchored at its bottom centre and placed above that point, so the label
            // sits over the marker.
            RectangleF fBounds = GraphicsUtil.GetAccurateTextBounds(g, text, TextStyle.Font, GetLocationOfBottomCenterOfText(), TextHorizontalAlign.Center, TextVerticalAlign.Above);
            Rectangle bounds = new Rectangle((int)fBounds.Left, (int)fBounds.Top, (int)fBounds.Width, (int)fBounds.Height);
            cachedNameBounds = GraphicsUtil.ExpandRectangleByPadding(bounds, PADDING);
            return cachedNameBounds;
        }

        /// <summary>
        /// Gets the location of the bottom middle of the text
        /// </summary>
        /// <returns></returns>
        private Point GetLocationOfBottomCenterOfText()
        {
            //Translate the marker to the correct local position
            GMap.NET.GPoint pos = this.LocalPosition;
            // Example: LocalPosition.Y 200 and RenderOffset.Y -20 give 200 - 20 - 0 - 3 = 177. The
            // text bottom is then 3 px above the top of the drawn image.
            return new Point((int)pos.X, (int)(pos.Y + this.RenderOffset.Y - PADDING.Bottom - 3));
        }

        /// <summary>
        /// Gets or sets the radius (only valid if fence is a circle)
        /// </summary>
        public double Radius
        {
            get 
            {
                // Tag must be a PlacemarkerDataWrapper with a fence. If it is not, the cast yields
                // null and the next dereference throws.
                var data = Tag as PlacemarkerDataWrapper;
                var circle = data.fenceLogic.Fence as GPSHandler.CircleGeoFence; //Throws an exception if not a circle fence
                return circle.RadiusKm;
            }
            set
            {
                var data = Tag as PlacemarkerDataWrapper;
                var circle = data.fenceLogic.Fence as GPSHandler.CircleGeoFence;
                // This changes the fence object itself, and the next render draws the circle at
                // the new radius.
                circle.RadiusKm = value;
            }
        }

        /// <summary>
        /// Renders the custom labeled image marker (overloaded again for derived classes)
        /// </summary>
        public override void Render(Graphics g, long x, long y, long width, long height)
        {
            //Draw the fence around the placemarker
            if (Tag is PlacemarkerDataWrapper)
            {
                // The fence circle is drawn before the icon and label so that they paint over it.
                var data = Tag as PlacemarkerDataWrapper;
                if (data.fenceLogic != null)
                {
                    if (data.fenceLogic.Fence is GPSHandler.CircleGeoFence)
                    {
                        var circle = data.fenceLogic.Fence as GPSHandler.CircleGeoFence;
                        DrawMarkerRadiusCircle(g, this.Position, circle.RadiusKm);
                    }
                    else
                    {
                        // Any non-circle fence makes every render of this marker throw.
                        throw new Exception("Geofence is not a CircleGeoFence");
                    }
                }
            }
            //First draw the base marker
            base.Render(g, x, y, width, height);
            //Now if text has been set, draw it
            if (!String.IsNullOrEmpty(this.Text))
            {
                //First compute text bounds
                Rectangle bounds = CalculateNameBounds(g, this.Text);
                var backPath = GraphicsUtil.ConstructRoundRectangle(bounds, 1000);
                //Draw the background of the text box
                g.FillPath(this.TextStyle.BackBrush, backPath);
                // The background is filled and outlined before the text is drawn, so the text
                // stays on top.
                g.DrawPath(TextStyle.Stroke, backPath);
                RectangleF size = GraphicsUtil.AccurateMeasureString(g, this.Text, this.TextStyle.Font);
                // The same anchor is used as for the bounds, so the text lands inside its
                // background.
                GraphicsUtil.DrawAccurateText(g, this.Text, this.TextStyle.Font, new SolidBrush(this.TextStyle.ForeColor), GetLocationOfBottomCenterOfText(), TextHorizontalAlign.Center, TextVerticalAlign.Above);
            }
        }

        /// <summary>
        /// Draws a circle around the given location to denote a certain radius distance
        /// </summary>
        /// <param name="g"></param>
        /// <param name="center"></param>
        /// <param name="radiusKm"></param>
        private void DrawMarkerRadiusCircle(Graphics g, GMap.NET.PointLatLng center, double radiusKm)
        {
            // Gives metres per pixel at this latitude. The zoom is truncated to an integer, so a
            // fractional zoom uses the lower level's scale.
            double groundResolution = Map.MapProvider.Projection.GetGroundResolution((int)Map.Zoom, center.Lat);
            double radiusInMeters = radiusKm * 1000;

            // Example: 0.5 km at 2 m per pixel gives 500 / 2 = 250 px.
            float radiusInPixels = (float)(radiusInMeters / groundResolution);


            GMap.NET.GPoint p = this.Map.FromLatLngToLocal(center);
            //Draw a semi-transparent circle around the radius
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            // The bounding box starts one radius up and left of the centre and spans one diameter
            // each way.
            path.AddEllipse(p.X - radiusInPixels, p.Y - radiusInPixels, radiusInPixels * 2, radiusInPixels * 2);
            
            //Create drop shadow outside of path
            g.ExcludeClip(new Region(path));
            Brush shadowBrush = new SolidBrush(Color.FromArgb(30, 0, 0, 0));
            int offset = 4;
            // The shadow is the same ellipse shifted 4 px right and down.
            g.FillEllipse(shadowBrush, p.X - radiusInPixels + offset, p.Y - radiusInPixels + offset, radiusInPixels * 2, radiusInPixels * 2);
            // This removes all clipping from g, not just the exclusion made above.
            g.ResetClip();
            
            Pen pen = new Pen(Color.Gray, 2);
            // An alpha of 100 out of 255 lets the map show through the white fill.
            Brush brush = new SolidBrush(Color.FromArgb(100, Color.White));
            g.FillEllipse(brush, p.X - radiusInPixels, p.Y - radiusInPixels, radiusInPixels * 2, radiusInPixels * 2);
            g.DrawEllipse(pen, p.X - radiusInPixels, p.Y - radiusInPixels, radiusInPixels * 2, radiusInPixels * 2);
        }
    }
}
