/*
 * Sends a text to the subscriber the settings select, through the gateways chosen for that
 * subscriber, when the control is pressed. In free-form mode the operator types the text in a
 * SendTextForm; otherwise the static text is sent, after a yes/no question if the settings ask for
 * confirmation. A cancelled dialog or a No answer sends nothing.
 */
using System;
using System.Windows.Forms;
using TurboVUi;

namespace SelvoRix
{
    /// <summary>
    /// Action that sends a text to the subscriber through the gateways when pressed: the static
    /// text, or one the operator types.
    /// </summary>
    public class TextAction : ActionActivator
    {
        private WizardTextSettings textSettings;

        public TextAction(ActionControlSettings settings, DispatchController controller)
            : base(settings, controller)
        {
            if (settings.TextSettings == null)
                throw new ArgumentNullException("TextSettings cannot be null");

            textSettings = settings.TextSettings;
        }

        /// <summary>
        /// Needs at least one gateway and a subscriber with a non-zero id.
        /// </summary>
        public override void Validate()
        {
            User user = GetUserFromSettings(textSettings.User);
            // The gateway list depends on the subscriber, so the user is looked up first.
            SharedClientProperties[] clients = GetClientsFromSettings(textSettings.Gateways, user);

            // The gateway check comes first, so when there is neither a gateway nor a subscriber,
            // the channel message is the one shown.
            if (!HasClient(clients))
            {
                throw new ActionException("No channel is selected or enabled at this time.");
            }

            if (!IsValidUser(user))
            {
                throw new ActionException("No subscriber is selected at this time.");
            }
        }

        public override void MouseDown()
        {
            Validate();

            // Validate only checks; the user and gateways are looked up again here for the send.
            User user = GetUserFromSettings(textSettings.User);
            SharedClientProperties[] clients = GetClientsFromSettings(textSettings.Gateways, user);
            WizardTextOptionsSettings options = textSettings.TextOptions;
            // The static text is the default and is replaced only in free-form mode.
            string text = options.StaticText;

            // Confirmation applies only to static text; free-form text is confirmed by pressing
            // Send in the dialog.
            if (options.TextFunction == WizardTextFunctionEnum.FreeFormText)
            {
                using (SendTextForm form = new SendTextForm())
                {
                    form.TextLabel = "Send text to " + user;
                    if (form.ShowDialog() != DialogResult.OK)
                        return;
                    // The typed text is used as it is, even when empty, since nothing checks it.
                    text = form.TextMessage;
                }
            }
            else if (options.ConfirmBeforeSending &&
                MessageBox.Show("Send \"" + text + "\" to " + user + "?", "Send Text", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }

            DispatchController.SendText(clients, user, text);
        }

        public override void MouseUp()
        {
        }

        public override void Cancel()
        {
        }
    }
}
