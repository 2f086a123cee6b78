/*
 * Declares the contract a map display uses to reach dispatch features for a User: push-to-talk,
 * text messages, call alerts, immediate GPS location requests and liveness checks. It also exposes
 * the license, database root, GPS controller, dispatch controller and subscriber list.
 * Implementers raise selection changes and GPS location results as events rather than returning
 * them.
 */
using System.Windows.Forms;
using DispatchCore.UserManager;
using GPSDisplay.MapGUI;
using GMap.NET;
using TurboVUi;
using SelvoRix;
using XPTable.Models;
using XPTable.Editors;
using XPTable.Renderers;
using XPTable.Events;

namespace GPSDisplay
{
    /// <summary>
    /// Handler type for OnGPSLocationRequest, which passes one GPSHistoryEventV2 to each
    /// subscriber.
    /// </summary>
    public delegate void GPSLocationRequestResult(GPSHistoryEventV2 response);

    public interface IDispatchControl
    {
        event OnSelectedUserChangedDel OnSelectedUserChanged;
        event GPSLocationRequestResult OnGPSLocationRequest;
        DispatchLicenseSettings GetLicense();
        /// <summary>
        /// EndPTT takes no User, so a caller pairs it with an earlier BeginPTT call.
        /// </summary>
        void BeginPTT(User user);
        void EndPTT();
        void SendText(User user, string text);
        void AsyncImmediateGPSLocate(User user);
        void CallAlert(User user);
        string DatabaseRoot { get; }
        bool IsUserAlive(User user);
        User SelectedUser { get; set; }
        GPSHandler.IGPSControl GPSController { get; set; }
        DispatchController DispatchController { get; }
        DispatchSubscriberList DispatchSubscriberList { get; }
    }
}
