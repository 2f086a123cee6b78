/*
 * One wizard page with two check boxes bound to a WizardAudioOptionsSettings object. The boxes
 * start from the settings' values; after that each change to a box, and each validation, writes
 * both values back and raises OnWizardFormChange. The page names no next page, and its title and
 * icon come from fixed values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace SelvoRix.Config_Wizard
{
    /// <summary>
    /// The audio call's options: keep transmitting after the key is let go, wait for a free channel.
    /// </summary>
    public class WizardAudioOptions : UserControl, IWizardUserControl
    {
        private readonly KryptonCheckBox transmitAfterDekey = new KryptonCheckBox { Name = "transmitAfterDekey", Location = new Point(18, 22), Size = new Size(300, 20) };
        private readonly KryptonCheckBox waitForFreeChannel = new KryptonCheckBox { Name = "waitForFreeChannel", Location = new Point(18, 52), Size = new Size(300, 20) };
        private readonly WizardAudioOptionsSettings settings;

        public event OnWizardFormChangeDel OnWizardFormChange;

        public WizardAudioOptions(WizardAudioOptionsSettings settings)
        {
            this.settings = settings;
            Size = new Size(340, 100);
            transmitAfterDekey.Values.Text = "Keep transmitting after the button is released";
            waitForFreeChannel.Values.Text = "Wait for a free channel before transmitting";
            Controls.Add(transmitAfterDekey);
            Controls.Add(waitForFreeChannel);
            // The boxes are loaded before the handlers are attached, so filling them does not
            // write back or raise OnWizardFormChange.
            transmitAfterDekey.Checked = settings.TransmitAfterDekey;
            waitForFreeChannel.Checked = settings.WaitForFreeChannel;
            transmitAfterDekey.CheckedChanged += control_Changed;
            waitForFreeChannel.CheckedChanged += control_Changed;
        }

        private void control_Changed(object sender, EventArgs e)
        {
            UpdateChanges();
        }

        public string GetWizardTitleText()
        {
            return "Audio Settings";
        }

        public Image GetWizardTitleIcon()
        {
            return CommonImages.GetImage(CommonImageEnum.MicrophoneImage, 40);
        }

        public WizardLayoutMode GetWizardLayoutMode()
        {
            return WizardLayoutMode.Centered;
        }

        /// <summary>
        /// Null: this page leads to no further pages.
        /// </summary>
        public IWizardUserControl[] GetNextWizardControls()
        {
            return null;
        }

        public void ValidateWizardControl()
        {
            // Writes the current boxes into the settings, as a change to either box does.
            UpdateChanges();
        }

        private void UpdateChanges()
        {
            // Both values are written on every change, so the settings always match the two boxes.
            settings.TransmitAfterDekey = transmitAfterDekey.Checked;
            settings.WaitForFreeChannel = waitForFreeChannel.Checked;
            if (OnWizardFormChange != null) OnWizardFormChange(true);
        }
    }
}
