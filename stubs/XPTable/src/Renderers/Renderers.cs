// Stand-in for XPTable's cell and header renderers (XPTable is not served by NuGet).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using XPTable.Events;
using XPTable.Models;

namespace XPTable.Renderers
{
    /// <summary>
    /// Paints the cells of a column.
    /// </summary>
    public interface ICellRenderer
    {
        /// <summary>
        /// Font for the cell text; when null, the table's font.
        /// </summary>
        Font Font { get; set; }

        void PaintCell(PaintCellEventArgs e);
    }

    /// <summary>
    /// Base of the cell renderers: paints the cell's background, then its content inside the
    /// cell's padding (ClientRectangle).
    /// </summary>
    public abstract class CellRenderer : ICellRenderer
    {
        protected CellRenderer()
        {
        }

        public Font Font { get; set; }

        /// <summary>
        /// The cell being painted, less its padding.
        /// </summary>
        public Rectangle ClientRectangle { get; protected set; }

        public void PaintCell(PaintCellEventArgs e)
        {
            Rectangle r = e.CellRect;
            CellPadding p = e.Cell == null ? new CellPadding() : e.Cell.Padding;
            ClientRectangle = new Rectangle(r.X + p.Left, r.Y + p.Top,
                Math.Max(0, r.Width - p.Left - p.Right), Math.Max(0, r.Height - p.Top - p.Bottom));
            OnPaintBackground(e);
            OnPaint(e);
        }

        /// <summary>
        /// Fills the cell with the selection colour, the row's colour or the table's.
        /// </summary>
        protected virtual void OnPaintBackground(PaintCellEventArgs e)
        {
            using (Brush b = new SolidBrush(e.Table.GetCellBackColor(e.Row, e.Column, e.Selected)))
            {
                e.Graphics.FillRectangle(b, e.CellRect);
            }
        }

        protected virtual void OnPaint(PaintCellEventArgs e)
        {
        }

        protected Font GetFont(PaintCellEventArgs e)
        {
            return Font ?? e.Table.Font;
        }

        protected Color GetForeColor(PaintCellEventArgs e)
        {
            if (e.Selected)
            {
                return e.Table.Focused ? e.Table.SelectionForeColor : e.Table.UnfocusedSelectionForeColor;
            }
            if (e.Cell != null && !e.Cell.ForeColor.IsEmpty)
            {
                return e.Cell.ForeColor;
            }
            return e.Table.ForeColor;
        }
    }

    /// <summary>
    /// Paints a cell's text, wrapped when the table has word wrap on.
    /// </summary>
    public class TextCellRenderer : CellRenderer
    {
        protected override void OnPaint(PaintCellEventArgs e)
        {
            if (e.Cell != null)
            {
                DrawText(e, e.Cell.Text, ClientRectangle);
            }
        }

        protected void DrawText(PaintCellEventArgs e, string text, Rectangle r)
        {
            if (string.IsNullOrEmpty(text) || r.Width <= 0)
            {
                return;
            }
            TextColumn column = e.Table.ColumnModel.Columns[e.Column] as TextColumn;
            using (StringFormat f = new StringFormat())
            using (Brush b = new SolidBrush(GetForeColor(e)))
            {
                f.LineAlignment = StringAlignment.Center;
                if (!e.Table.EnableWordWrap)
                {
                    f.FormatFlags |= StringFormatFlags.NoWrap;
                }
                f.Trimming = column != null && !column.IsTextTrimmed ? StringTrimming.None : StringTrimming.EllipsisCharacter;
                e.Graphics.DrawString(text, GetFont(e), b, r, f);
            }
        }
    }

    /// <summary>
    /// Paints a cell's image, fitted to the row height, and then its text.
    /// </summary>
    public class ImageCellRenderer : TextCellRenderer
    {
        protected override void OnPaint(PaintCellEventArgs e)
        {
            if (e.Cell == null)
            {
                return;
            }
            Rectangle r = ClientRectangle;
            Image image = e.Cell.Image;
            if (image != null && r.Height > 2)
            {
                int side = Math.Min(r.Height - 2, Math.Max(image.Width, image.Height));
                e.Graphics.DrawImage(image, new Rectangle(r.X + 1, r.Y + (r.Height - side) / 2, side, side));
                r = new Rectangle(r.X + side + 4, r.Y, Math.Max(0, r.Width - side - 4), r.Height);
            }
            DrawText(e, e.Cell.Text, r);
        }
    }

