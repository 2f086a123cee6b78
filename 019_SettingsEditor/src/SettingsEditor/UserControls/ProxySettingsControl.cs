/*
 * Shows a ProxySettings object as three radio buttons (system default, no proxy and custom) plus
 * address, user and password fields that are enabled only while the custom button is checked.
 */
using System;

using SelvoRix;
using System.Windows.Forms;
using GPSDisplay;

namespace SettingsEditor.UserControls
{
    /// <summary>
    /// Handles gui configuration changes for the Proxy Server mode settings
    /// </summary>
    public partial class ProxySettingsControl : UserControl, ISettingsControl<ProxySettings>
    {
        public ProxySettingsControl()
        {
            InitializeComponent();
            MinimumSize = Size;
        }

        private void proxy_CheckedChanged(object sender, EventArgs e)
        {
            // Shared by all three radio buttons, so any change of selection re-evaluates the
            // panel.
            customProxyPanel.Enabled = customProxy.Checked;
        }

        /// <summary>
        /// Fills form from given Settings object
        /// </summary>
        public void SettingsToForm(ProxySettings settingsObject)
        {
            // A mode outside the three leaves the buttons as they were.
            if (settingsObject.ProxyMode == ProxyMode.SystemDefault)
            {
                systemDefaultProxy.Checked = true;
            }
            else if (settingsObject.ProxyMode == ProxyMode.NoProxy)
            {
                NoProxy.Checked = true;
            }
            else if (settingsObject.ProxyMode == ProxyMode.Custom)
            {
                customProxy.Checked = true;
            }

            // The custom fields are filled whatever the mode, so stored values remain when the
            // user switches to custom.
            proxyAddress.Text = settingsObject.CustomProxyAddress;
            proxyUser.Text = settingsObject.CustomProxyUser;
            proxyPass.Text = settingsObject.CustomProxyPass;

            // Called directly because checking an already-checked button raises no CheckedChanged,
            // which would leave the panel's enabled state stale.
            proxy_CheckedChanged(null, null);
        }

        /// <summary>
        /// Fills given setting object with options from form
        /// </summary>
        public void FormToSettings(ProxySettings settingsObject)
        {
            if (systemDefaultProxy.Checked)
            {
                settingsObject.ProxyMode = ProxyMode.SystemDefault;
            }
            else if (NoProxy.Checked)
            {
                settingsObject.ProxyMode = ProxyMode.NoProxy;
            }
            else if (customProxy.Checked)
            {
                settingsObject.ProxyMode = ProxyMode.Custom;
            }

            // Custom fields are written back in every mode, so values typed earlier are kept.
            settingsObject.CustomProxyAddress = proxyAddress.Text;
            settingsObject.CustomProxyUser = proxyUser.Text;
            settingsObject.CustomProxyPass = proxyPass.Text;
        }
    }
}
