using System;
using System.Drawing;
using SelvoRix.Config_Wizard;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace SelvoRix.Config_Wizard
{
    public partial class WizardTextOptions : System.Windows.Forms.UserControl, IWizardUserControl
    {
        #region UI Code
        private KryptonCheckBox ConfirmBeforeSendCheckbox;
        private KryptonRadioButton freeformTextOption;
        private KryptonRadioButton StaticTextOption;
        private KryptonTextBox staticText;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ConfirmBeforeSendCheckbox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.freeformTextOption = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.StaticTextOption = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.staticText = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.SuspendLayout();
            // 
            // ConfirmBeforeSendCheckbox
            // 
            this.ConfirmBeforeSendCheckbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ConfirmBeforeSendCheckbox.AutoSize = false;
            this.ConfirmBeforeSendCheckbox.Location = new System.Drawing.Point(18, 114);
            this.ConfirmBeforeSendCheckbox.Name = "ConfirmBeforeSendCheckbox";
            this.ConfirmBeforeSendCheckbox.Size = new System.Drawing.Size(252, 43);
            this.ConfirmBeforeSendCheckbox.StateCommon.LongText.ImageStyle = ComponentFactory.Krypton.Toolkit.PaletteImageStyle.Inherit;
            this.ConfirmBeforeSendCheckbox.StateCommon.LongText.MultiLine = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            this.ConfirmBeforeSendCheckbox.StateCommon.LongText.Trim = ComponentFactory.Krypton.Toolkit.PaletteTextTrim.Inherit;
            this.ConfirmBeforeSendCheckbox.StateCommon.ShortText.ImageStyle = ComponentFactory.Krypton.Toolkit.PaletteImageStyle.Inherit;
            this.ConfirmBeforeSendCheckbox.StateCommon.ShortText.MultiLineH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.ConfirmBeforeSendCheckbox.StateCommon.ShortText.Trim = ComponentFactory.Krypton.Toolkit.PaletteTextTrim.Character;
            this.ConfirmBeforeSendCheckbox.TabIndex = 1;
            this.ConfirmBeforeSendCheckbox.Values.Text = "Prompt the user to confirm that they\r\nwould like to send this text message.";
            // 
            // freeformTextOption
            // 
            this.freeformTextOption.Location = new System.Drawing.Point(18, 22);
            this.freeformTextOption.Name = "freeformTextOption";
            this.freeformTextOption.Size = new System.Drawing.Size(255, 20);
            this.freeformTextOption.TabIndex = 2;
            this.freeformTextOption.Values.Text = "Prompt user to enter a free-form message.";
            // 
            // StaticTextOption
            // 
            this.StaticTextOption.Location = new System.Drawing.Point(18, 48);
            this.StaticTextOption.Name = "StaticTextOption";
            this.StaticTextOption.Size = new System.Drawing.Size(92, 20);
            this.StaticTextOption.TabIndex = 2;
            this.StaticTextOption.Values.Text = "Use this text:";
            // 
            // staticText
            // 
            this.staticText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.staticText.Location = new System.Drawing.Point(39, 72);
            this.staticText.MaxLength = 140;
            this.staticText.Multiline = true;
            this.staticText.Name = "staticText";
            this.staticText.Size = new System.Drawing.Size(231, 36);
            this.staticText.StateCommon.Back.Color1 = System.Drawing.Color.White;
            this.staticText.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.staticText.StateCommon.Border.ImageStyle = ComponentFactory.Krypton.Toolkit.PaletteImageStyle.Inherit;
            this.staticText.StateCommon.Border.Rounding = 5;
            this.staticText.StateCommon.Border.Width = 1;
            this.staticText.StateCommon.Content.Color1 = System.Drawing.Color.Gray;
            this.staticText.StateDisabled.Back.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.staticText.TabIndex = 3;
            this.staticText.Text = "Text Message...";
            // 
            // WizardTextOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.staticText);
            this.Controls.Add(this.StaticTextOption);
            this.Controls.Add(this.freeformTextOption);
            this.Controls.Add(this.ConfirmBeforeSendCheckbox);
            this.DoubleBuffered = true;
            this.Name = "WizardTextOptions";
            this.Size = new System.Drawing.Size(280, 177);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public event OnWizardFormChangeDel OnWizardFormChange;
        private WizardTextOptionsSettings settings = new WizardTextOptionsSettings();
        private System.ComponentModel.IContainer components = null;

        public WizardTextOptions()
        {
            InitializeComponent();
        }
        public WizardTextOptions(WizardTextOptionsSettings settings) : this()
        {
            this.settings = settings;
            if (settings.TextFunction == WizardTextFunctionEnum.FreeFormText)
            {
                freeformTextOption.Checked = true;
                staticText.Enabled = false;
            }
            else
            {
                StaticTextOption.Checked = true;
                staticText.Enabled = true;
            }
            
            ConfirmBeforeSendCheckbox.Checked = settings.ConfirmBeforeSending;
            staticText.Text = settings.StaticText;

            freeformTextOption.CheckedChanged += new EventHandler(control_Changed);
            StaticTextOption.CheckedChanged += new EventHandler(control_Changed);
            ConfirmBeforeSendCheckbox.CheckedChanged += new EventHandler(control_Changed);
            staticText.TextChanged += new EventHandler(control_Changed);
        }

        private void control_Changed(object sender, EventArgs e)
        {
            UpdateChanges();
        }

        public string GetWizardTitleText()
        {
            return "Text Settings";
        }

        public Image GetWizardTitleIcon()
        {
            return CommonImages.GetImage(CommonImageEnum.TextImg, 40);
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
            UpdateChanges();
        }

        private void UpdateChanges()
        {
            staticText.Enabled = StaticTextOption.Checked;
            if (freeformTextOption.Checked) settings.TextFunction = WizardTextFunctionEnum.FreeFormText;
            else if (StaticTextOption.Checked) settings.TextFunction = WizardTextFunctionEnum.StaticText;
            else settings.TextFunction = WizardTextFunctionEnum.None;

            settings.ConfirmBeforeSending = ConfirmBeforeSendCheckbox.Checked;
            settings.StaticText = staticText.Text;
            bool valid = true;
            if (settings.TextFunction == WizardTextFunctionEnum.StaticText)
            {
                // If there is no non-whitespace text, then it's not valid.
                if (settings.StaticText.Trim() == "") valid = false;
            }
            if (OnWizardFormChange != null) OnWizardFormChange(valid);
        }
    }
}
