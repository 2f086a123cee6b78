/*
 * Holds the connection details in fields that each timer tick reads afresh, so a call to
 * SetConnectionParams takes effect on the next poll. Each tick builds a throwaway
 * dispatcher-licence gateway client, runs its login on a worker task and waits at most the
 * timeout. Only an OK or view-only reply counts as accepted.
 */
using System;
using System.Threading;
using TurboVUi;

namespace SelvoRix
{
    /// <summary>
    /// While enabled, tries a login on an address every poll interval with a client of its own, and
    /// raises OnConnectionSuccessfull when one is accepted within the timeout (ClientHolder's check
    /// that the primary gateway is back).
    /// </summary>
    public class ClientConnectionPoller
    {
        private readonly Timer timer;
        private readonly TimeSpan pollInterval;
        private readonly TimeSpan timeout;
        private TurboVUiEndPoint endPoint;
        private string user;
        private string pass;
        private bool enabled;
        private int polling;

        public event Action OnConnectionSuccessfull;

        public ClientConnectionPoller(TurboVUiEndPoint endPoint, string user, string pass, TimeSpan pollInterval, TimeSpan timeout)
        {
            SetConnectionParams(endPoint, user, pass);
            this.pollInterval = pollInterval;
            this.timeout = timeout;
            timer = new Timer(Poll);
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (value != enabled)
                {
                    enabled = value;
                    // Due time and period are both the poll interval, so with 10 s the first poll
                    // comes 10 s after enabling; disabling passes infinite to both and stops the
                    // ticks.
                    timer.Change(value ? pollInterval : Timeout.InfiniteTimeSpan, value ? pollInterval : Timeout.InfiniteTimeSpan);
                }
            }
        }

        public void SetConnectionParams(TurboVUiEndPoint endPoint, string user, string pass)
        {
            this.endPoint = endPoint;
            this.user = user;
            this.pass = pass;
        }

        private void Poll(object state)
        {
            // A tick that arrives while an earlier poll is still waiting returns at once: with a
            // 30 s timeout and a 10 s interval, up to two ticks are skipped.
            if (Interlocked.Exchange(ref polling, 1) == 1)
            {
                return;
            }
            TurboVUi_Gateway_Client test = new TurboVUi_Gateway_Client(LICENSE_TYPE.LICENSE_TYPE_DISPATCHER, endPoint, user, pass);
            System.Threading.Tasks.Task login = System.Threading.Tasks.Task.Run(() => test.Connect());
            // Wait returns false on timeout, and the short circuit then leaves LoginReply unread.
            bool accepted = login.Wait(timeout) && (test.LoginReply.response == LOGIN_REPLY.LOGIN_REPLY_OK || test.LoginReply.response == LOGIN_REPLY.LOGIN_REPLY_VIEW_ONLY);
            // Disconnect runs whenever the login task ends, even after the timeout.
            login.ContinueWith(t => test.Disconnect());
            Interlocked.Exchange(ref polling, 0);
            // Enabled is read again so that disabling during the wait suppresses the event.
            if (accepted && enabled && OnConnectionSuccessfull != null)
            {
                OnConnectionSuccessfull();
            }
        }
    }
}
