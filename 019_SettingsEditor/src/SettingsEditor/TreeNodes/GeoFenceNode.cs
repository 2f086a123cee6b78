/*
 * Provides the settings-tree nodes for geofences and their conditions. A GeoFenceNode's context
 * menu can add a condition, delete the fence or rename it. Renames go into the data's Name and
 * into the fence's editor control. Renames from the polygon editor also come back into the node
 * text. Each delete is confirmed with a Yes/No box before the data and the tree node are removed.
 * A FenceConditionNode takes its text from the condition's GetName with the settings' speed units,
 * follows renames from its editor, and removes its condition from the parent fence's data on
 * delete.
 */
using System;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using SettingsEditor.UserControls;
using SelvoRix;
using DispatchCore.UserManager;

namespace SettingsEditor.TreeNodes
{
    /// <summary>
    /// Tree node for one geofence; owns the fence's editor control (the route editor for a route
    /// fence, the polygon editor otherwise) and one child FenceConditionNode per condition in the data.
    /// </summary>
    public class GeoFenceNode : SimpleSettingsTreeNode<GeoFenceData>
    {
        /// <summary>
        /// Held as a field so the rename and label-edit paths can reset its text to "Delete".
        /// </summary>
        MenuItem deleteItm;
        MenuItem renameItem;

        GPSFileSettings settings;

        GeoFenceData geofenceData;

        ContactSettings contactSettings;
        DispatchSubscriberList subscriberList;

        /// <summary>
        /// The editor is chosen by the runtime type of data: a GeoFenceRouteData gets the route
        /// editor, anything else the polygon editor. The cast gives both branches of the
        /// conditional one type.
        /// </summary>
        public GeoFenceNode(GeoFenceData data, ContactSettings contactSettings, GPSFileSettings settings, DispatchSubscriberList subscriberList, GPSHandler.RouteRequestManager routeRequestManager)
            : base(data.Name, data is GeoFenceRouteData ? new GeoFenceRouteEditorControl(settings, routeRequestManager, (GeoFenceRouteData)data)
                : (ISettingsControl<GeoFenceData>)new GeoFencePolygonEditorControl(settings, data), data)
        {
            this.contactSettings = contactSettings;
            ImageKey = "Fence";
            this.subscriberList = subscriberList;
            // Renames made in the polygon editor are pushed back to the node text.
            GeoFencePolygonEditorControl control = GetSettingsControl() as GeoFencePolygonEditorControl;
            // Only the polygon editor is hooked here, so renames made in the route editor do not
            // reach the node text.
            if (control != null) control.OnRenamed += control_OnRenamed;

            geofenceData = data;

            //Load up the fence condition data...
            foreach (FenceConditionFileSettings g in data.fenceConditionData)
            {
                // Child nodes receive the constructor's settings argument directly, so they do not
                // depend on the settings field assigned below.
                FenceConditionNode node = new FenceConditionNode(settings, contactSettings, subscriberList, g, data);
                AddNode(node);
            }

            this.settings = settings;

            //basics...
            IsLabelEditable = true;

            ContextMenu menu = new ContextMenu();

            MenuItem addCondition = new MenuItem("New fence condition");
            deleteItm = new MenuItem("Delete");
            renameItem = new MenuItem("Rename");
            renameItem.Click += renameItem_Click;

            deleteItm.Click += deleteItm_Click;
            addCondition.Click += newCondition_Click;

            menu.MenuItems.Add(addCondition);
            menu.MenuItems.Add(deleteItm);
            menu.MenuItems.Add(renameItem);
            ContextMenu = menu;
        }

        void renameItem_Click(object sender, EventArgs e)
        {
            BeginEdit();
        }

        void control_OnRenamed(string name)
        {
            Text = name;
            deleteItm.Text = "Delete";
        }

