/*
 * Adapts a ColorBlendPoint to the slider's thumb type: the thumb's Color and Value are read from
 * and written straight to that point, with Value converted between decimal and float. Painting can
 * add a two-pixel frame around the knob before the base thumb drawing.
 */
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;

using Selravel.GUI;

namespace Selravel.GUI.Editors {
    public class ColorThumb : MultiHandleThumb {
        /// <summary>
        /// Semi-transparent black (alpha 128), used only as the pen colour of the highlight frame;
        /// it is separate from the Color property, which reads the blend point.
        /// </summary>
        private Color color = Color.FromArgb(128, Color.Black);

        //flag whether or not to highlight the background of the thumb
        private bool highlight;

        //reference to blend point
        private ColorBlendPoint blendPoint;

        public ColorThumb(ColorBlendPoint point) {
            this.blendPoint = point;
        }

        public virtual Color Color
        {
            get {
                return blendPoint.Color;
            }
            set {
                blendPoint.Color = value;
            }
        }

        public override decimal Value {
            get {
                return (decimal)blendPoint.Value;
            }
            set {
                // The decimal-to-float conversion can round, so reading Value back may not return
                // exactly the decimal that was assigned.
                blendPoint.Value = (float)value;
            }
        }

        public bool HighlightBackground
        {
            get {
                return this.highlight;
            }
            set {
                this.highlight = value;
            }
        }

        public override void paintThumb(Graphics g, Rectangle knobRect, Orientation orientation, TrackBarThumbState state) {
            //draw a little highlight rect around the knob if desired
            if (highlight) {
                // The frame is drawn first, so the base thumb painted next covers its inner half
                // and leaves a border visible around the knob.
                g.DrawRectangle(new Pen(color, 2), knobRect);
            }

            base.paintThumb(g, knobRect, orientation, state);
        }
    }
}
