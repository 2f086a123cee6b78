/*
 * Implements a slider control with several thumbs, each holding a normalized value from 0 to 1
 * that is mapped onto a thin centre strip inside the padded client area. Mouse down hit-tests the
 * thumbs and makes one active, raising ThumbSelected. Each mouse move converts the pointer to a
 * fraction and applies the collision rule through SetThumbValue. Each move and each mouse up raise
 * ValueHandler with the value scaled into Min..Max. TrackBarProperties holds the collision and
 * number styles and keeps a link back to the slider, so that a collision style other than IGNORE
 * re-sorts the thumbs by value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Collections.Generic;

namespace Selravel.GUI {

    /// <summary>
    /// Handlers for the two events the slider raises; both pass the slider as source.
    /// </summary>
    public delegate void ValueChangedHandler(object source, ValueChangedEvent e);
    public delegate void ThumbSelectedHandler(object source, ThumbSelectedEvent e);

    public partial class MultiHandleSlider : UserControl {

        /// Fired when a slider is finished being dragged
        public event ValueChangedHandler ValueHandler;

        /// Fired when a slider thumb is selected (mouse clicked on it)
        public event ThumbSelectedHandler ThumbSelected;

        //the orientation of the slider
        private Orientation orientation;

        //the thumbs of the slider
        private List<MultiHandleThumb> knobs;

        //the minimum value of the slider
        private decimal min;

        //the maximum value of the slider
        private decimal max;

        //the offset of the thumbs from the track, in pixels
        private int trackThumbOffset;

        //the thickness of the trackbar
        private int trackbarThickness;

        //the currently active thumb (if any)
        private MultiHandleThumb activeThumb;

        //the number of ticks drawn, such that ticks are drawn every x 
        //percentage points, where x is the number of ticks
        private int tickInterval;

        //whether or not to show the ticks
        private bool showTicks;

        //whether or not to show the trackbar
        private bool showTrackBar;

        //the visual appearance of the ticks
        private EdgeStyle tickStyle;

        //trackbar properties
        private TrackBarProperties trackProperties;

        /// <summary>
        /// Starts with one default thumb at value 0 and a 0..100 range. The properties object is
        /// linked back to this slider so later CollisionBehavior changes can re-sort the knob list.
        /// </summary>
        public MultiHandleSlider() {
            InitializeComponent();

            this.orientation = Orientation.Horizontal;
            this.knobs = new List<MultiHandleThumb>();
            knobs.Add(new MultiHandleThumb());

            this.min = 0m;
            this.max = 100m;
            this.trackThumbOffset = 0;
            this.trackbarThickness = 2;
            this.DoubleBuffered = true;
            this.tickInterval = 10;
            this.showTicks = true;
            this.showTrackBar = true;
            this.tickStyle = EdgeStyle.Etched;
            this.trackProperties = new TrackBarProperties();
            this.trackProperties.SetTrackBar(this);

            // UserPaint with AllPaintingInWmPaint routes all drawing through OnPaint; ResizeRedraw
            // repaints the whole control when its size changes.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer,
                true);
        }

        public TrackBarProperties TrackProperties
        {
            get { return trackProperties; }
            set { this.trackProperties = value; }
        }

        protected virtual void OnThumbSelectedEvent(MultiHandleThumb thumb) {
            if (ThumbSelected != null && thumb != null) {
                ThumbSelectedEvent e = new ThumbSelectedEvent(thumb);
                ThumbSelected(this, e);
            }
        }

        /// <summary>
        /// Scales the normalized thumb value into the Min..Max range: Min 0, Max 100 and value
        /// 0.375 give 37.5. Under WHOLE this becomes 37, because the int cast truncates toward
        /// zero. Nothing is raised without a handler or without a thumb.
        /// </summary>
        protected virtual void OnValueChangedEvent(MultiHandleThumb thumb) {
            if (ValueHandler != null && thumb != null) {

                //calculate actual value from thumb
                decimal actualVal = min + thumb.Value * (max - min);

                if (this.trackProperties.NumberStyle == TrackBarProperties.NumericStyle.WHOLE)
                    actualVal = (int)actualVal;

                ValueChangedEvent e = new ValueChangedEvent(thumb, actualVal);
                ValueHandler(this, e);
            }
        }

        /// <summary>
        /// Only a successful removal re-sorts and repaints; removing a thumb not in the list
        /// returns false and changes nothing.
        /// </summary>
        public bool RemoveThumb(MultiHandleThumb thumb) {
            bool res = knobs.Remove(thumb);
            if (res) {
                SortThumbs();
                Refresh();
            }

            return res;
        }

        /// <summary>
        /// The thumb is appended and the list is then sorted by value, so list position follows
        /// value order; the same thumb may be added more than once.
        /// </summary>
        public void AddThumb(MultiHandleThumb thumb) {
            knobs.Add(thumb);
            SortThumbs();
            Refresh();
        }

        /// <summary>
        /// The getter returns a fresh array, so editing it does not touch the slider. The setter
        /// copies the array into a new list and sorts it but does not repaint; a null array makes
        /// the List constructor throw.
        /// </summary>
        public MultiHandleThumb[] Thumbs
        {
            get {
                return knobs.ToArray();
            }
            set {
                knobs = new List<MultiHandleThumb>(value);
                SortThumbs();
            }
        }

        public Orientation Orientation
        {
            get { return this.orientation; }
            set {
                this.orientation = value;
                Refresh();
            }
        }

        /// <summary>
        /// Changing the offset does not repaint; the new offset shows on the next paint.
        /// </summary>
        public int ThumbOffset
        {
            get { return trackThumbOffset; }
            set { this.trackThumbOffset = value; }
        }

        /// <summary>
        /// Client rectangle shrunk by Padding: a 200×40 client with padding 10 on every side gives
        /// (10, 10, 180, 20).
        /// </summary>
        private Rectangle DeflateRect() {
            Rectangle clientRect = ClientRectangle;
            Padding pad = Padding;

            return new Rectangle(clientRect.X + pad.Left, clientRect.Y + pad.Top,
                clientRect.Width - pad.Right - pad.Left, clientRect.Height - pad.Bottom - pad.Top);
        }

        private Rectangle Center
        {
            get {
                Rectangle deflated = DeflateRect();

                return GetCenterRectangle(deflated, trackbarThickness);
            }
        }

        /// <summary>
        /// A strip of the given thickness through the middle of r along the slider's axis: for (10,
        /// 10, 180, 20) with thickness 2 the horizontal result is (10, 19, 180, 2). All thumb
        /// positions and mouse fractions are measured against this strip.
        /// </summary>
        private Rectangle GetCenterRectangle(Rectangle r, int thickness) {
            if (orientation == Orientation.Horizontal) {
                return new Rectangle(r.X, r.Y + (r.Height / 2) - (thickness / 2), r.Width, thickness);
            } else {
                return new Rectangle(r.X + (r.Width / 2) - (thickness / 2), r.Y, thickness, r.Height);
            }
        }

        /// <summary>
        /// Min and Max only affect the values reported in ValueHandler events; they are not
        /// validated and setting them does not repaint.
        /// </summary>
        public decimal Min
        {
            get { return this.min; }
            set { this.min = value; }
        }

        public decimal Max
        {
            get { return this.max; }
            set { this.max = value; }
        }

        /// <summary>
        /// Hides the inherited Padding so that a change repaints at once, because the track
        /// geometry depends on it.
        /// </summary>
        public new Padding Padding
        {
            get { return base.Padding; }
            set {
                base.Padding = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Returns the first thumb in list order whose bounds contain p, so where thumbs overlap
        /// the one earlier in the list wins; returns null when the point hits no thumb.
        /// </summary>
        private MultiHandleThumb HitCheck(Point p) {
            MultiHandleThumb thumb = null;
            Rectangle centerRect = Center;

            //test which thumb(if any) was clicked
            foreach (MultiHandleThumb t in knobs) {
                Rectangle testRect = t.CalculateBoundaries(min, max, centerRect, trackThumbOffset, Orientation);

                if (testRect.Contains(p)) {
                    thumb = t;
                    break;
                }
            }

            return thumb;
        }

        /// <summary>
        /// The active thumb is drawn in the Hot state. Thumbs are painted in list order, so later
        /// ones cover earlier ones where they overlap, the opposite of HitCheck's preference.
        /// </summary>
        private void DrawKnobs(Graphics g, Rectangle centerLine) {

            foreach (MultiHandleThumb thumb in knobs) {

                //figure out the state
                TrackBarThumbState state = (thumb == activeThumb) ? TrackBarThumbState.Hot : TrackBarThumbState.Normal;

                //calculate the thumb's boundaries
                Rectangle knobRect = thumb.CalculateBoundaries(min, max, centerLine, trackThumbOffset, orientation);

                //paint the thumb
                thumb.paintThumb(g, knobRect, orientation, state);
            }
        }

        public bool ShowTicks
        {
            get { return this.showTicks; }
            set {
                this.showTicks = value;
                this.Refresh();
            }
        }

        public EdgeStyle TickStyle
        {
            get { return this.tickStyle; }
            set {
                this.tickStyle = value;
                this.Refresh();
            }
        }

        public bool ShowTrackBar
        {
            get { return this.showTrackBar; }
            set {
                this.showTrackBar = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// The stored number is used as the interval divisor in OnPaint, not as a count: Max 100
        /// and 10 give 100/10 + 1 = 11 ticks. A value of 0 makes that decimal division throw during
        /// painting.
        /// </summary>
        public int NumberOfTicks
        {
            get { return this.tickInterval; }
            set {
                this.tickInterval = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Pairs a thumb with a rectangle.
        /// </summary>
        private class ThumbBounds {
            public MultiHandleThumb thumb;
            public Rectangle rect;

            public ThumbBounds(Rectangle rect, MultiHandleThumb thumb) {
                this.rect = rect;
                this.thumb = thumb;
            }
        }

        /// <summary>
        /// Drawing order is track, then ticks, then thumbs, so thumbs always appear on top of the
        /// track.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {

            Graphics g = e.Graphics;
            Rectangle deflated = DeflateRect();
            Rectangle centerLine = GetCenterRectangle(deflated, trackbarThickness);

            if (orientation == Orientation.Horizontal) {
                // Where visual styles are not supported (Mono) the track is a sunken line and no
                // ticks are drawn.
                if (showTrackBar && !TrackBarRenderer.IsSupported)
                    ControlPaint.DrawBorder3D(g, centerLine, Border3DStyle.Sunken);
                else if (showTrackBar)
                    TrackBarRenderer.DrawHorizontalTrack(g, centerLine);

                if (showTicks && TrackBarRenderer.IsSupported) {
                    // The tick band reaches twice the track thickness beyond the strip on each
                    // side: thickness 2 gives a band starting 4 pixels above the strip and 2 + 8 =
                    // 10 pixels tall.
                    Rectangle t = new Rectangle(centerLine.X, centerLine.Y - (trackbarThickness * 2),
                        centerLine.Width, centerLine.Height + (trackbarThickness * 4));

                    // The count depends only on Max and the interval, not on Min.
                    int ticks = (int)(max / this.tickInterval) + 1;

                    TrackBarRenderer.DrawHorizontalTicks(g, t, ticks, tickStyle);
                }
            } else {
                //draw trackbar
                if (showTrackBar && !TrackBarRenderer.IsSupported)
                    ControlPaint.DrawBorder3D(g, centerLine, Border3DStyle.Sunken);
                else if (showTrackBar)
                    TrackBarRenderer.DrawVerticalTrack(g, centerLine);

                if (showTicks && TrackBarRenderer.IsSupported) {
                    Rectangle t = new Rectangle(centerLine.X - (trackbarThickness * 2), centerLine.Y,
                        centerLine.Width + (trackbarThickness * 4), centerLine.Height);

                    int ticks = (int)(max / this.tickInterval) + 1;

                    TrackBarRenderer.DrawVerticalTicks(g, t, ticks, tickStyle);
                }
            }

            // draw thumb
            DrawKnobs(g, centerLine);

            // Called after custom drawing, so handlers of the Paint event draw over the slider.
            base.OnPaint(e);
        }

        /// <summary>
        /// Clicking empty space sets the active thumb to null, which deselects any thumb and makes
        /// later moves do nothing until a thumb is pressed.
        /// </summary>
        private void MultiHandleSlider_MouseDown(object sender, MouseEventArgs e) {
            MultiHandleThumb thumb = HitCheck(e.Location);

            //set active thumb
            this.activeThumb = thumb;

            if (activeThumb != null) {
                OnThumbSelectedEvent(thumb);
            }
        }

        /// <summary>
        /// A release raises a value event for the active thumb even if it never moved; with no
        /// active thumb the event call does nothing. The repaint clears the Hot state.
        /// </summary>
        private void MultiHandleSlider_MouseUp(object sender, MouseEventArgs e) {
            //fire thumb event
            OnValueChangedEvent(activeThumb);

            //deactivate thumb
            activeThumb = null;

            //repaint
            Refresh();
        }

        /// <summary>
        /// Sets one thumb's normalized value (expected 0..1) by its index in the knob list,
        /// applying the current collision style. A copy of the list sorted by value gives the
        /// thumb's neighbours; ties are ordered by list index so the order is fixed.
        /// </summary>
        public void SetThumbValue(int thumbIndex, decimal value) {

            MultiHandleThumb thumb = knobs[thumbIndex];

            //undergo collision detection if able
            if (this.trackProperties.CollisionBehavior != TrackBarProperties.CollisionStyle.IGNORE) {
                List<MultiHandleThumb> sorted = new List<MultiHandleThumb>(knobs);

                //Sort thumbs by value, comparing their indexes if value is the same
                sorted.Sort(delegate(MultiHandleThumb m1, MultiHandleThumb m2) {
                    decimal decDiff = m1.Value - m2.Value;
                    if (decDiff < 0) {
                        return -1;
                    } else if (decDiff > 0) {
                        return 1;
                    } else {
                        //compare indices
                        int iDiff = knobs.IndexOf(m1) - knobs.IndexOf(m2);
                        return iDiff;
                    }
                });

                // Position of the thumb within the sorted copy; neighbours in value order are at
                // myIndex - 1 and myIndex + 1.
                int myIndex = 0;
                foreach (MultiHandleThumb t in sorted) {
                    if (t == thumb) {
                        break;
                    } else {
                        myIndex++;
                    }
                }

                // Moving toward smaller values looks left; an unchanged value counts as moving
                // right.
                bool blockLeft = value < thumb.Value;

                switch (this.trackProperties.CollisionBehavior) {

                    // BLOCK clamps only against the next neighbour in the direction of travel:
                    // with neighbours at 0.2 and 0.6, moving a thumb from 0.4 to 0.7 stops it at
                    // 0.6.
                    case TrackBarProperties.CollisionStyle.BLOCK:
                        //stop this from going too much further

                        int neighborInd = myIndex + (blockLeft ? -1 : 1);

                        if (neighborInd > -1 && neighborInd < sorted.Count) {
                            if ((blockLeft && value < sorted[neighborInd].Value) ||
                                (!blockLeft && value > sorted[neighborInd].Value)) {
                                value = sorted[neighborInd].Value;
                            }
                        }
                        break;

                    // PUSH walks every thumb beyond this one in the direction of travel and moves
                    // any that would be passed to the new value: with thumbs at 0.2, 0.4, 0.5 and
                    // 0.8, moving 0.4 to 0.6 sets 0.5 to 0.6 and leaves 0.8.
                    case TrackBarProperties.CollisionStyle.PUSH:
                        //recursively change the values of all neighbor thumbs if a conflict occurs

                        int change = (blockLeft ? -1 : 1);
                        for (int i = myIndex + change; i < sorted.Count && i > -1; i += change) {

                            if (blockLeft) {
                                if (value < sorted[i].Value)
                                    sorted[i].Value = value;

                            } else {
                                if (value > sorted[i].Value)
                                    sorted[i].Value = value;
                            }
                        }
                        break;
                }
            }

            // The target thumb is assigned last, after neighbours were blocked or pushed; the knob
            // list itself is not re-sorted here.
            knobs[thumbIndex].Value = value;
        }

        /// <summary>
        /// The pointer is turned into a fraction along the centre strip and clamped to 0..1: a
        /// strip starting at x 10 and 180 wide puts x 100 at 90/180 = 0.5. The fraction is computed
        /// as float and then converted to decimal. A value event is raised on every move, in
        /// addition to the one on mouse up.
        /// </summary>
        private void MultiHandleSlider_MouseMove(object sender, MouseEventArgs e) {
            if (activeThumb != null) {
                Rectangle center = Center;

                Point p = e.Location;
                decimal newValue = 0.0m;

                if (Orientation == Orientation.Horizontal) {

                    newValue = (decimal)Math.Max(Math.Min((p.X - center.Left) / ((float)center.Width), 1), 0);

                } else {
                    newValue = (decimal)Math.Max(Math.Min((p.Y - center.Top) / ((float)center.Height), 1), 0);
                }

                //undergo collision detection if able
                if (this.trackProperties.CollisionBehavior != TrackBarProperties.CollisionStyle.IGNORE) {
                    //get index of current thumb
                    int currentIndex = 0;
                    // Finds the active thumb's index by reference so SetThumbValue can address it.
                    foreach (MultiHandleThumb thumb in knobs) {
                        if (thumb == activeThumb)
                            break;

                        currentIndex++;
                    }

                    this.SetThumbValue(currentIndex, newValue);

                } else {
                    this.activeThumb.Value = newValue;
                }

                OnValueChangedEvent(activeThumb);
                Refresh();
            }
        }

        /// <summary>
        /// Orders knobs by ascending value. List.Sort is not stable, so thumbs with equal values
        /// may swap places, which affects HitCheck and drawing order.
        /// </summary>
        private void SortThumbs() {
            this.knobs.Sort(delegate(MultiHandleThumb m1, MultiHandleThumb m2) {
                decimal res = m1.Value - m2.Value;

                return (res < 0 ? -1 : (res > 0 ? 1 : 0));
            });
        }

        /// <summary>
        /// Inner class that stores properties for the multithumb trackbar.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class TrackBarProperties {

            //the style of collision detection between thumbs
            private CollisionStyle collisionStyle;

            //whether or not to use whole numbers or floating point percentages
            private NumericStyle numStyle;

            public enum NumericStyle {
                WHOLE, FLOATING
            }

            public enum CollisionStyle {
                IGNORE, BLOCK, PUSH
            }

            private MultiHandleSlider slider;

            /// <summary>
            /// Number style starts as WHOLE; the collision style keeps the enum default, the first
            /// member, IGNORE.
            /// </summary>
            public TrackBarProperties() {
                this.numStyle = NumericStyle.WHOLE;
                this.slider = null;
            }

            /// <summary>
            /// A non-IGNORE style re-sorts the linked slider's thumbs immediately so collision
            /// checks start from value order; before SetTrackBar is called only the field changes.
            /// </summary>
            public CollisionStyle CollisionBehavior
            {
                get {
                    return this.collisionStyle;
                }
                set {
                    this.collisionStyle = value;

                    if (slider != null) {
                        if (collisionStyle != CollisionStyle.IGNORE)
                            slider.SortThumbs();
                    }
                }
            }

            /// <summary>
            /// Links the properties to the slider whose thumbs they re-sort; the slider's
            /// constructor calls this for its own instance.
            /// </summary>
            public void SetTrackBar(MultiHandleSlider slider) {
                this.slider = slider;
            }

            public NumericStyle NumberStyle
            {
                get {
                    return this.numStyle;
                }
                set {
                    this.numStyle = value;
                }
            }
        }
    }
}
