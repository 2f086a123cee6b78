using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Selravel.Util.RoundedRectangle
{
    /// <summary>
    /// Which corners of a RoundPanel are rounded; combine with |.
    /// </summary>
    [Flags]
    public enum RectangleCorners
    {
        None = 0,
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 4,
        BottomRight = 8,
        All = 15
    }

    /// <summary>
    /// A solid fill. Color.Empty fills nothing visible.
    /// </summary>
    public class FillStyle
    {
        private Color color;

        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        public virtual Brush CreateBrush()
        {
            return new SolidBrush(color);
        }
    }

    /// <summary>
    /// A linear gradient through Colors at Positions (0 to 1), at Angle degrees over Rectangle.
    /// </summary>
    public class GradientFillStyle : FillStyle
    {
        private float angle;
        private Color[] colors = new Color[0];
        private float[] positions = new float[0];
        private Rectangle rectangle;

        public float Angle
        {
            get { return angle; }
            set { angle = value; }
        }

        public Color[] Colors
        {
            get { return colors; }
            set { colors = value; }
        }

        public float[] Positions
        {
            get { return positions; }
            set { positions = value; }
        }

        public Rectangle Rectangle
        {
            get { return rectangle; }
            set { rectangle = value; }
        }

        public override Brush CreateBrush()
        {
            // A gradient needs two stops and an area; anything less falls back to the solid colour.
            if (colors.Length < 2 || colors.Length != positions.Length || rectangle.Width <= 0 || rectangle.Height <= 0)
                return base.CreateBrush();
            LinearGradientBrush brush = new LinearGradientBrush(rectangle, colors[0], colors[colors.Length - 1], angle);
            ColorBlend blend = new ColorBlend(colors.Length);
            blend.Colors = colors;
            blend.Positions = positions;
            brush.InterpolationColors = blend;
            return brush;
        }
    }
}
