using System;                          
using System.Drawing;

namespace SelvoRix
{
    /// <summary>
    /// Used to create a digital pin configuration file
    /// for telemetry automation.
    /// </summary>
    [Serializable]
    public class DigitalPinControlConfig
    {
        /// <summary>
        /// The friendly name for these digital pin config settings.
        /// </summary>
        public string FriendlyName;

        /// <summary>
        /// The deviceID for this config.
        /// </summary>
        public string deviceID;
        /// <summary>
        /// The Digital PinNumber that these settings correlate to.
        /// </summary>
        public int pin;

        /// <summary>
        /// The action to take when triggering these settings.
        /// </summary>
        public TelemetryAction action;

        /// <summary>
        /// The type of IO this pin represents.
        /// </summary>
        public TelemetryIOType ioType;

        /// <summary>
        /// The configuration options for pulsing digitial pins.
        /// </summary>
        public PulseOptions pulseOptions;

        /// <summary>
        /// The pin state when it is high
        /// </summary>
        public PinState onState;
        /// <summary>
        /// the pin state when it is low
        /// </summary>
        public PinState offState;
        /// <summary>
        /// The pin state when it has not been read yet.
        /// </summary>
        public PinState unknownState;
        /// <summary>
        /// The settings here will be the default settings used
        /// when the constructor is called with no parameters. At
        /// the very least, there will be a DigitalPinConfig with a
        /// BradeTra number of 0 and a pin of 0 since pin 0 is NOT
        /// used by BradeTra for any other purposes.
        /// </summary>
        public DigitalPinControlConfig()
        {
            // With pin 0 and an empty deviceID, the config is not yet tied to any device.
            pin = 0;
            deviceID = "";
            FriendlyName = "New Pin Control";
            // Pulse defaults to a low pulse of 0.1 seconds.
            pulseOptions = new PulseOptions();        // sets the defualt
            action = TelemetryAction.Toggle;
            // Each state gets its own PinState so changing one colour or label does not change the
            // others.
            unknownState = new PinState();
            // Red marks a pin that has not been read yet, and green and gray mark high and low.
            unknownState.stateColor = Color.Red;
            unknownState.stateText = "Unknown";
            onState = new PinState();
            onState.stateColor = Color.Green;
            onState.stateText = "High";
            offState = new PinState();
            offState.stateColor = Color.Gray;
            offState.stateText = "Low";
        }
    }
}
