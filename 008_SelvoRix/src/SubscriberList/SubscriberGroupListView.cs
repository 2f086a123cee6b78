using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Navigator;
using Selravel.DispatchCore.UI.Subscribers.SubscriberList;
using TurboVUi;

namespace SubscriberListControl
{
    public delegate void SubscriberGroupDel(SubscriberGroup group);

    /// <summary>A named tab of a SubscriberGroupListView and the list it shows.</summary>
    public class SubscriberGroup
    {
        private readonly SubscriberGroupListView owner;
        private bool visible = true;

        internal SubscriberGroup(SubscriberGroupListView owner, string name)
        {
            this.owner = owner;
            Name = name;
            SubscriberListView = new SubscriberListView { Dock = DockStyle.Fill };
            KryptonPage = new KryptonPage { Text = name };
            KryptonPage.Controls.Add(SubscriberListView);
        }

        public string Name { get; private set; }
        public KryptonPage KryptonPage { get; private set; }
        public SubscriberListView SubscriberListView { get; private set; }

        /// <summary>Whether the group has a tab.</summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                owner.LayoutTabs();
            }
        }
    }

    /// <summary>
    /// Subscribers in groups, one navigator tab per group (created by the first subscriber added to it, removed with
    /// its last one), tabs ordered by GroupOrderList. Changes made from another thread run on the control's thread.
    /// </summary>
    public class SubscriberGroupListView : UserControl
    {
        private readonly KryptonNavigator navigator = new KryptonNavigator { Dock = DockStyle.Fill };
        private readonly List<SubscriberGroup> groups = new List<SubscriberGroup>();
        private readonly Dictionary<User, SubscriberItem> items = new Dictionary<User, SubscriberItem>();
        private string[] groupOrder = new string[0];

        /// <summary>The search results and their page (not a group).</summary>
        protected SubscriberListView searchList = new SubscriberListView { Dock = DockStyle.Fill };
        protected KryptonPage searchListPage = new KryptonPage { Text = "Search" };

        public event SubscriberGroupDel OnGroupCreated;
        public event SubscriberGroupDel OnGroupRemoved;

        public SubscriberGroupListView()
        {
            searchListPage.Controls.Add(searchList);
            Controls.Add(navigator);
        }

        private void OnUIThread(MethodInvoker change)
        {
            if (IsHandleCreated && InvokeRequired) Invoke(change);
            else change();
        }

        public SubscriberGroup GetGroupByName(string name)
        {
            lock (groups) return groups.FirstOrDefault(g => g.Name == name);
        }

        public SubscriberGroup[] GetAllGroups()
        {
            lock (groups) return groups.ToArray();
        }

        public SubscriberItem GetSubscriberItem(User user)
        {
            SubscriberItem item;
            lock (items) return items.TryGetValue(user, out item) ? item : null;
        }

        /// <summary>Adds the item to the group, creating the group (and its tab) when it is new.</summary>
        public void AddSubscriber(string groupName, SubscriberItem item)
        {
            OnUIThread(delegate
            {
                lock (items) items[item.User] = item;
                SubscriberGroup group = GetGroupByName(groupName);
                if (group == null)
                {
                    group = new SubscriberGroup(this, groupName);
                    lock (groups) groups.Add(group);
                    if (OnGroupCreated != null) OnGroupCreated(group);
                    LayoutTabs();
                }
                group.SubscriberListView.Add(item);
            });
        }

        /// <summary>Takes the item out of every group; a group left empty is removed.</summary>
        public void RemoveSubscriber(SubscriberItem item)
        {
            OnUIThread(delegate
            {
                lock (items) items.Remove(item.User);
                foreach (SubscriberGroup group in GetAllGroups())
                {
                    group.SubscriberListView.Remove(item);
                    if (group.SubscriberListView.GetAllSubscribers().Length == 0) RemoveGroup(group);
                }
                LayoutTabs();
            });
        }

        public void ClearSubscribersAndGroups()
        {
            OnUIThread(delegate
            {
                lock (items) items.Clear();
                foreach (SubscriberGroup group in GetAllGroups())
                {
                    group.SubscriberListView.Clear();
                    RemoveGroup(group);
                }
                LayoutTabs();
            });
        }

        private void RemoveGroup(SubscriberGroup group)
        {
            lock (groups) groups.Remove(group);
            if (OnGroupRemoved != null) OnGroupRemoved(group);
        }

        /// <summary>Tab order by name; groups not named follow, in the order they were created.</summary>
        public string[] GroupOrderList
        {
            get { return groupOrder; }
            set
            {
                groupOrder = value ?? new string[0];
                LayoutTabs();
            }
        }

        /// <summary>Redraws every group's list.</summary>
        protected virtual void UpdateAllGroups()
        {
            foreach (SubscriberGroup group in GetAllGroups()) group.SubscriberListView.Invalidate();
        }

        internal void LayoutTabs()
        {
            OnUIThread(delegate
            {
                KryptonPage[] pages = GetAllGroups().Where(g => g.Visible)
                    .OrderBy(g => Array.IndexOf(groupOrder, g.Name) < 0 ? int.MaxValue : Array.IndexOf(groupOrder, g.Name))
                    .Select(g => g.KryptonPage).ToArray();
                if (pages.SequenceEqual(navigator.Pages)) return;
                KryptonPage selected = navigator.SelectedPage;
                navigator.Pages.Clear();
                navigator.Pages.AddRange(pages);
                if (pages.Contains(selected)) navigator.SelectedPage = selected;
            });
        }
    }
}
