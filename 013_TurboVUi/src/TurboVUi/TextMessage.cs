/*
 * Messages for the text-message flow: sending a text to a user after a delay with a client id,
 * cancelling a text by its ushort id, asking for all texts, the reply listing them, and a
 * per-message status update. Parameterless constructors chain to the full ones with null users,
 * empty text, zero delay and zero ids, and a new status update starts as Pending.
 */
using System;
using CustomSerializer;

namespace TurboVUi
{    
    public class SendTextMsgV2
    {
        public User toUser;
        public string text;
        public TimeSpan delayBeforeSending;
        public uint clientID;

        public SendTextMsgV2() : this(null, "", TimeSpan.Zero, 0) { }

        public SendTextMsgV2(User toUser, string text, TimeSpan delayBeforeSending, uint clientID)
        {
            this.toUser = toUser;
            this.clientID = clientID;
            this.text = text;
            this.delayBeforeSending = delayBeforeSending;
        }
    }

    public class CancelTextMsg
    {
        public ushort textId;

        public CancelTextMsg()
        {
        }

        public CancelTextMsg(ushort id)
        {
            this.textId = id;
        }
    }

    public class RequestAllTextMessages
    {
        public RequestAllTextMessages()
        {
        }
    }

	public class RequestAllTextMessagesReply
	{
        /// <summary>
        /// Starts as an empty array rather than null, so a default reply reads as zero messages.
        /// </summary>
        public TextMessageStatusUpdate[] allMessages = new TextMessageStatusUpdate[0];

        public RequestAllTextMessagesReply()
        {
        }

        public RequestAllTextMessagesReply(TextMessageStatusUpdate[] allMessages)
        {
            this.allMessages = allMessages;
        }
    }

    public class TextMessageStatusUpdate
    {
        public User fromUser;
        public User toUser;
        public string message;
        public GwTMSSStatus status;
        public int retryCount;
        public TimeSpan delayBeforeSending;
        public ushort id;
        public uint clientID;


        public TextMessageStatusUpdate()
            : this(null, null, "", GwTMSSStatus.Pending, 0, TimeSpan.Zero, 0, 0)
        { 
        }

        /// <summary>
        /// Parameter from maps to fromUser; all other fields match their parameter names.
        /// </summary>
        public TextMessageStatusUpdate(User from, User toUser, string msg, GwTMSSStatus status, int retryCount, TimeSpan delayBeforeSending, ushort id, uint clientID)
        {
            this.clientID = clientID;
            this.toUser = toUser;
            this.fromUser = from;
            this.message = msg;
            this.status = status;
            this.retryCount = retryCount;
            this.delayBeforeSending = delayBeforeSending;
            this.id = id;
        }
    }
} // namespace
