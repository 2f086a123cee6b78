using System;
using System.Drawing;

namespace SelvoRix
{
    /// <summary>
    /// A class that represents the Text and color that this pin
    /// state should be represented as. 
    /// </summary>
    [Serializable]
    public class PinState
    {
        public Color stateColor;
        public string stateText;
        
        /// <summary>
        /// Creates a default pin state that shows the state of the
        /// given pin.
        /// </summary>
        public PinState() 
        {
            // White with no text is the fallback shown until a config sets its own colour and
            // label.
            stateColor = Color.White;
            stateText = "";
        }
    }
}
