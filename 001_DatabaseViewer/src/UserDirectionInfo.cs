using TurboVUi;

namespace DatabaseViewer
{
    /// <summary>
    /// The two users of an event, the local one first.
    /// </summary>
    public class UserDirectionInfo
    {
        public User localUser;
        public User remoteUser;

        public UserDirectionInfo(User localUser, User remoteUser, object arrow, string arrowAlt)
        {
            this.localUser = localUser;
            this.remoteUser = remoteUser;
        }
    }
}
