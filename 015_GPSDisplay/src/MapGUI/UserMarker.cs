/*
 * Draws one GPS user on the map as a 20-pixel marker with the user's name centred above it. Each
 * Render first refreshes a snapshot of the user's state from the subscriber list and the GPS
 * status manager. It then draws the emergency symbol, the stop sign or a filled dot, in that order
 * of precedence. InvadateBounds reports the area these drawings cover so callers can repaint
 * exactly that region. It measures the name with a shared off-screen Graphics.
 */
using System.Drawing;
using DispatchCore.UserManager;
using GMap.NET.WindowsForms;
using GPSHandler;

namespace GPSDisplay.MapGUI
{
    /// <summary>
    /// A subscriber on the map: a dot in the marker's colour (grey when stale or unavailable), a stop sign when stopped,
    /// the emergency triangle in emergency mode, and the subscriber's name above it.
    /// </summary>
    public class UserMarker : AbstractMarkerGUI
    {
        public const int DEFAULT_Z_ORDER = 100;
        private const int SIZE = 20;

        private DispatchSubscriberList subscriberList;
        private SubscriberGPSStatusManager statusManager;
        private CachedUserState cachedState;
        private static readonly Font LABEL_FONT = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold);
        private static readonly StopSignRenderer stopRenderer = new StopSignRenderer(LABEL_FONT);
        private static readonly EmergencyRenderer emergencyRenderer = new EmergencyRenderer(LABEL_FONT);
        /// <summary>
        /// This Graphics, taken from a 1×1 bitmap, serves only for measuring text. All markers
        /// share it, so every use is under a lock.
        /// </summary>
        private static readonly Graphics measureGraphics = Graphics.FromImage(new Bitmap(1, 1));

        public UserMarker(GMapControl map, GPSUser gpsUser, DispatchSubscriberList subscriberList, SubscriberGPSStatusManager statusManager)
            : base(map)
        {
            GPSUser = gpsUser;
            this.subscriberList = subscriberList;
            this.statusManager = statusManager;
            State = UserMarkerState.Normal;
            Color = Color.RoyalBlue;
            ZOrder = DEFAULT_Z_ORDER;
            Width = SIZE;
            Height = SIZE;
            // With no fix yet, the marker keeps the base class's default position.
            if (gpsUser.MostRecentPoint != null)
                Position = gpsUser.MostRecentPoint.Point;
            UpdateImage();
        }

        public GPSUser GPSUser { get; private set; }
        public UserMarkerState State { get; set; }
        public Color Color { get; set; }
        public bool EmergencyMode { get; set; }

        public void SetGPSStatusManager(SubscriberGPSStatusManager statusManager)
        {
            this.statusManager = statusManager;
        }

        /// <summary>
        /// Takes the subscriber's current availability and stop state for the next render.
        /// </summary>
        public void UpdateImage()
        {
            DispatchSubscriberStatus status = subscriberList == null ? null : subscriberList.GetUserStatus(GPSUser.User);
            SubscriberGPSStatusEventArgs gpsStatus = statusManager == null ? null : statusManager.GetStatus(GPSUser.User);
            // A null subscriber list or an unknown user counts as available, and a null status
            // manager counts as not stopped. Either an unavailable status or a STALE GPS frequency
            // turns the dot grey.
            bool available = (status == null || status.IsAvailable) && GPSUser.GPSFrequencyStatus != GPSFrequency.STALE;
            cachedState = new CachedUserState(State, available, gpsStatus != null && gpsStatus.IsStopped, EmergencyMode);
        }

        /// <summary>
        /// The dot (with its outline) and the name above it, so a moved marker repaints its name at both places.
        /// </summary>
        public override Rectangle InvadateBounds
        {
            get
            {
                Rectangle dot = LocalBounds();
                RectangleF name;
                lock (measureGraphics)
                    name = GraphicsUtil.GetAccurateTextBounds(measureGraphics, GPSUser.User.ToString(), LABEL_FONT, NameAnchor(dot), TextHorizontalAlign.Center, TextVerticalAlign.Above);
                // For example, a dot at (100, 50, 20, 20) anchors the name at (110, 48). The union
                // of the dot and the text bounds is then widened by 2 pixels on each side.
                return Rectangle.Inflate(Rectangle.Union(dot, Rectangle.Round(name)), 2, 2);
            }
        }

        private static Point NameAnchor(Rectangle dot)
        {
            return new Point(dot.X + dot.Width / 2, dot.Y - 2);
        }

        public override void Render(Graphics g)
        {
            if (!IsVisible)
                return;
            // Refreshing here means a change of state shows on the next repaint even if nobody
            // called UpdateImage.
            UpdateImage();
            Rectangle r = LocalBounds();
            // Emergency wins over stopped, and both replace the dot, so the grey colour only
            // appears on a user who is not stopped.
            if (cachedState.IsEmergency)
                emergencyRenderer.Render(g, r.X, r.Y, r.Width, r.Height);
            else if (cachedState.IsStopped)
                stopRenderer.Render(g, r.X, r.Y, r.Width, r.Height);
            else
            {
                Color fill = cachedState.IsAvailable ? Color : Color.Gray;
                using (Brush b = new SolidBrush(fill))
                    g.FillEllipse(b, r);
                // The colours mark State: Normal gets a black outline and a black name; any other
                // state gets a white outline and a royal blue name.
                using (Pen p = new Pen(State == UserMarkerState.Normal ? Color.Black : Color.White, 2f))
                    g.DrawEllipse(p, r);
            }
            string name = GPSUser.User.ToString();
            GraphicsUtil.DrawAccurateText(g, name, LABEL_FONT, State == UserMarkerState.Normal ? Brushes.Black : Brushes.RoyalBlue,
                NameAnchor(r), TextHorizontalAlign.Center, TextVerticalAlign.Above);
        }
    }
}
