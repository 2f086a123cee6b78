/*
 * Provides a base tree node for the settings editor. Subclasses extend it by overriding OnSelect,
 * OnUnselect, GetSettingsControl, OnKeyDown and OnLabelEdit, which here do nothing or return a
 * neutral value. Each node keeps a list of menu item texts, each with an optional button size, and
 * raises OnTreeNodeMenuItemClicked when InvokeOnTreeNodeMenuItemClickedEvent is called. Nodes and
 * Parent hide the TreeNode members and cast to SettingsTreeNode, so the tree is expected to hold
 * only this type. Disposal works down through the children before it releases the node's own
 * settings control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelvoRix;
using System.Drawing;

namespace SettingsEditor
{
    /// <summary>
    /// Tree node that owns its child nodes and its settings control. It must be released through
    /// Dispose, Remove or RemoveNode, because the finalizer only reports a missed release.
    /// </summary>
    public class SettingsTreeNode : TreeNode, IDisposable
    {
        private bool _isLabelEditable = false;

        /// <summary>
        /// Menu item texts in the order they were added; GetMenuItems returns them as a new array.
        /// </summary>
        private List<string> nodeMenuItems;
        private Dictionary<string, Size> nodeMenuItemButtonDimensions;

        private bool _hasMenuItemsBeenAdded = false;

        public SettingsTreeNode()
            : this("")
        { }

        public SettingsTreeNode(string name)
            : this(name, false)
        { }

        public SettingsTreeNode(string name, bool editLabel)
        {
            this.Text = name;
            IsLabelEditable = editLabel;
            HasMenuItemsBeenAdded = false;
            nodeMenuItemButtonDimensions = new Dictionary<string, Size>();
            nodeMenuItems = new List<string>();
        }

        ~SettingsTreeNode()
        {
            // This runs only when Dispose was never called. It only writes a debug message, since
            // an exception thrown on the finalizer thread ends the process.
            System.Diagnostics.Debug.WriteLine("SettingsTreeNode not properly disposed.");
        }

        #region IDisposable Members

        /// <summary>
        /// Suppresses the finalizer, disposes every child recursively and then this node's control.
        /// The control is disposed only when it exists, is not already disposed and InvokeRequired
        /// is false; otherwise it is left as it is.
        /// </summary>
        public virtual void Dispose()
        {
            GC.SuppressFinalize(this);
            // Nodes is the hiding property below, which casts each child, so a child that is not a
            // SettingsTreeNode makes that getter throw.
            foreach (TreeNode n in Nodes)
            {
                if (n is SettingsTreeNode)
                {
                    ((SettingsTreeNode)n).Dispose();
                }
            }
            Control ctrl = GetSettingsControl();
            if (ctrl != null && !ctrl.IsDisposed)
            {
                if (!ctrl.InvokeRequired)
                {
                    ctrl.Dispose();
                }
            }
        }

        #endregion

        #region Client Methods
        public virtual void OnSelect()
        { }

        public virtual void OnUnselect()
        { }

        public virtual Control GetSettingsControl()
        {
            return null;
        }

        public virtual void OnKeyDown(KeyEventArgs args)
        { }
        #endregion

        #region Client Properties
        public bool IsLabelEditable
        {
            get { return _isLabelEditable; }
            set { _isLabelEditable = value; }
        }

        public virtual bool OnLabelEdit(string newLabel)
        {
            return true;
        }

        /// <summary>
        /// Setting the key also sets SelectedImageKey, so the node keeps the same icon while
        /// selected.
        /// </summary>
        public new string ImageKey
        {
            get { return base.ImageKey; }
            set
            {
                base.ImageKey = value;
                this.SelectedImageKey = value;
            }
        }

        public void AddMenuItem(string text)
        {
            nodeMenuItems.Add(text);
        }

        /// <summary>
        /// The dictionary rejects a text that already has a size, throwing ArgumentException.
        /// </summary>
        public void AddMenuItem(string text, Size size)
        {
            AddMenuItem(text);
            nodeMenuItemButtonDimensions.Add(text, size);
        }

        public string[] GetMenuItems()
        {
            return nodeMenuItems.ToArray();
        }

        /// <summary>
        /// Items added without a size return Size.Empty instead of throwing.
        /// </summary>
        public Size GetMenuItemSize(string item)
        {
            if (nodeMenuItemButtonDimensions.ContainsKey(item))
            {
                return nodeMenuItemButtonDimensions[item];
            }
            else
            {
                return Size.Empty;
            }
        }

        public event OnTreeNodeMenuItemClickedDel OnTreeNodeMenuItemClicked;

        public void InvokeOnTreeNodeMenuItemClickedEvent(string item)
        {
            if (OnTreeNodeMenuItemClicked != null)
                OnTreeNodeMenuItemClicked(item);
        }

        public bool HasMenuItemsBeenAdded
        {
            get { return _hasMenuItemsBeenAdded; }
            set { _hasMenuItemsBeenAdded = value; }
        }
        #endregion

        #region TreeNode Overrides
        /// <summary>
        /// A top-level node yields null, and a parent of any other TreeNode type throws
        /// InvalidCastException.
        /// </summary>
        public new SettingsTreeNode Parent
        {
            get
            {
                return (SettingsTreeNode)base.Parent;
            }
        }

        /// <summary>
        /// Detaching from the tree also disposes this node, its children and its control.
        /// </summary>
        public new void Remove()
        {
            base.Remove();
            Dispose();
        }
        #endregion

        /// <summary>
        /// Builds a new array on each read, so changing that array does not change the tree; use
        /// AddNode, InsertNode and RemoveNode instead.
        /// </summary>
        public new SettingsTreeNode[] Nodes
        {
            get
            {
                List<SettingsTreeNode> settingsNodes = new List<SettingsTreeNode>();
                for (int i = 0; i < base.Nodes.Count; i++)
                {
                    settingsNodes.Add((SettingsTreeNode)base.Nodes[i]);
                }
                return settingsNodes.ToArray();
            }
        }

        public void AddNode(SettingsTreeNode node)
        {
            base.Nodes.Add(node);
        }

        public void AddNode(string text)
        {
            base.Nodes.Add(new SettingsTreeNode(text));
        }

        public void InsertNode(int index, SettingsTreeNode node)
        {
            base.Nodes.Insert(index, node);
        }

        public void RemoveNode(SettingsTreeNode node)
        {
            base.Nodes.Remove(node);
            node.Dispose();
        }
    }

}
