/*
 * Keeps one SubscriberGPSStatus per user and turns incoming GPS events into stop and movement
 * notifications. TrackStatus is the entry point: it finds or creates the user's status, updates
 * it, then compares IsStopped before and after to raise enter- or exit-stop events.
 * OnStatusChanged follows every tracked event. ResolveAddress fills in the address lazily through
 * the reverse geocoder. The statusHash lock guards the map and each status object's own lock
 * guards its fields, and every event is raised after both locks are released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TurboVUi;

namespace GPSHandler
{
    public class SubscriberGPSStatusManager
    {
        private const double FeetPerKilometer = 3280;
        /// <summary>
        /// The number of feet two sequential gps points have to be apart (but still under the revisitasset) to be considered as moving.
        /// </summary>
        public const double FeetConsideredMovement = 40;
        /// <summary>
        /// 40 feet / 3280 feet per km ≈ 0.0122 km, about 12 metres.
        /// </summary>
        public const double KMConsideredMovement = FeetConsideredMovement / FeetPerKilometer;
        private readonly UserHash<SubscriberGPSStatus> statusHash;
        private readonly IReverseGeocoder reverseGeocoder;
        private readonly IGPSPointFilter pointFilter;

        public event Action<SubscriberGPSStatusEventArgs> OnEnterStopState;
        public event ExitStoppedState OnExitStopState;
        public event Action<SubscriberGPSStatusEventArgs> OnStatusChanged;
        public event Action<SubscriberGPSStatusManager> OnStatusCleared;

        public SubscriberGPSStatusManager(IReverseGeocoder reverseGeocoder, IGPSPointFilter pointFilter)
        {
            if (reverseGeocoder == null) throw new ArgumentNullException("Reverse geocoder cannot be null");
            if (pointFilter == null) throw new ArgumentNullException("Point filter cannot be null");
            this.pointFilter = pointFilter;
            this.statusHash = new UserHash<SubscriberGPSStatus>();
            this.reverseGeocoder = reverseGeocoder;
        }

        public bool ArePointsMoving(double lat1, double lng1, double lat2, double lng2)
        {
            // Points count as moving only when the containment test fails at the
            // KMConsideredMovement radius.
            return !IntersectorUtil.GPSCircleContains(lat1, lng1, lat2, lng2, KMConsideredMovement);
        }

        /// <summary>
        /// Get all the history events that we have been tracking the status for
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SubscriberGPSStatusEventArgs> GetAllGPSStatus()
        {
            lock (statusHash)
            {
                return statusHash.GetValues().Select(s => new SubscriberGPSStatusEventArgs(s));
            }
        }

        private SubscriberGPSStatus InternalGetStatus(User user)
        {
            lock (statusHash)
            {
                return statusHash[user];
            }
        }

        public SubscriberGPSStatusEventArgs GetStatus(User user)
        {
            SubscriberGPSStatus status = InternalGetStatus(user);
            // A null from the hash is treated as an untracked user.
            if (status != null)
            {
                return new SubscriberGPSStatusEventArgs(status);
            }
            return null;
        }

        public void Clear()
        {
            lock (statusHash) { statusHash.Clear(); }
            // Raised after the map lock is released, so handlers run without holding it.
            this.FireStatusCleared();
        }

        private void FireStatusCleared()
        {
            if (OnStatusCleared != null)
            {
                OnStatusCleared(this);
            }
        }

        /// <summary>
        /// Fires the status changed event for the given status.
        /// </summary>
        /// <param name="status"></param>
        private void FireStatusChanged(SubscriberGPSStatus status)
        {
            if (this.OnStatusChanged != null)
            {
                OnStatusChanged(new SubscriberGPSStatusEventArgs(status));
            }
        }

        /// <summary>
        /// Will reverse geocode the address for the user if it has not been resolved yet.
        /// Otherwise it will return an empty address.
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public Address ResolveAddress(User user)
        {
            SubscriberGPSStatus status = InternalGetStatus(user);
            if (status != null)
            {
                bool addressIsEmpty;
                float lat, lon;
                // Lat, Lon and the empty flag are copied under the status lock. The geocoder call
                // then runs without the lock, so TrackStatus can keep updating the status
                // meanwhile.
                lock (status)
                {
                    addressIsEmpty = status.Address.IsEmpty;
                    lat = status.Lat;
                    lon = status.Lon;
                }
                if (addressIsEmpty)
                {
                    //Resolve address for the first time
                    Address newAddress = reverseGeocoder.LocationToAddress(GeocodeAccuracyHint.Precise, new Location(lat, lon));
                    //Part of GPS Address
                    newAddress.Latitude = lat;
                    // The address is stamped with the coordinates that were actually looked up,
                    // not whatever the status holds now.
                    newAddress.Longitude = lon;
                    //Set up the status
                    lock (status)
                    {
                        // The kept point may have moved while the lookup ran; leave it empty to be looked up again.
                        if (status.Lat != lat || status.Lon != lon)
                            return new Address();
                        status.Address = newAddress;
                    }
                    // The event is raised only when a fresh address was stored, not when the point
                    // moved during the lookup.
                    this.FireStatusChanged(status);
                    return newAddress.Clone();
                }
            }
            // Reached for an untracked user or when the address is already resolved; the stored
            // address is only available through GetStatus.
            return new Address();
        }

        public void TrackStatus(GPSHistoryEventV2 evt)
        {
            SubscriberGPSStatus currentStatus = null;
            lock (statusHash)
            {
                // Checking and inserting under one lock keeps two threads from creating two
                // statuses for the same user. The first event becomes the kept point with zero
                // idle time.
                if (statusHash.ContainsKey(evt.user))
                    currentStatus = statusHash[evt.user];
                else
                {
                    currentStatus = new SubscriberGPSStatus(evt, pointFilter);
                    statusHash[evt.user] = currentStatus;
                }
            }
            bool wasStopped, isStopped;
            float stoppedLat, stoppedLon;
            TimeSpan stoppedFor;
            // Values are snapshotted before UpdateStatus, because a movement event replaces the
            // kept event. After that, Lat, Lon and StoppedFor would describe the new point instead
            // of where the user was stopped.
            lock (currentStatus)
            {
                wasStopped = currentStatus.IsStopped;
                // Stop gps data becomes unusable after an updatestatus
                stoppedLat = currentStatus.Lat; stoppedLon = currentStatus.Lon;
                stoppedFor = currentStatus.StoppedFor;

                currentStatus.UpdateStatus(evt);
                isStopped = currentStatus.IsStopped;
            }

            // Example: idle is zero, and a discarded event arrives 30 s after the kept one, so
            // idle becomes 30 s and an enter-stop is raised. A discarded event with an equal or
            // earlier timestamp leaves idle at zero and raises nothing. Later a movement event
            // resets idle and raises an exit-stop with the pre-update location and StoppedFor.
            if (wasStopped && !isStopped)
            {
                FireExitStoppedState(currentStatus, stoppedLat, stoppedLon, stoppedFor);
            }
            else if (!wasStopped && isStopped)
            {
                FireEnterStoppedState(currentStatus);
            }
            // Raised for every tracked event, whether or not the stopped state changed.
            FireStatusChanged(currentStatus);
        }


        private void FireExitStoppedState(SubscriberGPSStatus newStatus, float stoppedLat, float stoppedLon, TimeSpan timeStopped)
        {
            if (this.OnExitStopState != null)
            {
                // The args wrap the already-updated status, while the separate arguments carry the
                // stopped location and duration captured before the update.
                OnExitStopState(new SubscriberGPSStatusEventArgs(newStatus), stoppedLat, stoppedLon, timeStopped);
            }
        }

        private void FireEnterStoppedState(SubscriberGPSStatus status)
        {
            if (this.OnEnterStopState != null)
            {
                OnEnterStopState(new SubscriberGPSStatusEventArgs(status));
            }
        }
    }
}
