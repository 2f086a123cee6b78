/*
 * Builds a ribbon group control made of one Krypton drop button whose drop-down menu lists a
 * group's child actions, and lets the user pick which action the button runs. Each child config
 * becomes a GroupMenuItem tied to the ActionActivator the controller returns for its ActionId.
 * Picking an item through SelectAction unhooks and cancels the previous action, subscribes to the
 * new one's state changes and redraws the button. Mouse presses on the button body go to the
 * selected action, while presses on the drop-down handle open the menu.
 */
using ComponentFactory.Krypton.Ribbon;
using ComponentFactory.Krypton.Toolkit;
using Shared;
using System;
using System.Drawing;
using System.Windows.Forms;
using DispatchCoreGUI;

namespace SelvoRix.Config_Wizard.GUI
{
    public class CustomRibbonGroupFeature : KryptonRibbonGroupCustomControl
    {
        /// <summary>
        /// Source of the ActionActivator for each child button's ActionId.
        /// </summary>
        DispatchController controller;
        KryptonDropButton KryptonButton;

        /// <summary>
        /// Holds a single KryptonContextMenuItems at index 0 containing one GroupMenuItem per child
        /// button; the constructor, AddActionToGroup and GetPreferredSize all read that slot.
        /// </summary>
        private KryptonContextMenu contextMenu = new KryptonContextMenu();
        
        /// <summary>
        /// Item whose action receives mouse presses and whose OnStateChanged is subscribed; it is
        /// null only until the first selection.
        /// </summary>
        private GroupMenuItem selectedItem = null;
        IWin32Window owner;

        //container for a button which contains a drop-down
        // menu determining what action the button performs
        public CustomRibbonGroupFeature(DispatchController controller, ToolbarButtonConfig buttonCfg, IWin32Window owner)
        {
            // Only group configs are accepted, because the menu entries come from ChildButtons.
            if ( !buttonCfg.IsButtonGroup )
            {
                throw new Exception("Button Config is not a button group.");
            }
            
            this.owner = owner;
            this.controller = controller;

            // initialize the ribbon's button.
            KryptonButton = new KryptonDropButton();
            base.CustomControl = KryptonButton;
            // set appearance characteristics
            ConfigButtonProperties();


            //the first 'item' is a menu with the actions
            KryptonContextMenuItems contextGroup = new KryptonContextMenuItems();
            // The holder must be added before AddActionToGroup runs, since that method looks it up
            // at Items[0].
            contextMenu.Items.Add(contextGroup);

            //add all of the button actions into the ribbon group
            foreach ( ToolbarButtonConfig action in buttonCfg.ChildButtons )
            {
                AddActionToGroup(action);
            }
            // Widest item plus 20 pixels of width, e.g. a largest preferred size of 120x30 gives a
            // minimum of 140x30.
            KryptonButton.MinimumSize = GetPreferredSize() + new Size(20, 0);
            // This needs at least one child button, and it also replaces the last item that
            // GetPreferredSize left selected.
            SelectAction((GroupMenuItem)((KryptonContextMenuItems)contextMenu.Items[0]).Items[0]);

        }

        // sets a bunch of visual characteristics for the button.
        private void ConfigButtonProperties()
        {

            CustomButtonStyle.OverrideDefault(KryptonButton.OverrideDefault);
            CustomButtonStyle.StateCommon(KryptonButton.StateCommon);
            CustomButtonStyle.StatePressed(KryptonButton.StatePressed);
            CustomButtonStyle.StateTracking(KryptonButton.StateTracking);

            // wire up mouse handlers
            KryptonButton.MouseDown += CustomRibbonButton_MouseDown;
            KryptonButton.MouseUp += CustomRibbonButton_MouseUp;

            // give the button a menu with the groups of buttons.
            KryptonButton.KryptonContextMenu = contextMenu;


            KryptonButton.ButtonStyle = ButtonStyle.ButtonSpec;
            KryptonButton.DropDownPosition = VisualOrientation.Right;

        }


        private void AddActionToGroup(ToolbarButtonConfig config)
        {
            

            ActionActivator actionActivator = controller.GetAction(config.ActionId);
            

            // Clicking the entry makes its activator the selected action through menuItem_Click.
            GroupMenuItem groupMenu = new GroupMenuItem(config.Name, actionActivator);
            groupMenu.Click += new EventHandler(menuItem_Click);
            KryptonContextMenuItems contextGroup = contextMenu.Items[0] as KryptonContextMenuItems; 
            contextGroup.Items.Add(groupMenu);
        }

