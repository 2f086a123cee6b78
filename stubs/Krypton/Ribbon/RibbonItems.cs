// Stand-in for the Krypton Ribbon (not served by NuGet): tabs, groups, containers and group items, each shown by a plain control.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace ComponentFactory.Krypton.Ribbon
{
    public enum GroupButtonType { Push, Check, DropDown, Split }

    public enum GroupItemSize { Small, Medium, Large }

    public enum QATLocation { Above, Below, Hidden }

    /// <summary>A collection that tells the ribbon to build its view again when it changes.</summary>
    public class RibbonCollection<T> : Collection<T>
    {
        internal Action Changed;

        public void AddRange(T[] items)
        {
            foreach (T item in items) base.InsertItem(Count, item);
            Changed?.Invoke();
        }

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
    }

    public class KryptonRibbonTab : Component
    {
        private string text = "Tab";

        public KryptonRibbonTab()
        {
            Groups.Changed = () => Ribbon?.Rebuild();
        }

        internal KryptonRibbon Ribbon;

        public string Text { get => text; set { text = value; Ribbon?.Rebuild(); } }
        public RibbonCollection<KryptonRibbonGroup> Groups { get; } = new RibbonCollection<KryptonRibbonGroup>();
    }

    public class KryptonRibbonGroup : Component
    {
        private string textLine1 = "Group";
        private bool showTitle = true;

        public KryptonRibbonGroup()
        {
            Items.Changed = () => Ribbon?.Rebuild();
        }

        internal KryptonRibbon Ribbon;

        public string TextLine1 { get => textLine1; set { textLine1 = value; Ribbon?.Rebuild(); } }
        public bool ShowTitle { get => showTitle; set { showTitle = value; Ribbon?.Rebuild(); } }
        public bool AllowCollapsed { get; set; } = true;
        public bool DialogBoxLauncher { get; set; } = true;
        public RibbonCollection<KryptonRibbonGroupContainer> Items { get; } = new RibbonCollection<KryptonRibbonGroupContainer>();
    }

    /// <summary>An entry of a group or container; a ribbon that shows it gives it a view control.</summary>
    public abstract class KryptonRibbonGroupItem : Component
    {
        private bool visible = true, enabled = true;

        internal KryptonRibbon Ribbon;
        internal Control View;

        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                if (View != null) View.Visible = value;
                Ribbon?.Relayout();
            }
        }

        public bool Enabled
        {
            get => enabled;
            set
            {
                enabled = value;
                if (View != null) View.Enabled = value;
            }
        }

        /// <summary>Makes the control that shows this item, in the given size.</summary>
        internal abstract Control CreateView(GroupItemSize size);

        /// <summary>Lets the item fill in and size its view again after a change.</summary>
        protected void Refresh()
        {
            if (View is RibbonButtonView b) b.Invalidate();
            Ribbon?.Relayout();
        }
    }

    /// <summary>A part of a group that holds items (or a separator).</summary>
    public abstract class KryptonRibbonGroupContainer : KryptonRibbonGroupItem
    {
        internal override Control CreateView(GroupItemSize size)
        {
            return null;
        }
    }

    /// <summary>Up to three items: side by side as large buttons, or stacked in rows.</summary>
    public class KryptonRibbonGroupTriple : KryptonRibbonGroupContainer
    {
        public KryptonRibbonGroupTriple()
        {
            Items.Changed = () => Ribbon?.Rebuild();
        }

        public RibbonCollection<KryptonRibbonGroupItem> Items { get; } = new RibbonCollection<KryptonRibbonGroupItem>();
        public GroupItemSize MinimumSize { get; set; } = GroupItemSize.Small;
        public GroupItemSize MaximumSize { get; set; } = GroupItemSize.Large;
    }

    /// <summary>Items stacked in rows.</summary>
    public class KryptonRibbonGroupLines : KryptonRibbonGroupContainer
    {
        public KryptonRibbonGroupLines()
        {
            Items.Changed = () => Ribbon?.Rebuild();
        }

        public RibbonCollection<KryptonRibbonGroupItem> Items { get; } = new RibbonCollection<KryptonRibbonGroupItem>();
    }

    public class KryptonRibbonGroupSeparator : KryptonRibbonGroupContainer
    {
    }

    /// <summary>
    /// A group button: Push raises Click; Check flips Checked and raises Click; DropDown opens
    /// its KryptonContextMenu; Split opens it from the arrow and raises Click elsewhere.
    /// </summary>
    public class KryptonRibbonGroupButton : KryptonRibbonGroupItem
    {
        private bool isChecked;
        private Image imageLarge, imageSmall;
        private string textLine1 = "Button", textLine2 = "";
        private int minWidth;

        public event EventHandler Click;

        public GroupButtonType ButtonType { get; set; } = GroupButtonType.Push;
        public KryptonContextMenu KryptonContextMenu { get; set; }
        public ContextMenuStrip ContextMenuStrip { get; set; }
        public string ToolTipBody { get; set; }

        public bool Checked
        {
            get => isChecked;
            set { isChecked = value; View?.Invalidate(); }
        }

        public Image ImageLarge { get => imageLarge; set { imageLarge = value; Refresh(); } }
        public Image ImageSmall { get => imageSmall; set { imageSmall = value; Refresh(); } }
        public string TextLine1 { get => textLine1; set { textLine1 = value; Refresh(); } }
        public string TextLine2 { get => textLine2; set { textLine2 = value; Refresh(); } }
        public int MinWidth { get => minWidth; set { minWidth = value; Refresh(); } }

        internal override Control CreateView(GroupItemSize size)
        {
            RibbonButtonView view = new RibbonButtonView(this, size);
            view.ContextMenuStrip = ContextMenuStrip;
            return view;
        }

        internal void PerformClick(RibbonButtonView view, bool onArrow)
        {
            if (ButtonType == GroupButtonType.DropDown || (ButtonType == GroupButtonType.Split && onArrow))
            {
                KryptonContextMenu?.Show(view, view.PointToScreen(new Point(0, view.Height)));
                return;
            }
            if (ButtonType == GroupButtonType.Check) Checked = !Checked;
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Hosts a caller's own control in a group.</summary>
    public class KryptonRibbonGroupCustomControl : KryptonRibbonGroupItem
    {
        private Control customControl;

        public Control CustomControl
        {
            get => customControl;
            set { customControl = value; Ribbon?.Rebuild(); }
        }

        internal override Control CreateView(GroupItemSize size)
        {
            return customControl;
        }
    }

    public class KryptonRibbonGroupLabel : KryptonRibbonGroupItem
    {
        private string textLine1 = "Label";

        public string TextLine1 { get => textLine1; set { textLine1 = value; if (View != null) View.Text = value; Refresh(); } }

        internal override Control CreateView(GroupItemSize size)
        {
            return new Label { Text = textLine1, AutoSize = true, BackColor = Color.Transparent, TextAlign = ContentAlignment.MiddleLeft };
        }
    }

    public class KryptonRibbonGroupRadioButton : KryptonRibbonGroupItem
    {
        private bool isChecked;
        private string textLine1 = "Radio";

        public string ToolTipTitle { get; set; }
        public string TextLine1 { get => textLine1; set { textLine1 = value; if (View != null) View.Text = value; Refresh(); } }

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (View is RadioButton r) r.Checked = value;
            }
        }

        internal override Control CreateView(GroupItemSize size)
        {
            RadioButton r = new RadioButton { Text = textLine1, AutoSize = true, BackColor = Color.Transparent, Checked = isChecked };
            r.CheckedChanged += (s, e) => Checked = r.Checked;
            return r;
        }
    }

    public class KryptonRibbonGroupDateTimePicker : KryptonRibbonGroupItem
    {
        private DateTime value = DateTime.Now;
        private DateTimePickerFormat format = DateTimePickerFormat.Long;
        private bool showUpDown;

        public DateTime CalendarTodayDate { get; set; } = DateTime.Today;
        public Size MinimumSize { get; set; }
        public Size MaximumSize { get; set; }

        public DateTime Value
        {
            get => value;
            set
            {
                if (this.value == value) return;
                this.value = value;
                if (View is DateTimePicker p) p.Value = value;
            }
        }

        public DateTimePickerFormat Format
        {
            get => format;
            set { format = value; if (View is DateTimePicker p) p.Format = value; }
        }

        public bool ShowUpDown
        {
            get => showUpDown;
            set { showUpDown = value; if (View is DateTimePicker p) p.ShowUpDown = value; }
        }

        internal override Control CreateView(GroupItemSize size)
        {
            int width = Math.Max(MinimumSize.Width, 100);
            if (MaximumSize.Width > 0 && MaximumSize.Width >= MinimumSize.Width) width = Math.Min(width, MaximumSize.Width);
            DateTimePicker p = new DateTimePicker { Format = format, ShowUpDown = showUpDown, Width = width, Value = value };
            p.ValueChanged += (s, e) => Value = p.Value;
            return p;
        }
    }

    /// <summary>An entry of the application menu's recent documents.</summary>
    public class KryptonRibbonRecentDoc : Component
    {
        public event EventHandler Click;

        public string Text { get; set; } = "Recent Document";

        internal void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A button on the application menu (shown there as an entry).</summary>
    public class ButtonSpecAppMenu : ButtonSpec
    {
    }
}
