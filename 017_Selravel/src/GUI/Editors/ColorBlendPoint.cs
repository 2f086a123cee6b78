using System.Drawing;

namespace Selravel.GUI.Editors {
    /// <summary>
    /// One stop of a colour blend: a colour at a position from 0 to 1.
    /// </summary>
    public class ColorBlendPoint {
        public Color Color;
        public float Value;
    }
}
