// Stand-in for XPTable's ColumnModel, Column, TextColumn, ImageColumn and CheckBoxColumn (XPTable is not served by NuGet).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using XPTable.Editors;
using XPTable.Renderers;
using XPTable.Sorting;

namespace XPTable.Models
{
    /// <summary>
    /// The columns a Table shows and the cell renderers registered by name.
    /// </summary>
    public class ColumnModel
    {
        private readonly Dictionary<string, ICellRenderer> renderers = new Dictionary<string, ICellRenderer>();

        public ColumnModel()
        {
            Columns = new ColumnCollection(this);
        }

        public ColumnCollection Columns { get; private set; }

        public int VisibleColumnCount
        {
            get
            {
                int n = 0;
                foreach (Column c in Columns)
                {
                    if (c.Visible)
                    {
                        n++;
                    }
                }
                return n;
            }
        }

        public void SetCellRenderer(string name, ICellRenderer renderer)
        {
            renderers[name] = renderer;
            Changed();
        }

        /// <summary>
        /// The renderer registered under the name, or null.
        /// </summary>
        public ICellRenderer GetCellRenderer(string name)
        {
            ICellRenderer r;
            if (name != null && renderers.TryGetValue(name, out r))
            {
                return r;
            }
            return null;
        }

        /// <summary>
        /// The renderer for a column: the one registered under its default renderer name, or else
        /// one the column creates, which is then registered under that name.
        /// </summary>
        internal ICellRenderer GetCellRenderer(Column column)
        {
            string name = column.GetDefaultRendererName();
            ICellRenderer r = GetCellRenderer(name);
            if (r == null)
            {
                r = column.CreateDefaultRenderer();
                if (name != null)
                {
                    renderers[name] = r;
                }
            }
            return r;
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

    public class ColumnCollection : Collection<Column>
    {
        private readonly ColumnModel owner;

        internal ColumnCollection(ColumnModel owner)
        {
            this.owner = owner;
        }

        public void AddRange(Column[] columns)
        {
            foreach (Column c in columns)
            {
                Add(c);
            }
        }

        protected override void InsertItem(int index, Column item)
        {
            item.ColumnModel = owner;
            base.InsertItem(index, item);
            owner.Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].ColumnModel = null;
            base.RemoveItem(index);
            owner.Changed();
        }
    }

    public enum ColumnAutoResizeMode
    {
        /// <summary>The column keeps its Width.</summary>
        Any,
        /// <summary>The column also gets a share of the width the columns leave free.</summary>
        AutoResizeToFill
    }

    /// <summary>
    /// A column: its header text and width, and which renderer, editor and comparer its cells use.
    /// </summary>
    public abstract class Column
    {
        private string text;
        private int width = 75;
        private bool visible = true;

        protected Column()
        {
            Editable = true;
            Sortable = true;
            Resizable = true;
        }

        protected Column(string text) : this()
        {
            this.text = text;
        }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                Changed();
            }
        }

        public int Width
        {
            get { return width; }
            set
            {
                width = Math.Max(0, value);
                Changed();
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                Changed();
            }
        }

        public bool Editable { get; set; }

        public bool Sortable { get; set; }

        public bool Resizable { get; set; }

        public ColumnAutoResizeMode AutoResizeMode { get; set; }

        /// <summary>
        /// The comparer type used to sort by this column (an IComparer of two Cells with a public
        /// parameterless constructor); when null, DefaultComparerType.
        /// </summary>
        public Type Comparer { get; set; }

        public ColumnModel ColumnModel { get; internal set; }

        public abstract Type DefaultComparerType { get; }

        public abstract string GetDefaultRendererName();

        public abstract ICellRenderer CreateDefaultRenderer();

        public abstract string GetDefaultEditorName();

        public abstract ICellEditor CreateDefaultEditor();

        private void Changed()
        {
            if (ColumnModel != null)
            {
                ColumnModel.Changed();
            }
        }
    }

    /// <summary>
    /// A column of text cells.
    /// </summary>
    public class TextColumn : Column
    {
        public TextColumn()
        {
            IsTextTrimmed = true;
        }

        public TextColumn(string text) : base(text)
        {
            IsTextTrimmed = true;
        }

        /// <summary>
        /// Whether text that does not fit ends in an ellipsis.
        /// </summary>
        public bool IsTextTrimmed { get; set; }

        public override Type DefaultComparerType
        {
            get { return typeof(TextComparer); }
        }

        public override string GetDefaultRendererName()
        {
            return "TEXT";
        }

        public override ICellRenderer CreateDefaultRenderer()
        {
            return new TextCellRenderer();
        }

        public override string GetDefaultEditorName()
        {
            return null;
        }

        public override ICellEditor CreateDefaultEditor()
        {
            return null;
        }
    }

    /// <summary>
    /// A column of cells that show an image before their text.
    /// </summary>
    public class ImageColumn : Column
    {
        public ImageColumn()
        {
        }

        public ImageColumn(string text) : base(text)
        {
        }

        public override Type DefaultComparerType
        {
            get { return typeof(TextComparer); }
        }

        public override string GetDefaultRendererName()
        {
            return "IMAGE";
        }

        public override ICellRenderer CreateDefaultRenderer()
        {
            return new ImageCellRenderer();
        }

        public override string GetDefaultEditorName()
        {
            return null;
        }

        public override ICellEditor CreateDefaultEditor()
        {
            return null;
        }
    }

    /// <summary>
    /// A column of check boxes: a click on a cell of an editable column flips its check state and
    /// raises the table's CellCheckChanged.
    /// </summary>
    public class CheckBoxColumn : Column
    {
        public CheckBoxColumn(string text) : base(text)
        {
        }

        public override Type DefaultComparerType
        {
            get { return null; }
        }

        public override string GetDefaultRendererName()
        {
            return "CHECKBOX";
        }

        public override ICellRenderer CreateDefaultRenderer()
        {
            return new CheckBoxCellRenderer();
        }

        public override string GetDefaultEditorName()
        {
            return null;
        }

        public override ICellEditor CreateDefaultEditor()
        {
            return null;
        }
    }

    /// <summary>
    /// Designer-set binding of a data source's columns; the table shows its TableModel only.
    /// </summary>
    public class DataSourceColumnBinder
    {
    }
}
