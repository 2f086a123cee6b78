using System;
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;

using Selravel.GUI;

namespace Selravel.GUI {
    /// <summary>
    /// Value is a fraction of the track from 0 to 1, not a value on the Min to Max scale.
    /// </summary>
    [Serializable()]
    public class MultiHandleThumb {

        public enum Type { ONE, TWO }

        //the value (0 to 1.0) for the Thumb
        private decimal value;
        
        //the dimensions of the thumb
        private Size size;

        //the thumb's type
        private Type dir;

        //the name to refer to this key 
        private string name;

        /// <summary>
        /// Just the defaults.
        /// </summary>
        public MultiHandleThumb() {
            // ThumbType is left at its default, ONE.
            value = 0;
            size = new Size(20, 20);
            name = "DEFAULT";
        }

        /// <summary>
        /// Calculates the thumb's position (as percentage) and any offset to get its boundaries
        /// </summary>
        /// <param name="min">the minimum value as percentage</param>
        /// <param name="max">the maximum value as percentage</param>
        /// <param name="centerLine">the rectangle representing the tracks centerline</param>
        /// <param name="trackThumbOffset">an additional offset, measured in pixels</param>
        /// <param name="orientation">the orientation of the tracks</param>
        /// <returns>a rectangle representing the beginning and end of the thumb</returns>
        public Rectangle CalculateBoundaries(decimal min, decimal max, Rectangle centerLine, int trackThumbOffset,
            Orientation orientation) {

            // The thumb is centred on its position along the track and shifted across it by
            // trackThumbOffset. With Value 0.5, a track at X 10 of width 200 and a thumb 20 wide,
            // X = 100 - 10 + 10 = 100.
            Rectangle boundaries = new Rectangle(0, 0, size.Width, size.Height);

            //calculate the thumb boundaries 
            if (orientation == Orientation.Horizontal) {
                // Size.Width / 2 is an integer half; the decimal result is truncated to whole
                // pixels.
                boundaries.X = (int)(Value * centerLine.Width - (size.Width / 2) + centerLine.X);
                boundaries.Y = centerLine.Y - (size.Height / 2) + trackThumbOffset;


            } else {
                boundaries.Y = (int)(Value * centerLine.Height - (size.Height / 2) + centerLine.Y);
                boundaries.X = centerLine.X - (size.Width / 2) + trackThumbOffset;
            }

            return boundaries;
        }

        /// <summary>
        /// ONE points toward the bottom when horizontal and toward the left when vertical. TWO
        /// points toward the top or the right. Any other value draws nothing.
        /// </summary>
        public virtual void paintThumb(Graphics g, Rectangle knobRect, Orientation orientation, TrackBarThumbState state) {
            // Without visual styles (Mono) the thumb is drawn as a plain button.
            if (!TrackBarRenderer.IsSupported) {
                ControlPaint.DrawButton(g, knobRect, state == TrackBarThumbState.Pressed ? ButtonState.Pushed : ButtonState.Normal);
                return;
            }

            if (orientation == Orientation.Horizontal) {

                //draw the actual thumb now based on the type, STRAIGHT
                if (dir == Type.ONE) {
                    TrackBarRenderer.DrawBottomPointingThumb(g, knobRect, state);
                } else if (dir == Type.TWO) {
                    TrackBarRenderer.DrawTopPointingThumb(g, knobRect, state);
                }
            } else {

                //VERTICAL
                if (dir == Type.ONE) {
                    TrackBarRenderer.DrawLeftPointingThumb(g, knobRect, state);
                } else if (dir == Type.TWO) {
                    TrackBarRenderer.DrawRightPointingThumb(g, knobRect, state);
                }
            }
        }

        public Size Size
        {
            get {
                return this.size;
            }
            set {
                this.size = value;
            }
        }

        public Type ThumbType
        {
            get {
                return this.dir;
            }
            set {
                this.dir = value;
            }
        }

        public string Name
        {
            get {
                return this.name;
            }
            set {
                this.name = value;
            }
        }

        public virtual decimal Value
        {
            get {
                return this.value;
            }
            set {
                this.value = value;
            }
        }
    }
}
