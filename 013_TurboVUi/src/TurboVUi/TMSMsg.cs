/*
 * Defines text messaging records: a received text with its sender and time, an acknowledgement
 * keyed by user and tmsid, a request to send text, and a record of a sent text with both users,
 * its tmsid and its time. Each class only stores values.
 */
using System;
using mototrbo_lib;


namespace TurboVUi
{
	public class ReceiveTextMsg
	{
		public User user;
		public string text;
        public DateTime dateTime;
        public ReceiveTextMsg() { }
        public ReceiveTextMsg(User user, string text, DateTime dateTime)
        {
            this.user = user;
            this.text = text;
            this.dateTime = dateTime;
        }
	}

    public class AckTextMsg
    {
        public bool success;
        public User user;
        /// <summary>
        /// tmsid is a ushort, so it holds 0 to 65535.
        /// </summary>
        public ushort tmsid;
        public AckTextMsg() { }
        /// <summary>
        /// The parameter order is user, tmsid, success, which differs from the field order.
        /// </summary>
        public AckTextMsg(User user, ushort tmsid, bool success)
        {
            this.user = user;
            this.tmsid = tmsid;
            this.success = success;
        }
    }

    public class SendTextMsg
    {
        public User toUser;
        public string text;
        /// <summary>
        /// No constructor here sets this field, so it is TimeSpan.Zero unless assigned.
        /// </summary>
        public TimeSpan delayBeforeSending;
        /// <summary>
        /// Chains to the two-argument constructor with a null toUser and an empty text, so a
        /// default instance has no recipient.
        /// </summary>
        public SendTextMsg() : this(null,"")
        {

        }

        public SendTextMsg(User toUser, string text)
        {
            this.toUser = toUser;
            this.text = text;
        }
    }

    public class OnSendTextMsg
    {
        public User fromUser;
        public User toUser;
        public string text;
        public ushort tmsid;
        public DateTime dateTime;
        public OnSendTextMsg() { }
        public OnSendTextMsg(User fromUser, User toUser, string text, ushort tmsid, DateTime dateTime)
        {
            this.fromUser = fromUser;
            this.toUser = toUser;
            this.text = text;
            this.tmsid = tmsid;
            this.dateTime = dateTime;
        }
    }
	
}
