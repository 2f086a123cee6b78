/*
 * Holds the list of controller actions and seeds it with four defaults: a call to the default
 * contact on the selected channel, an All-Call on all channels, a text to group 10 on all
 * channels, and an emergency on all channels. The constructor fills in each action through the
 * nested settings objects that ActionControlSettings creates in its field initializers, so no
 * sub-object is allocated here. Lookup by UID is a linear scan of ActionList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CustomSerializer;

namespace SelvoRix
{
    /// <summary>
    /// The settings stored in this class represent the Actions added to Dispatch using the Actions Wizard.
    /// </summary>
    [Serializable]
    public class ActionsSettings
    {
        /// <summary>
        /// Kept as an array; the constructor builds a List of defaults and converts it to an array
        /// once at the end.
        /// </summary>
        public ActionControlSettings[] ActionList = new ActionControlSettings[0];

        public ActionsSettings()
        {
            List<ActionControlSettings> actionSettings = new List<ActionControlSettings>();

            ActionControlSettings callDefaultContactAction = new ActionControlSettings();
            callDefaultContactAction.Name = "Call the default contact on the selected channel";
            // UIDs 1 to 4 are assigned by hand. A new default needs an unused nonzero value,
            // because lookup returns the first match and zero marks an action as not valid.
            callDefaultContactAction.UID = 1;
            callDefaultContactAction.Function = WizardControlFunction.AudioCall;
            callDefaultContactAction.AudioSettings.AudioOptions.TransmitAfterDekey = false;
            callDefaultContactAction.AudioSettings.Gateways.SelectedGatewayMode = WizardSelectGatewayMode.CurrentlySelected;
            callDefaultContactAction.AudioSettings.User.SelectedUserMode = WizardSelectUserMode.DefaultContact;
            actionSettings.Add(callDefaultContactAction);

            ActionControlSettings allCallAction = new ActionControlSettings();
            allCallAction.Name = "All-Call on all channels";
            allCallAction.UID = 2;
            allCallAction.Function = WizardControlFunction.AudioCall;
            allCallAction.AudioSettings.AudioOptions.TransmitAfterDekey = false;
            allCallAction.AudioSettings.Gateways.SelectedGatewayMode = WizardSelectGatewayMode.All;
            allCallAction.AudioSettings.User.SelectedUserMode = WizardSelectUserMode.StaticUser;
            // The All-Call user id comes from TurboVUi.User.CreateAllCall() and is cast to uint to
            // fit the StaticUser Id field.
            allCallAction.AudioSettings.User.StaticUser.Id = (uint)TurboVUi.User.CreateAllCall().id;
            allCallAction.AudioSettings.User.StaticUser.Type = UserTypeFileSettings.DigitalGroup;
            actionSettings.Add(allCallAction);

            ActionControlSettings sendTextAction = new ActionControlSettings();
            sendTextAction.Name = "Send Text to Group 10 on all channels";
            sendTextAction.UID = 3;
            sendTextAction.Function = WizardControlFunction.TextMessage;
            sendTextAction.TextSettings.TextOptions.TextFunction = WizardTextFunctionEnum.FreeFormText;
            sendTextAction.TextSettings.TextOptions.ConfirmBeforeSending = false;
            sendTextAction.TextSettings.Gateways.SelectedGatewayMode = WizardSelectGatewayMode.All;
            sendTextAction.TextSettings.User.SelectedUserMode = WizardSelectUserMode.StaticUser;
            // Group 10 is a fixed static user id, matching the action's name.
            sendTextAction.TextSettings.User.StaticUser.Id = 10;
            sendTextAction.TextSettings.User.StaticUser.Type = UserTypeFileSettings.DigitalGroup;
            actionSettings.Add(sendTextAction);

            ActionControlSettings sendEmergencyAction = new ActionControlSettings();
            sendEmergencyAction.Name = "Send Emergency on all channels";
            sendEmergencyAction.UID = 4;
            sendEmergencyAction.Function = WizardControlFunction.SendEmergency;
            sendEmergencyAction.EmergencySettings.RevertChannel = false;
            sendEmergencyAction.EmergencySettings.Gateways.SelectedGatewayMode = WizardSelectGatewayMode.All;
            actionSettings.Add(sendEmergencyAction);

            // Replaces the empty initial array with the four defaults in the order they were
            // added.
            ActionList = actionSettings.ToArray();
        }

        public ActionControlSettings GetActionControlSettingsById(uint uid)
        {
            // Scans in array order and returns the first action whose UID matches. Later
            // duplicates are never reached, and an unknown uid returns null, so callers must check
            // the result.
            foreach (ActionControlSettings a in ActionList)
            {
                if (a.UID == uid)
                    return a;
            }

            return null;
        }
    }
}
