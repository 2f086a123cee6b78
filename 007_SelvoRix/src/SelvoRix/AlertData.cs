/*
 * Records one received alert: its type, the gateway client and the sending user, stamped with
 * local time when the object is built.
 */
using System;
using TurboVUi;

namespace SelvoRix
{
    public class AlertData
    {
        public TurboVUi_Gateway_Client client;
        public User fromUser;

        public DateTime eventReceived;

        public ALERT_TYPE type;

        public AlertData(ALERT_TYPE type, TurboVUi_Gateway_Client client, User fromUser)
        {
            this.type = type;
            this.client = client;
            this.fromUser = fromUser;
            this.eventReceived = DateTime.Now;
        }
    }
}
