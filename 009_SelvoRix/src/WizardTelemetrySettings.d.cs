using System;

using GMap.NET.WindowsForms;
using GMap.NET;

using CustomSerializer;
namespace SelvoRix
{
    /// <summary>
    /// This class holds values used to create and run an Action that activates a Telemetry device.</summary>
    [Serializable]
    public class WizardTelemetrySettings
    {
        /// <summary>
        /// Accepted values: User-friendly string name or the unique ID of a Telemetry device that TurboVUi can handle.</summary>
        public string SelectedDevice = "";
        /// <summary>
        /// Holds the device's unique id, kept separate from the display name in SelectedDevice.
        /// </summary>
        public string DeviceUniqueID = "";

        /// <summary>
        /// True: Analog IO. False: Digital IO.</summary>
        public bool AnalogOrDigital = false;
        /// <summary>
        /// True: Input. False: Output.</summary>
        public bool InputOrOutput = false;

        /// <summary>
        /// -1 means no pin has been picked yet.
        /// </summary>
        public int pin   = -1;

        public WizardTelemetryDigitalSettings digitalSettings = new WizardTelemetryDigitalSettings();

    }

    [Serializable]
    public class WizardTelemetryDigitalSettings
    {
        public DigitalControlType controlType = DigitalControlType.UNKNOWN;
        public WizardTelemetryDigitalPulseOptions pulseOptions = new WizardTelemetryDigitalPulseOptions();
    }

    [Serializable]
    public class WizardTelemetryDigitalPulseOptions
    {
        public bool highOrLow = false;
        /// <summary>
        /// -1 means no pulse length has been set.
        /// </summary>
        public double secondsPulse = -1;
    }
}
