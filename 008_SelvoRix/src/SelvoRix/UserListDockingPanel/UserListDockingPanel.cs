/*
 * Shows dispatch subscribers in tabbed groups, filled from a swappable user provider, and
 * decorates each row and tab with status and GPS-visibility controls. ReloadList clears everything
 * and rebuilds it from the provider's statuses. Each status finds or creates one SubscriberItem,
 * which sits in the All group and in every group the status names, and UpdateSubscriberItem then
 * rebuilds that item's icons. Provider status events later add, refresh or remove single items.
 * GPS visibility flows both ways: a click on a row's GPS box or a tab's GPS button pushes the new
 * state into the visibility manager and raises OnGPSVisibilityChanged, while the manager's own
 * change event refreshes the affected row and recomputes every tab button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XPTable.Models;
using SubscriberListControl;
using DispatchCore.UserManager;
using TurboVUi;
using Selravel.DispatchCore.UI.Subscribers.SubscriberList;
using System.ComponentModel;
using System.Drawing;
using XPTable.Renderers;
using ComponentFactory.Krypton.Toolkit;
using GPSHandler;
using ComponentFactory.Krypton.Navigator;
using Selravel;

namespace SelvoRix.UserListDockingPanel
{
    /// <summary>
    /// Implementation of the OnSubscriberItemAdded event
    /// </summary>
    public delegate void AddSubscriberItem(object sender, SubscriberItem item);

    /// <summary>
    /// Extends the group list view so that every group tab and the search tab carry a
    /// GPS-visibility button, and so that rows show call, emergency, alert and GPS state from the
    /// current provider.
    /// </summary>
    public class TurboVUiGroupListView : SubscriberGroupListView
    {
        /// <summary>
        /// This event is fired when a subscriber is added
        /// </summary>
        public event AddSubscriberItem SubscriberItemAdded;

        /// <summary>
        /// This event is fired when any of the user status indicator UIs on a subscriber has 
        /// been clicked. 
        /// </summary>
        public event SubsriberIconClickedDel OnSubscriberStatusUIClicked;
        /// <summary>
        /// Raised after a row's GPS box or a tab's GPS button has already pushed a new visibility
        /// into the manager; it carries the affected users and the new state.
        /// </summary>
        public event EventHandler<GPSVisibilityChanged> OnGPSVisibilityChanged;

        /// <summary>
        /// Marks a row's GPS checkbox indicator; the click handler, the duplicate check and the
        /// clearing step all match on it.
        /// </summary>
        public const String GPS_TAG = "gps_visible";
        /// <summary>
        /// Name of the group that every subscriber is added to; it is also forced to the front of
        /// the group order.
        /// </summary>
        private const string AllGroupName = "All";

        #region Private Members

        // determines whether or not to show (mototrbo) radios only
        private bool showPersistentUsersOnly = false;
        /// <summary>
        /// Kept so that rows created later re-apply the All group's visibility, since that group
        /// may not exist when the property is set.
        /// </summary>
        private bool showAllGroup = true;

        // lock
        private readonly Object updateItemLock = new Object();

        private GPSHandler.SubscriberGPSVisibilityManager gpsVisibilityManager;
        private IUserProvider userProvider;
        private GPSLicenseManager gpsLicenseManager;

        // string tags that identify the status icon
        private string ReceivingTag = "rxCallTag";
        /// <summary>
        /// These tags are set on the indicators that UpdateSubscriberItem creates, so that
        /// ClearPredefinedItems can remove exactly those before a rebuild; indicators with other
        /// tags survive.
        /// </summary>
        private string TransmittingTag = "txCallTag";
        private string EmergencyTag = "userEmergencyTag";
        private string CallAlertTag = "userCallAlertTag";
        /// <summary>
        /// The setter pushes this to every existing group's list view, and OnGroupCreated copies it
        /// onto groups created afterwards.
        /// </summary>
        private bool allowSingleClickSelection;

        #endregion



        public TurboVUiGroupListView()
            : base()
        {
            // Subscribed before any reload so that every group built during the reloads below gets
            // its button specs and its click handling.
            base.OnGroupCreated += TurboVUiGroupListView_OnGroupCreated;
            base.OnGroupRemoved += TurboVUiGroupListView_OnGroupRemoved;

            // initialize our images
            this.UserGroupImage = CommonImages.GetImage(CommonImageEnum.GroupMemberIcon);
            this.UserAvailableImage = CommonImages.GetImage(CommonImageEnum.UserStatusAvailable);
            this.UserUnavailableImage = CommonImages.GetImage(CommonImageEnum.UserStatusUnavailable);
            this.UserRecieveCallImage = CommonImages.GetImage(
                CommonImageEnum.RadioSound, 21);
            this.UserTransmitCallImage = CommonImages.GetImage(CommonImageEnum.SpeakerMute, 21);
            this.UserEmergencyImage = CommonImages.GetImage(CommonImageEnum.Emergency, 21);
            this.UserCallAlertImage = CommonImages.GetImage(CommonImageEnum.Warning, 21);
            // The GPS images must be assigned before AddButtonSpecs below, because the new tab
            // button takes GPSVisible as its starting image.
            this.GPSVisible = CommonImages.GetImage(CommonImageEnum.GPSIcon, 24, Color.FromArgb(50, 50, 50), 0.8f, ColorTarget.Mask);
            this.GPSNotVisible = CommonImages.GetImage(CommonImageEnum.GPSCrossedIcon, 24, Color.FromArgb(50, 50, 50), 0.8f, ColorTarget.Mask);
            this.GPSVisibleIndeterminate = CommonImages.GetImage(CommonImageEnum.GPSQuestionMarkIcon, 24);

            // The search list is wired by hand here, in the same way that OnGroupCreated wires
            // each group's list.
            this.searchList.OnSubscriberStatusUIClicked += new SubsriberIconClickedDel(SubscriberListView_OnSubscriberStatusUIClicked);

            AddButtonSpecs(this.searchListPage, this.searchList);

            // The setter rejects null and reloads, so the empty provider gives a valid, empty list
            // until a real provider is assigned.
            UserProvider = new EmptyUserProvider();
        }

        public TurboVUiGroupListView(DispatchSubscriberList list)
            : this()
        {
            // Replaces the empty provider set by the chained constructor; the setter unhooks that
            // provider's events and reloads from the given list.
            UserProvider = new AllUsersProvider(list);
        }

        #region Properties

        public bool ShowAllGroup
        {
            get { return showAllGroup; }
            set
            {
                showAllGroup = value;
                // Only an All group that already exists is touched here; GetOrCreateSubscriber
                // applies the stored flag when it creates a new row.
                SubscriberGroup group = base.GetGroupByName(AllGroupName);
                if (group is object)
                {
                    group.Visible = value;
                }
            }
        }

        /// <summary>
        /// The user provider to use when loading contacts
        /// </summary>
        public IUserProvider UserProvider
        {
            get { return userProvider; }
            set
            {
                if (value == null) throw new ArgumentNullException("User provider cannot be null");

                // cleanup any previous user provider
                if (userProvider is object)
                {
                    // Unhooking the old provider's handlers stops its later events from adding or
                    // removing rows in a list that another provider now feeds.
                    userProvider.OnStatusChange -= new OnDispatchSubscriberStatusChangeDel(userProvider_OnStatusChange);
                    userProvider.OnStatusRemove -= new OnDispatchSubscriberStatusRemoveDel(userProvider_OnStatusRemove);
                }

                userProvider = value;
                userProvider.OnStatusChange += new OnDispatchSubscriberStatusChangeDel(userProvider_OnStatusChange);
                userProvider.OnStatusRemove += new OnDispatchSubscriberStatusRemoveDel(userProvider_OnStatusRemove);

                // The reload discards every row built from the old provider.
                ReloadList();
            }
        }
        /// <summary>
        /// Recomputes the tab GPS buttons after the base class refreshes its groups;
        /// FireGPSVisibilityChangedFor relies on this to bring the buttons in line after a change.
        /// </summary>
        protected override void UpdateAllGroups()
        {
            base.UpdateAllGroups();
            UpdateGroupButtonSpecs();
        }
        /// <summary>
        /// Sets each tab's GPS button from the tab's rows. The button is shown only when a
        /// visibility manager exists and at least one row's user is licensed; its state then comes
        /// from the licensed users' visibility. Example: two licensed users who are both visible
        /// give Unchecked with the visible image, while one visible and one hidden user give the
        /// indeterminate image with Checked.
        /// </summary>
        private void UpdateGroupButtonSpecs()
        {
            SubscriberGroup[] groups = base.GetAllGroups();
            foreach (SubscriberGroup group in groups)
            {
                // figure out if we should show the GPS visibility checkbox
                //based on the users we have visible in the tree, etc
                SubscriberItem[] subscribers = group.SubscriberListView.GetAllSubscribers();
                bool visibilitySpecVisible = false;

                if (GPSVisibilityManager is object)
                {
                    foreach (SubscriberItem subscriber in subscribers)
                    {
                        User user = subscriber.User;
                        if (this.GPSLicenseManager is object
                            && this.GPSLicenseManager.IsUserLicensed(user))
                        {
                            visibilitySpecVisible = true;
                            break;
                        }
                    }
                }

                SetGPSVisibilitySpecVisible(group.KryptonPage, visibilitySpecVisible);

                // figure out if we should turn it on or off
                bool? visible = null;
                if (visibilitySpecVisible)
                {
                    foreach (SubscriberItem subscriber in subscribers)
                    {
                        User user = subscriber.User;
                        // The license manager is non-null here, because visibilitySpecVisible can
                        // only be true after the check above has passed.
                        if (this.GPSLicenseManager.IsUserLicensed(user))
                        {
                            bool subscriberVisible = GPSVisibilityManager.IsVisible(user);
                            if (visible == null)
                            {
                                visible = subscriberVisible;
                            }
                            else if (visible.Value != subscriberVisible)
                            {
                                // One disagreement settles the state as mixed, so scanning further
                                // users cannot change it.
                                visible = null;
                                break;
                            }
                        }
                    }

                    var visibilitySpec = GetGPSVisibilitySpec(group.KryptonPage);
                    if (visible != null)
                    {
                        // On these buttons Checked means hidden, the reverse of the visibility
                        // flag; spec_Click reads the button in the same way.
                        if (visible.Value)
                        {
                            visibilitySpec.Checked = ButtonCheckState.Unchecked;
                            visibilitySpec.Image = GPSVisible;
                        }
                        else
                        {
                            visibilitySpec.Checked = ButtonCheckState.Checked;
                            visibilitySpec.Image = GPSNotVisible;
                        }
                    }
                    else
                    {
                        visibilitySpec.Image = GPSVisibleIndeterminate;
                        visibilitySpec.Checked = ButtonCheckState.Checked;
                    }
                }
            }
        }

        /// <summary>
        /// Undoes the hookups made in OnGroupCreated and AddButtonSpecs, so that a removed group's
        /// list and buttons no longer call back into this view.
        /// </summary>
        private void TurboVUiGroupListView_OnGroupRemoved(SubscriberGroup group)
        {
            group.SubscriberListView.OnSubscriberStatusUIClicked -= new SubsriberIconClickedDel(SubscriberListView_OnSubscriberStatusUIClicked);
            foreach (var spec in group.KryptonPage.ButtonSpecs)
            {
                // Removing the handler from a spec that never had it, such as the sorting button,
                // has no effect.
                spec.Click -= new EventHandler(spec_Click);
            }
        }

        public GPSLicenseManager GPSLicenseManager
        {
            get { return gpsLicenseManager; }
            set
            {
                // Licensing decides which rows get a GPS box and which tabs show the GPS button,
                // so the whole list is rebuilt.
                gpsLicenseManager = value;
                ReloadList();
            }
        }

        private void SetGPSVisibilitySpecVisible(KryptonPage page, bool showSpec)
        {
            var spec = GetGPSVisibilitySpec(page);
            spec.Visible = showSpec;
        }
        /// <summary>
        /// The GPS button is found as the first spec whose Tag holds a SubscriberListView, which
        /// AddButtonSpecs sets only on that button; a page without such a spec gives null.
        /// </summary>
        private ButtonSpecAny GetGPSVisibilitySpec(KryptonPage page)
        {
            // get the spec
            foreach (var spec in page.ButtonSpecs)
            {
                if (spec.Tag is SubscriberListView)
                {
                    return spec;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the default button specifications to the subscriber list view tabs
        /// </summary>
        /// <param name="page"></param>
        /// <param name="view"></param>
        private void AddButtonSpecs(KryptonPage page, SubscriberListView view)
        {
            // add the sorting buttonSpec
            var sortingSpec = new ButtonSpecAny();

            sortingSpec.Enabled = ButtonEnabled.Container;
            sortingSpec.Visible = true;

            sortingSpec.Image = CommonImages.GetImage(
                CommonImageEnum.Sort);

            page.ButtonSpecs.Add(sortingSpec);

            // add the gps visibility buttonSpec
            ButtonSpecHeaderGroup gpsSpec = new ButtonSpecHeaderGroup();
            gpsSpec.Checked = ButtonCheckState.Unchecked;
            // Tagging the button with its list view lets spec_Click find the rows to change, and
            // lets GetGPSVisibilitySpec tell it apart from the sorting button.
            gpsSpec.Tag = view;
            gpsSpec.Image = GPSVisible;
            gpsSpec.Click += new EventHandler(spec_Click);
            // Starts hidden; UpdateGroupButtonSpecs or GetOrCreateSubscriber shows it once a
            // licensed user is on the tab.
            gpsSpec.Visible = false;

            // add it to the list of buttons on the tab
            page.ButtonSpecs.Add(gpsSpec);
        }

        public bool AllowSingleClickSelection
        {
            get { return allowSingleClickSelection; }
            set
            {
                allowSingleClickSelection = value;

                // Only groups that exist now are updated; OnGroupCreated copies the value onto
                // later groups.
                foreach (SubscriberGroup group in base.GetAllGroups())
                {
                    // update single click selection of all groups
                    group.SubscriberListView.AllowSingleClickCheck = value;
                }
            }
        }

        /// <summary>
        /// Wires each new group in the same way the constructor wires the search list: status
        /// clicks, the stored single-click setting and the tab's button specs.
        /// </summary>
        private void TurboVUiGroupListView_OnGroupCreated(SubscriberGroup group)
        {
            group.SubscriberListView.OnSubscriberStatusUIClicked += new SubsriberIconClickedDel(SubscriberListView_OnSubscriberStatusUIClicked);

            group.SubscriberListView.AllowSingleClickCheck = this.AllowSingleClickSelection;

            // add button specs to tab
            KryptonPage page = group.KryptonPage;
            AddButtonSpecs(page, group.SubscriberListView);
        }

        private void SubscriberListView_OnSubscriberStatusUIClicked(SubscriberItem item, IStatusIndicatorUI icon)
        {
            // A subscriber's GPS box has flipped with the click: the manager takes its new state.
            if (GPS_TAG.Equals(icon.Tag))
            {
                // The cast holds because the only indicator carrying GPS_TAG is the one built in
                // UpdateSubscriberItem, and that one is a CheckStatusIndicatorUI.
                FireGPSVisibilityChangedFor(new[] { item }, ((CheckStatusIndicatorUI)icon).Checked);
            }
            // Every click, GPS or not, is then forwarded to this view's own subscribers.
            if (OnSubscriberStatusUIClicked != null)
            {
                this.OnSubscriberStatusUIClicked(item, icon);
            }
        }

        /// <summary>
        /// Applies one visibility to a whole set of rows, in this order: the manager first, then
        /// listeners, then the tab buttons. A tab click passes every row on the tab, licensed or
        /// not, and a row click passes just that row.
        /// </summary>
        private void FireGPSVisibilityChangedFor(SubscriberItem[] subscribers, bool isGPSVisible)
        {
            List<TurboVUi.User> users = new List<TurboVUi.User>();
            foreach (SubscriberItem subscriber in subscribers)
            {
                users.Add(subscriber.User);
            }

            // set visibility with the manager
            GPSVisibilityManager.SetVisibilityForRange(users, isGPSVisible);

            if (OnGPSVisibilityChanged != null)
            {
                GPSVisibilityChanged visibilityChanged = new GPSVisibilityChanged(users, isGPSVisible);
                OnGPSVisibilityChanged(this, visibilityChanged);
            }

            // One row's change can turn a tab's state from uniform to mixed or back, so every tab
            // button is recomputed.
            UpdateAllGroups();
        }

        private void spec_Click(object sender, EventArgs e)
        {
            ButtonSpecAny gpsButtonSpec = sender as ButtonSpecAny;
            if (gpsButtonSpec is object)
            {
                // the tag is a reference to the subscriberListView that this tab represents
                SubscriberListView listview = gpsButtonSpec.Tag as SubscriberListView;
                if (listview is object)
                {
                    // An Unchecked button means visible, matching how UpdateGroupButtonSpecs sets
                    // it; the image changes at once, before the manager is told.
                    bool visible = gpsButtonSpec.Checked == ButtonCheckState.Unchecked;
                    if (visible) gpsButtonSpec.Image = GPSVisible;
                    else gpsButtonSpec.Image = GPSNotVisible;

                    // iterate the items in the listview and set the radio enable 
                    // state in GPS mgmt
                    SubscriberItem[] subscribers = listview.GetAllSubscribers();
                    FireGPSVisibilityChangedFor(subscribers, visible);
                }
            }
        }

        /// <summary>
        /// Runs for every change the manager reports, including changes this view caused. It
        /// recomputes the tab buttons and, when both the row and the provider's status are found,
        /// rebuilds that row's indicators.
        /// </summary>
        private void gpsVisibilityManager_OnGPSVisibilityChanged(object sender, GPSVisibleChangedEvent e)
        {
            var user = e.User;
            // find the item and notify it that the visibility changed
            var subscriberItem = GetSubscriberItem(user);
            // This runs even when the user has no row, so the tab buttons stay in step.
            UpdateGroupButtonSpecs();

            var userStatus = UserProvider.GetUserStatus(user);
            if (userStatus is object && subscriberItem is object)
            {
                UpdateSubscriberItem(subscriberItem, userStatus);
            }
        }

        public bool ShowPersistentUsersOnly
        {
            get { return showPersistentUsersOnly; }
            set
            {
                showPersistentUsersOnly = value;
                // The list is rebuilt from the provider whenever the flag is set.
                ReloadList();
            }
        }

        /// <summary>
        /// The constructor assigns these images, and they are hidden from the designer; GPSVisible
        /// and GPSNotVisible serve both as the row checkbox images and as the tab button images.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image GPSVisible
        {
            get;
            set;
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image GPSNotVisible
        {
            get;
            set;
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image GPSVisibleIndeterminate
        {
            get;
            set;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image UserGroupImage { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image UserAvailableImage { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image UserUnavailableImage { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image UserRecieveCallImage { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image UserTransmitCallImage { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image UserEmergencyImage { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image UserCallAlertImage { get; set; }

        #endregion

        /// <summary>
        /// Resets the list to it's initial state
        /// </summary>
        public void ReloadList()
        {
            // Any exception stops the rebuild and is dropped, so the list keeps whatever rows and
            // groups were built before it and the group order is not applied.
            try
            {
                base.ClearSubscribersAndGroups();
                var statuses = UserProvider.GetAllUserStatus();
                foreach (DispatchSubscriberStatus status in statuses)
                {
                    SubscriberItem subscriberItem = GetOrCreateSubscriber(status);
                    if (subscriberItem is object)
                    {
                        UpdateSubscriberItem(subscriberItem, status);
                    }
                }
                // The group buttons are computed once, after all rows exist, rather than once per
                // row.
                UpdateAllGroups();
                // The order is set last, once every group exists.
                base.GroupOrderList = GetGroupOrder();
            }
            catch (Exception)
            {
            }
        }

        private string[] GetGroupOrder()
        {
            // All always comes first; for example, a provider order of Dispatch then Field gives
            // All, Dispatch, Field.
            return (new string[] { AllGroupName }.Concat(UserProvider.GetGroupOrder())).ToArray();
        }

        #region Subscriber Provider Functions

        private void userProvider_OnStatusChange(DispatchSubscriberStatus status)
        {
            // Statuses that arrive before the control is created are ignored here and are picked
            // up only by a later ReloadList.
            if (base.Created)
            {
                SubscriberItem subscriberItem = GetOrCreateSubscriber(status);
                if (subscriberItem is object)
                {
                    UpdateSubscriberItem(subscriberItem, status);
                }
            }
        }

        private void userProvider_OnStatusRemove(User user)
        {
            // A user without a row is ignored.
            SubscriberItem item = GetSubscriberItem(user);
            if (item is object)
            {
                RemoveSubscriber(item);
            }
        }

        /// <summary>
        /// Returns the row for a status's user and creates it the first time the user is seen; it
        /// returns null when the status or its user is null. A new row goes into All and into each
        /// of the status's groups, and SubscriberItemAdded fires once for it. An existing row is
        /// returned as it is, so group changes in later statuses are not applied.
        /// </summary>
        private SubscriberItem GetOrCreateSubscriber(DispatchSubscriberStatus status)
        {
            if (status is object)
            {
                var user = status.User;

                if (user is object)
                {
                    SubscriberItem item = GetSubscriberItem(user);
                    if (item is null)
                    {
                        item = new SubscriberItem(user);

                        AddSubscriber(AllGroupName, item);
                        var allGroup = base.GetGroupByName(AllGroupName);
                        // Done for every new row, so that the flag set through ShowAllGroup holds
                        // for an All group that did not exist when the flag was set.
                        allGroup.Visible = showAllGroup;

                        // we don't have the GPS spec visible in the all tab, so make sure it's visible if it's licensed
                        var visibilitySpec = GetGPSVisibilitySpec(allGroup.KryptonPage);
                        // The All tab's button is only ever switched on here, never off, and only
                        // when the new user is licensed.
                        if (!visibilitySpec.Visible
                            && this.GPSLicenseManager is object
                            && this.GPSLicenseManager.IsUserLicensed(item.User))
                        {
                            visibilitySpec.Visible = true;
                        }

                        foreach (string group in status.GroupNames)
                        {
                            AddSubscriber(group, item);
                        }

                        // Raised only for newly created rows, after they have joined all their
                        // groups.
                        OnSubscriberItemAdded(item);
                    }

                    return item;
                }
            }

            return null;
        }

        protected void OnSubscriberItemAdded(SubscriberItem item)
        {
            if (SubscriberItemAdded is object)
            {
                SubscriberItemAdded(this, item);
            }
        }

        public SubscriberGPSVisibilityManager GPSVisibilityManager
        {
            get { return gpsVisibilityManager; }
            // Detaching the old manager stops its events from refreshing this view. A null manager
            // is only detached, with no reload, so rows keep their GPS boxes until the next
            // reload.
            set
            {
                // cleanup existing
                if (gpsVisibilityManager is object)
                {
                    gpsVisibilityManager.OnGPSVisibilityChanged -= new System.EventHandler<GPSVisibleChangedEvent>(gpsVisibilityManager_OnGPSVisibilityChanged);
                }

                gpsVisibilityManager = value;
                if (gpsVisibilityManager is object)
                {
                    gpsVisibilityManager.OnGPSVisibilityChanged += new System.EventHandler<GPSVisibleChangedEvent>(gpsVisibilityManager_OnGPSVisibilityChanged);
                    ReloadList();
                }
            }
        }

        /// <summary>
        /// Matches indicators whose Tag is a string equal to the given tag.
        /// </summary>
        private bool ContainsIndicatorWithTag(string tag, IEnumerable<IStatusIndicatorUI> collection)
        {
            foreach (IStatusIndicatorUI indicator in collection)
            {
                var abstractIcon = indicator as AbstractStatusIcon;
                if (abstractIcon.Tag is string)
                {
                    string indicatorTag = (string)abstractIcon.Tag;
                    if (tag == indicatorTag) return true;
                }
            }

            return false;
        }

        private bool IsGPSLicensed(User user)
        {
            return this.GPSLicenseManager is object && this.GPSLicenseManager.IsUserLicensed(user);
        }

        /// <summary>
        /// Rebuilds a row's icons from a status under a lock, so that overlapping updates do not
        /// interleave; the row is refreshed after the lock is released. Receiving wins over
        /// transmitting, while emergency, call alert and GPS add on top, with RenderOrder running
        /// from 0 for GPS to 4 for call alert. Example: a status that is receiving and transmitting
        /// and has an emergency gets the receive and emergency icons, with RenderOrder 1 and 3.
        /// </summary>
        private void UpdateSubscriberItem(SubscriberItem item, DispatchSubscriberStatus status)
        {
            lock (updateItemLock)
            {
                var user = status.User;
                if (user is object)
                {
                    // Keeps the row's user name in step with the latest status.
                    item.User.name = status.User.name;
                }

                // Group entries always get the group image, whatever their availability.
                if (item.User.isGroup)
                {
                    item.Icon = new StatusIndicatorImage(UserGroupImage);
                }
                else
                {
                    // set icon to available(online) or unavailable(offline)
                    if (status.IsAvailable)
                        item.Icon = new StatusIndicatorImage(UserAvailableImage);
                    else
                        item.Icon = new StatusIndicatorImage(UserUnavailableImage);
                }

                // clear our predefined set of indicators
                ClearPredefinedItems(item.StatusIcons);

                // get our customIndicators
                List<IStatusIndicatorUI> customIndicators = new List<IStatusIndicatorUI>();

                // rx or tx take precedence
                if (status.IsReceiving)
                {
                    var indicator = new StatusIndicatorImage(UserRecieveCallImage);
                    indicator.Tag = ReceivingTag;
                    indicator.RenderOrder = 1;
                    customIndicators.Add(indicator);
                }
                else if (status.IsTransmitting)
                {
                    var indicator = new StatusIndicatorImage(UserTransmitCallImage);
                    indicator.Tag = TransmittingTag;
                    indicator.RenderOrder = 2;

                    customIndicators.Add(indicator);
                }

                // next Check for Emergency
                if (status.HasEmergency)
                {
                    var indicator = new StatusIndicatorImage(UserEmergencyImage);
                    indicator.RenderOrder = 3;
                    indicator.Tag = EmergencyTag;
                    customIndicators.Add(indicator);
                }

                // finally check call alert
                if (status.HasCallAlert)
                {
                    var indicator = new StatusIndicatorImage(UserCallAlertImage);
                    indicator.RenderOrder = 4;
                    indicator.Tag = CallAlertTag;
                    customIndicators.Add(indicator);
                }

                // GPS icon isnt in other scenarios -- check GPS visiibility
                if (GPSVisibilityManager is object && !user.isGroup && user.isMototrboRadio && IsGPSLicensed(user))
                {
                    // A GPS box is added only when a manager exists and the user is a licensed
                    // radio rather than a group; the box's state starts from the manager's current
                    // visibility for that user.
                    bool gpsIndicatorExists = ContainsIndicatorWithTag(GPS_TAG, item.StatusIcons);
                    if (!gpsIndicatorExists)
                    {
                        bool isVisible = GPSVisibilityManager.IsVisible(item.User);
                        var visibilityIndicator = new CheckStatusIndicatorUI(GPSVisible, GPSNotVisible, isVisible);
                        visibilityIndicator.RenderOrder = 0;
                        visibilityIndicator.Tag = GPS_TAG;
                        customIndicators.Add(visibilityIndicator);
                    }
                }

                // Inserting at the front keeps the rebuilt indicators ahead of any other icons the
                // row holds.
                item.StatusIcons.InsertRange(0, customIndicators);
            }
            item.Refresh();
        }

        /// <summary>
        /// Removes only indicators tagged with one of the five tags this class sets, and leaves any
        /// other icons on the row.
        /// </summary>
        private void ClearPredefinedItems(List<IStatusIndicatorUI> icons)
        {
            // clear out the "old" predefined items
            var predefinedTags = new string[] { ReceivingTag, TransmittingTag, EmergencyTag, CallAlertTag, GPS_TAG };
            // The matches are collected into an array first, because the list cannot be changed
            // while it is being enumerated.
            var toClear = icons.Where(s => predefinedTags.Contains(s.Tag))
                .ToArray();

            foreach (var clearItem in toClear)
            {
                icons.Remove(clearItem);
            }
        }

        #endregion
    }
}
