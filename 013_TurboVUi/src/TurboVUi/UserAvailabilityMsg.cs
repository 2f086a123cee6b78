/*
 * Defines user availability entries and the messages that carry them. Each message takes either a
 * single entry, wrapped in a one-element array, or a whole array, and pairs it with an
 * isDataCurrent flag that starts false. The V2 entry adds a speed field, and the V2 message holds
 * V2 entries. PCUserExAvailableMsg and PCUserExUnavailableMsg hold PCUserEx and User arrays in the
 * same single-or-array way.
 */
using System;
using mototrbo_lib;

namespace TurboVUi
{
    public class UserAvailabilityStruct
    {
        /// <summary>
        /// Defaults are UNAVAILABLE, DateTime.MinValue, a user from User.CreateUnknownId(), and
        /// coordinates of 0.
        /// </summary>
        public USER_AVAILABILITY_STATUS status = USER_AVAILABILITY_STATUS.UNAVAILABLE;
        public DateTime lastUpdated = DateTime.MinValue;
        public User user = User.CreateUnknownId();
		public float latitude = 0;
        public float longitude = 0;

        public UserAvailabilityStruct()
        {
        }

        /// <summary>
        /// Sets status and lastUpdated to the same values their initializers already gave and
        /// replaces user. latitude and longitude stay 0, and the initializer has already called
        /// User.CreateUnknownId() before user is overwritten here.
        /// </summary>
        public UserAvailabilityStruct(User user)
        {
            status = USER_AVAILABILITY_STATUS.UNAVAILABLE;
			lastUpdated = DateTime.MinValue;
            this.user = user;
        }
    }
    public class UserAvailabilityStructV2 : UserAvailabilityStruct
    {
        /// <summary>
        /// speed starts at -1 unless assigned; neither V2 constructor sets it.
        /// </summary>
        public float speed = -1;

        public UserAvailabilityStructV2() {
        }

        /// <summary>
        /// Passes user to the base constructor, so the base defaults and the -1 speed both apply.
        /// </summary>
        public UserAvailabilityStructV2(User user) : base(user)
        {
        }
    }
    public class UserStatusChangeMsg
    {
        public UserAvailabilityStruct[] status;
        public bool isDataCurrent = false;

        public UserStatusChangeMsg() { }
        public UserStatusChangeMsg(UserAvailabilityStruct status, bool isDataCurrent)
        {
            // Wraps the entry in a one-element array, so readers always get an array. Passing
            // entry e gives status.Length == 1 and status[0] == e, even when e is null.
            this.status = new UserAvailabilityStruct[1] { status };
            this.isDataCurrent = isDataCurrent;
        }
        public UserStatusChangeMsg(UserAvailabilityStruct[] status, bool isDataCurrent)
        {
            // The array is kept by reference. A null array stays null.
            this.status = status;
            this.isDataCurrent = isDataCurrent;
        }
    }
    public class UserStatusChangeMsgV2
    {
        public UserAvailabilityStructV2[] status;
        public bool isDataCurrent = false;

        public UserStatusChangeMsgV2() { }
        public UserStatusChangeMsgV2(UserAvailabilityStructV2 status, bool isDataCurrent)
        {
            // Wraps the entry the same way as the V1 message: one entry gives a one-element array.
            this.status = new UserAvailabilityStructV2[1] { status };
            this.isDataCurrent = isDataCurrent;
        }
        public UserStatusChangeMsgV2(UserAvailabilityStructV2[] status, bool isDataCurrent)
        {
            this.status = status;
            this.isDataCurrent = isDataCurrent;
        }
    }
    public class PCUserExAvailableMsg
    {
        public PCUserEx[] users;
        public PCUserExAvailableMsg() { }
        /// <summary>
        /// Wraps the single user in a one-element array, so readers always get an array, as in the
        /// status messages.
        /// </summary>
        public PCUserExAvailableMsg(PCUserEx user) { this.users = new PCUserEx[1] { user }; }
        public PCUserExAvailableMsg(PCUserEx[] users)
        {
            this.users = users;
        }
    }
    public class PCUserExUnavailableMsg
    {
        public User[] users;
        public PCUserExUnavailableMsg() { }
        /// <summary>
        /// Same wrapping for a single User: users.Length becomes 1.
        /// </summary>
        public PCUserExUnavailableMsg(User user) { this.users = new User[1] { user }; }
        public PCUserExUnavailableMsg(User[] users)
        {
            this.users = users;
        }
    }
}
