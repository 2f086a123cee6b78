/*
 * Asks for one user's current location and waits for the answer. Request sends an immediate
 * location request through every given gateway client and then waits through the base class.
 * SetResponse passes on only GPS events whose user matches the one requested.
 */
using System;
using TurboVUi;
using Shared;

namespace SelvoRix
{
    public class GPSImmediateLocationRequester : RequestAndWait<GPSHistoryEventV2>
    {
        private User user;

        public GPSImmediateLocationRequester()
        {
        }

        public User User
        {
            get { return user; }
            private set { user = value; }
        }

        private void Request(TimeSpan timeout)
        {
            throw new Exception("This Should never be called");
        }

        public void Request(User user, SharedClientProperties[] sharedClients, TimeSpan timeout)
        {
            // Throws before sending anything if the user is missing or no client is given.
            if (user == null || sharedClients == null || sharedClients.Length == 0)
                throw new Exception("GPSImmediateLocate: Invalid parameters");

            this.User = user;
            CancelRequest();

            foreach (SharedClientProperties props in sharedClients)
            {
                props.client.ImmediateLocationRequest(User, false);
            }

            base.Request(timeout);
        }

        public void SetResponse(GPSHistoryEventV2 resp)
        {
            // Events for any other user are ignored.
            if (resp.user.IsEqualTo(User))
            {
                base.SetResponse(resp);
            }
        }
    }
}
