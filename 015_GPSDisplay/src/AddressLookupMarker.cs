using System.Drawing;
using System.Drawing.Drawing2D;
using GMap.NET;
using GMap.NET.WindowsForms;
using GPSDisplay.MapGUI;
using GPSHandler;

namespace GPSDisplay
{
    /// <summary>
    /// The looked-up address on the map: a labelled pin, and an arrow from it to the chosen subscriber with the
    /// distance as its text.
    /// </summary>
    public class AddressLookupMarker : LabeledMarkerGUI
    {
        public AddressLookupMarker(GMapControl map)
            : base(map, new ImageWrapper(SelvoRix.CommonImages.GetMapBubble(SelvoRix.MapBubble.RED)))
        {
            RenderOffset = new Point(-Width / 2, -Height);
            ZOrder = 1000;
        }

        public SubscriberGPSStatusEventArgs ArrowToPosition { get; set; }

        public string ArrowText { get; set; }

        public override Rectangle InvadateBounds
        {
            get { return ArrowToPosition == null ? base.InvadateBounds : Map.ClientRectangle; }
        }

        public override void Render(Graphics g)
        {
            SubscriberGPSStatusEventArgs target = ArrowToPosition;
            if (target != null && IsVisible)
            {
                GPoint from = Map.FromLatLngToLocal(Position);
                GPoint to = Map.FromLatLngToLocal(new PointLatLng(target.Lat, target.Lon));
                using (Pen pen = new Pen(Color.RoyalBlue, 3f))
                {
                    pen.CustomEndCap = new AdjustableArrowCap(4, 4);
                    g.DrawLine(pen, from.X, from.Y, to.X, to.Y);
                }
                if (!string.IsNullOrEmpty(ArrowText))
                    g.DrawString(ArrowText, SystemFonts.DefaultFont, Brushes.Black, (from.X + to.X) / 2f, (from.Y + to.Y) / 2f);
            }
            base.Render(g);
        }
    }
}