        /// <summary>
        /// Finds the minimum button size (so that all the buttons will fit if
        /// the user clicks on the drop-down handle which we made tiny.)
        /// </summary>
        /// <returns></returns>
        private Size GetPreferredSize()
        {
            Size minSize = new Size(0, 0);

            KryptonContextMenuItems group = contextMenu.Items[0] as KryptonContextMenuItems; 
            
            // Measures by really selecting each item, so each earlier item's action gets cancelled
            // and the last item is still selected on return.
            foreach (GroupMenuItem item in group.Items)
            {
                SelectAction(item);
                Size preferredSize = KryptonButton.GetPreferredSize(System.Drawing.Size.Empty);

                // Width and height are maximised separately, so sizes 80x30 and 120x25 give
                // 120x30.
                if (preferredSize.Width > minSize.Width)
                {
                    minSize.Width = preferredSize.Width;
                }

                if (preferredSize.Height > minSize.Height)
                {
                    minSize.Height = preferredSize.Height;
                }
            }




            return minSize;
        }

        private void menuItem_Click(object sender, EventArgs e)
        {
            GroupMenuItem groupMenu = (sender as GroupMenuItem);
            SelectAction(groupMenu);
        }


        private void SelectAction(GroupMenuItem item)
        {
            // The old action is unhooked and cancelled before switching, so only the selected
            // action drives the button's look.
            if (selectedItem != null)
            {

                selectedItem.Action.OnStateChanged -= Activator_OnStateChanged;
                selectedItem.Action.Cancel();
            }

            selectedItem = item;


            if (selectedItem != null)
            {
                selectedItem.Action.OnStateChanged += Activator_OnStateChanged;



                KryptonButton.Values.Image = CustomButtonImage.GetImage(selectedItem.Action.Function);
                KryptonButton.Values.Text = selectedItem.Text;
            }
            else
            {
                // With no item the image falls back to the None function, while the previous text
                // stays.
                KryptonButton.Values.Image = CustomButtonImage.GetImage(WizardControlFunction.None);
            }

            
            
            UpdateAllButtonStates();

        }

        private void UpdateAllButtonStates()
        {
            // Replays every state change value so the button matches the new action at once rather
            // than after its next event.
            foreach ( ActionActivatorStateChangeEnum stateChange in Enum.GetValues(typeof(ActionActivatorStateChangeEnum)) )
            {
                Activator_OnStateChanged(stateChange);
            }
        }
        private void Activator_OnStateChanged(ActionActivatorStateChangeEnum stateChange)
        {
             // The update runs through the shared UIHandler's Invoke; only Enabled changes the
             // look, and other values do nothing.
             Shared.UIHandler.Instance.Invoke(new MethodInvoker(
                 () =>
                 {
                     switch ( stateChange )
                     {
                         
                         case ActionActivatorStateChangeEnum.Enabled:
                             {
                                 // No selection counts as disabled, giving grey text and a
                                 // disabled image effect.
                                 bool enabled = selectedItem != null && selectedItem.Action.IsFeatureEnabled();
                                 this.KryptonButton.StateCommon.Content.Image.Effect = enabled ? PaletteImageEffect.Normal : PaletteImageEffect.Disabled;
                                 this.KryptonButton.StateCommon.Content.ShortText.Color1 = enabled ? Color.Black: Color.Gray; 
                                 break;
                             }
                     }
                 })); 
        }





        private void CustomRibbonButton_MouseDown(object sender, MouseEventArgs e)
        {

            // A press on the drop-down handle opens the action menu instead of running the action.
            if (KryptonButton.IsSplitterLocation(e.Location))
            {
                KryptonButton.ShowDropDown();
            }
            else
            {

                // Only the left button reaches the action, and any exception it throws is shown in
                // an error box owned by the given window instead of propagating.
                if (e.Button == MouseButtons.Left && selectedItem != null)
                {
                    try
                    {
                        selectedItem.Action.MouseDown();
                    }
                    catch (Exception ex)
                    {
                        KryptonMessageBox.Show(owner, ex.Message, "Action", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }



        private void CustomRibbonButton_MouseUp(object sender, MouseEventArgs e)
        {

            // Release mirrors MouseDown: the handle opens the menu again, and a left release goes
            // to the selected action's MouseUp with the same error box.
            if (KryptonButton.IsSplitterLocation(e.Location))
            {
                KryptonButton.ShowDropDown();
            }
            else
            {

                if (e.Button == MouseButtons.Left && selectedItem != null)
                {
                    try
                    {
                        selectedItem.Action.MouseUp();
                    }
                    catch (Exception ex)
                    {
                        KryptonMessageBox.Show(owner, ex.Message, "Action", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }


    
    }


}
