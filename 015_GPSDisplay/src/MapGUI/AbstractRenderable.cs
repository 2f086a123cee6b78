using System.Drawing;
using GMap.NET.WindowsForms;

namespace GPSDisplay.MapGUI
{
    /// <summary>
    /// Base of the map's drawable items: the map it draws on, visibility and z-order.
    /// </summary>
    public abstract class AbstractRenderable : IRenderable
    {
        private GMapControl map;
        private bool isVisible = true;
        private int zOrder;

        public AbstractRenderable(GMapControl map)
        {
            this.map = map;
        }

        public GMapControl Map
        {
            get { return map; }
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }

        public int ZOrder
        {
            get { return zOrder; }
            set { zOrder = value; }
        }

        public abstract Rectangle InvadateBounds { get; }

        public virtual bool Contains(int x, int y)
        {
            return IsVisible && InvadateBounds.Contains(x, y);
        }

        public abstract void Render(Graphics g);

        public virtual void Dispose()
        {
        }
    }
}
