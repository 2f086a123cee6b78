/*
 * Draws a horizontal row of the integers MinNumber through MaxNumber, one every NumberSpacing
 * pixels, and lets the user click one to make it SelectedNum. Every position derives from
 * displayOffset, the x of MinNumber's center. GetSelectedNumOffset computes the offset that keeps
 * the selection in view, and StartAnimation either jumps there at once or lets DrawTimer move
 * toward it tick by tick. NumberSpacing is a divisor in the visible-range math, so it must be
 * nonzero whenever the control paints or hit-tests.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace CustomScrollTest
{
    public class CustomScroller : UserControl
    {
        /// <summary>
        /// displayOffset is the x coordinate where MinNumber's center is drawn now; selectedOffset
        /// is the value it is moving toward during an animation.
        /// </summary>
        int selectedNum = 0, selectedOffset, displayOffset;
        HorizontalAlignment alignment; 
        int numberSpacing = 0;
        int maxNumber = 0, minNumber = 0;
        Timer DrawTimer;

        System.ComponentModel.IContainer components;
        /// <summary>
        /// Last pointer position inside the control, or null after the mouse leaves; hover hit
        /// tests read it.
        /// </summary>
        Point? lastMousePos = null;
        /// <summary>
        /// Time of the previous timer tick, null only before the first one; it is not cleared when
        /// the timer stops, so a later animation's first tick measures the whole pause.
        /// </summary>
        DateTime? lastTick = null;

        public delegate void OnNumberClicked(object sender, int page);
        /// <summary>
        /// Raised from the SelectedNum setter with the new number, so it fires for selections made
        /// in code as well as by clicks.
        /// </summary>
        public event OnNumberClicked NumberClicked;

        private bool _UseAnimation;

        public bool UseAnimation
        {
            get { return _UseAnimation; }
            set { _UseAnimation = value; }
        }

        public CustomScroller()
        {
            InitializeComponent();

            lastMousePos = null;

            MaxNumber = 0;
            MinNumber = 0;
            Alignment = HorizontalAlignment.Left;
            NumberSpacing = 100;

            UseAnimation = false;

            MouseMove += new MouseEventHandler(CustomScroller_MouseMove);
            MouseLeave += new EventHandler(CustomScroller_MouseLeave);
            MouseClick += new MouseEventHandler(CustomScroller_MouseClick);
            Resize += new EventHandler(CustomScroller_Resize);
            DrawTimer.Tick += new EventHandler(DrawTimer_Tick);
        }

        public int SelectedNum
        {
            get { return selectedNum; }
            set
            {
                selectedNum = value;
                StartAnimation();

                if (NumberClicked != null)
                {
                    NumberClicked(this, selectedNum);
                }
            }
        }

        /// <summary>
        /// Besides spacing the centers, this is the hit width: a number answers to points within
        /// half of it on either side of its center.
        /// </summary>
        public int NumberSpacing
        {
            get { return numberSpacing; }
            set
            {
                numberSpacing = value;
                UpdateWithNoAnimation();
            }
        }

        public int MaxNumber
        {
            get { return maxNumber; }
            set
            {
                maxNumber = value;
                StartAnimation();
            }
        }

        public int MinNumber
        {
            get { return minNumber; }
            set
            {
                minNumber = value;
                UpdateWithNoAnimation();
            }
        }

        public HorizontalAlignment Alignment
        {
            get { return alignment; }
            set
            {
                alignment = value;
                StartAnimation();
            }
        }

        void CustomScroller_MouseMove(object sender, MouseEventArgs e)
        {
            if (GetNumberFromPoint(e.Location).HasValue)
            {
            }
            else
            {
            }

            // Stored before the hover check because CalculateHoverOverItem and GetNumberColor
            // hit-test this saved position rather than the event argument.
            lastMousePos = e.Location;

            CalculateHoverOverItem();
        }

        void CustomScroller_MouseLeave(object sender, EventArgs e)
        {
            lastMousePos = null;
            Refresh();
        }

        void CustomScroller_MouseClick(object sender, MouseEventArgs e)
        {
            int? num = GetNumberFromPoint(e.Location);

            if (num.HasValue)
            {
                SelectedNum = num.Value;
            }
        }

        void CustomScroller_Resize(object sender, EventArgs e)
        {
            StartAnimation();
        }

        /// <summary>
        /// Scans only the visible numbers in ascending order and returns the first whose center
        /// lies within NumberSpacing / 2 horizontally; y is ignored. With spacing 100, MinNumber 0
        /// and displayOffset 50, x = 120 gives 1, and x = 100, exactly 50 from both, gives 0
        /// because it is checked first.
        /// </summary>
        int? GetNumberFromPoint(Point pt)
        {
            for (int i = GetFirstVisibleNumber(); i <= GetLastVisibleNumber(); i++)
            {
                if (IsPointOverNumber(i, pt))
                {
                    return i;
                }
            }

            return null;
        }

        /// <summary>
        /// With animation only the target moves and the timer carries displayOffset there; without
        /// it both offsets jump together.
        /// </summary>
        void StartAnimation()
        {
            if (this.UseAnimation)
            {
                selectedOffset = GetSelectedNumOffset(SelectedNum);
                DrawTimer.Start();
            }
            else
            {
                UpdateWithNoAnimation();
            }
        }

        void UpdateWithNoAnimation()
        {
            selectedOffset = displayOffset = GetSelectedNumOffset(SelectedNum);
            Refresh();
        }

        /// <summary>
        /// Each tick moves displayOffset by the remaining distance times the seconds since the last
        /// tick, truncated: at the 10 ms interval a distance of 200 moves 2 pixels. A step
        /// truncated to 0 is forced to 1 toward the target, so motion always ends; on the very
        /// first tick the factor is 1 and the whole distance is covered.
        /// </summary>
        void DrawTimer_Tick(object sender, EventArgs e)
        {
            double speedModifier = 1;
            DateTime now = DateTime.Now;

            if (lastTick != null)
            {
                speedModifier = (now - lastTick.Value).TotalSeconds;
            }

            double diff = selectedOffset - displayOffset;
            if (Math.Abs(selectedOffset - displayOffset) > 0)
            {
                int divide = (int)(diff * speedModifier);

                if (divide == 0)
                {
                    if (selectedOffset > displayOffset)
                        divide = 1;
                    else if( selectedOffset < displayOffset  )
                        divide = -1;
                }

                // If the step overshoots, the sign of the remaining distance flips and
                // displayOffset is snapped to the target, which also covers long gaps between
                // ticks.
                int sign1 = Math.Sign(selectedOffset - displayOffset);

                displayOffset += divide;

                int sign2 = Math.Sign(selectedOffset - displayOffset);

                if (sign1 != sign2)
                {
                    displayOffset = (int)selectedOffset;
                }

                Refresh();
            }
            else
            {
                displayOffset = (int)selectedOffset;
                DrawTimer.Stop();
                Refresh();
            }

            speedModifier -= 1;

            lastTick = now;
        }


        bool IsPointOverNumber(int num, Point pt)
        {
            Point center = GetNumberPosition(num, null);

            if (Math.Abs(pt.X - center.X) <= NumberSpacing / 2)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the displayOffset that shows num. If the row plus half a spacing at each end
        /// fits the width, alignment alone decides and num is ignored. Otherwise num is centered,
        /// then clamped so neither end leaves a gap beyond half a spacing. Width 300, spacing 100,
        /// range 0 to 9: num 0 gives 150, clamped to 50; num 5 gives -350, centering 5 at 150; num
        /// 9 gives -750, raised to -650 so 9 sits at 250.
        /// </summary>
        int GetSelectedNumOffset(int num)
        {
            int numbersWidth = (MaxNumber - MinNumber) * NumberSpacing;
            int widthofToal = numbersWidth / 2;

            int spacer = NumberSpacing / 2;

            int offset = 0;

            if (numbersWidth + NumberSpacing < Width)
            {
                if (Alignment == HorizontalAlignment.Left)
                    offset = spacer;

                if (Alignment == HorizontalAlignment.Right)
                    offset = Width - numbersWidth - spacer;

                if (Alignment == HorizontalAlignment.Center)
                    offset = Width / 2 - widthofToal;
            }
            else
            {
                offset = this.Width / 2 - (num - MinNumber) * NumberSpacing;

                if (offset > 0)
                    offset = spacer;

                if (offset + numbersWidth + spacer < Width)
                    offset = Width - numbersWidth - spacer;
            }

            return offset;
        }

        Point GetNumberPosition(int num, Graphics g)
        {
            SizeF size = GetNumberRenderSize(num, g);

            Point pos = new Point();
            pos.X = displayOffset + (num - MinNumber) * NumberSpacing;
            pos.Y = Height / 2;

            return pos;
        }

        /// <summary>
        /// Repaints only when the hovered number changes, so moving within one number's cell draws
        /// nothing; the checks below treat two nulls as equal and one null as a change.
        /// </summary>
        void CalculateHoverOverItem()
        {
            int? oldval = lastHoverItem, curval = null;

            if (lastMousePos != null)
            {
                curval = GetNumberFromPoint(lastMousePos.Value);
            }

            bool changed = false;

            if (lastHoverItem == null && curval == null)
                changed = false;
            else if (lastHoverItem == null && curval != null ||
                lastHoverItem != null && curval == null)
                changed = true;
            else if (lastHoverItem.Value != curval.Value)
                changed = true;

            if (changed)
            {
                lastHoverItem = curval;
                Refresh();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            int firstvis = GetFirstVisibleNumber();
            int lastvis = GetLastVisibleNumber();

            // When the first and last visible numbers coincide, as when MinNumber equals
            // MaxNumber, nothing is drawn.
            if (firstvis != lastvis)
            {
                for (int i = firstvis; i <= lastvis; i++)
                {
                    DrawCenteredNumber(i, e.Graphics);
                }
            }
        }

        /// <summary>
        /// Centers the text on its position by subtracting half the measured size, draws it eight
        /// times at one-pixel offsets in translucent black to form an outline, then draws it once
        /// in its own color on top.
        /// </summary>
        private void DrawCenteredNumber(int num, System.Drawing.Graphics g)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            Point center = new Point();
            center = GetNumberPosition(num, g);

            SizeF size = GetNumberRenderSize(num, g);
            Font f = GetNumberFont(num);
            string text = GetNumberText(num);

            float x = center.X - size.Width / 2;
            float y = center.Y - size.Height / 2;

            PointF pos = new PointF(x, y);
            PointF postSecond = new PointF(1, 1);

            Color shadowColor = Color.FromArgb(50, System.Drawing.Color.Black);

            using (Brush b = new SolidBrush(shadowColor))
            {
                for (int i = -1; i <= 1; i++)
                {
                    for (int j = -1; j <= 1; j++)
                    {
                        if (i != 0 || j != 0)
                        {
                            pos.X += i;
                            pos.Y += j;
                            g.DrawString(text, f, b, pos);
                            pos.X -= i;
                            pos.Y -= j;
                        }
                    }
                }
            }

            using (Brush b = new SolidBrush(GetNumberColor(num)))
            {
                g.DrawString(text, f, b, pos);
            }

            // Only the Font built for the selected number is disposed; the control's own Font is
            // shared and stays alive.
            if (f != this.Font)
                f.Dispose();
        }

        string GetNumberText(int num)
        {
            return num.ToString();
        }

        /// <summary>
        /// The selected number uses the control's font family four points larger; every other
        /// number uses the control Font itself.
        /// </summary>
        Font GetNumberFont(int num)
        {
            // A new Font is created on each call for the selected number; the caller disposes it.
            if (SelectedNum == num)
                return new Font(this.Font.FontFamily, this.Font.Size + 4);
            else
                return this.Font;
        }

        /// <summary>
        /// Selection wins over hover, and hover over the default white; hover comes from a fresh
        /// hit test of the saved mouse position, not from lastHoverItem.
        /// </summary>
        Color GetNumberColor(int num)
        {
            int? curval = null;
           
            if (lastMousePos != null)
            {
                curval = GetNumberFromPoint(lastMousePos.Value);
            }

            if (num == SelectedNum)
                return Color.DarkBlue;
            else if (curval != null && curval.Value == num)
                return Color.FromArgb(255, 160, 160);
            else
                return Color.White;
        }

        SizeF GetNumberRenderSize(int num, Graphics g)
        {
            bool ownsGraphics = false;
            if (g == null)
            {
                // Hit tests have no paint Graphics, so one is taken from the window handle; it is
                // disposed after measuring.
                g = Graphics.FromHwnd(Handle);
                ownsGraphics = true;
            }

            Font f = GetNumberFont(num);
            SizeF size = g.MeasureString(GetNumberText(num), f);

            if (f != this.Font)
                f.Dispose();
            if (ownsGraphics)
                g.Dispose();

            return size;
        }

        /// <summary>
        /// Numbers left of the control are skipped: with displayOffset -350 and spacing 100, -350 /
        /// 100 truncates to -3, giving MinNumber + 3. A positive offset would give a value below
        /// MinNumber, which is clamped.
        /// </summary>
        int GetFirstVisibleNumber()
        {
            int n = MinNumber - displayOffset / NumberSpacing;
            if (n < MinNumber)
                n = MinNumber;

            return n;
        }

        int GetLastVisibleNumber()
        {
            // Width / NumberSpacing cells fit on screen; two more cover numbers cut off at either
            // edge. The result is clamped to MaxNumber.
            int n = GetFirstVisibleNumber() + Width / NumberSpacing + 2;
            if (n > MaxNumber)
                n = MaxNumber;

            return n;
        }

        int? lastHoverItem = null;

        #region Component Designer generated code
        /// <summary>
        /// The 10 ms timer interval sets the animation rate, and double buffering keeps the
        /// frequent Refresh calls from flickering.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.DrawTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // DrawTimer
            // 
            this.DrawTimer.Interval = 10;
            // 
            // CustomScroller
            // 
            this.DoubleBuffered = true;
            this.Name = "CustomScroller";
            this.Size = new System.Drawing.Size(264, 47);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
