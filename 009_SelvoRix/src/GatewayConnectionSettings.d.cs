/*
 * Holds how to reach one gateway: a primary address, a secondary address and a password, along
 * with shared radio properties for volume, mute, texts and recording.
 */
using System;
using TurboVUi;
using CustomSerializer;

namespace SelvoRix
{
    [Serializable]
    public class GatewayConnectionSettings
    {
        public string address = "0.0.0.0";
        public string secondaryAddress = "0.0.0.0";
        public string password = "";
        public SharedProperties properties = new SharedProperties();

        public GatewayConnectionSettings()
        {

        }

        /// <summary>
        /// Stores the given SharedProperties object itself, so later changes made through either
        /// reference are seen by both.
        /// </summary>
        public GatewayConnectionSettings(string addr, string secondaryAddr, string pass, SharedProperties properties)
        {
            this.address = addr;
            this.secondaryAddress = secondaryAddr;
            this.password = pass;
            this.properties = properties;
        }
    }

    [Serializable]
    public class SharedProperties
    {
        public int radioVolume = 100;
        public bool radioMute = false;
        public bool allowTexts = true;
        public bool allowRecording = true;
    }
}
