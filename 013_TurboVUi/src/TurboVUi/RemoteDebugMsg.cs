/*
 * Message carrying a single debug string, empty by default.
 */
using CustomSerializer;

namespace TurboVUi
{
    public class RemoteDebugMsg
    {
        public string Str = "";

        public RemoteDebugMsg()
        {
        }

        public RemoteDebugMsg(string str)
        {
            Str = str;
        }
    }
}
