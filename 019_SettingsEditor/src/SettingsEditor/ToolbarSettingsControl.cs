/*
 * Lets the user choose a ToolbarButtonVisibility for each of the map, archive viewer and reports
 * toolbar buttons, and moves those choices to and from a DispatchFileSettings. The license-taking
 * constructor fills the three drop-down lists and hides the map row when the GPS option is absent.
 * SettingsToForm then selects entries by their description, and FormToSettings parses the
 * descriptions back into enum values.
 */
using ComponentFactory.Krypton.Toolkit;
using Shared;
using System.Collections.Generic;
using System.Windows.Forms;
using SelvoRix;

namespace SettingsEditor
{
	public class ToolbarSettingsControl : System.Windows.Forms.UserControl, ISettingsControl<DispatchFileSettings>
	{
		private KryptonLabel kryptonLabel1;
		private KryptonComboBox archiveViewerVisibility;
		private KryptonLabel kryptonLabel2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private KryptonComboBox reportsVisibility;
		private KryptonLabel mapLbl;
		private KryptonComboBox mapVisibility;
		private System.ComponentModel.IContainer components = null;

		public ToolbarSettingsControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so the combo boxes exist before their
		/// lists and visibility are set.
		/// </summary>
		public ToolbarSettingsControl(DispatchLicenseSettings license)
			:this()
		{
			this.MinimumSize = this.Size;
			mapVisibility.DataSource = EnumHelper.ToStringList(typeof(ToolbarButtonVisibility));
			archiveViewerVisibility.DataSource = EnumHelper.ToStringList(typeof(ToolbarButtonVisibility));
			reportsVisibility.DataSource = EnumHelper.ToStringList(typeof(ToolbarButtonVisibility));
			mapLbl.Visible = license.GPSOption;
			mapVisibility.Visible = license.GPSOption;
		}

		public void SettingsToForm(DispatchFileSettings settings)
		{
			mapVisibility.SelectedItem = EnumHelper.EnumToDescription(settings.MapButtonVisibility);
			archiveViewerVisibility.SelectedItem = EnumHelper.EnumToDescription(settings.ArchiveViewerButtonVisibility);
			reportsVisibility.SelectedItem = EnumHelper.EnumToDescription(settings.ReportButtonVisibility);
		}

		public void FormToSettings(DispatchFileSettings settings)
		{
			// Each combo box needs a selection here, because calling ToString on a null
			// SelectedItem throws. The map value is written even when its row is hidden.
			settings.MapButtonVisibility = EnumHelper.DescriptionToEnum<ToolbarButtonVisibility>(mapVisibility.SelectedItem.ToString());
			settings.ArchiveViewerButtonVisibility = EnumHelper.DescriptionToEnum<ToolbarButtonVisibility>(archiveViewerVisibility.SelectedItem.ToString());
			settings.ReportButtonVisibility = EnumHelper.DescriptionToEnum<ToolbarButtonVisibility>(reportsVisibility.SelectedItem.ToString());
		}