        void newCondition_Click(object sender, EventArgs e)
        {
            // New condition defaults: 60000, no users, empty text, HIT_TEST fence with an
            // inside test.
            FenceConditionFileSettings data = new FenceConditionFileSettings(60000, new TurboVUi.User[0], "", FenceType.HIT_TEST, HitTestType.INSIDE);
            // The condition is added to the fence data before its node is created. Expand then
            // makes the new child visible.
            geofenceData.AddFenceCondition(data);

            FenceConditionNode node = new FenceConditionNode(settings, contactSettings, subscriberList, data, SettingsObject);
            AddNode(node);
            Expand();
        }

        public override bool OnLabelEdit(string newLabel)
        {
            // The new label is stored in the data before the editor is told, and returning true
            // accepts the edit.
            SettingsObject.Name = newLabel;
            GeoFencePolygonEditorControl control = GetSettingsControl() as GeoFencePolygonEditorControl;
            if (control != null) control.SetFenceName(newLabel);
            else ((GeoFenceRouteEditorControl)GetSettingsControl()).SetFenceName(newLabel);
            deleteItm.Text = "Delete";
            return true;
        }

        public override void OnKeyDown(KeyEventArgs e)
        {
            //Check for F2
            if (e.KeyCode == Keys.F2)
            {
                BeginEdit();
            }
            //Check for delete key!
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                // Both Delete and Backspace ask for confirmation. The key still goes to the base
                // handler afterwards, whether or not the node was removed.
                deleteNode();
            }
            base.OnKeyDown(e);
        }

        void deleteNode()
        {
            DialogResult r = KryptonMessageBox.Show(null, "Are you sure you want to delete?", "Delete Geofence?",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (r == DialogResult.Yes)
            {
                // The fence is removed from GPSFileSettings first, then the node and its condition
                // children leave the tree.
                settings.RemoveGeofence(SettingsObject);

                Remove();
            }
        }

        void deleteItm_Click(object sender, EventArgs e)
        {
            deleteNode();
        }
    }

    public class FenceConditionNode : SimpleSettingsTreeNode<FenceConditionFileSettings>
    {
        GeoFenceData fenceData;

        public FenceConditionNode(GPSFileSettings settings, ContactSettings contactSettings, DispatchSubscriberList subscriberList, FenceConditionFileSettings data, GeoFenceData geofenceData)
            : base("", new FenceConditionEditorControl(settings, contactSettings, data, subscriberList, geofenceData), data)
        {
            // The base is given empty text, and the real text is set here from the condition with
            // settings.SpeedUnits.
            string name = data.GetName(settings.SpeedUnits);
            Text = name;

            this.fenceData = geofenceData;

            // This cast relies on the base storing the FenceConditionEditorControl built in the
            // constructor initializer.
            FenceConditionEditorControl control = (FenceConditionEditorControl)GetSettingsControl();
            control.OnRename += control_OnRename;

            ContextMenu menu = new ContextMenu();
            MenuItem itmDelete = new MenuItem("Delete");
            itmDelete.Click += itmDelete_Click;
            menu.MenuItems.Add(itmDelete);

            ContextMenu = menu;
        }

        void itmDelete_Click(object sender, EventArgs e)
        {
            deleteNode();
        }

        void control_OnRename(string newName)
        {
            Text = newName;
        }

        void deleteNode()
        {
            DialogResult r = KryptonMessageBox.Show(null, "Are you sure you want to delete?", "Delete Condition?",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (r == DialogResult.Yes)
            {
                // Here the node leaves the tree before its condition is removed from the parent
                // fence's data.
                Remove();
                fenceData.RemoveFenceCondition(SettingsObject);
            }
        }

        public override void OnKeyDown(KeyEventArgs e)
        {
            // Only Delete and Backspace are handled. Unlike GeoFenceNode, base.OnKeyDown is not
            // called, so F2 and all other keys do nothing here.
            switch(e.KeyCode)
            {
                case Keys.Delete:
                case Keys.Back:
                    deleteNode();
                    break;
            }
        }
    }
}
