/*
 * Push-to-talk call action. Validate resolves the configured user and gateways and checks them
 * against the user mode. MouseDown repeats that check, builds the lead-in audio from
 * ToneBeforeVoice and passes all resolved gateways to BeginCall, while MouseUp or Cancel ends the
 * call.
 */
using System;
using TurboVUi;

namespace SelvoRix
{
    /// <summary>
    /// Action that starts a voice call when pressed and ends it when released
    /// </summary>
    public class AudioAction : ActionActivator
    {
        private WizardAudioSettings audioSettings;

        public AudioAction(ActionControlSettings settings, DispatchController controller)
            : base(settings, controller)
        {
            // This runs after the base constructor, so the base constructor's first Validate saw
            // audioSettings still unset.
            if (settings.AudioSettings == null)
                throw new ArgumentNullException("AudioSettings cannot be null");

            audioSettings = settings.AudioSettings;
        }

        /// <summary>
        /// Needs at least one gateway. DefaultContact needs id 0, Intercom accepts any
        /// user, and every other mode needs a non-zero id.
        /// </summary>
        public override void Validate()
        {
            User user = GetUserFromSettings(audioSettings.User);
            SharedClientProperties[] clients = GetClientsFromSettings(audioSettings.Gateways, user);

            if (!HasClient(clients))
            {
                throw new ActionException("No channel is selected or enabled at this time.");
            }

            if (audioSettings.User.SelectedUserMode == WizardSelectUserMode.DefaultContact)
            {
                if (!IsDefaultUser(user))
                {
                    throw new ActionException("A default subscriber was expected.");
                }
            }
            else if (audioSettings.User.SelectedUserMode != WizardSelectUserMode.Intercom)
            {
                if (!IsValidUser(user))
                {
                    throw new ActionException("No subscriber is selected at this time.");
                }
            }
        }

        public override void MouseDown()
        {
            // A failed check throws ActionException here, so no call is begun.
            Validate();

            // The user and gateways are looked up again because Validate returns nothing.
            User user = GetUserFromSettings(audioSettings.User);
            SharedClientProperties[] clients = GetClientsFromSettings(audioSettings.Gateways, user);

            bool transmitAfterDekey = audioSettings.AudioOptions.TransmitAfterDekey;
            bool waitForFreeChannel = audioSettings.AudioOptions.WaitForFreeChannel;

            // The lead-in audio is built anew on every press.
            IAudioBeforeVoiceGenerator generator = IAudioBeforeVoiceGenerator.Create(audioSettings.ToneBeforeVoice);
            byte[] audioBeforeVoice = generator.CreateAudioData();

            if (audioSettings.User.SelectedUserMode == WizardSelectUserMode.Intercom)
            {
                // Only Intercom passes the extra true flag. Every other mode uses the
                // default call.
                DispatchController.BeginCall(clients, user, transmitAfterDekey, waitForFreeChannel, audioBeforeVoice, true);
            }
            else
            {
                DispatchController.BeginCall(clients, user, transmitAfterDekey, waitForFreeChannel, audioBeforeVoice);
            }
        }

        public override void MouseUp()
        {
            DispatchController.EndCall();
        }

        public override void Cancel()
        {
            // Cancel ends the call exactly as a release does.
            MouseUp();
        }
    }
}