    /// <summary>
    /// Paints a cell's check box in the middle of the cell.
    /// </summary>
    public class CheckBoxCellRenderer : CellRenderer
    {
        protected override void OnPaint(PaintCellEventArgs e)
        {
            Rectangle r = ClientRectangle;
            int side = Math.Min(13, r.Height - 2);
            if (e.Cell != null && side > 0 && r.Width >= side)
            {
                ControlPaint.DrawCheckBox(e.Graphics, r.X + (r.Width - side) / 2, r.Y + (r.Height - side) / 2, side, side,
                    e.Cell.Checked ? ButtonState.Checked : ButtonState.Normal);
            }
        }
    }

    /// <summary>
    /// Paints a column header: background, title and, on the sorted column, an arrow.
    /// </summary>
    public class HeaderRenderer
    {
        public void PaintHeader(Graphics g, Rectangle bounds, Column column, Font font, bool sorted, SortOrder order)
        {
            PaintBackground(g, bounds);
            if (column == null)
            {
                return;
            }
            Rectangle text = new Rectangle(bounds.X + 4, bounds.Y, Math.Max(0, bounds.Width - (sorted ? 18 : 6)), bounds.Height);
            using (StringFormat f = new StringFormat(StringFormatFlags.NoWrap))
            {
                f.LineAlignment = StringAlignment.Center;
                f.Trimming = StringTrimming.EllipsisCharacter;
                g.DrawString(column.Text ?? "", font, SystemBrushes.ControlText, text, f);
            }
            if (sorted && order != SortOrder.None && bounds.Width > 18)
            {
                int x = bounds.Right - 12;
                int y = bounds.Y + bounds.Height / 2;
                Point[] arrow = order == SortOrder.Ascending
                    ? new Point[] { new Point(x - 4, y + 2), new Point(x + 4, y + 2), new Point(x, y - 2) }
                    : new Point[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) };
                g.FillPolygon(SystemBrushes.ControlDark, arrow);
            }
        }

        protected virtual void PaintBackground(Graphics g, Rectangle bounds)
        {
            g.FillRectangle(SystemBrushes.Control, bounds);
            DrawEdges(g, bounds, SystemColors.ControlDark);
        }

        protected static void DrawEdges(Graphics g, Rectangle bounds, Color color)
        {
            using (Pen p = new Pen(color))
            {
                g.DrawLine(p, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
                g.DrawLine(p, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
            }
        }
    }

    /// <summary>
    /// Header with a top-to-bottom gradient; edgeColor (or, when empty, the control-dark colour)
    /// draws the lines between headers.
    /// </summary>
    public class GradientHeaderRenderer : HeaderRenderer
    {
        private readonly Color startColor;
        private readonly Color endColor;
        private readonly Color edgeColor;

        public GradientHeaderRenderer(Color startColor, Color endColor, Color edgeColor)
        {
            this.startColor = startColor;
            this.endColor = endColor;
            this.edgeColor = edgeColor;
        }

        protected override void PaintBackground(Graphics g, Rectangle bounds)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }
            using (Brush b = new LinearGradientBrush(bounds, startColor, endColor, LinearGradientMode.Vertical))
            {
                g.FillRectangle(b, bounds);
            }
            DrawEdges(g, bounds, edgeColor.IsEmpty ? SystemColors.ControlDark : edgeColor);
        }
    }

    /// <summary>
    /// Colour of the drag-and-drop insertion mark (the stand-in drags no rows).
    /// </summary>
    public class DragDropRenderer
    {
        public DragDropRenderer()
        {
            ForeColor = Color.Red;
        }

        public Color ForeColor { get; set; }
    }
}
