/*
 * Draws a custom WinForms button as a rounded shape with a glossy gradient, optional image beside
 * centered text, a hover tint and a pressed or toggled look. Mouse handlers update hover, pressed
 * and toggle flags and call Refresh, which repaints at once through OnPaint and DrawButton.
 * DrawButton picks one of three ButtonStyle objects by enabled, pressed and toggled state, clips
 * to a rounded outline, layers gradients, shifts the content while pressed and draws the border
 * last. Each ButtonStyle keeps a back-reference to its button, set by SetShinyButton, so editing a
 * style property repaints that button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Selravel.Util;
using Shared;
using Selravel.GUI.Designers;
using System.Drawing.Drawing2D;

namespace Selravel.GUI
{
    public class ShinyButton : UserControl
    {
        Image image = null;
        private string text = "";
        private bool isMouseOver = false;
        private bool isMouseDown = false;
        /// <summary>
        /// Added to the image's computed position in DrawButtonContent and moves only the image,
        /// not the text.
        /// </summary>
        private Point imageOffset = new Point();
        /// <summary>
        /// Requested radius only; DrawButton caps it at half the shorter side minus the border
        /// width.
        /// </summary>
        private float cornerRadius = 10;
        private bool animateOnClick = true;
        /// <summary>
        /// Distance the content moves right and down while the button draws as pressed or toggled.
        /// </summary>
        private int translatePx = 2;
        private bool enableToggle = false;
        private bool toggled = false;
        /// <summary>
        /// Semi-transparent white laid over the whole clipped area while the pointer is over the
        /// control.
        /// </summary>
        private Color highlightColor = Color.FromArgb(100, 255, 255, 255);
        private Color BorderColor = Color.FromArgb(70, 0, 0, 0);
        private IContainer components = null;

        public ShinyButton()
        {
            ForeColor = Color.White;
            Font = new Font(FontFamily.GenericSerif, 10, FontStyle.Bold);

            // Style setters call RefreshButton, but the button reference is still null inside the
            // initializer, so nothing repaints until SetShinyButton attaches it on the next
            // statement.
            buttonStyleNormal = new ButtonStyle
            {
                BackColor = Color.Black,
                BorderColor = Color.Black,
                BorderWidth = 1,
                Flat = false,
                TextShadow = true,
                TextShadowColor = Color.Black
            };
            buttonStyleNormal.SetShinyButton(this);


            buttonStyleDown = new ButtonStyle
            {
                BackColor = Color.Navy,
                BorderColor = Color.Black,
                BorderWidth = 1,
                Flat = false,
                TextShadow = true,
                TextShadowColor = Color.Black
            };
            buttonStyleDown.SetShinyButton(this);


            buttonStyleDisabled = new ButtonStyle
            {
                BackColor = Color.LightGray,
                BorderColor = Color.DarkGray,
                BorderWidth = 1,
                Flat = true,
                TextShadow = false,
                TextShadowColor = Color.Black
            };
            buttonStyleDisabled.SetShinyButton(this);

        

            // Runs after the styles exist, so a repaint triggered by any event wired here can
            // already pick a style.
            InitializeComponent();


            BackColor = Color.Transparent;
            // UserPaint with AllPaintingInWmPaint and DoubleBuffer makes OnPaint do all the
            // drawing off-screen, which avoids flicker; ResizeRedraw repaints on every resize so
            // the rounded outline follows the new size.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor 
                | ControlStyles.AllPaintingInWmPaint|ControlStyles.DoubleBuffer, true);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // ShinyButton
            this.Name = "ShinyButton";
            this.MouseLeave += new System.EventHandler(this.RoundButton2_MouseLeave);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RoundButton2_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RoundButton2_MouseUp);
            this.EnabledChanged += new System.EventHandler(this.ShinyButton_EnabledChanged);
            this.MouseEnter += new System.EventHandler(this.RoundButton2_MouseEnter);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Designer attributes expose and serialize Text; the value lives in the private field, and
        /// the setter repaints at once.
        /// </summary>
        [
        Browsable(true),
        EditorBrowsable(EditorBrowsableState.Always),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Bindable(true)
        ]
        public override string Text
        {
            get
            {
                return text;
            }
            set
            {
                this.text = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Has no repaint, so a change shows only on the next paint; it controls the pressed shift
        /// and reversed gradients, not which style is chosen.
        /// </summary>
        public bool AnimateOnClick
        {
            get
            {
                return animateOnClick;
            }
            set
            {
                this.animateOnClick = value;
            }
        }

        public Image Image
        {
            get
            {                
                return this.image;
            }
            set
            {
                this.image = value;
                this.Refresh();
            }
        }

        public Point ImageOffset
        {
            get
            {
                return imageOffset;
            }
            set
            {
                this.imageOffset = value;
                this.Refresh();
            }
        }

        public float CornerRadius
        {
            get
            {
                return this.cornerRadius;
            }
            set
            {
                this.cornerRadius = value;
                this.Refresh();
            }
        }

        [TypeConverter(typeof(AdobeColorConverter))]
        [Editor (typeof(AdobeColorTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;

            }
        }

        /// <summary>
        /// Turning toggling off clears Toggled through its property, which repaints; turning it on
        /// leaves the current look until the next paint.
        /// </summary>
        public bool EnableToggle
        {
            get
            {
                return enableToggle;
            }
            set
            {
                enableToggle = value;
                if (!enableToggle)
                    Toggled = false;
            }
        }

        /// <summary>
        /// Setting this repaints; a mouse click flips the field directly in RoundButton2_MouseDown
        /// instead.
        /// </summary>
        public bool Toggled
        {
            get
            {
                return toggled;
            }
            set
            {
                toggled = value;
                this.Refresh();
            }
        }

        ButtonStyle buttonStyleNormal = new ButtonStyle();
        public ButtonStyle ButtonStyleNormal
        {
            get
            {              
                return buttonStyleNormal;
            }
            set
            {
                buttonStyleNormal = value;
                buttonStyleNormal.SetShinyButton(this);
                this.Refresh();
            }
        }

        ButtonStyle buttonStyleDown = new ButtonStyle();
        public ButtonStyle ButtonStyleDown
        {
            get
            {
                return buttonStyleDown;
            }
            set
            {
                buttonStyleDown = value;
                buttonStyleDown.SetShinyButton(this);
                this.Refresh();

            }
        }

        /// <summary>
        /// No repaint here; a new color shows on the next paint.
        /// </summary>
        public Color HighlightColor
        {
            get
            {
                return highlightColor;
            }
            set
            {
                highlightColor = value;
            }
        }

        ButtonStyle buttonStyleDisabled = new ButtonStyle();
        public ButtonStyle ButtonStyleDisabled
        {
            get
            {
                return buttonStyleDisabled;
            }
            set
            {
                buttonStyleDisabled = value;
                buttonStyleDisabled.SetShinyButton(this);
                this.Refresh();

            }
        }

        /// <summary>
        /// True only between a left MouseDown and MouseUp; the toggled state does not count.
        /// </summary>
        public bool IsPressed
        {
            get
            {
                return isMouseDown;
            }
        }

        /// <summary>
        /// The base paints the control background beneath the rounded shape, so corners outside the
        /// outline show BackColor (transparent by default here).
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.Visible)
            {
                DrawButton(e.Graphics);                
            }
        }

       

        private void DrawButton(Graphics g)
        {
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;            
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            ButtonStyle currentButtonStyle = GetCurrentButtonStyle();
                       

            float radius = 0;
            

            // Caps the radius so the two corners on the short side cannot overlap; e.g. Width 100,
            // Height 16, BorderWidth 1, cornerRadius 10 gives min(8 - 1, 10) = 7.
            if (this.Height < this.Width)
                radius = this.Height / 2f - currentButtonStyle.BorderWidth < cornerRadius ? this.Height / 2f - currentButtonStyle.BorderWidth : cornerRadius;
            else
                radius = this.Width / 2f - currentButtonStyle.BorderWidth < cornerRadius ? this.Width / 2f - currentButtonStyle.BorderWidth : cornerRadius;


            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Half the border width, truncated: 1 gives 0, 2 gives 1; insetting the outline by it
            // keeps the pen stroke, centered on the path, inside the control. The extra -1 keeps
            // the right and bottom edges on the last pixel, so Width 100 with border 1 gives a
            // path 97 wide.
            int border = (int)(currentButtonStyle.BorderWidth/2);

            GraphicsPath path = RoundedRectangle.Create(border, border, Width - border * 2-1, Height - border * 2-1, radius, RoundedRectangle.RectangleCorners.All);

            g.FillPath(new SolidBrush(currentButtonStyle.BackColor), path);

            // Later fills and the hover tint stay inside the rounded outline because of this clip.
            g.SetClip(path);

            if (!currentButtonStyle.Flat)
            {
                // normal
                Color highStart = Color.FromArgb(120, 0, 0, 0);
                Color highEnd = Color.FromArgb(0, 255, 255, 255);
                // Darkening fade from black at alpha 120 at the top to transparent at the bottom;
                // the pressed or toggled case below swaps the ends so the dark part sits at the
                // bottom.
                LinearGradientBrush fadeBrush = new LinearGradientBrush(new Point(0, 0), new Point(0, Height), highStart, highEnd);

                if ((animateOnClick && !enableToggle && isMouseDown)
                    || (enableToggle && toggled))
                {
                    //reflect
                    highStart = Color.FromArgb(130, 0, 0, 0);
                    fadeBrush = new LinearGradientBrush(new Point(0, 0), new Point(0, Height), highEnd, highStart);
                }

                g.FillRectangle(fadeBrush, 1, 1, Width - 2, Height - 2);
            }

            if ((animateOnClick && !enableToggle && isMouseDown)
                    || (enableToggle && toggled))
            {
                // Moves everything drawn next by translatePx right and down, then narrows the clip
                // to where it overlaps a copy of the outline moved another 2 units right in the
                // translated coordinates.
                g.TranslateTransform(translatePx, translatePx);
                Matrix matrix = new Matrix();
                matrix.Translate(2, 0);

                GraphicsPath shine = (GraphicsPath)path.Clone();
                
                shine.Transform(matrix);

                g.SetClip(shine,CombineMode.Intersect);
            }

            if (!currentButtonStyle.Flat)
            {
                Color shineStart = Color.FromArgb(150, 255, 255, 255);
                Color shineEnd = Color.FromArgb(50, 255, 255, 255);

                LinearGradientBrush shineBrush = new LinearGradientBrush(new Point(0, 0), new Point(0, Height / 2 + 1), shineStart, shineEnd);

                // Gloss covers the top half, inset by one pixel inside the border.
                GraphicsPath shinePath = RoundedRectangle.Create(border + 1, border + 1, Width - border * 2 - 3, Height / 2 - border * 2, radius, RoundedRectangle.RectangleCorners.All);

                if ((animateOnClick && !enableToggle && isMouseDown)
                    || (enableToggle && toggled))
                {
                    //reflect
                    shineStart = Color.FromArgb(100, 255, 255, 255);
                    // Pressed or toggled: the gloss is reversed in direction, drawn in the lower
                    // half by moving down Height/2, and widened by Width/4 while shifted left by
                    // Width/8 so it stays centered; e.g. Width 80 moves it 10 left and adds 20 to
                    // its width.
                    shineBrush = new LinearGradientBrush(new Point(0, Height + 1), new Point(0, 0), shineStart, shineEnd);

                    g.TranslateTransform(0, Height / 2);

                    shinePath = RoundedRectangle.Create(border + 1 - Width / 8, border + 1, Width - border * 2 - 3 + Width / 4, Height / 2 - border * 2, radius, RoundedRectangle.RectangleCorners.All);

                }

                g.FillPath(shineBrush, shinePath);
                               

                if ((animateOnClick && !enableToggle && isMouseDown)
                    || (enableToggle && toggled))
                {
                    // Undoes the Height/2 move; unary minus binds first, and C# division truncates
                    // toward zero, so -31/2 is -15, matching 31/2 = 15.
                    g.TranslateTransform(0, -Height / 2);
                }


            }


            // Still inside the pressed translation, so text and image move with it.
            DrawButtonContent(g,currentButtonStyle);

            if ((animateOnClick && !enableToggle && isMouseDown)
                    || (enableToggle && toggled))
            {
                // Undone before the hover tint and border so those stay in place while pressed.
                g.TranslateTransform(-translatePx, -translatePx);
            }


            if (isMouseOver)
            {
                Brush brush = new SolidBrush(highlightColor);
                g.FillRectangle(brush, 0, 0, Width, Height);
            }
                      

            // Removed before the border because a clip to the same path would cut off the outer
            // half of the centered pen stroke.
            g.ResetClip();

            if ( currentButtonStyle.BorderWidth>0)            
            {                
                g.DrawPath(new Pen(currentButtonStyle.BorderColor, currentButtonStyle.BorderWidth), path);
            }


        }

        /// <summary>
        /// Centers text and optional image as one block: e.g. Width 100, text 40 wide, image 16
        /// wide gives a block of 61, x = 50 - 30.5 = 19.5, text at 40.5, image at 40.5 - 5 - 16 =
        /// 19.5.
        /// </summary>
        private void DrawButtonContent(Graphics g, ButtonStyle currentStyle)
        {
            //draw content
            int spacing = 5;

            // Leaves room for the image and gap, so MeasureString wraps the text into the
            // remaining width.
            int maxTextWidth = image == null ? Width : Width - image.Width - spacing;
            

            SizeF textSize = g.MeasureString(Text, Font, maxTextWidth);
            
            SizeF contentSize = textSize;

            if(image!=null)
                contentSize.Width +=image.Width+spacing;
                        

            float x = Width / 2 - contentSize.Width / 2;
            // Centers the text vertically on its measured height; the image is centered on its own
            // height below.
            float y = Height / 2 - textSize.Height / 2;

            RectangleF rect = new RectangleF(x, y, textSize.Width, textSize.Height);
            if (image != null)
                rect.X += image.Width + spacing;

            StringFormat textFormat = new StringFormat();
            textFormat.Alignment = StringAlignment.Center;
            textFormat.LineAlignment = StringAlignment.Center;

            if (currentStyle.TextShadow)
            {
                // Shadow is drawn one pixel down and right before the main text so the text covers
                // it.
                RectangleF shadowRect = rect;
                shadowRect.X += 1;
                shadowRect.Y += 1;
                g.DrawString(text, Font, new SolidBrush(currentStyle.TextShadowColor), shadowRect, textFormat);

            }
            g.DrawString(text, Font, new SolidBrush(ForeColor), rect, textFormat);

            if (image != null)
            {
                float imageY = Height / 2 - image.Height / 2 + imageOffset.Y;
                float imageX = rect.X - spacing - image.Width + imageOffset.X;

                g.DrawImage(image, imageX, imageY, image.Width, image.Height);

            }
        }

        private void RoundButton2_MouseEnter(object sender, EventArgs e)
        {
            {
                isMouseOver = true;
                this.Refresh();
            }

        }

       

        /// <summary>
        /// Disabled wins over all other states; the down style follows the pressed or toggled state
        /// whether or not AnimateOnClick is set.
        /// </summary>
        private ButtonStyle GetCurrentButtonStyle()
        {
            if (!Enabled)
            {
                return buttonStyleDisabled;
            }
            else if ((!enableToggle && isMouseDown)
                    || (enableToggle && toggled))
            {
                return buttonStyleDown;
            }
            else
            {
                return buttonStyleNormal;
            }
        }

        private void RoundButton2_MouseLeave(object sender, EventArgs e)
        {
            {
                isMouseOver = false;
                this.Refresh();
            }
        }

        /// <summary>
        /// Only the left button counts; in toggle mode each press flips the field directly, and one
        /// Refresh covers both changes.
        /// </summary>
        private void RoundButton2_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.isMouseDown = true;
                if (enableToggle)
                    toggled = !toggled;

                this.Refresh();
            }
        }

        /// <summary>
        /// Clears only the pressed flag, so a toggled button keeps its down look until the next
        /// press.
        /// </summary>
        private void RoundButton2_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.isMouseDown = false;
                this.Refresh();
            }
        }

        /// <summary>
        /// Repaints before the base call, which raises EnabledChanged, so the new style is on
        /// screen before subscribers run.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            this.Refresh();
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Repaints so GetCurrentButtonStyle can switch between the disabled style and the others
        /// for the new Enabled value.
        /// </summary>
        private void ShinyButton_EnabledChanged(object sender, EventArgs e)
        {
            Refresh();

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// The expandable converter lets the designer's property grid expand a style to edit its
    /// members.
    /// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class ButtonStyle
    {
        /// <summary>
        /// One button per style: a second SetShinyButton replaces the reference, so later changes
        /// repaint only the most recent button.
        /// </summary>
        ShinyButton button = null;
        float borderWidth = 2;
        Color borderColor = Color.FromArgb(60, 128, 128, 128);
        Color backColor = Color.CornflowerBlue;
        bool shadow=true;
        Color shadowColor = Color.FromArgb(100, 0, 0, 0);

        
        bool flat = false;

        public ButtonStyle()
        {

        }

        
        public void SetShinyButton(ShinyButton button)
        {
            this.button = button;
        }

        /// <summary>
        /// Does nothing until a button is attached, so setting properties in an object initializer
        /// triggers no repaint.
        /// </summary>
        private void RefreshButton()
        {
            if (button != null)
            {
                button.Refresh();
            }
        }

        /// <summary>
        /// Affects the corner-radius cap, the outline inset and the border pen in DrawButton; zero
        /// skips the border.
        /// </summary>
        public float BorderWidth
        {
            get
            {
                return borderWidth;
            }
            set
            {
                borderWidth = value;
                RefreshButton();
            }
        }

        [TypeConverter(typeof(AdobeColorConverter))]
        [Editor(typeof(AdobeColorTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;
                RefreshButton();
            }
        }

        [TypeConverter(typeof(AdobeColorConverter))]
        [Editor(typeof(AdobeColorTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color BackColor
        {
            get
            {
                return backColor;
            }
            set
            {
                backColor = value;
                RefreshButton();
            }
        }

        public bool TextShadow
        {
            get
            {
                return shadow;
            }
            set
            {
                shadow = value;
                RefreshButton();
            }
        }

        [TypeConverter(typeof(AdobeColorConverter))]
        [Editor(typeof(AdobeColorTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color TextShadowColor
        {
            get
            {
                return shadowColor;
            }
            set
            {
                shadowColor = value;
                RefreshButton();
            }
        }

        /// <summary>
        /// Flat skips both the darkening fade and the gloss, leaving only the fill, content, hover
        /// tint and border.
        /// </summary>
        public bool Flat
        {
            get
            {
                return flat;
            }
            set
            {
                flat = value;
                RefreshButton();
            }
        }      


    }
}
