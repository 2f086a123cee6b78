/*
 * Defines the login exchange: an empty ServerConnectMsg, a LoginRequest with user name, password,
 * client machine details, version and audio preferences, and a LoginReply with the result,
 * account, user and server version. All three derive from IgnoreLoginBaseMessage. ServerConnectMsg
 * and LoginReply also implement AudioOnlyClientModeMessage, which must be an interface because it
 * is listed after another base type.
 */
namespace TurboVUi
{
    public class ServerConnectMsg : IgnoreLoginBaseMessage,AudioOnlyClientModeMessage
    {

    }
    public class LoginRequest : IgnoreLoginBaseMessage
    {
        public LICENSE_TYPE license_type;
        /// <summary>
        /// The strings and the ip array start empty rather than null, and lastUserLogin starts as
        /// User.CreateUnknownId().
        /// </summary>
        public string user = "";
        public string pass = "";
        public string computerUser = "";
        public string computerName = "";
        public string[] ip = new string[0];
        public string MACAddress = "";
        public int clientMajorVersion;
        public int clientMinorVersion;
        public AudioFormatCompression receiveAudioCompression = AudioFormatCompression.MSGSM610;
        public ulong patchId = 0;
        public User lastUserLogin = User.CreateUnknownId();
        public LoginRequest() { }
        /// <summary>
        /// This constructor leaves receiveAudioCompression, patchId and lastUserLogin at their
        /// initializer values, so set them afterward when other values are needed.
        /// </summary>
        public LoginRequest(LICENSE_TYPE license_type, string u, string p, string computerUser, string computerName, string[] ip, string MACAddress, int maj, int min)
        {
            this.license_type = license_type;
            user = u;
            pass = p;
            this.computerUser = computerUser;
            this.computerName = computerName;
            this.ip = ip;
            this.MACAddress = MACAddress;
            this.clientMajorVersion = maj;
            this.clientMinorVersion = min;
        }
    }
    public class LoginReply : IgnoreLoginBaseMessage, AudioOnlyClientModeMessage
    {
        public LOGIN_REPLY response;
        public User user;
        /// <summary>
        /// trialTimeout is a byte, so it holds 0 to 255.
        /// </summary>
        public byte trialTimeout;
        public UserAccount account;
        public int serverMajorVersion;
        public int serverMinorVersion;
        public int serverBuildVersion;
        public LoginReply() { }
        public LoginReply(UserAccount account, LOGIN_REPLY response, User user, byte trialTimeout, int maj, int min, int build, RadioConnectionType radioType)
        {
            this.account = account;
            this.response = response;
            this.user = user;
            this.trialTimeout = trialTimeout;
            // maj, min and build fill the major, minor and build fields in that order.
            this.serverMajorVersion = maj;
            this.serverMinorVersion = min;
            this.serverBuildVersion = build;
        }
    }
}
