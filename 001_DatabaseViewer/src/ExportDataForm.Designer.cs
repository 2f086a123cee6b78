namespace DatabaseViewer
{
    using System.ComponentModel;

    public partial class ExportDataForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel exportpanel;
        private System.Windows.Forms.Timer pollExport;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox chkAudioExport;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton radAllPages;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton radCurrentPage;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblWarningAllPages;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox txtExportPath;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnBrowse;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel ProgressPanel;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblExportInfoDay;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblExportInfoNumRecords;
        private System.Windows.Forms.ProgressBar progressBar;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox chkCombineAudioFiles;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnOK;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnCancel;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportDataForm));
            this.pollExport = new System.Windows.Forms.Timer(this.components);
            this.exportpanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.radAllPages = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.radCurrentPage = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.txtExportPath = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.btnBrowse = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.lblWarningAllPages = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.ProgressPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.chkCombineAudioFiles = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.chkAudioExport = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblExportInfoDay = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblExportInfoNumRecords = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btnOK = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnCancel = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.exportpanel)).BeginInit();
            this.exportpanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressPanel)).BeginInit();
            this.ProgressPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // pollExport
            // 
            this.pollExport.Interval = 250;
            this.pollExport.Tick += new System.EventHandler(this.pollExport_Tick);
            // 
            // exportpanel
            // 
            this.exportpanel.Controls.Add(this.btnOK);
            this.exportpanel.Controls.Add(this.btnCancel);
            this.exportpanel.Controls.Add(this.chkCombineAudioFiles);
            this.exportpanel.Controls.Add(this.radAllPages);
            this.exportpanel.Controls.Add(this.chkAudioExport);
            this.exportpanel.Controls.Add(this.radCurrentPage);
            this.exportpanel.Controls.Add(this.kryptonLabel1);
            this.exportpanel.Controls.Add(this.txtExportPath);
            this.exportpanel.Controls.Add(this.btnBrowse);
            this.exportpanel.Controls.Add(this.lblWarningAllPages);
            this.exportpanel.Controls.Add(this.ProgressPanel);
            this.exportpanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exportpanel.Location = new System.Drawing.Point(0, 0);
            this.exportpanel.Name = "exportpanel";
            this.exportpanel.Size = new System.Drawing.Size(437, 262);
            this.exportpanel.TabIndex = 4;
            // 
            // radAllPages
            // 
            this.radAllPages.Location = new System.Drawing.Point(12, 95);
            this.radAllPages.Name = "radAllPages";
            this.radAllPages.OverrideFocus.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.radAllPages.OverrideFocus.Image.Transparency = -1F;
            this.radAllPages.Size = new System.Drawing.Size(109, 20);
            this.radAllPages.StateCommon.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.radAllPages.StateCommon.Image.Transparency = -1F;
            this.radAllPages.StateDisabled.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.radAllPages.StateDisabled.Image.Transparency = -1F;
            this.radAllPages.StateNormal.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.radAllPages.StateNormal.Image.Transparency = -1F;
            this.radAllPages.TabIndex = 12;
            this.radAllPages.Values.Text = "Export all pages";
            this.radAllPages.CheckedChanged += new System.EventHandler(this.radAllPages_CheckedChanged);
            // 
            // radCurrentPage
            // 
            this.radCurrentPage.Checked = true;
            this.radCurrentPage.Location = new System.Drawing.Point(12, 69);
            this.radCurrentPage.Name = "radCurrentPage";
            this.radCurrentPage.OverrideFocus.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.radCurrentPage.OverrideFocus.Image.Transparency = -1F;
            this.radCurrentPage.Size = new System.Drawing.Size(130, 20);
            this.radCurrentPage.StateCommon.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.radCurrentPage.StateCommon.Image.Transparency = -1F;
            this.radCurrentPage.StateDisabled.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.radCurrentPage.StateDisabled.Image.Transparency = -1F;
            this.radCurrentPage.StateNormal.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.radCurrentPage.StateNormal.Image.Transparency = -1F;
            this.radCurrentPage.TabIndex = 11;
            this.radCurrentPage.Values.Text = "Export current page";
            this.radCurrentPage.CheckedChanged += new System.EventHandler(this.radCurrentPage_CheckedChanged);
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(12, 13);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(95, 20);
            this.kryptonLabel1.StateCommon.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.kryptonLabel1.StateCommon.Image.Transparency = -1F;
            this.kryptonLabel1.StateDisabled.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.kryptonLabel1.StateDisabled.Image.Transparency = -1F;
            this.kryptonLabel1.StateNormal.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.kryptonLabel1.StateNormal.Image.Transparency = -1F;
            this.kryptonLabel1.TabIndex = 9;
            this.kryptonLabel1.Values.Text = "Export location:";
            // 
            // txtExportPath
            // 
            this.txtExportPath.CueBannerText = "";
            this.txtExportPath.Location = new System.Drawing.Point(12, 39);
            this.txtExportPath.Name = "txtExportPath";
            this.txtExportPath.Size = new System.Drawing.Size(317, 24);
            this.txtExportPath.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.txtExportPath.StateCommon.Border.ImageStyle = ComponentFactory.Krypton.Toolkit.PaletteImageStyle.Normal;
            this.txtExportPath.StateCommon.Border.Rounding = 5;
            this.txtExportPath.TabIndex = 8;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(335, 38);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.OverrideDefault.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnBrowse.OverrideDefault.Content.Image.Transparency = -1F;
            this.btnBrowse.OverrideFocus.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnBrowse.OverrideFocus.Content.Image.Transparency = -1F;
            this.btnBrowse.Size = new System.Drawing.Size(90, 25);
            this.btnBrowse.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.btnBrowse.StateCommon.Border.ImageStyle = ComponentFactory.Krypton.Toolkit.PaletteImageStyle.Normal;
            this.btnBrowse.StateCommon.Border.Rounding = 3;
            this.btnBrowse.StateCommon.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnBrowse.StateCommon.Content.Image.Transparency = -1F;
            this.btnBrowse.StateDisabled.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnBrowse.StateDisabled.Content.Image.Transparency = -1F;
            this.btnBrowse.StateNormal.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnBrowse.StateNormal.Content.Image.Transparency = -1F;
            this.btnBrowse.StatePressed.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnBrowse.StatePressed.Content.Image.Transparency = -1F;
            this.btnBrowse.StateTracking.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnBrowse.StateTracking.Content.Image.Transparency = -1F;
            this.btnBrowse.TabIndex = 4;
            this.btnBrowse.Values.Text = "Browse...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click_1);
            // 
            // lblWarningAllPages
            // 
            this.lblWarningAllPages.AutoSize = false;
            this.lblWarningAllPages.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldPanel;
            this.lblWarningAllPages.Location = new System.Drawing.Point(12, 121);
            this.lblWarningAllPages.Name = "lblWarningAllPages";
            this.lblWarningAllPages.Size = new System.Drawing.Size(413, 36);
            this.lblWarningAllPages.StateCommon.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.lblWarningAllPages.StateCommon.Image.Transparency = -1F;
            this.lblWarningAllPages.StateCommon.ShortText.ImageStyle = ComponentFactory.Krypton.Toolkit.PaletteImageStyle.Normal;
            this.lblWarningAllPages.StateCommon.ShortText.MultiLine = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            this.lblWarningAllPages.StateCommon.ShortText.Trim = ComponentFactory.Krypton.Toolkit.PaletteTextTrim.Inherit;
            this.lblWarningAllPages.StateDisabled.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.lblWarningAllPages.StateDisabled.Image.Transparency = -1F;
            this.lblWarningAllPages.StateNormal.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.lblWarningAllPages.StateNormal.Image.Transparency = -1F;
            this.lblWarningAllPages.TabIndex = 10;
            this.lblWarningAllPages.Values.Text = "WARNING: Exporting all pages might take some time if the selection \r\nis large.";
            this.lblWarningAllPages.Visible = false;
            // 
            // ProgressPanel
            // 
            this.ProgressPanel.Controls.Add(this.kryptonLabel2);
            this.ProgressPanel.Controls.Add(this.kryptonLabel3);
            this.ProgressPanel.Controls.Add(this.lblExportInfoDay);
            this.ProgressPanel.Controls.Add(this.lblExportInfoNumRecords);
            this.ProgressPanel.Controls.Add(this.progressBar);
            this.ProgressPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProgressPanel.Location = new System.Drawing.Point(0, 0);
            this.ProgressPanel.Name = "ProgressPanel";
            this.ProgressPanel.Size = new System.Drawing.Size(437, 262);
            this.ProgressPanel.TabIndex = 13;
            this.ProgressPanel.Visible = false;
            // 
            // chkCombineAudioFiles
            // 
            this.chkCombineAudioFiles.Location = new System.Drawing.Point(34, 189);
            this.chkCombineAudioFiles.Name = "chkCombineAudioFiles";
            this.chkCombineAudioFiles.Size = new System.Drawing.Size(196, 20);
            this.chkCombineAudioFiles.TabIndex = 8;
            this.chkCombineAudioFiles.Values.Text = "Combine audio into a single file";
            this.chkCombineAudioFiles.Visible = false;
            // 
            // chkAudioExport
            // 
            this.chkAudioExport.Location = new System.Drawing.Point(12, 163);
            this.chkAudioExport.Name = "chkAudioExport";
            this.chkAudioExport.OverrideFocus.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.chkAudioExport.OverrideFocus.Image.Transparency = -1F;
            this.chkAudioExport.Size = new System.Drawing.Size(93, 20);
            this.chkAudioExport.StateCommon.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.chkAudioExport.StateCommon.Image.Transparency = -1F;
            this.chkAudioExport.StateDisabled.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.chkAudioExport.StateDisabled.Image.Transparency = -1F;
            this.chkAudioExport.StateNormal.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.chkAudioExport.StateNormal.Image.Transparency = -1F;
            this.chkAudioExport.TabIndex = 7;
            this.chkAudioExport.Values.Text = "Export audio";
            this.chkAudioExport.CheckedChanged += new System.EventHandler(this.chkAudioExport_CheckedChanged);
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.kryptonLabel2.Location = new System.Drawing.Point(129, 69);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new System.Drawing.Size(97, 20);
            this.kryptonLabel2.StateCommon.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.kryptonLabel2.StateCommon.Image.Transparency = -1F;
            this.kryptonLabel2.StateDisabled.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.kryptonLabel2.StateDisabled.Image.Transparency = -1F;
            this.kryptonLabel2.StateNormal.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.kryptonLabel2.StateNormal.Image.Transparency = -1F;
            this.kryptonLabel2.TabIndex = 1;
            this.kryptonLabel2.Values.Text = "Pages Exported:";
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
| System.Windows.Forms.AnchorStyles.Right));
            this.kryptonLabel3.Location = new System.Drawing.Point(136, 95);
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Size = new System.Drawing.Size(90, 20);
            this.kryptonLabel3.StateCommon.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.kryptonLabel3.StateCommon.Image.Transparency = -1F;
            this.kryptonLabel3.StateDisabled.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.kryptonLabel3.StateDisabled.Image.Transparency = -1F;
            this.kryptonLabel3.StateNormal.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.kryptonLabel3.StateNormal.Image.Transparency = -1F;
            this.kryptonLabel3.TabIndex = 1;
            this.kryptonLabel3.Values.Text = "Exporting Day:";
            // 
            // lblExportInfoDay
            // 
            this.lblExportInfoDay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
