namespace SelvoRix.Config_Wizard
{
    partial class WizardAudioTones
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardAudioTones));
            this.optionNoTones = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.optionPlayFile = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.optionPlayTone = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.playFileTextbox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.browseFileBtn = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.playFilePanel = new System.Windows.Forms.TableLayoutPanel();
            this.tonePanel = new System.Windows.Forms.TableLayoutPanel();
            this.allowSecondTone = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.tone1Freq = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.tone2Freq = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.tone1Len = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.tone2Len = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.repeateTones = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.tone1Vol = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.tone2Vol = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.playButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.playFilePanel.SuspendLayout();
            this.tonePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // optionNoTones
            // 
            this.optionNoTones.Location = new System.Drawing.Point(22, 20);
            this.optionNoTones.Name = "optionNoTones";
            this.optionNoTones.Size = new System.Drawing.Size(73, 20);
            this.optionNoTones.TabIndex = 0;
            this.optionNoTones.Values.Text = "No tones";
            // 
            // optionPlayFile
            // 
            this.optionPlayFile.Location = new System.Drawing.Point(22, 58);
            this.optionPlayFile.Name = "optionPlayFile";
            this.optionPlayFile.Size = new System.Drawing.Size(138, 20);
            this.optionPlayFile.TabIndex = 0;
            this.optionPlayFile.Values.Text = "Play file before voice.";
            // 
            // optionPlayTone
            // 
            this.optionPlayTone.Location = new System.Drawing.Point(22, 124);
            this.optionPlayTone.Name = "optionPlayTone";
            this.optionPlayTone.Size = new System.Drawing.Size(146, 20);
            this.optionPlayTone.TabIndex = 0;
            this.optionPlayTone.Values.Text = "Play tone before voice.";
            // 
            // playFileTextbox
            // 
            this.playFileTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.playFileTextbox.Location = new System.Drawing.Point(3, 6);
            this.playFileTextbox.Name = "playFileTextbox";
            this.playFileTextbox.ReadOnly = true;
            this.playFileTextbox.Size = new System.Drawing.Size(358, 20);
            this.playFileTextbox.TabIndex = 1;
            // 
            // browseFileBtn
            // 
            this.browseFileBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.browseFileBtn.Location = new System.Drawing.Point(367, 3);
            this.browseFileBtn.Name = "browseFileBtn";
            this.browseFileBtn.Size = new System.Drawing.Size(75, 27);
            this.browseFileBtn.TabIndex = 2;
            this.browseFileBtn.Values.Text = "Browse";
            this.browseFileBtn.Click += new System.EventHandler(this.browseFileBtn_Click);
            // 
            // playFilePanel
            // 
            this.playFilePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.playFilePanel.ColumnCount = 2;
            this.playFilePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.playFilePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 81F));
            this.playFilePanel.Controls.Add(this.browseFileBtn, 1, 0);
            this.playFilePanel.Controls.Add(this.playFileTextbox, 0, 0);
            this.playFilePanel.Location = new System.Drawing.Point(44, 84);
            this.playFilePanel.Name = "playFilePanel";
            this.playFilePanel.RowCount = 1;
            this.playFilePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.playFilePanel.Size = new System.Drawing.Size(445, 33);
            this.playFilePanel.TabIndex = 4;
            // 
            // tonePanel
            // 
            this.tonePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tonePanel.ColumnCount = 5;
            this.tonePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 77F));
            this.tonePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.00062F));
            this.tonePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.00062F));
            this.tonePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.00062F));
            this.tonePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24.99813F));
            this.tonePanel.Controls.Add(this.allowSecondTone, 0, 2);
            this.tonePanel.Controls.Add(this.kryptonLabel1, 1, 0);
            this.tonePanel.Controls.Add(this.tone1Freq, 1, 1);
            this.tonePanel.Controls.Add(this.tone2Freq, 1, 2);
            this.tonePanel.Controls.Add(this.kryptonLabel2, 2, 0);
            this.tonePanel.Controls.Add(this.tone1Len, 2, 1);
            this.tonePanel.Controls.Add(this.tone2Len, 2, 2);
            this.tonePanel.Controls.Add(this.kryptonLabel5, 0, 1);
            this.tonePanel.Controls.Add(this.repeateTones, 4, 1);
            this.tonePanel.Controls.Add(this.kryptonLabel3, 4, 0);
            this.tonePanel.Controls.Add(this.tone1Vol, 3, 1);
            this.tonePanel.Controls.Add(this.tone2Vol, 3, 2);
            this.tonePanel.Controls.Add(this.kryptonLabel4, 3, 0);
            this.tonePanel.Location = new System.Drawing.Point(44, 150);
            this.tonePanel.Name = "tonePanel";
            this.tonePanel.RowCount = 3;
            this.tonePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33332F));
            this.tonePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tonePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tonePanel.Size = new System.Drawing.Size(445, 129);
            this.tonePanel.TabIndex = 5;
            // 
            // allowSecondTone
            // 
            this.allowSecondTone.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.allowSecondTone.Location = new System.Drawing.Point(13, 97);
            this.allowSecondTone.Name = "allowSecondTone";
            this.allowSecondTone.Size = new System.Drawing.Size(61, 20);
            this.allowSecondTone.TabIndex = 3;
            this.allowSecondTone.Values.Text = "Tone 2";
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.kryptonLabel1.Location = new System.Drawing.Point(89, 11);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(67, 20);
            this.kryptonLabel1.TabIndex = 4;
            this.kryptonLabel1.Values.Text = "Frequency";
            // 
            // tone1Freq
            // 
            this.tone1Freq.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tone1Freq.Location = new System.Drawing.Point(80, 52);
            this.tone1Freq.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.tone1Freq.Name = "tone1Freq";
            this.tone1Freq.Size = new System.Drawing.Size(86, 22);
            this.tone1Freq.TabIndex = 5;
            this.tone1Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tone2Freq
            // 
            this.tone2Freq.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tone2Freq.Location = new System.Drawing.Point(80, 96);
            this.tone2Freq.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.tone2Freq.Name = "tone2Freq";
            this.tone2Freq.Size = new System.Drawing.Size(86, 22);
            this.tone2Freq.TabIndex = 5;
            this.tone2Freq.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.kryptonLabel2.Location = new System.Drawing.Point(176, 11);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new System.Drawing.Size(78, 20);
            this.kryptonLabel2.TabIndex = 4;
            this.kryptonLabel2.Values.Text = "Length(secs)";
            // 
            // tone1Len
            // 
            this.tone1Len.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tone1Len.DecimalPlaces = 2;
            this.tone1Len.Location = new System.Drawing.Point(172, 52);
            this.tone1Len.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.tone1Len.Name = "tone1Len";
            this.tone1Len.Size = new System.Drawing.Size(86, 22);
            this.tone1Len.TabIndex = 5;
            this.tone1Len.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tone2Len
            // 
            this.tone2Len.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tone2Len.DecimalPlaces = 2;
            this.tone2Len.Location = new System.Drawing.Point(172, 96);
            this.tone2Len.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.tone2Len.Name = "tone2Len";
            this.tone2Len.Size = new System.Drawing.Size(86, 22);
            this.tone2Len.TabIndex = 5;
            this.tone2Len.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // kryptonLabel5
            // 
            this.kryptonLabel5.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.kryptonLabel5.Location = new System.Drawing.Point(26, 53);
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Size = new System.Drawing.Size(48, 20);
            this.kryptonLabel5.TabIndex = 4;
            this.kryptonLabel5.Values.Text = "Tone 1";
            // 
            // repeateTones
            // 
            this.repeateTones.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.repeateTones.Location = new System.Drawing.Point(356, 74);
            this.repeateTones.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.repeateTones.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.repeateTones.Name = "repeateTones";
            this.tonePanel.SetRowSpan(this.repeateTones, 2);
            this.repeateTones.Size = new System.Drawing.Size(86, 22);
            this.repeateTones.TabIndex = 5;
            this.repeateTones.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.repeateTones.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.kryptonLabel3.Location = new System.Drawing.Point(383, 11);
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Size = new System.Drawing.Size(32, 20);
            this.kryptonLabel3.TabIndex = 4;
            this.kryptonLabel3.Values.Image = ((System.Drawing.Image)(resources.GetObject("kryptonLabel3.Values.Image")));
            this.kryptonLabel3.Values.Text = "";
            // 
            // tone1Vol
            // 
            this.tone1Vol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tone1Vol.Location = new System.Drawing.Point(264, 52);
            this.tone1Vol.Name = "tone1Vol";
            this.tone1Vol.Size = new System.Drawing.Size(86, 22);
            this.tone1Vol.TabIndex = 5;
            this.tone1Vol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tone2Vol
            // 
            this.tone2Vol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tone2Vol.Location = new System.Drawing.Point(264, 96);
            this.tone2Vol.Name = "tone2Vol";
            this.tone2Vol.Size = new System.Drawing.Size(86, 22);
            this.tone2Vol.TabIndex = 5;
            this.tone2Vol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // kryptonLabel4
            // 
            this.kryptonLabel4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.kryptonLabel4.Location = new System.Drawing.Point(280, 11);
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Size = new System.Drawing.Size(53, 20);
            this.kryptonLabel4.TabIndex = 4;
            this.kryptonLabel4.Values.Text = "Volume";
            // 
            // playButton
            // 
            this.playButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.playButton.Location = new System.Drawing.Point(356, 13);
            this.playButton.Name = "playButton";
            this.playButton.Size = new System.Drawing.Size(130, 27);
            this.playButton.StateCommon.Content.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.playButton.StateCommon.Content.Image.ImageV = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.playButton.StateCommon.Content.Image.Transparency = 1F;
            this.playButton.TabIndex = 2;
            this.playButton.Values.Image = ((System.Drawing.Image)(resources.GetObject("playButton.Values.Image")));
            this.playButton.Values.Text = "Test";
            this.playButton.Click += new System.EventHandler(this.playButton_Click);
            // 
            // WizardAudioTones
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.playButton);
            this.Controls.Add(this.tonePanel);
            this.Controls.Add(this.playFilePanel);
            this.Controls.Add(this.optionPlayTone);
            this.Controls.Add(this.optionPlayFile);
            this.Controls.Add(this.optionNoTones);
            this.Name = "WizardAudioTones";
            this.Size = new System.Drawing.Size(501, 304);
            this.playFilePanel.ResumeLayout(false);
            this.playFilePanel.PerformLayout();
            this.tonePanel.ResumeLayout(false);
            this.tonePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton optionNoTones;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton optionPlayFile;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton optionPlayTone;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox playFileTextbox;
        private ComponentFactory.Krypton.Toolkit.KryptonButton browseFileBtn;
        private System.Windows.Forms.TableLayoutPanel playFilePanel;
        private System.Windows.Forms.TableLayoutPanel tonePanel;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox allowSecondTone;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown tone1Freq;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown tone2Freq;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown tone1Len;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown tone2Len;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown repeateTones;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonButton playButton;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown tone1Vol;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown tone2Vol;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
    }
}
