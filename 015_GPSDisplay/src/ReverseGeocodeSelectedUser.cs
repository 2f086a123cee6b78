using System;
using SelvoRix;
using GPSHandler;

namespace GPSDisplay
{
    /// <summary>
    /// Simple class that reverse geocodes a users position to display their current address whenever it changes or when they become
    /// the selected user
    /// </summary>
    public class ReverseGeocodeSelectedUser
    {
        private readonly SelvoRix.DispatchController dispatchController;
        private readonly GPSHandler.SubscriberGPSStatusManager statusManager;
        private readonly GPSHandler.AsyncGeocoder asyncGeocoder;
        
        /// <summary>
        /// Every argument must be non-null or the constructor throws.
        /// </summary>
        public ReverseGeocodeSelectedUser(SelvoRix.DispatchController controller, GPSHandler.IReverseGeocoder geocoder, GPSHandler.SubscriberGPSStatusManager statusManager)
        {
            if (controller == null) throw new ArgumentNullException("Controller cannot be null");
            if (statusManager == null) throw new ArgumentNullException("GPS Status manager cannot be null");
            if (geocoder == null) throw new ArgumentNullException("geocoder cannot be null");
            this.dispatchController = controller;
            this.statusManager = statusManager;
            this.asyncGeocoder = new GPSHandler.AsyncGeocoder(statusManager);
            // Both subscriptions are made here. Until Dispose runs, the status manager and the
            // controller keep this object alive and keep calling it.
            this.statusManager.OnStatusChanged += new GPSHandler.Action<GPSHandler.SubscriberGPSStatusEventArgs>(statusManager_OnStatusChanged);
            controller.OnSelectedUserChanged += new OnSelectedUserChangedDel(controller_OnSelectedUserChanged);
        }

        private void AsyncReverseGeocodePosition(TurboVUi.User user)
        {
            //Marshal the request to the syncrhonized GPS status manager
            //Then invoke the reverse geocode operation but on the unsynced reverseGeocoder object because it needs time to complete
            //Remember, the GPS status manager is synchronized so the user may not be able to do anything on the UI while the thread waits
            //to finish.  So don't do that.
            GPSHandler.SubscriberGPSStatusEventArgs status = statusManager.GetStatus(user);
            // A user with no GPS status yet gets no lookup.
            if (status != null)
            {
                // The result comes back through OnResolvedAddress with null userData.
                asyncGeocoder.ReverseGeocodeRequest(this.OnResolvedAddress, user, null);
            }
        }
        private void OnResolvedAddress(GPSHandler.Address address, object userData)
        {
        }

        private void statusManager_OnStatusChanged(GPSHandler.SubscriberGPSStatusEventArgs statusUpdate)
        {
            //Redecode if it is of the currently selected user
            TurboVUi.User user = statusUpdate.User;
            // Only updates for the currently selected user start a lookup. statusUpdate.User must
            // not be null.
            bool selection = user.Equals(dispatchController.SelectedUser);
            GPSHandler.SubscriberGPSStatusEventArgs getstatus = statusManager.GetStatus(user);

            if (selection)
            {
                AsyncReverseGeocodePosition(user);
            }
        }
        private void controller_OnSelectedUserChanged(TurboVUi.User user, SharedClientProperties assignedChannel)
        {
            // Fires on every selection change, even when the position has not moved.
            AsyncReverseGeocodePosition(user);
        }

        public void Dispose()
        {
            // Unsubscribing with a new delegate works because delegates compare equal by target
            // and method.
            dispatchController.OnSelectedUserChanged -= new OnSelectedUserChangedDel(controller_OnSelectedUserChanged);
            statusManager.OnStatusChanged -= new GPSHandler.Action<GPSHandler.SubscriberGPSStatusEventArgs>(statusManager_OnStatusChanged);
        }

    }
}
