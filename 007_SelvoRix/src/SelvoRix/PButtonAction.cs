/*
 * Turns the press and release of a control into programmable-button presses on the radios of the
 * configured gateway. MouseDown validates and sends the pressed state, and for a short press sends
 * the released state at once; MouseUp and Cancel send the release only for a long press.
 */
using System;
using mototrbo_lib.XCMP;

namespace SelvoRix
{
    /// <summary>
    /// Action that presses a programmable button (P1 to P4) of the gateways' radios: a short press
    /// is pressed and released at once, a long press is held from key down to key up.
    /// </summary>
    public class PButtonAction : ActionActivator
    {
        /// <summary>
        /// Button states are built from raw values, released being 0 and pressed 1.
        /// </summary>
        private const PUI_STATE Released = (PUI_STATE)0;
        private const PUI_STATE Pressed = (PUI_STATE)1;

        private WizardPButtonSettings pbuttonSettings;

        public PButtonAction(ActionControlSettings settings, DispatchController controller)
            : base(settings, controller)
        {
            if (settings.PButtonSettings == null)
                throw new ArgumentNullException("PButtonSettings cannot be null");

            pbuttonSettings = settings.PButtonSettings;
        }

        private PUI_ID Button
        {
            // The id counts up from RADIO_PROG_1 by the setting's numeric value: 0 gives
            // RADIO_PROG_1, 2 gives the id two after it.
            get { return PUI_ID.RADIO_PROG_1 + (ushort)pbuttonSettings.PButton; }
        }

        public override void Validate()
        {
            if (!HasClient(GetClientsFromSettings(pbuttonSettings.Gateway, null)))
            {
                throw new ActionException("No channel is selected or enabled at this time.");
            }
        }

        public override void MouseDown()
        {
            Validate();

            Send(Pressed);
            if (pbuttonSettings.Function == PButtonFunction.ShortPress)
            {
                Send(Released);
            }
        }

        public override void MouseUp()
        {
            if (pbuttonSettings.Function == PButtonFunction.LongPress)
            {
                Send(Released);
            }
        }

        /// <summary>
        /// Reusing MouseUp releases a long press that is still held at cancel time.
        /// </summary>
        public override void Cancel()
        {
            MouseUp();
        }

        /// <summary>
        /// The gateway list is fetched again on each send, so a release goes to whichever gateways
        /// the settings yield at that moment.
        /// </summary>
        private void Send(PUI_STATE state)
        {
            foreach (SharedClientProperties client in GetClientsFromSettings(pbuttonSettings.Gateway, null))
            {
                client.client.PressButton(Button, state);
            }
        }
    }
}
