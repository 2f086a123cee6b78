using System.Drawing;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.WindowsForms;
using SelvoRix;

namespace GPSDisplay
{
    /// <summary>
    /// Fixed map values: CENTER_OF_USA has the latitude in X and the longitude in Y.
    /// </summary>
    public static class Constants
    {
        public static readonly PointF CENTER_OF_USA = new PointF(39.8283f, -98.5795f);

        /// <summary>
        /// The screen rectangle in map coordinates.
        /// </summary>
        public static RectLatLng LocalToGlobal(GMapControl map, Rectangle rect)
        {
            PointLatLng topLeft = map.FromLocalToLatLng(rect.Left, rect.Top);
            PointLatLng bottomRight = map.FromLocalToLatLng(rect.Right, rect.Bottom);
            return RectLatLng.FromLTRB(topLeft.Lng, topLeft.Lat, bottomRight.Lng, bottomRight.Lat);
        }
    }

    /// <summary>
    /// A placemarker and the circle fence drawn around it.
    /// </summary>
    public class PlacemarkerDataWrapper
    {
        public PlacemarkerData placemarkerData;
        public GPSHandler.AbstractFenceConditionLogic fenceLogic;

        public PlacemarkerDataWrapper(PlacemarkerData placemarkerData, GPSHandler.AbstractFenceConditionLogic fenceLogic)
        {
            this.placemarkerData = placemarkerData;
            this.fenceLogic = fenceLogic;
        }
    }

    /// <summary>
    /// Draws the map's tooltips itself; it keeps the WinForms ToolTip whose text and look it takes.
    /// </summary>
    public class ToolTipRenderer
    {
        private readonly ToolTip tooltip;

        public ToolTipRenderer(ToolTip tooltip)
        {
            this.tooltip = tooltip;
        }
    }

    /// <summary>
    /// The Google Street View address for a point.
    /// </summary>
    public class GoogleStreetViewURLBuilder
    {
        public double Lat { get; set; }
        public double Lon { get; set; }

        public string URL
        {
            get
            {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "https://www.google.com/maps/@?api=1&map_action=pano&viewpoint={0},{1}", Lat, Lon);
            }
        }
    }

    /// <summary>
    /// Shows a web page (Street View) in a browser control.
    /// </summary>
    public class StreetViewForm : Form
    {
        private readonly WebBrowser browser;

        public StreetViewForm()
        {
            Text = "Street View";
            Size = new Size(800, 600);
            browser = new WebBrowser();
            browser.Dock = DockStyle.Fill;
            Controls.Add(browser);
        }

        public void GoToUrl(string url)
        {
            browser.Navigate(url);
        }
    }
}
