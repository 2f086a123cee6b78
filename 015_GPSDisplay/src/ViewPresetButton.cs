/*
 * Shows a drop button whose menu lists the view presets followed by the placemarkers. Every change
 * to either list rebuilds the whole menu, and the control is disabled while the menu would be
 * empty. Picking an entry raises OnPresetSelected with that entry. Only a preset also becomes
 * SelectedPreset and puts its name on the button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using SelvoRix;

namespace GPSDisplay
{
    /// <summary>
    /// A drop button listing the view presets and then the placemarkers, enabled while it lists any; picking one
    /// raises OnPresetSelected (the same pattern as MapTypeDropButton).
    /// </summary>
    public class ViewPresetButton : UserControl
    {
        public event PresetSelected OnPresetSelected;

        private readonly KryptonDropButton button = new KryptonDropButton();
        private readonly KryptonContextMenu menu = new KryptonContextMenu();
        private readonly List<PlacemarkerData> placemarkers = new List<PlacemarkerData>();
        private GPSViewPreset[] presets = new GPSViewPreset[0];
        private GPSViewPreset selectedPreset;

        public ViewPresetButton()
        {
            button.Dock = DockStyle.Fill;
            button.Text = "View";
            button.KryptonContextMenu = menu;
            // A plain click on the button also opens the menu.
            button.Click += (s, e) => button.PerformDropDown();
            Controls.Add(button);
        }

        public KryptonDropButton Button
        {
            get { return button; }
        }

        public GPSViewPreset[] Presets
        {
            get { return presets; }
            set
            {
                // A null array is stored as an empty one, so UpdateMenu can always enumerate the
                // presets.
                presets = value ?? new GPSViewPreset[0];
                UpdateMenu();
            }
        }

        public GPSViewPreset SelectedPreset
        {
            get { return selectedPreset; }
            set
            {
                selectedPreset = value;
                // With no preset, the caption falls back to "View", the text set at construction.
                button.Text = value == null ? "View" : value.ViewName;
            }
        }

        public void AddPlacemarker(PlacemarkerData data)
        {
            placemarkers.Add(data);
            UpdateMenu();
        }

        public void RemovePlacemarker(PlacemarkerData data)
        {
            // Removes only the first entry equal to data.
            placemarkers.Remove(data);
            UpdateMenu();
        }

        public void ClearPlacemarkerData()
        {
            placemarkers.Clear();
            UpdateMenu();
        }

        private void UpdateMenu()
        {
            menu.Items.Clear();
            KryptonContextMenuItems items = new KryptonContextMenuItems();
            List<ViewItem> views = new List<ViewItem>(presets);
            views.AddRange(placemarkers.ToArray());
            foreach (ViewItem view in views)
            {
                // The per-iteration copy gives each click handler its own item rather than a
                // shared loop variable.
                ViewItem item = view;
                KryptonContextMenuItem menuItem = new KryptonContextMenuItem();
                menuItem.Text = item.ViewName;
                menuItem.Click += (s, e) => Select(item);
                items.Items.Add(menuItem);
            }
            menu.Items.Add(items);
            Enabled = views.Count > 0;
        }

        private void Select(ViewItem item)
        {
            // A placemarker is passed to the event without changing SelectedPreset or the caption.
            if (item is GPSViewPreset)
                SelectedPreset = (GPSViewPreset)item;
            if (OnPresetSelected != null)
                OnPresetSelected(item);
        }
    }
}
