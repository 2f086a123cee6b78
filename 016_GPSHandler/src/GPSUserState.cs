/*
 * Immutable pairing of a GPSUser with a history event; both properties are set once in the
 * constructor.
 */
namespace GPSHandler
{
    internal class GPSUserState
    {
        public GPSUser gpsUser { get; private set; }
        public TurboVUi.HistoryEventV2 evt { get; private set; }

        public GPSUserState(GPSUser user, TurboVUi.HistoryEventV2 evt)
        {
            this.gpsUser = user;
            this.evt = evt;
        }
    }
}
