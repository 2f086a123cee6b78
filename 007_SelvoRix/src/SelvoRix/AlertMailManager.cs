/*
 * Turns fence-condition events from a DispatchController into alert emails to configured contacts.
 * Met events are de-duplicated by the condition state's UniqueID in an expiring map. The first
 * event for an ID mails every distinct address in the contact groups named by the condition, and
 * later events for that ID only refresh its 30-minute life span. A finished event removes the ID,
 * so the next met event mails again. Mail goes out through an AsyncEmailClient wrapping the
 * settable IAlertMailClient, and its send failures are logged and re-raised as OnFailedToSendMail.
 */
using System;
using System.Linq;
using Shared;
using GPSHandler;
using DBManagerLib;
using FileLogLib;
using DispatchCore;

namespace SelvoRix {
    public class AlertMailManager {

        /// <summary>
        /// Raised after a failed send has been logged, carrying the async client's message and
        /// exception. It may have no subscribers.
        /// </summary>
        public event Action<string, Exception> OnFailedToSendMail;

        private readonly ContactSettings contactSettings;
        private readonly DispatchController controller;
        private AsyncEmailClient asyncClient;

        /// <summary>
        /// Keys are FenceConditionState.UniqueID values. An entry means an alert for that condition
        /// has already been mailed and not yet cleared, and every access happens under a lock on
        /// this map.
        /// </summary>
        private readonly ExpirableDictionary<string, FenceConditionState> ongoingConditionMap;

        private IAlertMailClient mailClient;

        /// <summary>
        /// Uses a NullEmailClient and a new ContactSettings when none are supplied.
        /// </summary>
        public AlertMailManager(DispatchController controller) : this(controller, new NullEmailClient(), new ContactSettings()) {
        }

        public AlertMailManager(DispatchController controller, IAlertMailClient client, ContactSettings settings) {
            if (controller == null) { throw new ArgumentNullException("controller cannot be null"); }
            if (client == null) { throw new ArgumentNullException("client cannot be null"); }
            if (settings == null) { throw new ArgumentNullException("contact settings cannot be null"); }

            // Sets the default span for entries, though every add and reset below also passes the
            // same 30 minutes explicitly.
            ongoingConditionMap = new ExpirableDictionary<string, FenceConditionState>(TimeSpan.FromMinutes(30));

            this.controller = controller;
            this.contactSettings = settings;

            // Goes through the property so that the async wrapper and its failure handler are
            // created together with the client.
            this.MailClient = client;

            controller.OnFenceConditionMet += new OnFenceConditionMetDel(controller_OnFenceConditionMet);
            controller.OnConditionFinished += new ConditionFinished(controller_OnConditionFinished);
        }

        /// <summary>
        /// Clearing the entry lets a later met event for the same UniqueID send a fresh alert
        /// instead of only refreshing the span.
        /// </summary>
        private void controller_OnConditionFinished(FenceConditionState state) {
            lock (ongoingConditionMap) {
                ongoingConditionMap.RemoveItem(state.UniqueID);
            }
        }

        public void Dispose() {
            controller.OnFenceConditionMet -= new OnFenceConditionMetDel(controller_OnFenceConditionMet);
        }

        public IAlertMailClient MailClient {
            get { return mailClient; }
            // Each assignment builds a new AsyncEmailClient around the client and hooks its
            // failure event, and later sends go through that wrapper.
            set {
                if (value == null) { throw new ArgumentNullException("Mail client cannot be null"); }
                mailClient = value;
                asyncClient = new AsyncEmailClient(mailClient);
                asyncClient.OnFailedToSendEmail += asyncClient_OnFailedToSendEmail;
            }
        }

        private void asyncClient_OnFailedToSendEmail(string message, Exception e) {
            FileLog.Error("AlertMailManager.asyncClient_OnFailedToSendEmail: " + message + " Exception: " + e);
            if (OnFailedToSendMail != null) {
                OnFailedToSendMail(message, e);
            }
        }

