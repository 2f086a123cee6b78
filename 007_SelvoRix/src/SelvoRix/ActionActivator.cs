/*
 * Base for key-bound actions that keeps an enabled flag in step with the dispatch controller. The
 * constructor checks both arguments and subscribes to four controller events. Each event reruns
 * the subclass's Validate through IsFeatureEnabled and raises OnStateChanged only when the
 * pass/fail result differs from the last one. FromSettings picks the subclass from the configured
 * function, and subclasses implement Validate plus the press, release and cancel handlers, using
 * the protected helpers to resolve gateways and users from wizard settings. Dispose, or the
 * finalizer, removes the event subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TurboVUi;
using SelvoRix;
using System.Windows.Forms;

namespace SelvoRix
{
    public delegate void OnActionActivatorStateChangeDel(ActionActivatorStateChangeEnum stateChange);

    /// <summary>
    /// Abstract Class of which all actions must implement to handle a keypress
    /// </summary>
    public abstract class ActionActivator : IDisposable
    {
        /// <summary>
        /// Raised only with Enabled, whichever way the state changed, so handlers must read
        /// IsFeatureEnabled for the new value.
        /// </summary>
        public event OnActionActivatorStateChangeDel OnStateChanged;

        private ActionControlSettings settings;
        private DispatchController dispatchController;

        public DispatchController DispatchController
        {
            get { return dispatchController; }
            private set { dispatchController = value; }
        }

        /// <summary>
        /// Starts false, so the first passing validation counts as a change.
        /// </summary>
        private bool lastEnabledState = false;

        public ActionActivator(ActionControlSettings settings, DispatchController controller)
        {
            if (controller == null)
                throw new ArgumentNullException("DispatchController cannot be null");

            if (settings == null)
                throw new ArgumentNullException("ActionControlSettings cannot be null");

            this.DispatchController = controller;
            this.settings = settings;

            // The controller's events keep a reference to this instance until Dispose removes the
            // handlers.
            DispatchController.OnRadioConnectionChange += DispatchController_OnRadioConnectionChange;
            DispatchController.OnClientConnectionChange += DispatchController_OnClientConnectionChange;

            DispatchController.OnSelectedChannelsChanged += DispatchController_OnSelectedChannelsChanged;
            DispatchController.OnSelectedUserChanged += DispatchController_OnSelectedUserChanged;
            

            // Validate is dispatched to the subclass before that subclass's constructor body has
            // run, so any fields it assigns there are still unset. No OnStateChanged handler can
            // be attached yet either, so this call only seeds lastEnabledState.
            UpdateEnabledState(IsFeatureEnabled());
        }


        ~ActionActivator()
        {
            Dispose();
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            // The guard matters for the finalizer. If the constructor threw on a null argument,
            // the controller was never assigned, but the object is still finalized.
            if (DispatchController == null)
                return;
            // Removing a handler that is not attached has no effect, so calling Dispose twice is
            // harmless.
            DispatchController.OnRadioConnectionChange -= DispatchController_OnRadioConnectionChange;
            DispatchController.OnClientConnectionChange -= DispatchController_OnClientConnectionChange;

            DispatchController.OnSelectedChannelsChanged -= DispatchController_OnSelectedChannelsChanged;
            DispatchController.OnSelectedUserChanged -= DispatchController_OnSelectedUserChanged;
        }

        /// <summary>
        /// Instantiate a action activator class from an ActionControlSettings class
        /// </summary>
        /// <param name="settings">The action settings to instantiate</param>
        /// <returns>A class that inherits from ActionActivator</returns>
        public static ActionActivator FromSettings(ActionControlSettings settings, DispatchController controller)
        {
            // None is built without its settings. Any function not listed throws, so new
            // WizardControlFunction values need a case here.
            switch (settings.Function)
            {
                case WizardControlFunction.None:
                    {
                        return new EmptyAction(controller);
                    }
                case WizardControlFunction.AudioCall:
                    {
                        return new AudioAction(settings, controller);
                    }
                case WizardControlFunction.TextMessage:
                    {
                        return new TextAction(settings, controller);
                    }
                case WizardControlFunction.SendEmergency:
                    {
                        return new SendEmergencyAction(settings, controller);
                    }

                case WizardControlFunction.PButton:
                    return new PButtonAction(settings, controller);

                default:
                    throw new Exception("Action not supported: " + settings.Function);
            }
        }

        public uint ActionId
        {
            get { return this.settings.UID; }
        }

        public WizardControlFunction Function
        {
            get { return this.settings.Function;  }
        }


        #region Updating state of feature item

        /// <summary>
        /// All four handlers ignore their arguments and simply re-check validity, whatever changed.
        /// </summary>
        void DispatchController_OnRadioConnectionChange()
        {
            UpdateEnabledState(IsFeatureEnabled());
        }

        void DispatchController_OnClientConnectionChange(TurboVUi_Gateway_Client client, LoginReply reply)
        {
            UpdateEnabledState(IsFeatureEnabled());
        }

        void DispatchController_OnSelectedUserChanged(User user, SharedClientProperties assignedChannel)
        {
            UpdateEnabledState(IsFeatureEnabled());
        }

        void DispatchController_OnSelectedChannelsChanged()
        {
            UpdateEnabledState(IsFeatureEnabled());
        }

        private void UpdateEnabledState(bool enabled)
        {
            // Comparing with the last result means repeated events that change nothing raise no
            // notification.
            if (enabled != lastEnabledState)
            {
                lastEnabledState = enabled;
                InvokeStateChange(ActionActivatorStateChangeEnum.Enabled);
            }
        }

        private void InvokeStateChange(ActionActivatorStateChangeEnum stateChange)
        {
            if (OnStateChanged != null)
            {
                OnStateChanged(stateChange);
            }
        }

        /// <summary>
        /// Determines whether the session of the current action/keybind group is valid
        /// </summary>
        /// <returns></returns>
        public bool IsFeatureEnabled()
        {
            // Any exception from Validate counts as disabled, not only ActionException, and its
            // message is discarded.
            try
            {
                Validate();

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        #endregion


        public abstract void Validate();

        #region Called when a key event occurs

        public abstract void MouseDown();
        public abstract void MouseUp();

        public abstract void Cancel();

        #endregion

        #region Similar code
        /// <summary>
        /// Modes not listed throw. AssignedToUser with a null user, or a user without a
        /// client, falls through to that throw rather than returning an empty array.
        /// </summary>
        protected SharedClientProperties[] GetClientsFromSettings(WizardSelectGatewaySettings settings, User user)
        {
            if (settings.SelectedGatewayMode == WizardSelectGatewayMode.CurrentlySelected)
            {
                return DispatchController.GetSelectedClients();
            }
            else if (settings.SelectedGatewayMode == WizardSelectGatewayMode.StaticList)
            {
                List<SharedClientProperties> shareClients = new List<SharedClientProperties>();

                // Resolves the stored address list to whatever clients the manager finds. If none
                // match, the array is empty, which HasClient treats as no gateway.
                TurboVUi_Gateway_Client[] clients = DispatchController.ClientManager.FindClientsByAddress(settings.StaticGatewayList);

                foreach (TurboVUi_Gateway_Client c in clients)
                {
                    shareClients.Add(SharedClientProperties.GetProperties(c));
                }

                return shareClients.ToArray();
            }
            else if (settings.SelectedGatewayMode == WizardSelectGatewayMode.AssignedToUser)
            {
                if (user != null)
                {
                    SharedClientProperties sharedClient = DispatchController.GetClientFromUser(user);
                    if (sharedClient != null)
                    {
                        return new SharedClientProperties[1] {sharedClient};
                    }
                }
            }
            else if (settings.SelectedGatewayMode == WizardSelectGatewayMode.All)
            {
                return DispatchController.GetAllClients();
            }

            throw new Exception("SelectedGatewayMode option not supported");
        }

        /// <summary>
        /// CurrentlySelected and MissedCallUser can return null. DefaultContact and
        /// Intercom both return an unknown-id user, so callers must check the mode to tell
        /// them apart.
        /// </summary>
        protected User GetUserFromSettings(WizardSelectUserSettings settings)
        {
            if (settings.SelectedUserMode == WizardSelectUserMode.CurrentlySelected)
            {
                return DispatchController.SelectedUser;
            }
            else if (settings.SelectedUserMode == WizardSelectUserMode.MissedCallUser)
            {
                return DispatchController.MissedCallManager.SelectedMissedCall;
            }
            else if (settings.SelectedUserMode == WizardSelectUserMode.StaticUser)
            {
                // StaticUser builds a fresh User from the stored id and type on every call.
                return UserToSettingsConverter.GetUserFromUserSettings(settings.StaticUser);
            }
            else if (settings.SelectedUserMode == WizardSelectUserMode.DefaultContact)
            {
                return User.CreateUnknownId();
            }
            else if (settings.SelectedUserMode == WizardSelectUserMode.Intercom)
            {
                return User.CreateUnknownId();
            }
            else
                throw new Exception("SelectedUserMode option not supported");
        }

        /// <summary>
        /// Null and empty arrays both count as having no gateway.
        /// </summary>
        protected bool HasClient(SharedClientProperties[] clients)
        {
            if (clients != null && clients.Length > 0)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// IsValidUser and IsDefaultUser split non-null users by whether id is zero, and both
        /// return false for null.
        /// </summary>
        protected bool IsValidUser(User user)
        {
            if (user != null && user.id != 0)
            {
                return true;
            }
            else
                return false;
        }

        protected bool IsDefaultUser(User user)
        {
            if (user != null && user.id == 0)
            {
                return true;
            }
            else
                return false;
        }
        #endregion
    }
}
