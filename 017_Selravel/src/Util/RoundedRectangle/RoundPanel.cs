using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Selravel.Util.RoundedRectangle
{
    /// <summary>
    /// A panel drawn as a rounded rectangle: a filled back and a border of BorderWidth, each a
    /// solid or gradient fill. StyleEnabled is used while the panel is enabled, StyleDisabled
    /// otherwise.
    /// </summary>
    public class RoundPanel : Panel
    {
        public class RoundedRectangleStyle
        {
            private FillStyle backStyle = new FillStyle();
            private FillStyle borderStyle = new FillStyle();
            private float borderWidth = 1;
            private RectangleCorners corners = RectangleCorners.All;
            private float radius = 2;

            public FillStyle BackStyle
            {
                get { return backStyle; }
                set { backStyle = value; }
            }

            public FillStyle BorderStyle
            {
                get { return borderStyle; }
                set { borderStyle = value; }
            }

            public float BorderWidth
            {
                get { return borderWidth; }
                set { borderWidth = value; }
            }

            public RectangleCorners Corners
            {
                get { return corners; }
                set { corners = value; }
            }

            public float Radius
            {
                get { return radius; }
                set { radius = value; }
            }
        }

        private RoundedRectangleStyle styleEnabled = new RoundedRectangleStyle();
        private RoundedRectangleStyle styleDisabled = new RoundedRectangleStyle();

        public RoundPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint, true);
        }

        public RoundedRectangleStyle StyleEnabled
        {
            get { return styleEnabled; }
            set { styleEnabled = value; Invalidate(); }
        }

        public RoundedRectangleStyle StyleDisabled
        {
            get { return styleDisabled; }
            set { styleDisabled = value; Invalidate(); }
        }

        protected override void OnEnabledChanged(System.EventArgs e)
        {
            Invalidate();
            base.OnEnabledChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            RoundedRectangleStyle style = Enabled ? styleEnabled : styleDisabled;
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Shared.RoundedRectangle.RectangleCorners corners = (Shared.RoundedRectangle.RectangleCorners)style.Corners;
            float w = style.BorderWidth;

            // The border is the ring between the outer outline and the back, inset by BorderWidth.
            using (GraphicsPath outer = Shared.RoundedRectangle.Create(0, 0, Width - 1, Height - 1, style.Radius, corners))
            using (GraphicsPath inner = Shared.RoundedRectangle.Create(w, w, Width - 1 - 2 * w, Height - 1 - 2 * w, style.Radius - w, corners))
            using (Brush border = style.BorderStyle.CreateBrush())
            using (Brush back = style.BackStyle.CreateBrush())
            using (Region ring = new Region(outer)) {
                ring.Exclude(inner);
                g.FillRegion(border, ring);
                g.FillPath(back, inner);
            }
            base.OnPaint(e);
        }
    }
}
