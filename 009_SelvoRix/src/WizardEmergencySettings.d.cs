using System;


namespace SelvoRix
{
    /// <summary>
    /// This class holds values used to create and run an Action that activates an Emergency.</summary>
    [Serializable]
    public class WizardEmergencySettings
    {
        public bool RevertChannel = false;

        /// <summary>
        /// The revert and return values are only used when RevertChannel is true.
        /// </summary>
        public ushort revertChan = 2;
        public ushort revertZone = 2;
        /// <summary>
        /// How long to stay on the revert channel, in seconds, before going back to the return
        /// channel.
        /// </summary>
        public ushort revertTimeSecs = 10;

        public ushort returnChan = 1;
        public ushort returnZone = 1;
        public WizardSelectGatewaySettings Gateways = new WizardSelectGatewaySettings();
    }
}
