/*
 * Builds GraphicsPath outlines of rectangles with any chosen set of rounded corners. All overloads
 * funnel into the six-argument Create, filling in a default radius of 5 and all four corners.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using System;

namespace Shared
{
    public static class RoundedRectangle
    {
        /// <summary>
        /// Each value is a single bit so corners combine with |; All is 15, all four bits together.
        /// </summary>
        public enum RectangleCorners
        {
            None = 0,
            TopLeft = 1,
            TopRight = 2,
            BottomLeft = 4,
            BottomRight = 8,
            All = 15
        }

        public static GraphicsPath Create(float x, float y, float width, float height, float radius, RectangleCorners corners)
        {
            // If corner radius is less than one, 
            // return the original rectangle 
            float diameter = Math.Min(width, height) / 2;

            // The radius is capped at half the shorter side. Example: 40 by 10 with radius 8 gives
            // a cap of 5, so the radius becomes 5 and the short ends are fully round.
            if (radius > diameter) radius = diameter;

            GraphicsPath path = new GraphicsPath();
            if (radius < 1)
            {
                path.AddRectangle(new RectangleF(x, y, width, height));
            }
            else
            {
                // Return rectangle with elliptical corners            
    
                // If any of the corners are flagged for rounded then make the path.AddArc, otherwise
                // make the path.AddLine. 
            
                // Determine X and Y pos of the corners... 
                float xw = x + width;
                // Example with x 0, y 0, width 100, height 50, radius 10: xw 100, yh 50, xwr 90,
                // yhr 40, xr 10, yr 10, r2 20, xwr2 80, yhr2 30.
                float yh = y + height;
                float xwr = xw - radius;
                float yhr = yh - radius;
                float xr = x + radius;
                float yr = y + radius;
                float r2 = radius*2.0f;
                float xwr2 = xw - r2;
                float yhr2 = yh - r2;

                // The outline is traced clockwise from the left edge at yr: top-left, top edge,
                // top-right, right edge, bottom-right, bottom edge, bottom-left, left edge. Within
                // one figure GDI+ joins each segment to the end of the previous one.
                path.StartFigure();
            
                // Top Left Corner
                if ((int)(corners & RectangleCorners.TopLeft) == (int)RectangleCorners.TopLeft)
                    path.AddArc(x, y, r2, r2, 180, 90);
                else {
                    // A square corner is two lines meeting at the corner point, ending where the
                    // arc would have ended so the next edge lines up.
                    path.AddLine(x, yr, x, y);
                    path.AddLine(x, y, xr, y);
                }
            
                // Top Right Corner
                path.AddLine(xr, y, xwr, y);
            
                // Angles are degrees clockwise from the positive x axis, as y grows downward; this
                // arc sweeps from 270 (top) to the right side inside the r2 by r2 box at the
                // top-right corner.
                if ((int)(corners & RectangleCorners.TopRight) == (int)RectangleCorners.TopRight)
                    path.AddArc(xwr2, y, r2, r2, 270, 90);
                else {
                    path.AddLine(xwr, y, xw, y);
                    path.AddLine(xw, y, xw, yr);
                }
            
                // Bottom Right Corner
                path.AddLine(xw, yr, xw, yhr);

                if ((int)(corners & RectangleCorners.BottomRight) == (int)RectangleCorners.BottomRight)
                    path.AddArc(xwr2, yhr2, r2, r2, 0, 90);
                else {
                    path.AddLine(xw, yhr, xw, yh);
                    path.AddLine(xw, yh, xwr, yh);
                }
            
                // Bottom Left Corner
                path.AddLine(xwr, yh, xr, yh);

                if ((int)(corners & RectangleCorners.BottomLeft) == (int)RectangleCorners.BottomLeft)
                    path.AddArc(x, yhr2, r2, r2, 90, 90);
                else {
                    path.AddLine(xr, yh, x, yh);
                    path.AddLine(x, yh, x, yhr);
                }

                // Runs the left edge back up to the start point; CloseFigure then seals the
                // outline for filling.
                path.AddLine(x, yhr, x, yr);
            
                path.CloseFigure();
            }

            return path;
        }

        public static GraphicsPath Create(Rectangle rect, float radius, RectangleCorners c)
        {
            return Create((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height, radius, c);
        }

        public static GraphicsPath Create(float x, float y, float width, float height, float radius)
        {
            return Create(x, y, width, height, radius, RectangleCorners.All);
        }

        public static GraphicsPath Create(RectangleF rect, float radius)
        {
            return Create(rect.X, rect.Y, rect.Width, rect.Height, radius);
        }

        public static GraphicsPath Create(float x, float y, float width, float height)
        {
            // Without a radius the default is 5 units, with all corners rounded.
            return Create(x, y, width, height, 5);
        }

        public static GraphicsPath Create(RectangleF rect)
        {
            return Create(rect.X, rect.Y, rect.Width, rect.Height);
        }
    }
}
