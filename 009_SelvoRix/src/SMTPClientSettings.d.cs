/*
 * Holds the SMTP client settings: sender address, credentials, mail server, port and SSL flag.
 */
using System;
using CustomSerializer;

namespace SelvoRix
{
    [Serializable]
    public class SMTPClientSettings
    {
        public string senderEmailAddress;

        public string username;
        public string password;

        public bool enableSSL = false;
        public int port = 587;

        public string mailServer = "";

        /// <summary>
        /// Sets the same defaults as the field initializers: port 587, SSL off, and empty, non-null
        /// strings.
        /// </summary>
        public SMTPClientSettings()
        {
            this.senderEmailAddress = "";
            this.username = "";
            this.password = "";
            this.mailServer = "";
            this.enableSSL = false;
            this.port = 587;
        }
    }
}
