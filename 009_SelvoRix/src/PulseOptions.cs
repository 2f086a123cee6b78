using System;

namespace SelvoRix
{
    /// <summary>
    /// A class used to hold information about Pulsing a digital pin.
    /// </summary>
    [Serializable]
    public class PulseOptions
    {
        /// <summary>
        /// Whether to pulse High or Low. High=true
        /// </summary>
        public bool pulseHighOrLow;
        /// <summary>
        /// The pulse length in seconds; the default is 0.1, so a pulse lasts 100 ms.
        /// </summary>
        public double pulseTimeSecs;

        /// <summary>
        /// Creates a new PulseOptions object with the default settings.
        /// </summary>
        public PulseOptions() 
        {
            // A false value means the pin is pulsed low.
            pulseHighOrLow = false;
            pulseTimeSecs = .1;
        }
    }
}
