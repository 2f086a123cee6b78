namespace GPSDisplay
{
    partial class GPSSubscriberStatusCtrl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GPSSubscriberStatusCtrl));
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.nameLabel = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            this.updatedTimeLabel = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            this.latLngLabel = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            this.addressLabel = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            this.statusLabel = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            this.StreetViewButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.CopyButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.borderPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.borderPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.tableLayoutPanel1);
            this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel1.Location = new System.Drawing.Point(0, 3);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelClient;
            this.kryptonPanel1.Size = new System.Drawing.Size(687, 93);
            this.kryptonPanel1.TabIndex = 3;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35.06711F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.46645F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.46645F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Controls.Add(this.nameLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.updatedTimeLabel, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.latLngLabel, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.addressLabel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.statusLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.StreetViewButton, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.CopyButton, 4, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(687, 93);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // nameLabel
            // 
            this.nameLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.nameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nameLabel.ForeColor = System.Drawing.Color.SlateGray;
            this.nameLabel.Location = new System.Drawing.Point(15, 10);
            this.nameLabel.Margin = new System.Windows.Forms.Padding(15, 0, 3, 0);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(87, 25);
            this.nameLabel.StateCommon.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nameLabel.StateCommon.TextColor = System.Drawing.Color.SlateGray;
            this.nameLabel.Text = "Alex D";
            // 
            // updatedTimeLabel
            // 
            this.updatedTimeLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.updatedTimeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.updatedTimeLabel.ForeColor = System.Drawing.Color.SlateGray;
            this.updatedTimeLabel.Location = new System.Drawing.Point(418, 15);
            this.updatedTimeLabel.Name = "updatedTimeLabel";
            this.updatedTimeLabel.Size = new System.Drawing.Size(129, 16);
            this.updatedTimeLabel.StateCommon.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.updatedTimeLabel.StateCommon.TextColor = System.Drawing.Color.SlateGray;
            this.updatedTimeLabel.Text = "Updated 5 mins ago";
            // 
            // latLngLabel
            // 
            this.latLngLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.latLngLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.latLngLabel.ForeColor = System.Drawing.Color.SlateGray;
            this.latLngLabel.Location = new System.Drawing.Point(428, 61);
            this.latLngLabel.Name = "latLngLabel";
            this.latLngLabel.Size = new System.Drawing.Size(108, 16);
            this.latLngLabel.StateCommon.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.latLngLabel.StateCommon.TextColor = System.Drawing.Color.SlateGray;
            this.latLngLabel.Text = "-84.3454, 23.5643";
            // 
            // addressLabel
            // 
            this.addressLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.addressLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.addressLabel.ForeColor = System.Drawing.Color.SlateGray;
            this.addressLabel.Location = new System.Drawing.Point(217, 28);
            this.addressLabel.Name = "addressLabel";
            this.tableLayoutPanel1.SetRowSpan(this.addressLabel, 2);
            this.addressLabel.Size = new System.Drawing.Size(156, 36);
            this.addressLabel.StateCommon.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.addressLabel.StateCommon.TextColor = System.Drawing.Color.SlateGray;
            this.addressLabel.Text = "100 Example Way\r\nAnytown, State 00000\r\n";
            // 
            // statusLabel
            // 
            this.statusLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.statusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.statusLabel.ForeColor = System.Drawing.Color.SlateGray;
            this.statusLabel.Location = new System.Drawing.Point(15, 60);
            this.statusLabel.Margin = new System.Windows.Forms.Padding(15, 0, 3, 0);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(133, 18);
            this.statusLabel.StateCommon.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.statusLabel.StateCommon.TextColor = System.Drawing.Color.SlateGray;
            this.statusLabel.Text = "Stopped for 15 min";
            // 
            // StreetViewButton
            // 
            this.StreetViewButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.StreetViewButton.Location = new System.Drawing.Point(581, 26);
            this.StreetViewButton.Name = "StreetViewButton";
            this.StreetViewButton.OverrideDefault.Content.Image.Transparency = -1F;
            this.StreetViewButton.OverrideFocus.Content.Image.Transparency = -1F;
            this.tableLayoutPanel1.SetRowSpan(this.StreetViewButton, 2);
            this.StreetViewButton.Size = new System.Drawing.Size(40, 40);
            this.StreetViewButton.StateCommon.Content.Image.Transparency = -1F;
            this.StreetViewButton.StateDisabled.Content.Image.Transparency = -1F;
            this.StreetViewButton.StateNormal.Content.Image.Transparency = -1F;
            this.StreetViewButton.StatePressed.Content.Image.Transparency = -1F;
            this.StreetViewButton.StateTracking.Content.Image.Transparency = -1F;
            this.StreetViewButton.TabIndex = 5;
            this.toolTip1.SetToolTip(this.StreetViewButton, "Google Street View");
            this.StreetViewButton.Values.Image = global::GPSDisplay.Properties.Resources.road;
            this.StreetViewButton.Values.Text = "";
            // 
            // CopyButton
            // 
            this.CopyButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.CopyButton.Location = new System.Drawing.Point(631, 26);
            this.CopyButton.Name = "CopyButton";
            this.CopyButton.OverrideDefault.Content.Image.Transparency = -1F;
            this.CopyButton.OverrideFocus.Content.Image.Transparency = -1F;
            this.tableLayoutPanel1.SetRowSpan(this.CopyButton, 2);
            this.CopyButton.Size = new System.Drawing.Size(40, 40);
            this.CopyButton.StateCommon.Content.Image.Transparency = -1F;
            this.CopyButton.StateDisabled.Content.Image.Transparency = -1F;
            this.CopyButton.StateNormal.Content.Image.Transparency = -1F;
            this.CopyButton.StatePressed.Content.Image.Transparency = -1F;
            this.CopyButton.StateTracking.Content.Image.Transparency = -1F;
            this.CopyButton.TabIndex = 5;
            this.toolTip1.SetToolTip(this.CopyButton, "Copy status to Clipboard");
            this.CopyButton.Values.Image = ((System.Drawing.Image)(resources.GetObject("CopyButton.Values.Image")));
            this.CopyButton.Values.Text = "";
            // 
            // borderPanel
            // 
            this.borderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.borderPanel.Location = new System.Drawing.Point(0, 0);
            this.borderPanel.Name = "borderPanel";
            this.borderPanel.Size = new System.Drawing.Size(687, 3);
            this.borderPanel.StateCommon.Color1 = System.Drawing.Color.SteelBlue;
            this.borderPanel.TabIndex = 4;
            // 
            // GPSSubscriberStatusCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Controls.Add(this.borderPanel);
            this.Name = "GPSSubscriberStatusCtrl";
            this.Size = new System.Drawing.Size(687, 96);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.borderPanel)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonWrapLabel nameLabel;
        private ComponentFactory.Krypton.Toolkit.KryptonWrapLabel statusLabel;
        private ComponentFactory.Krypton.Toolkit.KryptonWrapLabel updatedTimeLabel;
        private ComponentFactory.Krypton.Toolkit.KryptonWrapLabel latLngLabel;
        private ComponentFactory.Krypton.Toolkit.KryptonWrapLabel addressLabel;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel borderPanel;
        public ComponentFactory.Krypton.Toolkit.KryptonButton StreetViewButton;
        public ComponentFactory.Krypton.Toolkit.KryptonButton CopyButton;
        private System.Windows.Forms.ToolTip toolTip1;

    }
}
