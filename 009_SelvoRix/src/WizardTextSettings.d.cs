using System;
using CustomSerializer;
using GMap.NET.WindowsForms;
using GMap.NET;

namespace SelvoRix
{
    /// <summary>
    /// This class holds values used to create and run an Action that activates a Text communication.</summary>
    [Serializable]
    public class WizardTextSettings
    {
        /// <summary>
        /// Every group of settings is created up front, so a text action never holds null
        /// sub-settings.
        /// </summary>
        public WizardTextOptionsSettings TextOptions = new WizardTextOptionsSettings();
        public WizardSelectGatewaySettings Gateways = new WizardSelectGatewaySettings();
        public WizardSelectUserSettings User = new WizardSelectUserSettings();
    }
}
