using System;
using System.Drawing;

namespace Shared
{
    /// <summary>
    /// Plane vector helpers for drawing along a line.
    /// </summary>
    public static class Vector
    {
        public static float Distance(PointF p1, PointF p2)
        {
            float dx = p2.X - p1.X;
            float dy = p2.Y - p1.Y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// The unit vector pointing from p1 to p2; p1 and p2 must differ.
        /// </summary>
        public static PointF NormalizeVector(PointF p1, PointF p2)
        {
            float dist = Distance(p1, p2);
            return new PointF((p2.X - p1.X) / dist, (p2.Y - p1.Y) / dist);
        }

        /// <summary>
        /// The perpendicular of a unit vector, turned so that its Y is not negative.
        /// </summary>
        public static PointF MakeVectorPointUp(PointF v)
        {
            PointF up = new PointF(-v.Y, v.X);
            if (up.Y < 0)
            {
                up = new PointF(-up.X, -up.Y);
            }
            return up;
        }
    }
}
