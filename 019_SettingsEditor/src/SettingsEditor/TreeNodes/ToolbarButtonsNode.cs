/*
 * Mirrors the toolbar-button configuration as a tree of nodes. A root node holds button and group
 * nodes built from DispatchFileSettings.ToolbarButtons, and each group node holds button nodes
 * built from its ChildButtons. When loading, buttons whose action needs a voice, telemetry or text
 * license that is off are left out. Context-menu adds and deletes change the tree first. A commit
 * then rebuilds the config arrays from the nodes, group level before root level, while renames
 * write straight into the shared ToolbarButtonConfig objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelvoRix;
using System.Windows.Forms;

namespace SettingsEditor.TreeNodes
{
    /// <summary>
    /// Root of the toolbar subtree; every add and remove in the subtree ends in its write-back to
    /// dispatchSettings.ToolbarButtons.
    /// </summary>
    class ToolbarButtonsRootNode : SimpleSettingsTreeNode<DispatchFileSettings>
    {
        const string ItemNew = "New Button";
        const string GroupNew = "New Group";

        /// <summary>
        /// Passed on to every button node so its settings control can offer the available actions.
        /// </summary>
        ActionsSettings actions;
        DispatchFileSettings dispatchSettings;

        public ToolbarButtonsRootNode(string name, DispatchFileSettings dispatchSettings, DispatchLicenseSettings license, string imageKey)
            : base(name, new ToolbarSettingsControl(license), dispatchSettings, false)
        {
            actions = dispatchSettings.Actions;
            this.dispatchSettings = dispatchSettings;

            ImageKey = imageKey;

            AddMenuItem(ItemNew);
            AddMenuItem(GroupNew);
            OnTreeNodeMenuItemClicked += new OnTreeNodeMenuItemClickedDel(ToolbarButtonsNode_OnTreeNodeMenuItemClicked);

            // Only top-level configs are license-checked; buttons inside a group are added by the
            // group node without this filter.
            foreach (ToolbarButtonConfig buttonConfig in dispatchSettings.ToolbarButtons)
            {
                if (IsToolbarButtonAllowed(buttonConfig, license))
                {
                    if (buttonConfig.IsButtonGroup)
                    {
                        AddNewButtonGroup(buttonConfig);
                    }
                    else
                    {
                        AddNewButton(buttonConfig);
                    }
                }
            }
        }


        /// <summary>
        /// A button is refused only when its action's function is AudioCall, Telemetry or TextMessage and the
        /// matching license flag is off. Unknown action ids and all other functions are allowed.
        /// </summary>
        private bool IsToolbarButtonAllowed(ToolbarButtonConfig buttonConfig, DispatchLicenseSettings license)
        {
            ActionControlSettings control = actions.GetActionControlSettingsById(buttonConfig.ActionId);
            if (control != null)
            {
                switch (control.Function)
                {
                    case WizardControlFunction.AudioCall:
                        if (!license.VoiceOption) return false;
                        break;

                    case WizardControlFunction.Telemetry:
                        if (!license.TelemetryOption) return false;
                        break;

                    case WizardControlFunction.TextMessage:
                        if (!license.TextOption) return false;
                        break;
                }
            }

            return true;
        }


        /// <summary>
        /// A new item gets a unique name, is selected and opened for label edit, and is committed
        /// at once. ToolbarButtons therefore holds the entry even if the edit is cancelled.
        /// </summary>
        void ToolbarButtonsNode_OnTreeNodeMenuItemClicked(string item)
        {
            if (item == ItemNew)
            {
                ToolbarButtonConfig newButtonConfig = new ToolbarButtonConfig();
                newButtonConfig.Name = GetNewButtonName(ItemNew);
                newButtonConfig.IsButtonGroup = false;

                ToolbarButtonNode node = AddNewButton(newButtonConfig);
                node.EnsureVisible();
                // Relies on the root already being attached to a TreeView; otherwise node.TreeView
                // is null.
                node.TreeView.SelectedNode = node;
                node.BeginEdit();

                // Runs after AddNode so the rebuilt list already contains the new node.
                CommitNodeListToConfig();
            }
            else if (item == GroupNew)
            {
                ToolbarButtonConfig newGroupConfig = new ToolbarButtonConfig();
                newGroupConfig.Name = GetNewButtonName(GroupNew);
                newGroupConfig.IsButtonGroup = true;

                ToolbarButtonGroupNode node = AddNewButtonGroup(newGroupConfig);
                node.EnsureVisible();
                node.TreeView.SelectedNode = node;
                node.BeginEdit();

                CommitNodeListToConfig();
            }
        }


        /// <summary>
        /// Hooks the node's remove event so deleting it re-commits the list; returns the node so
        /// callers can select it.
        /// </summary>
        private ToolbarButtonNode AddNewButton(ToolbarButtonConfig buttonConfig)
        {
            ToolbarButtonNode node = new ToolbarButtonNode(buttonConfig, actions, this);
            node.OnItemRemove += new MethodInvoker(buttonNode_OnItemRemove);
            AddNode(node);
            return node;
        }

        private ToolbarButtonGroupNode AddNewButtonGroup(ToolbarButtonConfig buttonConfig)
        {
            ToolbarButtonGroupNode node = new ToolbarButtonGroupNode(buttonConfig, actions, this);
            node.OnItemRemove += new MethodInvoker(buttonNode_OnItemRemove);
            AddNode(node);
            return node;
        }

        /// <summary>
        /// Raised only after the child has removed itself, so the rebuilt list no longer contains
        /// it.
        /// </summary>
        void buttonNode_OnItemRemove()
        {
            CommitNodeListToConfig();
        }


        /// <summary>
        /// Returns baseStr if unused, else the first free "baseStr N" counting from 1. With "New
        /// Button" and "New Button 1" taken it returns "New Button 2".
        /// </summary>
        public string GetNewButtonName(string baseStr)
        {
            string newName = baseStr;
            int append = 1;

            while (DoesNameExist(newName))
            {
                newName = baseStr + " " + append;
                append++;
            }

            return newName;
        }

        /// <summary>
        /// Checks top-level nodes and their direct children, so names inside groups count too;
        /// matching is exact and case-sensitive.
        /// </summary>
        bool DoesNameExist(string str)
        {
            foreach (var node in Nodes)
            {
                if (node.Text == str)
                    return true;

                foreach (var child in node.Nodes)
                {
                    if (child.Text == str)
                        return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Replaces ToolbarButtons with the configs of the current top-level nodes in display
        /// order, skipping other node types. Group configs carry their ChildButtons, so a group
        /// updates those before calling this.
        /// </summary>
        public void CommitNodeListToConfig()
        {
            List<ToolbarButtonConfig> buttonConfigs = new List<ToolbarButtonConfig>();
            foreach (var node in Nodes)
            {
                if (node is ToolbarButtonNode)
                {
                    buttonConfigs.Add((node as ToolbarButtonNode).Config);
                }
                else if (node is ToolbarButtonGroupNode)
                {
                    buttonConfigs.Add((node as ToolbarButtonGroupNode).Config);
                }
            }

            // Configs skipped at load by the license check have no node, so they are absent from
            // the new array.
            dispatchSettings.ToolbarButtons = buttonConfigs.ToArray();
        }
    }


    /// <summary>
    /// Leaf node for one button. It never edits a parent list itself; it raises OnItemRemove so the
    /// parent can commit.
    /// </summary>
    class ToolbarButtonNode : SimpleSettingsTreeNode<ToolbarButtonConfig>
    {
        const string ItemDelete = "Delete Button";
        const string ItemRename = "Rename Button";

        public event MethodInvoker OnItemRemove;
        public ToolbarButtonConfig Config { get; private set; }

        public ToolbarButtonNode(ToolbarButtonConfig config, ActionsSettings actions, ToolbarButtonsRootNode rootNode)
            : base(config.Name, new UserControls.ToolbarButtonSettingsControl(actions), config)
        {
            Config = config;

            IsLabelEditable = true;
            ImageKey = "ToolbarButton";

            AddMenuItem(ItemDelete);
            AddMenuItem(ItemRename);
            OnTreeNodeMenuItemClicked += new OnTreeNodeMenuItemClickedDel(ToolbarButtonNode_OnTreeNodeMenuItemClicked);
        }


        void ToolbarButtonNode_OnTreeNodeMenuItemClicked(string item)
        {
            if (item == ItemDelete)
            {
                // Removal comes before the event, so the commit run by the parent's handler no
                // longer sees this node.
                Remove();
                if (OnItemRemove != null)
                {
                    OnItemRemove();
                }
            }
            else if (item == ItemRename)
            {
                BeginEdit();
            }
        }

        /// <summary>
        /// Accepts any label, duplicates included, and stores it in the shared config without a
        /// commit. The parent's array holds the same object, so the name still reaches the saved
        /// settings.
        /// </summary>
        public override bool OnLabelEdit(string newLabel)
        {
            Config.Name = newLabel;
            return true;
        }
    }


    /// <summary>
    /// Node for a button group. It has no settings control, and its children are button nodes built
    /// from ChildButtons.
    /// </summary>
    class ToolbarButtonGroupNode : SimpleSettingsTreeNode<ToolbarButtonConfig>
    {
        const string GroupDelete = "Delete Group";
        const string GroupRename = "Rename Group";
        const string ItemNew = "New Button";

        /// <summary>
        /// Used to name new buttons across the whole toolbar tree and to forward commits to the top
        /// level.
        /// </summary>
        ToolbarButtonsRootNode rootNode;
        ActionsSettings actions;

        public event System.Windows.Forms.MethodInvoker OnItemRemove;
        public ToolbarButtonConfig Config { get; private set; }

        public ToolbarButtonGroupNode(ToolbarButtonConfig config, ActionsSettings actions, ToolbarButtonsRootNode rootNode)
            : base(config.Name, null, config)
        {
            // Rejects non-group configs; the root picks the node type by IsButtonGroup, so this
            // only fires on other callers.
            if (!config.IsButtonGroup)
            {
                throw new Exception("ToolbarButtonConfig.IsButtonGroup != true");
            }

            this.actions = actions;
            this.rootNode = rootNode;
            Config = config;

            IsLabelEditable = true;
            ImageKey = "ToolbarButtonGroup";

            AddMenuItem(ItemNew);
            AddMenuItem(GroupDelete);
            AddMenuItem(GroupRename);
            OnTreeNodeMenuItemClicked += new OnTreeNodeMenuItemClickedDel(ToolbarButtonNode_OnTreeNodeMenuItemClicked);

            foreach (ToolbarButtonConfig buttonConfig in config.ChildButtons)
            {
                AddNewButton(buttonConfig);
            }
        }

        private ToolbarButtonNode AddNewButton(ToolbarButtonConfig buttonConfig)
        {
            ToolbarButtonNode node = new ToolbarButtonNode(buttonConfig, actions, rootNode);
            node.OnItemRemove += new System.Windows.Forms.MethodInvoker(buttonNode_OnItemRemove);
            AddNode(node);
            return node;
        }

        void buttonNode_OnItemRemove()
        {
            CommitNodeListToConfig();
        }


        /// <summary>
        /// New buttons take their name from the root, so they are unique across all levels, not
        /// just within this group.
        /// </summary>
        void ToolbarButtonNode_OnTreeNodeMenuItemClicked(string item)
        {
            if (item == ItemNew)
            {
                ToolbarButtonConfig newButtonConfig = new ToolbarButtonConfig();
                newButtonConfig.Name = rootNode.GetNewButtonName(ItemNew);
                newButtonConfig.IsButtonGroup = false;

                ToolbarButtonNode node = AddNewButton(newButtonConfig);
                node.EnsureVisible();
                node.TreeView.SelectedNode = node;
                node.BeginEdit();

                CommitNodeListToConfig();
            }
            else if (item == GroupDelete)
            {
                // Removing the group also removes its child nodes. The root's commit, run through
                // OnItemRemove, then drops the group config with its ChildButtons.
                Remove();
                if (OnItemRemove != null)
                {
                    OnItemRemove();
                }
            }
            else if (item == GroupRename)
            {
                BeginEdit();
            }
        }

        public override bool OnLabelEdit(string newLabel)
        {
            Config.Name = newLabel;
            return true;
        }

        /// <summary>
        /// Rebuilds ChildButtons from the child nodes in order, then has the root rebuild the
        /// top-level array, keeping both levels in step.
        /// </summary>
        private void CommitNodeListToConfig()
        {
            List<ToolbarButtonConfig> buttonConfigs = new List<ToolbarButtonConfig>();
            foreach (var node in Nodes)
            {
                if (node is ToolbarButtonNode)
                {
                    buttonConfigs.Add((node as ToolbarButtonNode).Config);
                }
            }

            Config.IsButtonGroup = true;
            Config.ChildButtons = buttonConfigs.ToArray();

            rootNode.CommitNodeListToConfig();
        }
    }
}