| System.Windows.Forms.AnchorStyles.Right));
            this.lblExportInfoDay.Location = new System.Drawing.Point(254, 95);
            this.lblExportInfoDay.Name = "lblExportInfoDay";
            this.lblExportInfoDay.Size = new System.Drawing.Size(47, 20);
            this.lblExportInfoDay.StateCommon.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.lblExportInfoDay.StateCommon.Image.Transparency = -1F;
            this.lblExportInfoDay.StateDisabled.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.lblExportInfoDay.StateDisabled.Image.Transparency = -1F;
            this.lblExportInfoDay.StateNormal.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.lblExportInfoDay.StateNormal.Image.Transparency = -1F;
            this.lblExportInfoDay.TabIndex = 1;
            this.lblExportInfoDay.Values.Text = "[NUM]";
            // 
            // lblExportInfoNumRecords
            // 
            this.lblExportInfoNumRecords.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
| System.Windows.Forms.AnchorStyles.Right));
            this.lblExportInfoNumRecords.Location = new System.Drawing.Point(254, 69);
            this.lblExportInfoNumRecords.Name = "lblExportInfoNumRecords";
            this.lblExportInfoNumRecords.Size = new System.Drawing.Size(47, 20);
            this.lblExportInfoNumRecords.StateCommon.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.lblExportInfoNumRecords.StateCommon.Image.Transparency = -1F;
            this.lblExportInfoNumRecords.StateDisabled.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.lblExportInfoNumRecords.StateDisabled.Image.Transparency = -1F;
            this.lblExportInfoNumRecords.StateNormal.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.lblExportInfoNumRecords.StateNormal.Image.Transparency = -1F;
            this.lblExportInfoNumRecords.TabIndex = 1;
            this.lblExportInfoNumRecords.Values.Text = "[NUM]";
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
| System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(12, 134);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(413, 23);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(239, 225);
            this.btnOK.Name = "btnOK";
            this.btnOK.OverrideDefault.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnOK.OverrideDefault.Content.Image.Transparency = -1F;
            this.btnOK.OverrideFocus.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnOK.OverrideFocus.Content.Image.Transparency = -1F;
            this.btnOK.Size = new System.Drawing.Size(90, 25);
            this.btnOK.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.btnOK.StateCommon.Border.ImageStyle = ComponentFactory.Krypton.Toolkit.PaletteImageStyle.Normal;
            this.btnOK.StateCommon.Border.Rounding = 3;
            this.btnOK.StateCommon.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnOK.StateCommon.Content.Image.Transparency = -1F;
            this.btnOK.StateDisabled.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnOK.StateDisabled.Content.Image.Transparency = -1F;
            this.btnOK.StateNormal.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnOK.StateNormal.Content.Image.Transparency = -1F;
            this.btnOK.StatePressed.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnOK.StatePressed.Content.Image.Transparency = -1F;
            this.btnOK.StateTracking.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnOK.StateTracking.Content.Image.Transparency = -1F;
            this.btnOK.TabIndex = 14;
            this.btnOK.Values.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(335, 225);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.OverrideDefault.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnCancel.OverrideDefault.Content.Image.Transparency = -1F;
            this.btnCancel.OverrideFocus.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnCancel.OverrideFocus.Content.Image.Transparency = -1F;
            this.btnCancel.Size = new System.Drawing.Size(90, 25);
            this.btnCancel.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.btnCancel.StateCommon.Border.ImageStyle = ComponentFactory.Krypton.Toolkit.PaletteImageStyle.Normal;
            this.btnCancel.StateCommon.Border.Rounding = 3;
            this.btnCancel.StateCommon.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnCancel.StateCommon.Content.Image.Transparency = -1F;
            this.btnCancel.StateDisabled.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnCancel.StateDisabled.Content.Image.Transparency = -1F;
            this.btnCancel.StateNormal.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnCancel.StateNormal.Content.Image.Transparency = -1F;
            this.btnCancel.StatePressed.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnCancel.StatePressed.Content.Image.Transparency = -1F;
            this.btnCancel.StateTracking.Content.Image.Effect = ComponentFactory.Krypton.Toolkit.PaletteImageEffect.Normal;
            this.btnCancel.StateTracking.Content.Image.Transparency = -1F;
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Values.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ExportDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(437, 262);
            this.Controls.Add(this.exportpanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(453, 300);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(453, 300);
            this.Name = "ExportDataForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export...";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportDataForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.exportpanel)).EndInit();
            this.exportpanel.ResumeLayout(false);
            this.exportpanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressPanel)).EndInit();
            this.ProgressPanel.ResumeLayout(false);
            this.ProgressPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
