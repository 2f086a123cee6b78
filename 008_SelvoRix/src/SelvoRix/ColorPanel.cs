/*
 * Panel that paints its BackColor over a tiled checker image, so a translucent BackColor lets the
 * checker show through. OnPaint fills the client area with the texture first and the color second.
 * DoubleBuffered keeps the two passes from flickering.
 */
using System.Windows.Forms;

namespace SelvoRix
{
    public class ColorPanel : Panel
    {
        public ColorPanel()
        {
            DoubleBuffered = true;
            BackgroundImage = DispatchCoreGUI.Properties.Resources.checker_tile;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (BackgroundImage != null)
            {
                using (System.Drawing.TextureBrush backgroundBrush = new System.Drawing.TextureBrush(BackgroundImage))
                {
                    e.Graphics.FillRectangle(backgroundBrush, ClientRectangle);
                }
            }

            using (System.Drawing.Brush color = new System.Drawing.SolidBrush(this.BackColor))
            {
                e.Graphics.FillRectangle(color, ClientRectangle);
            }
        }
    }
}