		private void InitializeComponent()
		{
			this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.archiveViewerVisibility = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
			this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.reportsVisibility = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
			this.mapLbl = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.mapVisibility = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
			((System.ComponentModel.ISupportInitialize)(this.archiveViewerVisibility)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.reportsVisibility)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mapVisibility)).BeginInit();
			this.SuspendLayout();
			// 
			// kryptonLabel1
			// 
			this.kryptonLabel1.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.kryptonLabel1.Location = new System.Drawing.Point(22, 38);
			this.kryptonLabel1.Name = "kryptonLabel1";
			this.kryptonLabel1.Size = new System.Drawing.Size(138, 20);
			this.kryptonLabel1.StateCommon.Image.Transparency = -1F;
			this.kryptonLabel1.StateDisabled.Image.Transparency = -1F;
			this.kryptonLabel1.StateNormal.Image.Transparency = -1F;
			this.kryptonLabel1.TabIndex = 0;
			this.kryptonLabel1.Values.Text = "Archive button visibility";
			// 
			// archiveViewerVisibility
			// 
			this.archiveViewerVisibility.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.archiveViewerVisibility.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.archiveViewerVisibility.DropDownWidth = 152;
			this.archiveViewerVisibility.Items.AddRange(new object[] {
            "Always",
            "Never",
            "Edit mode only"});
			this.archiveViewerVisibility.Location = new System.Drawing.Point(166, 37);
			this.archiveViewerVisibility.Name = "archiveViewerVisibility";
			this.archiveViewerVisibility.Size = new System.Drawing.Size(158, 21);
			this.archiveViewerVisibility.StateCommon.Item.Content.Image.Transparency = -1F;
			this.archiveViewerVisibility.StateDisabled.Item.Content.Image.Transparency = -1F;
			this.archiveViewerVisibility.StateNormal.Item.Content.Image.Transparency = -1F;
			this.archiveViewerVisibility.StateTracking.Item.Content.Image.Transparency = -1F;
			this.archiveViewerVisibility.TabIndex = 1;
			// 
			// kryptonLabel2
			// 
			this.kryptonLabel2.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.kryptonLabel2.Location = new System.Drawing.Point(20, 70);
			this.kryptonLabel2.Name = "kryptonLabel2";
			this.kryptonLabel2.Size = new System.Drawing.Size(140, 20);
			this.kryptonLabel2.StateCommon.Image.Transparency = -1F;
			this.kryptonLabel2.StateDisabled.Image.Transparency = -1F;
			this.kryptonLabel2.StateNormal.Image.Transparency = -1F;
			this.kryptonLabel2.TabIndex = 0;
			this.kryptonLabel2.Values.Text = "Reports button visibility";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.kryptonLabel2, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.kryptonLabel1, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.reportsVisibility, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.archiveViewerVisibility, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.mapLbl, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.mapVisibility, 1, 0);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(16, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(327, 96);
			this.tableLayoutPanel1.TabIndex = 2;
			// 
			// reportsVisibility
			// 
			this.reportsVisibility.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.reportsVisibility.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.reportsVisibility.DropDownWidth = 121;
			this.reportsVisibility.Items.AddRange(new object[] {
            "Always",
            "Never",
            "Edit mode only"});
			this.reportsVisibility.Location = new System.Drawing.Point(166, 69);
			this.reportsVisibility.Name = "reportsVisibility";
			this.reportsVisibility.Size = new System.Drawing.Size(158, 21);
			this.reportsVisibility.StateCommon.Item.Content.Image.Transparency = -1F;
			this.reportsVisibility.StateDisabled.Item.Content.Image.Transparency = -1F;
			this.reportsVisibility.StateNormal.Item.Content.Image.Transparency = -1F;
			this.reportsVisibility.StateTracking.Item.Content.Image.Transparency = -1F;
			this.reportsVisibility.TabIndex = 1;
			// 
			// mapLbl
			// 
			this.mapLbl.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.mapLbl.Location = new System.Drawing.Point(3, 6);
			this.mapLbl.Name = "mapLbl";
			this.mapLbl.Size = new System.Drawing.Size(157, 20);
			this.mapLbl.StateCommon.Image.Transparency = -1F;
			this.mapLbl.StateDisabled.Image.Transparency = -1F;
			this.mapLbl.StateNormal.Image.Transparency = -1F;
			this.mapLbl.TabIndex = 0;
			this.mapLbl.Values.Text = "Quick Map button visibility";
			// 
			// mapVisibility
			// 
			this.mapVisibility.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.mapVisibility.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mapVisibility.DropDownWidth = 152;
			this.mapVisibility.Items.AddRange(new object[] {
            "Always",
            "Never",
            "Edit mode only"});
			this.mapVisibility.Location = new System.Drawing.Point(166, 5);
			this.mapVisibility.Name = "mapVisibility";
			this.mapVisibility.Size = new System.Drawing.Size(158, 21);
			this.mapVisibility.StateCommon.Item.Content.Image.Transparency = -1F;
			this.mapVisibility.StateDisabled.Item.Content.Image.Transparency = -1F;
			this.mapVisibility.StateNormal.Item.Content.Image.Transparency = -1F;
			this.mapVisibility.StateTracking.Item.Content.Image.Transparency = -1F;
			this.mapVisibility.TabIndex = 1;
			// 
			// ToolbarSettingsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.tableLayoutPanel1);
			this.DoubleBuffered = true;
			this.Name = "ToolbarSettingsControl";
			this.Size = new System.Drawing.Size(358, 106);
			((System.ComponentModel.ISupportInitialize)(this.archiveViewerVisibility)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.reportsVisibility)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mapVisibility)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
