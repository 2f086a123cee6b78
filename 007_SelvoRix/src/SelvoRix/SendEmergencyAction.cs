/*
 * Sends one emergency message to each gateway in the settings when pressed; release and cancel do
 * nothing. When the settings ask for a revert channel, the message also carries the revert and
 * return zone and channel and how long to stay on the revert channel.
 */
using System;
using TurboVUi;

namespace SelvoRix
{
    /// <summary>
    /// Action that makes the gateways' radios send an emergency when pressed, optionally on a
    /// revert channel for a while before returning to the return channel.
    /// </summary>
    public class SendEmergencyAction : ActionActivator
    {
        private WizardEmergencySettings emergencySettings;

        public SendEmergencyAction(ActionControlSettings settings, DispatchController controller)
            : base(settings, controller)
        {
            // Failing here lets the other methods use emergencySettings without null checks.
            if (settings.EmergencySettings == null)
                throw new ArgumentNullException("EmergencySettings cannot be null");

            emergencySettings = settings.EmergencySettings;
        }

        public override void Validate()
        {
            if (!HasClient(GetClientsFromSettings(emergencySettings.Gateways, null)))
            {
                throw new ActionException("No channel is selected or enabled at this time.");
            }
        }

        public override void MouseDown()
        {
            Validate();

            SendEmergencyMsg msg = new SendEmergencyMsg();
            // Without a revert channel, the message goes out with these fields left at their
            // defaults.
            if (emergencySettings.RevertChannel)
            {
                msg.RevertZone = emergencySettings.revertZone;
                msg.RevertChan = emergencySettings.revertChan;
                // Seconds become milliseconds: 30 s gives 30000.
                msg.EmergencyTimeMs = emergencySettings.revertTimeSecs * 1000;
                msg.ReturnZone = emergencySettings.returnZone;
                msg.ReturnChan = emergencySettings.returnChan;
            }

            // The same message object goes to every gateway.
            foreach (SharedClientProperties client in GetClientsFromSettings(emergencySettings.Gateways, null))
            {
                client.client.SendEmergency(msg);
            }
        }

        public override void MouseUp()
        {
        }

        public override void Cancel()
        {
        }
    }
}
