using System.Linq;
using SelvoRix;
using TurboVUi;

namespace GPSHandler
{
    /// <summary>
    /// The subscribers licensed for GPS: the radio id ranges of GPSFileSettings.LicenseSubscribers
    /// (both ends included), read when asked so that ranges OK'd in the settings count at once.
    /// </summary>
    public class GPSLicenseManager
    {
        private readonly GPSFileSettings settings;

        public GPSLicenseManager(GPSFileSettings settings)
        {
            this.settings = settings;
        }

        private SubscriberRangeSettings[] Ranges
        {
            get { return settings.LicenseSubscribers ?? new SubscriberRangeSettings[0]; }
        }

        public bool AnySubscribersLicensed
        {
            get { return Ranges.Length > 0; }
        }

        public bool IsUserLicensed(User user)
        {
            return Ranges.Any(r => user.id >= r.Min && user.id <= r.Max);
        }
    }

    /// <summary>
    /// Raised by the subscriber list when its GPS check boxes show or hide users on the map.
    /// </summary>
    public class GPSVisibilityChanged : System.EventArgs
    {
        public GPSVisibilityChanged(System.Collections.Generic.List<User> users, bool visible)
        {
            this.Users = users;
            this.Visible = visible;
        }

        public System.Collections.Generic.List<User> Users { get; private set; }
        public bool Visible { get; private set; }
    }
}
