/*
 * Defines the call alert messages: a request naming a User, a reply with a success flag, a status
 * update carrying a TxCallAlertStatusEnum, and an exit message with no fields. It also defines a
 * message wrapping one GWHistoryEvent and a call status change record stamped with a UTC time when
 * it is created. Every class only stores values; none of them checks input.
 */
using System;
using mototrbo_lib;

namespace TurboVUi
{
	#region CallAlert
	public class CallAlertMsg
	{
		public User user;
        public CallAlertMsg() { }
		public CallAlertMsg(User user)
		{
			this.user = user;
		}
	}
	public class CallAlertReplyMsg
	{
        public bool success; //wether or not the call alert was successful 
        /// <summary>
        /// Starts true, and neither constructor changes it, so it stays true unless assigned.
        /// </summary>
        public bool willReceiveCallAlertStatus = true;
        public CallAlertReplyMsg() { }
        public CallAlertReplyMsg(bool success)
        {
            this.success = success;
        }
	}

    //This is a message that the server sends to a client to notify them of the current state of the radio to CallAlert status (see enum).
    public class TxCallAlertStatusMsg
    {
        public TxCallAlertStatusEnum status;
        public User user;
        public TxCallAlertStatusMsg() { }
        public TxCallAlertStatusMsg(TxCallAlertStatusEnum status, User user)
        {
            this.status = status;
            this.user = user;
        }
    }

    public class ExitCallAlertMsg
    {
        /// <summary>
        /// Has no fields; the type alone is the content.
        /// </summary>
        public ExitCallAlertMsg() { }
    }
	#endregion

    public class RemoveHistoryEventMsg
    {
        public GWHistoryEvent historyEvent;
        public RemoveHistoryEventMsg()
        { }
        /// <summary>
        /// Stores the event reference as given, which may be null.
        /// </summary>
        public RemoveHistoryEventMsg(GWHistoryEvent e)
        {
            this.historyEvent = e;
        }
    }
	public class CallStatusChangeMsg
	{
		public CALL_DIRECTION dir;
		public User toUser;
        public User fromUser;
        public uint group;
        public byte priority;

        public UInt16 chan;
        public UInt16 zone;

        /// <summary>
        /// The initializer runs on every construction, before the constructor body, so each
        /// instance holds the UTC time it was made unless a caller overwrites it.
        /// </summary>
        public DateTime timestamp = DateTime.UtcNow;
        public CallStatusChangeMsg() { }
        /// <summary>
        /// The parameter order puts group between toUser and fromUser, unlike the field order, and
        /// chan comes before zone.
        /// </summary>
        public CallStatusChangeMsg(CALL_DIRECTION dir, User toUser,uint group, User fromUser, byte priority, UInt16 chan, UInt16 zone)
		{
			this.dir = dir;
			this.toUser = toUser;
            this.group = group;
            this.fromUser = fromUser;
            this.priority = priority;
            this.chan = chan;
            this.zone = zone;
		}
	}
	
}
