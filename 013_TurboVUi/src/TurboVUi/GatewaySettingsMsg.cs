/*
 * Defines the gateway settings record and a reply carrying a GatewaySettingsReplyEnum.
 * GetGatewaySettingsMsg and SetGatewaySettingsMsg add no members; they share every field of
 * GatewaySettingsMsg and differ only by type, and AdminBaseMessage must be an interface here
 * because each already has a base class.
 */
using System;

namespace TurboVUi
{
    public class GatewaySettingsReplyMsg
    {
        public GatewaySettingsReplyEnum response;
        public GatewaySettingsReplyMsg()
        { }
        public GatewaySettingsReplyMsg(GatewaySettingsReplyEnum response)
        {
            this.response = response;
        }
    }

    public class GatewaySettingsMsg
    {
        public int RadioId;
        public byte CAINetwork, CAIGroupNetwork;
        public ushort ARSPort, TMSPort;
        public float AudioTx, AudioRx;
        public DateTime DateTime;
        public byte TimeZoneOffset;
        /// <summary>
        /// The reference fields start as a new NetworkInfo, an empty string or an empty array, so a
        /// new instance has none of them null.
        /// </summary>
        public NetworkInfo NetworkInfo = new NetworkInfo();
        public string RadioIp = "";
        public UserAccount[] accounts = new UserAccount[0];
        public RadioAlias[] aliases = new RadioAlias[0];
        public int GatewayLicenses;

        public string GatewayVersion = "";

        public string ActivationExpiration = "";
    }
    public class GetGatewaySettingsMsg : GatewaySettingsMsg, AdminBaseMessage
    { }
    public class SetGatewaySettingsMsg : GatewaySettingsMsg, AdminBaseMessage
    { }
}
