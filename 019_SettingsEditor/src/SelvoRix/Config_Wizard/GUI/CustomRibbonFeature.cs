/*
 * Hosts a KryptonButton inside a Krypton ribbon group and ties it to an ActionActivator. The
 * constructor styles the button through CustomButtonStyle, takes the image from the activator's
 * Function, and subscribes to mouse and activator events. It then refreshes the look by replaying
 * every state-change value. Left-button presses and releases are passed to the activator, and any
 * exception from it is shown in a message box owned by owner. State changes raised on other
 * threads are moved onto the button's UI thread before the appearance is touched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Ribbon;
using ComponentFactory.Krypton.Toolkit;

namespace SelvoRix.Config_Wizard.GUI
{
    public class CustomRibbonFeature : KryptonRibbonGroupCustomControl
    {
        private ActionActivator Activator;
        private KryptonButton KryptonButton;
        private IWin32Window owner;

        public CustomRibbonFeature(string buttonName, ActionActivator activator, IWin32Window owner)
        {
            KryptonButton = new KryptonButton();

            Activator = activator;
            // Setting CustomControl is what makes the ribbon group display this button.
            this.CustomControl = KryptonButton;

            this.owner = owner;

            KryptonButton.MouseDown += CustomRibbonButton_MouseDown;
            KryptonButton.MouseUp += CustomRibbonButton_MouseUp;

            Activator.OnStateChanged += Activator_OnStateChanged;

            KryptonButton.Text = buttonName;

            KryptonButton.Values.Image = CustomButtonImage.GetImage(activator.Function);
            
            CustomButtonStyle.OverrideDefault(KryptonButton.OverrideDefault);
            CustomButtonStyle.StateCommon(KryptonButton.StateCommon);
            CustomButtonStyle.StatePressed(KryptonButton.StatePressed);
            CustomButtonStyle.StateTracking(KryptonButton.StateTracking);
            
            //Set default appearance
            UpdateAllButtonStates();

            // Passing Size.Empty asks for the button's natural size without constraints. The
            // minimum width then adds 20 pixels and keeps the height, so 60x40 becomes 80x40.
            Size btnSize = KryptonButton.GetPreferredSize(Size.Empty);
            KryptonButton.MinimumSize = Size.Add(btnSize, new Size(20, 0));
        }

        /// <summary>
        /// Changes the buttons appearance based on whether the feature is enabled
        /// </summary>
        private void UpdateAllButtonStates()
        {
            // Every enum value is replayed, but only Enabled changes anything; the switch ignores
            // the other values.
            foreach (ActionActivatorStateChangeEnum stateChange in Enum.GetValues(typeof(ActionActivatorStateChangeEnum)))
                Activator_OnStateChanged(stateChange);
        }

        private void Activator_OnStateChanged(ActionActivatorStateChangeEnum stateChange)
        {
            // Invoke runs this same method synchronously on the thread that owns the button, with
            // the same value. The return stops the off-thread call from touching the control
            // itself.
            if (KryptonButton.InvokeRequired)
            {
                KryptonButton.Invoke(new OnActionActivatorStateChangeDel(Activator_OnStateChanged), stateChange);
                return;
            }

            switch (stateChange)
            {
                case ActionActivatorStateChangeEnum.Enabled:
                    
                    //Set the image to be transparent if the feature is not enabled
                    KryptonButton.StateCommon.Content.Image.Effect = Activator.IsFeatureEnabled() ?
                         PaletteImageEffect.Normal : PaletteImageEffect.Disabled;
                    // Gray text pairs with the disabled image effect, so a feature that is off
                    // looks inactive.
                    KryptonButton.StateCommon.Content.ShortText.Color1 = Activator.IsFeatureEnabled() ?
                        Color.Black : Color.Gray;
                    break;



            }
        }

        private void CustomRibbonButton_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button is forwarded; right and middle clicks do nothing.
            if (e.Button == MouseButtons.Left)
            {
                try
                {
                    Activator.MouseDown();
                }
                catch (Exception ex)
                {
                    // The exception is caught and shown here, so it does not escape the mouse
                    // event handler.
                    KryptonMessageBox.Show(owner, ex.Message, "Action", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void CustomRibbonButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                try
                {
                    // The release is forwarded even if the matching MouseDown call threw.
                    Activator.MouseUp();
                }
                catch (Exception ex)
                {
                    KryptonMessageBox.Show(owner, ex.Message, "Action", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
