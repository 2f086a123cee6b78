// Stand-in for XPTable's TableModel and its cell selection (XPTable is not served by NuGet).
using System;
using System.Collections.Generic;

namespace XPTable.Models
{
    /// <summary>
    /// The rows a Table shows, their default height and which of their cells are selected.
    /// </summary>
    public class TableModel
    {
        private int rowHeight = 15;

        public TableModel()
        {
            Rows = new RowCollection(this);
            Selections = new Selection(this);
        }

        /// <summary>
        /// Every row in display order, each row's sub-rows right after it.
        /// </summary>
        public RowCollection Rows { get; private set; }

        public Selection Selections { get; private set; }

        public int RowHeight
        {
            get { return rowHeight; }
            set
            {
                rowHeight = value;
                Changed();
            }
        }

        internal Table Table { get; set; }

        internal void Changed()
        {
            if (Table != null)
            {
                Table.ModelChanged();
            }
        }
    }

    /// <summary>
    /// Selected cells, kept per row as column ranges so a selection follows its rows when they are
    /// sorted.
    /// </summary>
    public class Selection
    {
        private readonly TableModel model;
        private readonly List<KeyValuePair<Row, int[]>> ranges = new List<KeyValuePair<Row, int[]>>();

        internal Selection(TableModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// Replaces the selection with the cells from (row1, col1) to (row2, col2).
        /// </summary>
        public void SelectCells(int row1, int col1, int row2, int col2)
        {
            ranges.Clear();
            AddCells(row1, col1, row2, col2);
        }

        /// <summary>
        /// Adds the cells from (row1, col1) to (row2, col2) to the selection; row indexes past
        /// the end are ignored.
        /// </summary>
        public void AddCells(int row1, int col1, int row2, int col2)
        {
            int lo = Math.Max(0, Math.Min(row1, row2));
            int hi = Math.Min(model.Rows.Count - 1, Math.Max(row1, row2));
            for (int i = lo; i <= hi; i++)
            {
                ranges.Add(new KeyValuePair<Row, int[]>(model.Rows[i], new int[] { Math.Min(col1, col2), Math.Max(col1, col2) }));
            }
            Changed();
        }

        public void Clear()
        {
            ranges.Clear();
            Changed();
        }

        internal bool IsRowSelected(Row row)
        {
            return ranges.Exists(r => r.Key == row);
        }

        internal bool IsCellSelected(Row row, int column)
        {
            return ranges.Exists(r => r.Key == row && column >= r.Value[0] && column <= r.Value[1]);
        }

        /// <summary>
        /// Rows with any selected cell, in table order.
        /// </summary>
        internal Row[] SelectedRows
        {
            get
            {
                var rows = new List<Row>();
                foreach (Row r in model.Rows)
                {
                    if (IsRowSelected(r))
                    {
                        rows.Add(r);
                    }
                }
                return rows.ToArray();
            }
        }

        /// <summary>
        /// Drops a removed row (and its sub-rows) from the selection; null drops everything.
        /// </summary>
        internal void Forget(Row row)
        {
            int n = ranges.RemoveAll(r => row == null || r.Key == row || r.Key.Parent == row);
            if (n > 0)
            {
                Changed();
            }
        }

        private void Changed()
        {
            if (model.Table != null)
            {
                model.Table.SelectionChangedInModel();
            }
        }
    }
}
