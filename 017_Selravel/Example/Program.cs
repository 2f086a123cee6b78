/*
 * Builds a test window from RoundPanelForm, adds a toggle button, a slider with one thumb at 0.7,
 * and an image strip of three solid red, green and blue 32x32 squares tagged with their colour
 * names, then runs the window's message loop. Picking an image writes browser.SelectedTag into the
 * title bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Selravel.GUI;
using Selravel.GUI.Testforms;

namespace Selravel.Example
{
    /// <summary>
    /// Opens the RoundPanelForm test form with a ShinyButton, a MultiHandleSlider and an
    /// ImageBrowser added to it.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Form form = new RoundPanelForm();
            form.ClientSize = new Size(760, 500);
            form.Controls.Add(new ShinyButton { Text = "Toggle me", EnableToggle = true, Location = new Point(600, 180), Size = new Size(130, 40) });
            MultiHandleSlider slider = new MultiHandleSlider { Location = new Point(600, 240), Size = new Size(140, 50) };
            slider.AddThumb(new MultiHandleThumb { Value = 0.7m });
            form.Controls.Add(slider);
            ImageBrowser browser = new ImageBrowser { Location = new Point(12, 440), Size = new Size(570, 50) };
            foreach (Color color in new[] { Color.Red, Color.Green, Color.Blue }) {
                Bitmap image = new Bitmap(32, 32);
                // Disposing the Graphics frees only the drawing surface; the bitmap stays alive
                // for the browser.
                using (Graphics g = Graphics.FromImage(image))
                    g.Clear(color);
                browser.AddImage(image, color.Name);
            }
            // The handler ignores the image it is given and reads the browser's SelectedTag
            // instead.
            browser.OnImageSelect += image => form.Text = "Selected: " + browser.SelectedTag;
            form.Controls.Add(browser);
            Application.Run(form);
        }
    }
}
