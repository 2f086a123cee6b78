using System;
using System.Linq;
using DispatchCore.UserManager;
using DispatchCore.Gateways;
using GPSHandler;
using SelvoRix;
using TurboVUi;

namespace GPSDisplay
{
    /// <summary>
    /// A dispatch control with no gateway: a GPS engine with no live fixes and an empty subscriber list, so the map
    /// can draw without a console. PTT, text and locate do nothing.
    /// </summary>
    public class NullDispatchControl : IDispatchControl
    {
        public event OnSelectedUserChangedDel OnSelectedUserChanged;
        public event GPSLocationRequestResult OnGPSLocationRequest;

        private User selectedUser;

        public NullDispatchControl()
            : this(new DefaultGPSControl())
        {
        }

        public NullDispatchControl(IGPSControl gpsControl)
        {
            GPSController = gpsControl;
            DispatchSubscriberList = new DispatchSubscriberList(new GatewaySubscriberList());
        }

        public DispatchLicenseSettings GetLicense() { return new DispatchLicenseSettings(false, 0, false, 0, false, false, null); }
        public void BeginPTT(User user) { }
        public void EndPTT() { }
        public void SendText(User user, string text) { }
        public void AsyncImmediateGPSLocate(User user) { }
        public void CallAlert(User user) { }
        public string DatabaseRoot { get { return ""; } }
        public bool IsUserAlive(User user) { return false; }

        public User SelectedUser
        {
            get { return selectedUser; }
            set
            {
                selectedUser = value;
                if (OnSelectedUserChanged != null) OnSelectedUserChanged(value, null);
            }
        }

        public IGPSControl GPSController { get; set; }
        public DispatchController DispatchController { get { return null; } }
        public DispatchSubscriberList DispatchSubscriberList { get; private set; }
    }

    /// <summary>
    /// The map's dispatch control over the console's DispatchController: selection, licence, PTT, text and the
    /// immediate GPS locate go to the controller, through the gateway that reports the user (else the selected
    /// gateways).
    /// </summary>
    public class DefaultDispatchControl : IDispatchControl
    {
        private static readonly TimeSpan LOCATE_TIMEOUT = TimeSpan.FromSeconds(30);
        private readonly DispatchController controller;

        public event GPSLocationRequestResult OnGPSLocationRequest;

        public DefaultDispatchControl(DispatchController controller)
        {
            this.controller = controller;
            GPSController = controller.GPSController;
            controller.GPSImmediateLocationRequester.OnStateChange += (state, response) =>
            {
                if (state == Shared.RequestAndWaitState.Success && OnGPSLocationRequest != null) OnGPSLocationRequest(response);
            };
        }

        public event OnSelectedUserChangedDel OnSelectedUserChanged
        {
            add { controller.OnSelectedUserChanged += value; }
            remove { controller.OnSelectedUserChanged -= value; }
        }

        private SharedClientProperties[] ClientsFor(User user)
        {
            SharedClientProperties client = user == null ? null : controller.GetClientFromUser(user);
            return client != null ? new SharedClientProperties[] { client } : controller.GetSelectedClients();
        }

        public DispatchLicenseSettings GetLicense() { return controller.GetLicense(); }

        public void BeginPTT(User user)
        {
            controller.BeginCall(ClientsFor(user), user, false, false, null);
        }

        public void EndPTT() { controller.EndCall(); }

        public void SendText(User user, string text)
        {
            controller.SendText(ClientsFor(user), user, text);
        }

        public void AsyncImmediateGPSLocate(User user)
        {
            controller.GPSImmediateLocationRequester.Request(user, ClientsFor(user), LOCATE_TIMEOUT);
        }

        /// <summary>
        /// The gateway client has no call-alert message to send, so this does nothing.
        /// </summary>
        public void CallAlert(User user) { }

        public string DatabaseRoot { get { return controller.DBHistoryPath; } }

        public bool IsUserAlive(User user)
        {
            DispatchSubscriberStatus status = controller.DispatchSubscriberList.GetUserStatus(user);
            return status != null && status.IsAvailable;
        }

        public User SelectedUser
        {
            get { return controller.SelectedUser; }
            set { controller.SelectedUser = value; }
        }

        public IGPSControl GPSController { get; set; }
        public DispatchController DispatchController { get { return controller; } }
        public DispatchSubscriberList DispatchSubscriberList { get { return controller.DispatchSubscriberList; } }
    }
}
