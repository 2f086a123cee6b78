// Stand-in for XPTable's event arguments and handlers (XPTable is not served by NuGet).
using System;
using System.Drawing;
using System.Windows.Forms;
using XPTable.Models;

namespace XPTable.Events
{
    public delegate void CellMouseEventHandler(object sender, CellMouseEventArgs e);

    public delegate void CellFocusEventHandler(object sender, CellFocusEventArgs e);

    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

    public delegate void CellCheckBoxEventHandler(object sender, CellCheckBoxEventArgs e);

    /// <summary>
    /// A mouse event on a cell; Location is in table coordinates, Row is the row's index.
    /// </summary>
    public class CellMouseEventArgs : MouseEventArgs
    {
        public CellMouseEventArgs(Cell cell, int row, int column, MouseEventArgs e)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            Cell = cell;
            Row = row;
            Column = column;
        }

        public Cell Cell { get; private set; }

        public int Row { get; private set; }

        public int Column { get; private set; }
    }

    /// <summary>
    /// An event on a cell; Row is the row's index.
    /// </summary>
    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(Cell cell, int row, int column)
        {
            Cell = cell;
            Row = row;
            Column = column;
        }

        public Cell Cell { get; private set; }

        public int Row { get; private set; }

        public int Column { get; private set; }
    }

    /// <summary>
    /// A cell that has become the focused cell.
    /// </summary>
    public class CellFocusEventArgs : CellEventArgs
    {
        public CellFocusEventArgs(Cell cell, int row, int column) : base(cell, row, column)
        {
        }
    }

    /// <summary>
    /// A check-box cell the user has ticked or unticked.
    /// </summary>
    public class CellCheckBoxEventArgs : CellEventArgs
    {
        public CellCheckBoxEventArgs(Cell cell, int row, int column) : base(cell, row, column)
        {
        }
    }

    /// <summary>
    /// The selection has changed; the rows now selected.
    /// </summary>
    public class SelectionEventArgs : EventArgs
    {
        public SelectionEventArgs(Row[] selectedItems)
        {
            SelectedItems = selectedItems;
        }

        public Row[] SelectedItems { get; private set; }
    }

    /// <summary>
    /// What a cell renderer needs to paint one cell.
    /// </summary>
    public class PaintCellEventArgs : EventArgs
    {
        public PaintCellEventArgs(Graphics graphics, Cell cell, Table table, int row, int column, Rectangle cellRect, bool selected)
        {
            Graphics = graphics;
            Cell = cell;
            Table = table;
            Row = row;
            Column = column;
            CellRect = cellRect;
            Selected = selected;
        }

        public Graphics Graphics { get; private set; }

        public Cell Cell { get; private set; }

        public Table Table { get; private set; }

        public int Row { get; private set; }

        public int Column { get; private set; }

        /// <summary>
        /// The whole cell, padding included, in table coordinates.
        /// </summary>
        public Rectangle CellRect { get; private set; }

        public bool Selected { get; private set; }
    }
}
