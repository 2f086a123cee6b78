// Stand-in for the Krypton Toolkit (not served by NuGet): KryptonContextMenu and its items, opened as a ContextMenuStrip.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public class KryptonContextMenuCollection : Collection<KryptonContextMenuItemBase>
    {
        public void AddRange(KryptonContextMenuItemBase[] items)
        {
            foreach (KryptonContextMenuItemBase item in items) Add(item);
        }
    }

    /// <summary>One entry of a menu; it makes the strip items that show it.</summary>
    public abstract class KryptonContextMenuItemBase : Component
    {
        internal abstract ToolStripItem[] CreateItems();
    }

    /// <summary>A group of items shown one after another; groups are set apart by a line.</summary>
    public class KryptonContextMenuItems : KryptonContextMenuItemBase
    {
        public KryptonContextMenuItems()
        {
        }

        public KryptonContextMenuItems(KryptonContextMenuItemBase[] children)
        {
            Items.AddRange(children);
        }

        public KryptonContextMenuCollection Items { get; } = new KryptonContextMenuCollection();

        internal override ToolStripItem[] CreateItems()
        {
            return KryptonContextMenu.Flatten(Items);
        }
    }

    public class KryptonContextMenuItem : KryptonContextMenuItemBase
    {
        public KryptonContextMenuItem()
        {
        }

        public KryptonContextMenuItem(string initialText)
        {
            Text = initialText;
        }

        public event EventHandler Click;

        public string Text { get; set; }
        public Image Image { get; set; }
        public Keys ShortcutKeys { get; set; }
        public string ShortcutKeyDisplayString { get; set; }
        public KryptonContextMenuCollection Items { get; } = new KryptonContextMenuCollection();

        internal override ToolStripItem[] CreateItems()
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Text, Image);
            item.ShortcutKeyDisplayString = ShortcutKeyDisplayString;
            if (ShortcutKeys != Keys.None && ToolStripManager.IsValidShortcut(ShortcutKeys)) item.ShortcutKeys = ShortcutKeys;
            item.DropDownItems.AddRange(KryptonContextMenu.Flatten(Items));
            if (Items.Count == 0) item.Click += (s, e) => OnClick(e);
            return new ToolStripItem[] { item };
        }

        protected virtual void OnClick(EventArgs e)
        {
            Click?.Invoke(this, e);
        }
    }

    public class KryptonContextMenuSeparator : KryptonContextMenuItemBase
    {
        internal override ToolStripItem[] CreateItems()
        {
            return new ToolStripItem[] { new ToolStripSeparator() };
        }
    }

    public class KryptonContextMenuHeading : KryptonContextMenuItemBase
    {
        public string Text { get; set; } = "Heading";
        public string ExtraText { get; set; }

        internal override ToolStripItem[] CreateItems()
        {
            string text = string.IsNullOrEmpty(ExtraText) ? Text : Text + "  " + ExtraText;
            ToolStripLabel label = new ToolStripLabel(text);
            label.Font = new Font(label.Font, FontStyle.Bold);
            return new ToolStripItem[] { label };
        }
    }

    /// <summary>Columns of colour swatches; picking one sets SelectedColor and raises Click.</summary>
    public class KryptonContextMenuColorColumns : KryptonContextMenuItemBase
    {
        /// <summary>
        /// A fixed list of eight colours, one per menu entry; the Krypton Toolkit's colour columns
        /// show a grid drawn from a chosen colour scheme.
        /// </summary>
        private static readonly Color[] Colors =
        {
            Color.White, Color.Black, Color.Red, Color.Orange, Color.Yellow, Color.Green, Color.Blue, Color.Purple
        };

        public event EventHandler Click;

        public Color SelectedColor { get; set; } = Color.Empty;

        internal override ToolStripItem[] CreateItems()
        {
            ToolStripItem[] items = new ToolStripItem[Colors.Length];
            for (int i = 0; i < Colors.Length; i++)
            {
                Color color = Colors[i];
                Bitmap swatch = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(swatch))
                {
                    g.Clear(color);
                    g.DrawRectangle(Pens.Gray, 0, 0, 15, 15);
                }
                ToolStripMenuItem item = new ToolStripMenuItem(color.Name, swatch);
                item.Checked = color == SelectedColor;
                item.Click += (s, e) =>
                {
                    SelectedColor = color;
                    Click?.Invoke(this, e);
                };
                items[i] = item;
            }
            return items;
        }
    }

    /// <summary>A menu built afresh, from its items, each time it opens.</summary>
    public class KryptonContextMenu : Component
    {
        private ContextMenuStrip strip;

        public event CancelEventHandler Opening;

        public KryptonContextMenuCollection Items { get; } = new KryptonContextMenuCollection();

        internal bool IsOpen => strip != null && strip.Visible;

        internal bool Show(Control caller, Point screenPt)
        {
            CancelEventArgs e = new CancelEventArgs();
            Opening?.Invoke(this, e);
            if (e.Cancel) return false;
            if (strip != null) strip.Dispose();
            // The menu opens as a standard WinForms ContextMenuStrip with its own look, not as the
            // Krypton Toolkit's palette-drawn menu.
            strip = new ContextMenuStrip();
            strip.Items.AddRange(Flatten(Items));
            strip.Show(caller, caller.PointToClient(screenPt));
            return true;
        }

        internal static ToolStripItem[] Flatten(KryptonContextMenuCollection items)
        {
            var list = new System.Collections.Generic.List<ToolStripItem>();
            foreach (KryptonContextMenuItemBase item in items)
            {
                if (item is KryptonContextMenuItems && list.Count > 0 && !(list[list.Count - 1] is ToolStripSeparator))
                    list.Add(new ToolStripSeparator());
                list.AddRange(item.CreateItems());
            }
            return list.ToArray();
        }
    }
}