        private void controller_OnFenceConditionMet(FenceConditionState state, DBObject dbobject) {
            // The lock makes the contains-then-add check atomic, so two concurrent met events for
            // one ID can't both send.
            lock (ongoingConditionMap) {
                if (!ongoingConditionMap.ContainsKey(state.UniqueID)) {
                    ongoingConditionMap.AddItem(state.UniqueID, state, TimeSpan.FromMinutes(30));
                    // A group applies when its contactGroupUID is in the condition's list. A
                    // contact who belongs to several applicable groups yields one address after
                    // Distinct.
                    var applicableGroups = contactSettings.contactGroups
                                                          .Where(g => state.FenceCondition.contactGroupUIDs.Contains(g.contactGroupUID));

                    var contactsToNotify = applicableGroups.SelectMany(s => s.contacts);
                    var distinctContactAddress = contactsToNotify.Select(s => s.GetContactAddress()).Distinct();
                    var subject = getSubjectFor(state);
                    var body = getBodyFor(state);
                    // Failures of this send are reported through asyncClient_OnFailedToSendEmail.
                    asyncClient.SendEmail(subject, body, distinctContactAddress);
                } else {
                    // Repeated met events keep an ongoing condition suppressed, because each one
                    // pushes its expiry another 30 minutes out.
                    ongoingConditionMap.ResetItemLifeSpan(state.UniqueID, TimeSpan.FromMinutes(30));
                }
            }
        }

        /// <summary>
        /// Expects at least one user on the state, since Users[0] is read. With a custom name
        /// "Depot", user "truck1", SPEED and INSIDE, the subject is "Depot - (truck1 Speeding
        /// Inside)". With a generated name, it is "truck1 " followed by that name.
        /// </summary>
        private string getSubjectFor(FenceConditionState state) {
            var name = state.FenceCondition.GetName(controller.GPSController.DistanceConversion.OutputUnits);
            if (!state.FenceCondition.HasGeneratedName(controller.GPSController.DistanceConversion.OutputUnits)) {
                var fenceTypeName = GetFenceTypeFriendlyName(state.FenceCondition.fenceType);
                name = name + " - (" + state.Users[0] + " " + fenceTypeName + " " + getHitTestFriendly(state.FenceCondition.HitTest) + ")";
            }
            else {
                name = state.Users[0] + " " + state.FenceCondition.GetName(controller.GPSController.DistanceConversion.OutputUnits);
            }
            return name;
        }

        /// <summary>
        /// Any hit test other than INSIDE or OUTSIDE throws, which stops the subject from being
        /// built.
        /// </summary>
        private string getHitTestFriendly(HitTestType hitTest) {
            switch (hitTest) {
                case HitTestType.INSIDE:
                    return "Inside";
                case HitTestType.OUTSIDE:
                    return "Outside";
                default:
                    throw new ArgumentException("Unsupported hit test type");
            }
        }

        /// <summary>
        /// Fence types outside the three handled cases throw ArgumentException.
        /// </summary>
        private string GetFenceTypeFriendlyName(FenceType type) {
            switch (type) {
                case FenceType.SPEED:
                    return "Speeding";
                case FenceType.STOP:
                    return "Stopped";
                case FenceType.HIT_TEST:
                    // HIT_TEST gives an empty string, so the subject shows just the user and the hit
                    // test.
                    return "";
                default:
                    throw new ArgumentException("Unsupported fence type.");
            }
        }

        private string getBodyFor(FenceConditionState state) {
            // persistenceMS is read as milliseconds, so for example 90000 becomes a 1.5-minute
            // TimeSpan before formatting.
            var conditionDurationString = TimeSpanFormat.ToLongString(TimeSpan.FromMilliseconds(state.FenceCondition.persistenceMS));                                                    
            string body = "On Geo-Fence: " + state.FenceLogic.Fence.Name;
            // Uses the generated name whatever custom name the condition has. Sections are
            // separated by blank lines, and the user again comes from Users[0].
            body += "\n\nCondition Met: " + state.FenceCondition.GeneratedName(this.controller.GPSController.DistanceConversion.OutputUnits);
            body += "\n\nDuration: " + conditionDurationString;            
            body += "\n\nUser: " + state.Users[0];

            return body;
        }
    }
}
