/*
 * Draws text along a line segment, and formats GPS coordinates as text. DrawStringOnLine can clip
 * or shrink the text against the segment length. It then takes an anchor on the segment from the
 * horizontal alignment, moves it by half the line width for the vertical alignment, and turns the
 * segment's direction into an angle in degrees. DrawRotatedString offsets the text around that
 * anchor and draws it under a translate-then-rotate transform.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Shared
{
    public static class GPSFormatter
    {
        public static string FormatGPSCoords(double lat, double lon)
        {
            return FormatGPSValue(lat) + ", " + FormatGPSValue(lon);
        }

        /// <summary>
        /// Always six decimal places, rounded, e.g. 12.3456789 becomes "12.345679". No format
        /// provider is passed, so the current culture picks the decimal separator, which can also
        /// be a comma.
        /// </summary>
        public static string FormatGPSValue(double latOrLon)
        {
            return String.Format("{0:0.000000}", latOrLon);
        }
    }

    public class DrawStringHelper
    {
        /// <summary>
        /// p1 and p2 may come in either order. With Clip, text wider than the segment is not drawn
        /// at all. With Resize, a smaller copy of the font is used instead. Any other mode draws at
        /// the given size.
        /// </summary>
        public static void DrawStringOnLine(Graphics g, string str, Font font, Color color, PointF p1, PointF p2, LineHAlign halign, LineVAlign valign, float lineWidth, DrawTextMode textMode)
        {
            SizeF textSize = new SizeF();
            if (textMode == DrawTextMode.Clip)
            {
                textSize = g.MeasureString(str, font);
                if (textSize.Width > Vector.Distance(p1, p2))
                    return;
            }
            else if (textMode == DrawTextMode.Resize)
            {
                textSize = g.MeasureString(str, font);
                float dist = Vector.Distance(p1, p2);
                if (textSize.Width > dist)
                {
                    // The target box is the segment length by the text's current height, both cut
                    // to whole pixels, e.g. a segment 73.8 long gives a width of 73.
                    float newSize = AutoScaleText.GetLargestFontSizeToFitRect(g, font, new Size((int)dist, (int)textSize.Height), str);
                    font = new Font(font.FontFamily, newSize, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
                }
            }

            // Sorting the endpoints by X gives the same direction and the same Left and Right
            // anchors whichever order p1 and p2 arrive in. When the X values are equal, p2 becomes
            // the left point.
            PointF leftp, rightp;
            if (p1.X < p2.X)
            {
                leftp = p1;
                rightp = p2;
            }
            else
            {
                leftp = p2;
                rightp = p1;
            }

            PointF normalInDir;
            // Coincident endpoints have no direction, so the text falls back to horizontal rather
            // than normalizing a zero-length vector.
            if (leftp == rightp)
            {
                normalInDir = new PointF(1, 0);
            }
            else
            {
                normalInDir = Vector.NormalizeVector(leftp, rightp);
            }
            PointF startUp = Vector.MakeVectorPointUp(normalInDir);
            // Converts the direction to degrees for RotateTransform, e.g. (0.707, 0.707) gives 45.
            // Because GDI+ has y growing downward, that angle turns the text clockwise on screen.
            float atan2 = (float)(Math.Atan2(normalInDir.Y, normalInDir.X) * 180 / Math.PI);
            float moveX = 0, moveY = 0;
            // The anchor is the left endpoint, the right endpoint or the midpoint, e.g. Center on
            // (0,0) and (100,20) gives (50,10).
            if (halign == LineHAlign.Left)
            {
                moveX = leftp.X;
                moveY = leftp.Y;
            }
            else if (halign == LineHAlign.Right)
            {
                moveX = rightp.X;
                moveY = rightp.Y;
            }
            else if (halign == LineHAlign.Center)
            {
                moveX = (leftp.X + rightp.X) / 2;
                moveY = (leftp.Y + rightp.Y) / 2;
            }

            // Top subtracts and Bottom adds half the line width along startUp, so a lineWidth of 4
            // moves the anchor 2 units. Middle leaves the anchor on the line.
            if (valign == LineVAlign.Top)
            {
                moveX -= startUp.X * lineWidth / 2;
                moveY -= startUp.Y * lineWidth / 2;
            }
            else if (valign == LineVAlign.Bottom)
            {
                moveX += startUp.X * lineWidth / 2;
                moveY += startUp.Y * lineWidth / 2;
            }

            DrawRotatedString(g, str, font, color, moveX, moveY, atan2, GetContentAlignment(halign, valign));
        }

        /// <summary>
        /// The vertical sense is flipped. Text aligned to the line's Top has its bottom edge on the
        /// anchor, so it sits outside the stroke, and Bottom puts the text's top edge there. Any
        /// pair outside the nine handled ones throws.
        /// </summary>
        static ContentAlignment GetContentAlignment(LineHAlign halign, LineVAlign valign)
        {
            if (halign == LineHAlign.Left)
            {
                if (valign == LineVAlign.Top)
                    return ContentAlignment.BottomLeft;
                else if (valign == LineVAlign.Middle)
                    return ContentAlignment.MiddleLeft;
                else if (valign == LineVAlign.Bottom)
                    return ContentAlignment.TopLeft;
            }
            else if (halign == LineHAlign.Center)
            {
                if (valign == LineVAlign.Top)
                    return ContentAlignment.BottomCenter;
                else if (valign == LineVAlign.Middle)
                    return ContentAlignment.MiddleCenter;
                else if (valign == LineVAlign.Bottom)
                    return ContentAlignment.TopCenter;
            }
            else if (halign == LineHAlign.Right)
            {
                if (valign == LineVAlign.Top)
                    return ContentAlignment.BottomRight;
                else if (valign == LineVAlign.Middle)
                    return ContentAlignment.MiddleRight;
                else if (valign == LineVAlign.Bottom)
                    return ContentAlignment.TopRight;
            }
            throw new Exception("Shouldnt get here");
        }

        /// <summary>
        /// align names the point of the text box that lands on (x, y). Offsets are worked out in
        /// the rotated frame, e.g. MiddleCenter with an 80 by 20 text draws at (-40, -10), which
        /// centres the box on the anchor.
        /// </summary>
        public static void DrawRotatedString(Graphics g, string str, Font font, Color color, float x, float y, float angle, ContentAlignment align)
        {
            SizeF textSize = g.MeasureString(str, font);

            float moveX = 0, moveY = 0;
            // vertical aligment
            switch (align)
            {
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomRight:
                    moveY -= textSize.Height;
                    break;
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleRight:
                    moveY -= textSize.Height / 2;
                    break;
            }

            // horizontal aligment
            switch (align)
            {
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    moveX -= textSize.Width;
                    break;
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    moveX -= textSize.Width / 2;
                    break;
            }


            // Translating first makes the rotation turn about the anchor rather than about the
            // graphics origin.
            g.TranslateTransform(x, y);
            g.RotateTransform(angle);
            g.DrawString(str, font, new System.Drawing.SolidBrush(color), moveX, moveY);
            // This clears the whole world transform, including any transform the caller had set
            // before the call.
            g.ResetTransform();
        }
    }
}
