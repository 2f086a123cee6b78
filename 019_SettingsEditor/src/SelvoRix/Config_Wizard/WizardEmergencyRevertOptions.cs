/*
 * Presents five numeric spinners for a revert zone and channel, a return zone and channel, and an
 * emergency duration in seconds, and copies them into a WizardEmergencySettings object. The
 * settings constructor loads the stored values into the spinners, clamping each to the designer
 * range of 1 to 99. Only after that does it attach the ValueChanged handlers. From then on, every
 * spinner change and every ValidateWizardControl call copies all five values back into the
 * settings held by this page and reports the page as valid through OnWizardFormChange.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SelvoRix.Config_Wizard
{
    // Wizard page for the emergency revert options
    public class WizardEmergencyRevertOptions : UserControl, IWizardUserControl
    {
        // GUI
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown revertZone;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown revertChan;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown returnZone;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown returnChan;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown emergTime;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel7;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel8;

        // on change delegate
        private OnWizardFormChangeDel wizardFormChanged;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.revertZone = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.revertChan = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.returnZone = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.returnChan = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.emergTime = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel7 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.SuspendLayout();
            // 
            // revertZone
            // 
            this.revertZone.Location = new System.Drawing.Point(95, 54);
            this.revertZone.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.revertZone.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.revertZone.Name = "revertZone";
            this.revertZone.Size = new System.Drawing.Size(54, 22);
            this.revertZone.TabIndex = 2;
            this.revertZone.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(51, 56);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(38, 20);
            this.kryptonLabel1.TabIndex = 3;
            this.kryptonLabel1.Values.Text = "Zone";
            // 
            // revertChan
            // 
            this.revertChan.Location = new System.Drawing.Point(213, 54);
            this.revertChan.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.revertChan.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.revertChan.Name = "revertChan";
            this.revertChan.Size = new System.Drawing.Size(54, 22);
            this.revertChan.TabIndex = 2;
            this.revertChan.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.Location = new System.Drawing.Point(169, 56);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new System.Drawing.Size(38, 20);
            this.kryptonLabel2.TabIndex = 3;
            this.kryptonLabel2.Values.Text = "Chan";
            // 
            // returnZone
            // 
            this.returnZone.Location = new System.Drawing.Point(95, 194);
            this.returnZone.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.returnZone.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.returnZone.Name = "returnZone";
            this.returnZone.Size = new System.Drawing.Size(54, 22);
            this.returnZone.TabIndex = 2;
            this.returnZone.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // returnChan
            // 
            this.returnChan.Location = new System.Drawing.Point(213, 194);
            this.returnChan.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.returnChan.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.returnChan.Name = "returnChan";
            this.returnChan.Size = new System.Drawing.Size(54, 22);
            this.returnChan.TabIndex = 2;
            this.returnChan.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.Location = new System.Drawing.Point(51, 196);
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Size = new System.Drawing.Size(38, 20);
            this.kryptonLabel3.TabIndex = 3;
            this.kryptonLabel3.Values.Text = "Zone";
            // 
            // kryptonLabel4
            // 
            this.kryptonLabel4.Location = new System.Drawing.Point(169, 196);
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Size = new System.Drawing.Size(38, 20);
            this.kryptonLabel4.TabIndex = 3;
            this.kryptonLabel4.Values.Text = "Chan";
            // 
            // emergTime
            // 
            this.emergTime.Location = new System.Drawing.Point(169, 98);
            this.emergTime.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.emergTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.emergTime.Name = "emergTime";
            this.emergTime.Size = new System.Drawing.Size(54, 22);
            this.emergTime.TabIndex = 2;
            this.emergTime.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // kryptonLabel5
            // 
            this.kryptonLabel5.Location = new System.Drawing.Point(49, 100);
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Size = new System.Drawing.Size(120, 20);
            this.kryptonLabel5.TabIndex = 3;
            this.kryptonLabel5.Values.Text = "Send emergency for ";
            // 
            // kryptonLabel6
            // 
            this.kryptonLabel6.Location = new System.Drawing.Point(229, 100);
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Size = new System.Drawing.Size(55, 20);
            this.kryptonLabel6.TabIndex = 3;
            this.kryptonLabel6.Values.Text = "seconds";
            // 
            // kryptonLabel7
            // 
            this.kryptonLabel7.Location = new System.Drawing.Point(21, 17);
            this.kryptonLabel7.Name = "kryptonLabel7";
            this.kryptonLabel7.Size = new System.Drawing.Size(154, 20);
            this.kryptonLabel7.TabIndex = 3;
            this.kryptonLabel7.Values.Text = "Emergency revert channel:";
            // 
            // kryptonLabel8
            // 
            this.kryptonLabel8.Location = new System.Drawing.Point(21, 157);
            this.kryptonLabel8.Name = "kryptonLabel8";
            this.kryptonLabel8.Size = new System.Drawing.Size(110, 20);
            this.kryptonLabel8.TabIndex = 3;
            this.kryptonLabel8.Values.Text = "Return to channel:";
            // 
            // WizardEmergencyRevertOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.kryptonLabel4);
            this.Controls.Add(this.kryptonLabel2);
            this.Controls.Add(this.kryptonLabel6);
            this.Controls.Add(this.kryptonLabel5);
            this.Controls.Add(this.kryptonLabel3);
            this.Controls.Add(this.kryptonLabel8);
            this.Controls.Add(this.kryptonLabel7);
            this.Controls.Add(this.kryptonLabel1);
            this.Controls.Add(this.returnChan);
            this.Controls.Add(this.revertChan);
            this.Controls.Add(this.emergTime);
            this.Controls.Add(this.returnZone);
            this.Controls.Add(this.revertZone);
            this.DoubleBuffered = true;
            this.Name = "WizardEmergencyRevertOptions";
            this.Size = new System.Drawing.Size(339, 248);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        /// <summary>
        /// Forwards subscriptions to the private wizardFormChanged delegate, which UpdateChanges
        /// raises after each write-back.
        /// </summary>
        public event OnWizardFormChangeDel OnWizardFormChange
        {
            add { wizardFormChanged += value; }
            remove { wizardFormChanged -= value; }
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The parameterless constructor keeps this default instance; the settings constructor
        /// replaces it with the object passed in, and UpdateChanges writes into whatever this field
        /// holds.
        /// </summary>
        private WizardEmergencySettings settings = new WizardEmergencySettings();

        // constructor
        public WizardEmergencyRevertOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so InitializeComponent has created the spinners
        /// before they are filled.
        /// </summary>
        public WizardEmergencyRevertOptions(WizardEmergencySettings settings)
            : this()
        {
            // set up local vars
            this.settings = settings;

            // update the control with the settings
            SetNumericUpDownValue(revertZone, settings.revertZone);
            SetNumericUpDownValue(revertChan, settings.revertChan);
            SetNumericUpDownValue(returnZone, settings.returnZone);
            SetNumericUpDownValue(returnChan, settings.returnChan);
            // The duration comes from revertTimeSecs, so a stored 0 shows as 1 and a stored 150
            // shows as 99 after clamping.
            SetNumericUpDownValue(emergTime, settings.revertTimeSecs);

            // update the changed flag based on some changes
            revertZone.ValueChanged += new EventHandler(emergOptionsChanged);
            // Attaching the handlers after the values are set means loading the settings raises no
            // change notification and writes nothing back.
            revertChan.ValueChanged += new EventHandler(emergOptionsChanged);
            returnZone.ValueChanged += new EventHandler(emergOptionsChanged);
            returnChan.ValueChanged += new EventHandler(emergOptionsChanged);
            emergTime.ValueChanged += new EventHandler(emergOptionsChanged);
        }

        /// <summary>
        /// Clamps a stored value into the control's Minimum..Maximum range instead of assigning it
        /// directly; with the designer limits, 0 becomes 1, 120 becomes 99, and 50 passes through
        /// unchanged.
        /// </summary>
        private void SetNumericUpDownValue(ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown ctrl, decimal value)
        {
            if(value < ctrl.Minimum)
                ctrl.Value = ctrl.Minimum;
            else if(value > ctrl.Maximum)
                ctrl.Value = ctrl.Maximum;
            else
                ctrl.Value = value;
        }

        // IWizardUserControl interface functions
        public string GetWizardTitleText()
        {
            return "Emergency Revert";
        }

        // Get the title icon
        public Image GetWizardTitleIcon()
        {
            return CommonImages.GetImage(CommonImageEnum.VOX);
        }

        // Get the layout mode
        public WizardLayoutMode GetWizardLayoutMode()
        {
            return WizardLayoutMode.Centered;
        }

        #region Control Events
        private void emergOptionsChanged(object sender, EventArgs e)
        {
            UpdateChanges();
        }
        #endregion


        // Get the next wizard control to move to
        public IWizardUserControl[] GetNextWizardControls()
        {
            // Returns null, so this page names no follow-on pages of its own.
            return null;
        }

        /// <summary>
        /// Runs UpdateChanges so the settings hold the current spinner values even when no
        /// ValueChanged event fired, and the host is told again that the page is valid.
        /// </summary>
        public void ValidateWizardControl()
        {
            UpdateChanges();
        }

        /// <summary>
        /// Update the configuration with the form changes.
        /// </summary>
        private void UpdateChanges()
        {
            // Each decimal-to-ushort cast drops any fraction, and because every spinner is limited
            // to 1..99 the result always fits.
            settings.revertZone = (ushort)revertZone.Value;
            settings.revertChan = (ushort)revertChan.Value;
            settings.returnZone = (ushort)returnZone.Value;
            settings.returnChan = (ushort)returnChan.Value;
            settings.revertTimeSecs = (ushort)emergTime.Value;

            // The page always reports true, since any value inside the spinner ranges is accepted;
            // the null check covers the case where nobody has subscribed.
            if (wizardFormChanged != null)
                wizardFormChanged(true);
        }
    }
}
