/*
 * Tree node for one dispatch user, with Delete and Rename context-menu items. Clicks arrive
 * through the base class's OnTreeNodeMenuItemClicked event. Delete removes the node, and Rename
 * starts label editing. OnLabelEdit accepts a new label only when no child of the given list node
 * already has it, ignoring case. OnLabelChange fires after a delete or an accepted rename.
 */
using System;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using SelvoRix;

namespace SettingsEditor.TreeNodes
{
  public class DispatchUserNode : SettingsTreeNode
  {
    public event MethodInvoker OnLabelChange;

    private const string ItemDelete = "Delete User";
    private const string ItemRename = "Rename User";
    private DispatchUserListNode dispatchUserListNode;
    private ContextMenuStrip menu;

    public DispatchUserNode(
      string                 name,
      GeneralSettings settings,
      DispatchUserListNode dispatchUserListNode)
      : base(name, true)
    {
      this.dispatchUserListNode = dispatchUserListNode;

      AddMenuItem(ItemDelete);
      AddMenuItem(ItemRename);
      OnTreeNodeMenuItemClicked += DispatchUserNode_OnTreeNodeMenuItemClicked;
    }

    private void DispatchUserNode_OnTreeNodeMenuItemClicked(string item)
    {
      if      (item == ItemDelete) {
        // The node is removed before OnLabelChange fires, so listeners already see the tree
        // without it.
        Remove();
        if      (OnLabelChange != null)
          OnLabelChange();
      }
      else if (item == ItemRename) {
        BeginEdit();
      }
    }

    public override bool OnLabelEdit(string newLabel)
    {
      // Don't allow duplicate names
      foreach (var node in dispatchUserListNode.Nodes)
        if      (node.Text.ToLower() == newLabel.ToLower())
          return false;

      // Text changes only after the duplicate check passes. Returning true reports that the edit
      // was accepted.
      Text = newLabel;
      if      (OnLabelChange != null)
        OnLabelChange();

      return true;
    }
  }
}
