using Selravel.Util.RoundedRectangle;

namespace Selravel.GUI.Testforms {
	partial class RoundPanelForm {
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		private RoundPanel roundPanel3;
		private RoundPanel roundPanel1;

		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
			this.roundPanel1 = new Selravel.Util.RoundedRectangle.RoundPanel();
			RoundPanel.RoundedRectangleStyle roundedRectangleStyle1 = new RoundPanel.RoundedRectangleStyle();
			Selravel.Util.RoundedRectangle.FillStyle fillStyle1 = new Selravel.Util.RoundedRectangle.FillStyle();
			Selravel.Util.RoundedRectangle.FillStyle fillStyle2 = new Selravel.Util.RoundedRectangle.FillStyle();
			RoundPanel.RoundedRectangleStyle roundedRectangleStyle2 = new RoundPanel.RoundedRectangleStyle();
			Selravel.Util.RoundedRectangle.FillStyle fillStyle3 = new Selravel.Util.RoundedRectangle.FillStyle();
			Selravel.Util.RoundedRectangle.GradientFillStyle gradientFillStyle1 = new Selravel.Util.RoundedRectangle.GradientFillStyle();
			RoundPanel.RoundedRectangleStyle roundedRectangleStyle3 = new RoundPanel.RoundedRectangleStyle();
			Selravel.Util.RoundedRectangle.FillStyle fillStyle4 = new Selravel.Util.RoundedRectangle.FillStyle();
			Selravel.Util.RoundedRectangle.FillStyle fillStyle5 = new Selravel.Util.RoundedRectangle.FillStyle();
			RoundPanel.RoundedRectangleStyle roundedRectangleStyle4 = new RoundPanel.RoundedRectangleStyle();
			Selravel.Util.RoundedRectangle.GradientFillStyle gradientFillStyle2 = new Selravel.Util.RoundedRectangle.GradientFillStyle();
			Selravel.Util.RoundedRectangle.GradientFillStyle gradientFillStyle3 = new Selravel.Util.RoundedRectangle.GradientFillStyle();
			this.roundPanel3 = new Selravel.Util.RoundedRectangle.RoundPanel();
			this.SuspendLayout();
			// 
			// roundPanel1
			// 
			this.roundPanel1.BackColor = System.Drawing.Color.Transparent;
			this.roundPanel1.Location = new System.Drawing.Point(148, 173);
			this.roundPanel1.Name = "roundPanel1";
			this.roundPanel1.Size = new System.Drawing.Size(272, 195);
			fillStyle1.Color = System.Drawing.Color.Empty;
			roundedRectangleStyle1.BackStyle = fillStyle1;
			fillStyle2.Color = System.Drawing.Color.Empty;
			roundedRectangleStyle1.BorderStyle = fillStyle2;
			roundedRectangleStyle1.BorderWidth = 1F;
			roundedRectangleStyle1.Corners = Selravel.Util.RoundedRectangle.RectangleCorners.All;
			roundedRectangleStyle1.Radius = 2F;
			this.roundPanel1.StyleDisabled = roundedRectangleStyle1;
			fillStyle3.Color = System.Drawing.Color.FromArgb(96, 0, 255);
			roundedRectangleStyle2.BackStyle = fillStyle3;
			gradientFillStyle1.Angle = 0F;
			gradientFillStyle1.Color = System.Drawing.Color.Empty;
			gradientFillStyle1.Colors = new System.Drawing.Color[] {
		System.Drawing.Color.FromArgb(255, 0, 0),
		System.Drawing.Color.Black,
		System.Drawing.Color.FromArgb(1, 255, 0, 0)};
			gradientFillStyle1.Positions = new float[] {
		0F,
		0.3929619F,
		1F};
			gradientFillStyle1.Rectangle = new System.Drawing.Rectangle(0, 0, 272, 195);
			roundedRectangleStyle2.BorderStyle = gradientFillStyle1;
			roundedRectangleStyle2.BorderWidth = 40F;
			roundedRectangleStyle2.Corners = Selravel.Util.RoundedRectangle.RectangleCorners.All;
			roundedRectangleStyle2.Radius = 80F;
			this.roundPanel1.StyleEnabled = roundedRectangleStyle2;
			this.roundPanel1.TabIndex = 1;
			// 
			// roundPanel3
			// 
			this.roundPanel3.BackColor = System.Drawing.Color.Transparent;
			this.roundPanel3.Location = new System.Drawing.Point(12, 12);
			this.roundPanel3.Name = "roundPanel3";
			this.roundPanel3.Size = new System.Drawing.Size(555, 111);
			fillStyle4.Color = System.Drawing.Color.Empty;
			roundedRectangleStyle3.BackStyle = fillStyle4;
			fillStyle5.Color = System.Drawing.Color.Empty;
			roundedRectangleStyle3.BorderStyle = fillStyle5;
			roundedRectangleStyle3.BorderWidth = 1F;
			roundedRectangleStyle3.Corners = Selravel.Util.RoundedRectangle.RectangleCorners.All;
			roundedRectangleStyle3.Radius = 2F;
			this.roundPanel3.StyleDisabled = roundedRectangleStyle3;
			gradientFillStyle2.Angle = 122F;
			gradientFillStyle2.Color = System.Drawing.Color.Empty;
			gradientFillStyle2.Colors = new System.Drawing.Color[] {
		System.Drawing.Color.FromArgb(119, 255, 255, 255),
		System.Drawing.Color.FromArgb(141, 0, 0, 0),
		System.Drawing.Color.FromArgb(184, 100, 0, 255),
		System.Drawing.Color.FromArgb(51, 0, 0, 0)};
			gradientFillStyle2.Positions = new float[] {
		0F,
		0.3255132F,
		0.5865102F,
		1F};
			gradientFillStyle2.Rectangle = new System.Drawing.Rectangle(0, 0, 555, 111);
			roundedRectangleStyle4.BackStyle = gradientFillStyle2;
			gradientFillStyle3.Angle = 20F;
			gradientFillStyle3.Color = System.Drawing.Color.Empty;
			gradientFillStyle3.Colors = new System.Drawing.Color[] {
		System.Drawing.Color.FromArgb(129, 0, 0, 0),
		System.Drawing.Color.FromArgb(0, 255, 255, 255)};
			gradientFillStyle3.Positions = new float[] {
		0F,
		1F};
			gradientFillStyle3.Rectangle = new System.Drawing.Rectangle(0, 0, 555, 111);
			roundedRectangleStyle4.BorderStyle = gradientFillStyle3;
			roundedRectangleStyle4.BorderWidth = 5F;
			roundedRectangleStyle4.Corners = Selravel.Util.RoundedRectangle.RectangleCorners.All;
			roundedRectangleStyle4.Radius = 20F;
			this.roundPanel3.StyleEnabled = roundedRectangleStyle4;
			this.roundPanel3.TabIndex = 0;
			// 
			// RoundPanelForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(595, 441);
			this.Controls.Add(this.roundPanel1);
			this.Controls.Add(this.roundPanel3);
			this.Name = "RoundPanelForm";
			this.Text = "RoundPanelForm";
			this.Load += new System.EventHandler(this.RoundPanelForm_Load);
			this.ResumeLayout(false);
		}
	}
}
