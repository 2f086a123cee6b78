/*
 * Presents a wizard page where the user picks between a standard emergency and sending the
 * emergency on a different channel. The choice is written into a WizardEmergencySettings object
 * that is shared with the pages built after this one. Each time a radio button changes, and when
 * the wizard validates the page, UpdateChanges copies the choice into settings.RevertChannel and
 * raises OnWizardFormChange. GetNextWizardControls reads that flag to decide which pages come
 * next. The gateway selection page is always added, and the revert options page is added only when
 * revert is chosen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace SelvoRix.Config_Wizard
{
    public class WizardEmergencyOptions : UserControl, IWizardUserControl
    {
        /// <summary>
        /// This default instance is used only by the parameterless constructor. The two-argument
        /// constructor replaces it with the caller's object, so later pages see the same choice.
        /// </summary>
        WizardEmergencySettings settings = new WizardEmergencySettings();

        IClientManagerReadOnlyInterface clientManager;

        public event OnWizardFormChangeDel OnWizardFormChange;

        private IContainer components = null;
        private KryptonRadioButton standardOption;
        private KryptonRadioButton emergRevert;


        public WizardEmergencyOptions()
        {
            InitializeComponent();
        }

        public WizardEmergencyOptions(WizardEmergencySettings settings, IClientManagerReadOnlyInterface clientManager)
            : this()
        {
            this.settings = settings;
            this.clientManager = clientManager;

            //Set the controls
            standardOption.Checked = !settings.RevertChannel;
            emergRevert.Checked = settings.RevertChannel;

            standardOption.CheckedChanged += emergOptionsChanged;
            emergRevert.CheckedChanged += emergOptionsChanged;
        }


        #region IWizardUserControl Members

        public string GetWizardTitleText()
        {
            return "Emergency Type";
        }

        public Image GetWizardTitleIcon()
        {
            return CommonImages.GetImage(CommonImageEnum.EMERGENCY, 40);
        }

        public WizardLayoutMode GetWizardLayoutMode()
        {
            return WizardLayoutMode.Centered;
        }

        void emergOptionsChanged(object sender, EventArgs e)
        {
            UpdateChanges();    
        }
       

        /// <summary>
        /// Fresh page instances are built on each call from the current settings.RevertChannel. The
        /// gateway page gets settings.Gateways and the same client manager.
        /// </summary>
        public IWizardUserControl[] GetNextWizardControls()
        {
            List<IWizardUserControl> controls = new List<IWizardUserControl>();
            //Add in the gateway selection options
            WizardSelectGateway gatewayOptions = new WizardSelectGateway(settings.Gateways, clientManager);
            gatewayOptions.AllowAssignedToUserOption = false;
            gatewayOptions.AllowSelectedGatewayOption = false;
            //If revert to standard, don't allow the ALL option..
            if (settings.RevertChannel)
            {
                gatewayOptions.AllowAllOption = false;
            }
            controls.Add(gatewayOptions);

            if (settings.RevertChannel)
            {
                // The revert options page receives this same settings object.
                controls.Add(new WizardEmergencyRevertOptions(settings));
            }
            
            return controls.ToArray();
        }


        public void ValidateWizardControl()
        {
            UpdateChanges();
        }

        void UpdateChanges()
        {
            // Only emergRevert is read, so any state where it is unchecked counts as standard.
            settings.RevertChannel = emergRevert.Checked;
            // The event always reports true; no state on this page makes the form invalid.
            if (OnWizardFormChange != null) OnWizardFormChange(true);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            standardOption = new KryptonRadioButton();
            emergRevert = new KryptonRadioButton();
            SuspendLayout();
            //
            // standardOption
            //
            standardOption.Location = new Point(25, 24);
            standardOption.Name = "standardOption";
            standardOption.Size = new Size(72, 20);
            standardOption.TabIndex = 0;
            standardOption.Values.Text = "Standard";
            //
            // emergRevert
            //
            emergRevert.Location = new Point(24, 62);
            emergRevert.Name = "emergRevert";
            emergRevert.Size = new Size(239, 20);
            emergRevert.TabIndex = 1;
            emergRevert.Values.Text = "Send emergency on a different channel.";
            //
            // WizardEmergencyOptions
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(emergRevert);
            Controls.Add(standardOption);
            DoubleBuffered = true;
            Name = "WizardEmergencyOptions";
            Size = new Size(275, 107);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
