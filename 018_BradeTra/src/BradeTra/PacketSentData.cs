/*
 * Tracks one outstanding request at a time. MarkSent stamps the send time in UTC, and MarkReply
 * clears that stamp and advances TransactionID, so the stamp alone decides whether a reply is
 * pending and whether it is overdue.
 */
using System;

namespace BradeTra {
    public class PacketSentData {

        private uint transactionID;
        private DateTime? sentPacketTimestamp;
        private TimeSpan waitForReplyTime;

        public PacketSentData() {
            waitForReplyTime = TimeSpan.FromSeconds(10);
            transactionID = 0;
            sentPacketTimestamp = null;
        }

        public uint TransactionID {
            get { return transactionID; }
        }

        public void MarkSent() {
            sentPacketTimestamp = DateTime.UtcNow;
        }

        public void MarkReply() {
            sentPacketTimestamp = null;
            transactionID++;
        }

        public bool WaitingForReply {
            get { return sentPacketTimestamp.HasValue; }
        }

        public bool TimedOutWaiting {
            get { return ElapsedTime > waitForReplyTime; }
        }

        /// <summary>
        /// Returns TimeSpan.MaxValue when nothing is pending, so TimedOutWaiting is also true then;
        /// after MarkSent it turns true once more than 10 seconds pass, e.g. at 11 s.
        /// </summary>
        private TimeSpan ElapsedTime {
            get {
                if (sentPacketTimestamp.HasValue) {
                    return DateTime.UtcNow - sentPacketTimestamp.Value;
                } else
                    return TimeSpan.MaxValue;
            }
        }
    }
}
