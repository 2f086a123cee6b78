/*
 * Puts the user and gateway pages side by side in a scrolling flow panel and merges their
 * validity. Each child's OnWizardFormChange stores its own flag, and Report raises this page's
 * event with the two flags combined by AND.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SelvoRix.Config_Wizard
{
    /// <summary>
    /// One page holding the user page and the gateway page; it may move on when both may.
    /// </summary>
    public class WizardSelectUserAndGateway : UserControl, IWizardUserControl
    {
        private readonly WizardSelectUser userPage;
        private readonly WizardSelectGateway gatewayPage;
        /// <summary>
        /// Both flags start false, so this page reports invalid until each child has reported true
        /// at least once.
        /// </summary>
        private bool userValid, gatewayValid;

        public event OnWizardFormChangeDel OnWizardFormChange;

        public WizardSelectUserAndGateway(WizardSelectUserSettings userSettings, WizardSelectGatewaySettings gatewaySettings,
            IClientManagerReadOnlyInterface clientManager, bool allowAllCall, bool allowDefaultContact, bool allowIntercom)
        {
            userPage = new WizardSelectUser(userSettings, allowAllCall, allowDefaultContact, allowIntercom);
            gatewayPage = new WizardSelectGateway(gatewaySettings, clientManager);
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            panel.Controls.Add(userPage);
            panel.Controls.Add(gatewayPage);
            Controls.Add(panel);
            // Sized to hold both pages side by side: pages of 300x200 and 250x150 give 570x210.
            Size = new Size(userPage.Width + gatewayPage.Width + 20, System.Math.Max(userPage.Height, gatewayPage.Height) + 10);
            userPage.OnWizardFormChange += v => { userValid = v; Report(); };
            gatewayPage.OnWizardFormChange += v => { gatewayValid = v; Report(); };
        }

        private void Report()
        {
            // This runs after each child's report, so one validation can raise two events, the
            // first possibly false while the second child has not answered yet.
            if (OnWizardFormChange != null) OnWizardFormChange(userValid && gatewayValid);
        }

        public string GetWizardTitleText()
        {
            return "Select a User and Gateway";
        }

        public Image GetWizardTitleIcon()
        {
            // The title icon is the user page's icon.
            return userPage.GetWizardTitleIcon();
        }

        public WizardLayoutMode GetWizardLayoutMode()
        {
            return WizardLayoutMode.Centered;
        }

        public IWizardUserControl[] GetNextWizardControls()
        {
            return null;
        }

        public void ValidateWizardControl()
        {
            userPage.ValidateWizardControl();
            gatewayPage.ValidateWizardControl();
        }
    }
}
