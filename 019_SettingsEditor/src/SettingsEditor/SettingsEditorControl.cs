/*
 * Builds the settings tree from the dispatch settings, license and controller, and keeps one node
 * selected at a time. BeforeSelect writes the old node's control back through OnUnselect.
 * AfterSelect then clears the panel, calls the new node's OnSelect and shows its control, so
 * values move between settings and controls only at these points and at CommitSelected. Key
 * presses, label edits and right-clicks go to the selected or clicked node. Several roots share
 * the same GPS and contact settings objects, so edits under one root are seen by the others.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DispatchCore.UserManager;
using SelvoRix;
using SettingsEditor.TreeNodes;
using SettingsEditor.UserControls;

namespace SettingsEditor
{
    /// <summary>
    /// The settings screens: a tree with one root per section of the console's settings, and a
    /// panel showing the selected node's settings control. Selecting a node loads its values into
    /// its control (OnSelect); leaving it writes them back (OnUnselect). A node's menu items are
    /// its right-click menu ("-" is a separator).
    /// </summary>
    public class SettingsEditorControl : UserControl
    {
        /// <summary>
        /// Label editing is on for the whole tree, but each node decides for itself in
        /// BeforeLabelEdit.
        /// </summary>
        private readonly TreeView tree = new TreeView { Name = "tree", Dock = DockStyle.Left, Width = 260, HideSelection = false, LabelEdit = true };
        private readonly Panel panel = new Panel { Name = "panel", Dock = DockStyle.Fill, AutoScroll = true };
        private readonly ImageList images = new ImageList();
        private SettingsTreeNode selected;

        public SettingsEditorControl(DispatchFileSettings settings, DispatchLicenseSettings license, DispatchController controller)
        {
            Size = new Size(960, 600);
            Controls.Add(panel);
            Controls.Add(tree);
            // Each image key used by the nodes below gets its own 16x16 bitmap, so a node's key
            // resolves in the tree's ImageList.
            foreach (string key in new[] { "General", "User", "Email", "Fence", "Telemetry", "RadioTelemetry", "SpriteTelemetry",
                "ToolbarButton", "ToolbarButtonGroup", "USB", "GPS", "Preset", "Image", "Proxy", "History" })
            {
                images.Images.Add(key, new Bitmap(16, 16));
            }
            tree.ImageList = images;

            DispatchSubscriberList subscribers = controller.DispatchSubscriberList;
            // The endpoints are read once here; clients added later are not in the array handed to
            // the telemetry node.
            TurboVUi.TurboVUiEndPoint[] endpoints = controller.ClientManager.GetAllClients().Select(c => c.Host).ToArray();
            GPSFileSettings gps = settings.gpsSettings;

            // Roots appear in the order of these calls.
            Add(new SimpleSettingsTreeNode<GeneralSettings>("General", new GeneralSettingsControl(), settings.settings, "General"));
            Add(new DispatchUserListNode("Dispatch Users", settings.settings, "User"));
            Add(new ToolbarButtonsRootNode("Toolbar Buttons", settings, license, "ToolbarButtonGroup"));
            Add(new USBDeviceListNode("USB Devices", new HIDLib.HIDButtonManager(), settings, license, "USB"));
            Add(new MasterTelemetryNode(settings, subscribers, endpoints, license.TelemetryOption, "Telemetry"));
            // The label gets " (unlicensed)" when the license lacks the GPS option, but the node
            // is still added.
            Add(new SimpleSettingsTreeNode<GPSFileSettings>("GPS" + (license.GPSOption ? "" : " (unlicensed)"), new GPSSettingsRootControl(gps), gps, "GPS"));
            Add(new SimpleSettingsTreeNode<GPSFileSettings>("Licensed GPS Subscribers", new GPSLicensedSubscribersSettingsControl(license.GPSSubscribers), gps, "GPS"));
            Add(new MasterGPSViewPresetNode("View Presets", gps, this, "Preset"));
            Add(new MasterImageOverlayNode(gps, "Image"));
            Add(new MasterGeoFenceNode(gps, settings.ContactSettings, subscribers, controller.GPSController.RouteRequestManager, "Fence"));
            Add(new EmailContactRootNode(settings.ContactSettings, "Email"));
            Add(new SimpleSettingsTreeNode<ProxySettings>("Proxy", new ProxySettingsControl(), settings.settings.ProxySettings, "Proxy"));
            Add(new SimpleSettingsTreeNode<DBSettings>("History Logging", new HistoryLoggingSettingsControl(), settings.settings.HistoryLogging, "History"));

            // Writing back before the selection changes keeps the old control's values from being
            // lost when Show clears the panel.
            tree.BeforeSelect += (s, e) => Unselect();
            tree.AfterSelect += (s, e) => Show(e.Node as SettingsTreeNode);
            tree.KeyDown += (s, e) => { if (selected != null) selected.OnKeyDown(e); };
            tree.BeforeLabelEdit += (s, e) =>
            {
                SettingsTreeNode node = e.Node as SettingsTreeNode;
                // The edit is cancelled for nodes that are not a SettingsTreeNode or that do not
                // allow label edits.
                e.CancelEdit = node == null || !node.IsLabelEditable;
            };
            tree.AfterLabelEdit += (s, e) =>
            {
                SettingsTreeNode node = e.Node as SettingsTreeNode;
                // A null Label means the edit was cancelled, and it is ignored. When the node's
                // OnLabelEdit returns false, the old text is kept.
                if (e.Label != null && node != null && !node.OnLabelEdit(e.Label)) e.CancelEdit = true;
            };
            tree.NodeMouseClick += (s, e) =>
            {
                SettingsTreeNode node = e.Node as SettingsTreeNode;
                // Only right clicks on a SettingsTreeNode that has no ContextMenu of its own get a
                // built menu.
                if (e.Button != MouseButtons.Right || node == null || node.ContextMenu != null) return;
                ContextMenuStrip menu = NodeMenu(node);
                // A node with no menu items gets no menu.
                if (menu != null) menu.Show(tree, e.Location);
            };
        }

        /// <summary>
        /// The node's menu items; clicking one raises the node's OnTreeNodeMenuItemClicked.
        /// </summary>
        public ContextMenuStrip NodeMenu(SettingsTreeNode node)
        {
            string[] items = node.GetMenuItems();
            if (items.Length == 0) return null;
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (string item in items)
            {
                // A "-" entry becomes a separator and raises nothing.
                if (item == "-")
                {
                    menu.Items.Add(new ToolStripSeparator());
                    continue;
                }
                // Each handler captures its own copy of the item text, and that text is all the
                // node receives, so two items with the same text cannot be told apart.
                string text = item;
                ToolStripMenuItem menuItem = new ToolStripMenuItem(text);
                Size size = node.GetMenuItemSize(text);
                // Size.Empty means the item keeps its default size.
                if (size != Size.Empty) menuItem.Size = size;
                menuItem.Click += (s, e) => node.InvokeOnTreeNodeMenuItemClickedEvent(text);
                menu.Items.Add(menuItem);
            }
            return menu;
        }

        private void Add(SettingsTreeNode node)
        {
            tree.Nodes.Add(node);
        }

        public SettingsTreeNode[] RootNodes
        {
            // This throws InvalidCastException if a root is not a SettingsTreeNode; every root
            // added through Add is one.
            get { return tree.Nodes.Cast<SettingsTreeNode>().ToArray(); }
        }

        public SettingsTreeNode SelectedTreeNode
        {
            get { return selected; }
            // Setting goes through the TreeView, so BeforeSelect and AfterSelect run the same
            // write-back and show steps as a click. The getter returns the node last shown.
            set { tree.SelectedNode = value; }
        }

        /// <summary>
        /// Writes the shown control's values back (as leaving the node does), e.g. before saving.
        /// </summary>
        public void CommitSelected()
        {
            // The node stays selected, and its control stays shown.
            if (selected != null) selected.OnUnselect();
        }

        private void Unselect()
        {
            if (selected != null) selected.OnUnselect();
        }

        private void Show(SettingsTreeNode node)
        {
            // The old control is removed before the new node is recorded. With a null node,
            // nothing is shown and selected becomes null.
            panel.Controls.Clear();
            selected = node;
            if (node == null) return;
            Control control = node.GetSettingsControl();
            if (control != null)
            {
                // OnSelect runs before the control is added, so the control appears already
                // holding the settings' values.
                node.OnSelect();
                control.Location = Point.Empty;
                panel.Controls.Add(control);
            }
            else
            {
                // A node without a control still gets OnSelect.
                node.OnSelect();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The shown control is taken out of the panel before the root nodes are disposed.
                panel.Controls.Clear();
                foreach (SettingsTreeNode node in RootNodes) node.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
