/*
 * Messages for updating a patch with a set of IPs, a success reply with a reason, and a
 * gateway-plus-IP connection record. Each class has a parameterless constructor, so fields keep
 * their initial values when built that way.
 */
using CustomSerializer;

namespace TurboVUi
{
    public class PatchUpdateMsg 
    {
        public ulong PatchId;
        public string[] Ips;

        public PatchUpdateMsg(ulong patchId, string[] ips)
        {
            PatchId = patchId;
            Ips = ips;
        }

        /// <summary>
        /// Leaves Ips null.
        /// </summary>
        public PatchUpdateMsg()
        {
        }
    }

    public class PatchUpdateReplyMsg 
    {
        public bool success = false;
        public string reason = "";

        public PatchUpdateReplyMsg()
        {
        }

        public PatchUpdateReplyMsg(bool success, string reason)
        {
            this.success = success;
            this.reason = reason;
        }
    }

    public class PatchConnection
    {
        public User Gateway = User.CreateUnknownId();
        public string Ip = "";

        public PatchConnection()
        {
        }

        public PatchConnection(User gateway, string ip)
        {
            Gateway = gateway;
            Ip = ip;
        }
    }
}
