/*
 * Tests custom WinForms controls and the blur and timer helpers without showing any window. Paint
 * renders a control at its current size into a new bitmap, and Mouse calls one of the control's
 * protected mouse handlers through reflection with a left-button event. Most tests build a
 * control, send it a short fixed sequence of presses, moves and releases, and then check sampled
 * pixels, properties or the events it raised. The last tests check the blend-point thumb, the
 * box-blur routines and a timer that raises Elapsed on another thread.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Selravel.GUI;
using Selravel.GUI.Editors;
using Selravel.GUI.Testforms;
using Selravel.Util;
using Xunit;

public class ControlTests
{
    /// <summary>
    /// DrawToBitmap renders the control off-screen, so the control never has to be shown. The
    /// caller owns the returned bitmap.
    /// </summary>
    static Bitmap Paint(Control control)
    {
        var bmp = new Bitmap(control.Width, control.Height);
        control.DrawToBitmap(bmp, new Rectangle(0, 0, control.Width, control.Height));
        return bmp;
    }

    static void Mouse(Control control, string method, int x, int y)
    {
        // The method is looked up on Control, so only handlers that Control declares can be named,
        // such as OnMouseDown, OnMouseUp and OnMouseMove. Invoke still dispatches to the subclass
        // override. An unknown name makes GetMethod return null, and the call then throws
        // NullReferenceException. The event is a single left click with no wheel delta.
        typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
    }

    [Fact]
    public void RoundPanelFormPaintsItsStyledPanels()
    {
        using (var form = new RoundPanelForm()) {
            // Controls[name] searches only the form's direct children and returns null when no
            // child has that name.
            Control top = form.Controls["roundPanel3"];
            Control ring = form.Controls["roundPanel1"];
            using (Bitmap panel = Paint(top)) {
                // The centre shows the gradient back, not the white form.
                Color centre = panel.GetPixel(top.Width / 2, top.Height / 2);
                Assert.NotEqual(Color.White.ToArgb(), centre.ToArgb());
            }
            using (Bitmap panel = Paint(ring)) {
                // A 40 px border of red to black surrounds a violet back.
                Color border = panel.GetPixel(ring.Width / 2, 20);
                Color back = panel.GetPixel(ring.Width / 2, ring.Height / 2);
                Assert.True(border.R > border.B);
                Assert.Equal(Color.FromArgb(96, 0, 255).ToArgb(), back.ToArgb());
            }
            // A disabled panel must paint its back differently. The test checks only that the
            // centre is no longer exactly the enabled violet.
            ring.Enabled = false;
            using (Bitmap panel = Paint(ring))
                Assert.NotEqual(Color.FromArgb(96, 0, 255).ToArgb(), panel.GetPixel(ring.Width / 2, ring.Height / 2).ToArgb());
        }
    }

    [Fact]
    public void ShinyButtonPaintsAndToggles()
    {
        // With EnableToggle set, a full press turns Toggled on.
        using (var button = new ShinyButton { Size = new Size(120, 40), Text = "PTT", EnableToggle = true }) {
            // This is the baseline colour at the same point, taken before any press.
            Color normal = Paint(button).GetPixel(60, 30);
            Mouse(button, "OnMouseDown", 10, 10);
            Mouse(button, "OnMouseUp", 10, 10);
            Assert.True(button.Toggled);
            Assert.NotEqual(normal.ToArgb(), Paint(button).GetPixel(60, 30).ToArgb());
            // Toggled is checked right after a lone press with no release, so the state already
            // changes on mouse-down.
            Mouse(button, "OnMouseDown", 10, 10);
            Assert.False(button.Toggled);
        }
    }

    [Fact]
    public void SliderPaintsAndDragsThumbsWithCollision()
    {
        // Thumb values are fractions of the track from 0 to 1. Max sets only the scale that
        // ValueHandler reports.
        using (var slider = new MultiHandleSlider { Size = new Size(220, 60), Max = 100 }) {
            var left = new MultiHandleThumb { Value = 0.2m };
            var right = new MultiHandleThumb { Value = 0.6m };
            // The thumbs are given out of order. The BLOCK assertion shows that index 0 then
            // addresses the left thumb (0.2).
            slider.Thumbs = new[] { right, left };
            Assert.NotNull(Paint(slider));

            slider.TrackProperties.CollisionBehavior = MultiHandleSlider.TrackBarProperties.CollisionStyle.BLOCK;
            // Under BLOCK the left thumb, asked to go to 0.9, stops at the right thumb's 0.6.
            slider.SetThumbValue(0, 0.9m);
            Assert.Equal(0.6m, left.Value);

            slider.TrackProperties.CollisionBehavior = MultiHandleSlider.TrackBarProperties.CollisionStyle.PUSH;
            // Under PUSH the left thumb moves from 0.6 to 0.8 and carries the right thumb from 0.6
            // to 0.8 with it.
            slider.SetThumbValue(0, 0.8m);
            Assert.Equal(0.8m, right.Value);

            // Dragging a thumb selects it and reports its value on the 0..Max scale.
            MultiHandleThumb selected = null;
            decimal reported = -1;
            slider.ThumbSelected += (s, e) => selected = e.Thumb;
            slider.ValueHandler += (s, e) => reported = e.Value;
            // Center is a non-public property that gives the track rectangle, so the clicks below
            // can be placed in track coordinates.
            Rectangle center = (Rectangle)typeof(MultiHandleSlider).GetProperty("Center", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(slider);
            // Both thumbs now sit at 0.8, so 80% across the track hits them. The y offset is 2 px
            // below the track's middle.
            int x = center.Left + (int)(0.8 * center.Width);
            Mouse(slider, "OnMouseDown", x, center.Top + center.Height / 2 + 2);
            Assert.NotNull(selected);
            // Dragging to the track's midpoint puts the thumb at 0.5, which is reported as 0.5 ×
            // 100 = 50. Precision 0 allows for pixel rounding.
            Mouse(slider, "OnMouseMove", center.Left + center.Width / 2, center.Top);
            Assert.Equal(50m, reported, 0);
        }
    }

    [Fact]
    public void SliderReportsValuesFromMin()
    {
        // A non-zero Min checks that reported values are offset from Min and do not start at 0.
        using (var slider = new MultiHandleSlider { Size = new Size(220, 60), Min = 20, Max = 100 }) {
            decimal reported = -1;
            slider.ValueHandler += (s, e) => reported = e.Value;
            Rectangle center = (Rectangle)typeof(MultiHandleSlider).GetProperty("Center", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(slider);
            // The default thumb sits at the left end of the track, which is Min.
            Mouse(slider, "OnMouseDown", center.Left, center.Top + center.Height / 2 + 2);
            Mouse(slider, "OnMouseUp", center.Left, center.Top + center.Height / 2 + 2);
            // The thumb at the left end of the track reports 20 (Min), not 0.
            Assert.Equal(20m, reported);
        }
    }

    [Fact]
    public void ImageBrowserSelectsClickedImage()
    {
        // The bitmaps are disposed only after the browser, which holds references to them.
        using (var browser = new ImageBrowser { Size = new Size(200, 100) })
        using (var red = new Bitmap(32, 32))
        using (var blue = new Bitmap(32, 32)) {
            browser.AddImage(red, "red");
            browser.AddImage(blue, "blue");
            Image raised = null;
            // OnImageSelect receives the selected image, or null when a click hits no image.
            browser.OnImageSelect += image => raised = image;
            Assert.NotNull(Paint(browser));

            // This x steps past a 10 px margin and one 42 px cell, landing 5 px inside the second
            // image, which is blue.
            Mouse(browser, "OnMouseDown", 10 + 42 + 5, 15);
            Assert.Same(blue, raised);
            Assert.Equal("blue", browser.SelectedTag);
            // The bottom-right corner holds no image, so the click clears the selection and raises
            // the event with null.
            Mouse(browser, "OnMouseDown", 199, 99);
            Assert.Null(raised);
            Assert.Null(browser.SelectedImage);
        }
    }

    [Fact]
    public void ImageBrowserScrollsToRowsPastTheVisibleOnes()
    {
        using (var browser = new ImageBrowser { Size = new Size(200, 100) }) {
            // Four images a row and two visible rows: twelve images need a third row.
            for (int i = 0; i < 12; i++)
                browser.AddImage(new Bitmap(32, 32), i);
            // The vertical scroll bar is the browser's first child control.
            var bar = (VScrollBar)browser.Controls[0];
            Assert.True(bar.Visible);
            // Scrolled to its end, the second visible row is the last row.
            bar.Value = bar.Maximum - bar.LargeChange + 1;
            // Twelve images make rows 0–3, 4–7 and 8–11. The first cell of the second visible row,
            // at the end of the scroll, is therefore tag 8.
            Mouse(browser, "OnMouseDown", 10 + 5, 10 + 42 + 5);
            Assert.Equal(8, browser.SelectedTag);
        }
    }

    [Fact]
    public void ColorThumbEditsItsBlendPoint()
    {
        var point = new ColorBlendPoint { Color = Color.Red, Value = 0.25f };
        var thumb = new ColorThumb(point) { HighlightBackground = true };
        // The thumb writes through to the wrapped point, converting decimal 0.5 to float 0.5.
        thumb.Value = 0.5m;
        thumb.Color = Color.Blue;
        Assert.Equal(0.5f, point.Value);
        Assert.Equal(Color.Blue, point.Color);
        // The thumb is painted with HighlightBackground set only to check that painting completes
        // without throwing.
        using (var bmp = new Bitmap(30, 30))
        using (var g = Graphics.FromImage(bmp))
            thumb.paintThumb(g, new Rectangle(5, 5, 20, 20), Orientation.Horizontal, System.Windows.Forms.VisualStyles.TrackBarThumbState.Normal);
    }

    [Fact]
    public void ShadowTextIsBlurred()
    {
        // The 10×10 bitmap only supplies a Graphics. The test scans the returned shadow by its own
        // width and height.
        using (var bmp = new Bitmap(10, 10))
        using (var g = Graphics.FromImage(bmp))
        using (var font = new Font(FontFamily.GenericSansSerif, 20))
        using (Bitmap shadow = BoxBlur.CreateShadowText(g, "Hi", font, Color.Black, 5)) {
            bool partial = false;
            for (int x = 0; x < shadow.Width; x++)
                for (int y = 0; y < shadow.Height; y++) {
                    int a = shadow.GetPixel(x, y).A;
                    // Alpha strictly between 0 and 255 appears only where the blur softened an
                    // edge.
                    partial |= a > 0 && a < 255;
                }
            Assert.True(partial);
        }
        // ChrisMethod's faint copies (alpha 51 each for a kernel of 10) overlap to nearly full inside the strokes.
        using (var g = Graphics.FromImage(new Bitmap(10, 10)))
        using (var font = new Font(FontFamily.GenericSansSerif, 20))
        using (Bitmap shadow = BoxBlur.ChrisMethod(g, "Hi", 60, font, Color.Black, 10)) {
            // This is the highest alpha over the whole shadow. The failure message shows that
            // value.
            int max = 0;
            for (int x = 0; x < shadow.Width; x++)
                for (int y = 0; y < shadow.Height; y++)
                    max = Math.Max(max, shadow.GetPixel(x, y).A);
            Assert.True(max > 200, max.ToString());
        }
    }

    [Fact]
    public void FastBoxBlurAveragesRowsThenColumns()
    {
        using (var bmp = new Bitmap(4, 4)) {
            using (var g = Graphics.FromImage(bmp))
                g.Clear(Color.White);
            // Only the alpha falls to 0 here. Every other pixel keeps alpha 255.
            bmp.SetPixel(0, 0, Color.FromArgb(0, 0, 0, 0));
            // At (1, 0) rows 0 and 1 average to 510 / 3 = 170 and 765 / 3 = 255, then the column
            // to (170 + 255) / 3 = 141.
            using (Bitmap blurred = new BoxBlur().FastBoxBlur(bmp, 3))
                Assert.Equal(141, blurred.GetPixel(1, 0).A);
        }
    }

    [Fact]
    public void LockedTimerRaisesElapsedWithItself()
    {
        // The timer is created with an interval of 20 and raises Elapsed on a thread other than
        // the test's.
        var timer = new LockedTimer(20);
        object sender = null;
        var fired = new ManualResetEvent(false);
        timer.Elapsed += (s, e) => { sender = s; fired.Set(); };
        timer.Enabled = true;
        // The event object hands the tick across threads, and the test waits up to 20 s. Sender is
        // assigned before Set, so it is visible once WaitOne returns.
        Assert.True(fired.WaitOne(20000));
        timer.Enabled = false;
        Assert.Same(timer, sender);
    }
}
