/*
 * Wraps one SubscriberGPSStatus so event handlers get a read-only view of it. The getters keep no
 * copies of their own and read the wrapped status each time they are called. A value therefore
 * shows the status as it is when read, not as it was when these args were created.
 */
using System;
using TurboVUi;

namespace GPSHandler
{
	public class SubscriberGPSStatusEventArgs
	{
		private readonly SubscriberGPSStatus status;
		public SubscriberGPSStatusEventArgs(SubscriberGPSStatus status)
        {
			// Rejecting null here lets every getter below use the status without a null check.
			if (status == null) throw new ArgumentNullException("Status cannot be null");
			this.status = status;
        }
		
        /// <summary>
        /// Cloned copy of the address so changes to it will not affect the original
        /// </summary>
		public Address Address
		{
			get
			{
				return this.status.Address.Clone();
			}
        }

        public bool IsStopped
        {
            get
            {
                return this.status.IsStopped;
            }
        }

        public TimeSpan StoppedFor
        {
            get
            {
                return this.status.StoppedFor;
            }
        }

        public User User
        {
            get
            {
                // The User is handed out as a Clone, the same way the Address is, so handlers
                // never get the reference that the status holds.
                return status.User.Clone();
            }
        }

        public float Lat
        {
            get
            {
                return status.Lat;
            }
        }

        public float Lon
        {
            get
            {
                return status.Lon;
            }
        }

        public double SpeedKph
        {
            get
            {
                return status.SpeedKph;
            }
        }
	}
}
