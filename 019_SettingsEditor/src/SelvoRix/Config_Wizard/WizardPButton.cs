/*
 * Wizard page where the user picks one of four P buttons and a short or long press, and each
 * choice is written straight into a WizardPButtonSettings object. The settings constructor copies
 * the stored values onto the radio buttons first and only then hooks CheckedChanged, so loading
 * neither saves nor raises events. After that, every toggle saves both groups and raises
 * OnWizardFormChange(true). The IWizardUserControl members give a fixed title, icon and centered
 * layout.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using ComponentFactory.Krypton.Toolkit;
using SelvoRix;

namespace SelvoRix.Config_Wizard
{
	public class WizardPButton : UserControl, IWizardUserControl
	{
		KryptonGroupBox kryptonGroupBox1;
		KryptonRadioButton p4;
		KryptonRadioButton p3;
		KryptonRadioButton p2;
		KryptonRadioButton p1;
		KryptonGroupBox kryptonGroupBox2;
		KryptonRadioButton longPress;
		KryptonRadioButton shortPress;
		/// <summary>
		/// Set only by the settings constructor; the parameterless constructor leaves it null but
		/// also hooks no handlers, so nothing reads it then.
		/// </summary>
		WizardPButtonSettings settings;

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if ( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.kryptonGroupBox1 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
			this.p4 = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
			this.p3 = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
			this.p2 = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
			this.p1 = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
			this.kryptonGroupBox2 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
			this.longPress = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
			this.shortPress = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
			((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).BeginInit();
			this.kryptonGroupBox1.Panel.SuspendLayout();
			this.kryptonGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2)).BeginInit();
			this.kryptonGroupBox2.Panel.SuspendLayout();
			this.kryptonGroupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// kryptonGroupBox1
			// 
			this.kryptonGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.kryptonGroupBox1.GroupBackStyle = ((ComponentFactory.Krypton.Toolkit.PaletteBackStyle)(ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlGroupBox));
			this.kryptonGroupBox1.Location = new System.Drawing.Point(17, 3);
			this.kryptonGroupBox1.Name = "kryptonGroupBox1";
			// 
			// kryptonGroupBox1.Panel
			// 
			this.kryptonGroupBox1.Panel.Controls.Add(this.p4);
			this.kryptonGroupBox1.Panel.Controls.Add(this.p3);
			this.kryptonGroupBox1.Panel.Controls.Add(this.p2);
			this.kryptonGroupBox1.Panel.Controls.Add(this.p1);
			this.kryptonGroupBox1.Size = new System.Drawing.Size(179, 99);
			this.kryptonGroupBox1.TabIndex = 0;
			this.kryptonGroupBox1.Values.Heading = "Button";
			// 
			// p4
			// 
			this.p4.Location = new System.Drawing.Point(91, 38);
			this.p4.Name = "p4";
			this.p4.Size = new System.Drawing.Size(36, 20);
			this.p4.TabIndex = 0;
			this.p4.Values.Text = "P4";
			// 
			// p3
			// 
			this.p3.Location = new System.Drawing.Point(91, 12);
			this.p3.Name = "p3";
			this.p3.Size = new System.Drawing.Size(36, 20);
			this.p3.TabIndex = 0;
			this.p3.Values.Text = "P3";
			// 
			// p2
			// 
			this.p2.Location = new System.Drawing.Point(23, 38);
			this.p2.Name = "p2";
			this.p2.Size = new System.Drawing.Size(36, 20);
			this.p2.TabIndex = 0;
			this.p2.Values.Text = "P2";
			// 
			// p1
			// 
			this.p1.Checked = true;
			this.p1.Location = new System.Drawing.Point(23, 12);
			this.p1.Name = "p1";
			this.p1.Size = new System.Drawing.Size(36, 20);
			this.p1.TabIndex = 0;
			this.p1.Values.Text = "P1";
			// 
			// kryptonGroupBox2
			// 
			this.kryptonGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.kryptonGroupBox2.GroupBackStyle = ((ComponentFactory.Krypton.Toolkit.PaletteBackStyle)(ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlGroupBox));
			this.kryptonGroupBox2.Location = new System.Drawing.Point(17, 108);
			this.kryptonGroupBox2.Name = "kryptonGroupBox2";
			// 
			// kryptonGroupBox2.Panel
			// 
			this.kryptonGroupBox2.Panel.Controls.Add(this.longPress);
			this.kryptonGroupBox2.Panel.Controls.Add(this.shortPress);
			this.kryptonGroupBox2.Size = new System.Drawing.Size(179, 111);
			this.kryptonGroupBox2.TabIndex = 0;
			this.kryptonGroupBox2.Values.Heading = "Function";
			// 
			// longPress
			// 
			this.longPress.Location = new System.Drawing.Point(23, 43);
			this.longPress.Name = "longPress";
			this.longPress.Size = new System.Drawing.Size(81, 20);
			this.longPress.TabIndex = 0;
			this.longPress.Values.Text = "Long Press";
			// 
			// shortPress
			// 
			this.shortPress.Checked = true;
			this.shortPress.Location = new System.Drawing.Point(23, 17);
			this.shortPress.Name = "shortPress";
			this.shortPress.Size = new System.Drawing.Size(83, 20);
			this.shortPress.TabIndex = 0;
			this.shortPress.Values.Text = "Short Press";
			// 
			// WizardPButton
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.kryptonGroupBox2);
			this.Controls.Add(this.kryptonGroupBox1);
			this.Name = "WizardPButton";
			this.Size = new System.Drawing.Size(212, 237);
			this.kryptonGroupBox1.Panel.ResumeLayout(false);
			this.kryptonGroupBox1.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).EndInit();
			this.kryptonGroupBox1.ResumeLayout(false);
			this.kryptonGroupBox2.Panel.ResumeLayout(false);
			this.kryptonGroupBox2.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2)).EndInit();
			this.kryptonGroupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		public event OnWizardFormChangeDel OnWizardFormChange;



		public WizardPButton() {
			InitializeComponent();
		}


		public WizardPButton(WizardPButtonSettings settings)
			: this() {
			this.settings = settings;

			LoadSettingsToForm();
			UpdateFormProperties();

			// Handlers are attached after LoadSettingsToForm so that setting Checked during
			// loading does not re-save or fire OnWizardFormChange.
			p1.CheckedChanged += new EventHandler(OnValueChanged);
			p2.CheckedChanged += new EventHandler(OnValueChanged);
			p3.CheckedChanged += new EventHandler(OnValueChanged);
			p4.CheckedChanged += new EventHandler(OnValueChanged);

			shortPress.CheckedChanged += new EventHandler(OnValueChanged);
			longPress.CheckedChanged += new EventHandler(OnValueChanged);
		}

		/// <summary>
		/// If PButton or Function matches none of the listed values, the designer defaults (P1 and
		/// Short Press) stay checked.
		/// </summary>
		private void LoadSettingsToForm() {
			//radio button buttons
			if ( settings.PButton == PButton.P1 ) {
				p1.Checked = true;
			} else if ( settings.PButton == PButton.P2 ) {
				p2.Checked = true;
			} else if ( settings.PButton == PButton.P3 ) {
				p3.Checked = true;
			} else if ( settings.PButton == PButton.P4 ) {
				p4.Checked = true;
			}

			//radio button function
			if ( settings.Function == PButtonFunction.ShortPress ) {
				shortPress.Checked = true;
			} else if ( settings.Function == PButtonFunction.LongPress ) {
				longPress.Checked = true;
			}
		}

		/// <summary>
		/// The first checked button in each chain wins; with none checked, the previous setting is
		/// left untouched.
		/// </summary>
		private void SaveSettings() {
			//button
			if ( p1.Checked ) {
				settings.PButton = PButton.P1;
			} else if ( p2.Checked ) {
				settings.PButton = PButton.P2;
			} else if ( p3.Checked ) {
				settings.PButton = PButton.P3;
			} else if ( p4.Checked ) {
				settings.PButton = PButton.P4;
			}

			//function
			if ( shortPress.Checked ) {
				settings.Function = PButtonFunction.ShortPress;
			} else if ( longPress.Checked ) {
				settings.Function = PButtonFunction.LongPress;
			}

		}

		private void UpdateFormProperties() {
		}

		/// <summary>
		/// Saving reads every button rather than the sender, so several CheckedChanged calls from
		/// one click leave the same settings.
		/// </summary>
		private void OnValueChanged(object sender, EventArgs e) {
			UpdateFormProperties();
			SaveSettings();

			if ( OnWizardFormChange != null ) {
				OnWizardFormChange(true);
			}

		}

		#region IWizardUserControl Members

		public string GetWizardTitleText() {
			return "P Button";
		}

		public Image GetWizardTitleIcon() {
			return CommonImages.GetImage(CommonImageEnum.PButton, 40);
		}

		public WizardLayoutMode GetWizardLayoutMode() {
			return WizardLayoutMode.Centered;
		}

		/// <summary>
		/// Returns null rather than an empty array.
		/// </summary>
		public IWizardUserControl[] GetNextWizardControls() {
			return null;
		}

		public void ValidateWizardControl() {
			UpdateFormProperties();
		}

		#endregion

		
	}
}
