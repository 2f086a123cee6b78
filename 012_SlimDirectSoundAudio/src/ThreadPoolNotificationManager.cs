using System;
using System.Collections.Generic;
using System.Threading;
using SlimDX.DirectSound;

namespace SlimDirectSoundAudio
{
    /// <summary>
    /// Describes a manager class for NotificationMananger objects.
    /// </summary>
    public class ThreadPoolNotificationManager : INotificationManager, IDisposable
    {
        /// <summary>
        /// Shared by every player and recorder that is created without its own manager. It is
        /// created on first access.
        /// </summary>
        private static ThreadPoolNotificationManager singleton;
        public static ThreadPoolNotificationManager Instance
        {
            get{
                if (singleton == null)
                {
                    singleton = new ThreadPoolNotificationManager();
                }
                return singleton;
            }
        }

        /// <summary>
        /// Holds all the handles.
        /// </summary>
        WaitHandle[] waitHandleList = new WaitHandle[0];
        /// <summary>
        /// Holds all data to every NotificationPosition.
        /// </summary>
        Dictionary<NotificationPosition, ThreadPoolNotificationInfo> hash = new Dictionary<NotificationPosition, ThreadPoolNotificationInfo>();

        private WaitOrTimerCallback callbackDel;
        /// <summary>
        /// Gives each registration a sequence number.
        /// </summary>
        private int notificationCounter = 0;

        /// <summary>
        /// Creates an instance of a notification manager using the thread pool
        /// to poll for handles.
        /// </summary>
        private ThreadPoolNotificationManager()
        {
            callbackDel = new WaitOrTimerCallback(ThreadPoolCallback);
        }

        ~ThreadPoolNotificationManager()
        {
            Dispose();
        }

        #region INotificationManager Members

        /// <summary>
        /// Unregisters everything. The keys are copied first because RemoveNotification changes the
        /// dictionary. Notifications can still be added afterwards.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            lock (this)
            {
                var list = new List<NotificationPosition>(hash.Keys);
                foreach (var item in list)
                {
                    RemoveNotification(item);
                }
            }
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <returns></returns>
        public int Count()
        {
            lock (this)
            {
                return hash.Count;
            }
        }

        /// <summary>
        /// Adds and registers a notification with a callback to the default threadpool.
        /// </summary>
        /// <param name="notifyPos">SlimDX DirectSound.NotifyPosition instance.</param>
        /// <param name="callback">The delegate called when the notification is invoked.</param>
        public void AddNotification(NotificationPosition notifyPos, NotifcationCallbackDel callback)
        {
            if (callback == null)
            {
                throw new Exception("Callback cannot be Null");
            }
            if (notifyPos.Event == null)
            {
                throw new Exception("NotificationPosition.Event cannot be Null");
            }
            lock (this)
            {
                // A position may be registered only once, and a second position may not share the
                // same event.
                if (hash.ContainsKey(notifyPos))
                {
                    throw new Exception("NotificationPosition instance already registered");
                }

                //check wether event already exists because it this case the RegisterWaitForHandle throws an ArgumentException
                //which cannot be caught in a managed environment. It will crash totally.
                foreach (var item in hash.Keys)
                {
                    if (item.Event == notifyPos.Event)
                    {
                        throw new Exception("Notification event already exists");
                    }
                }
                // A timeout of -1 waits without limit, and executeOnlyOnce false keeps the wait so
                // the callback runs on every signal. The position comes back as the callback's
                // state.
                var handle = ThreadPool.RegisterWaitForSingleObject(notifyPos.Event, callbackDel,
                notifyPos, -1, false);
                hash[notifyPos] = new ThreadPoolNotificationInfo(notificationCounter++, handle, callback, notifyPos.Event);
            }
        }

        /// <summary>
        /// Removes and unregisters a notification.
        /// </summary>
        /// <param name="notifyPos"></param>
        public void RemoveNotification(NotificationPosition notifyPos)
        {
            lock (this)
            {
                if (hash.ContainsKey(notifyPos))
                {
                    var not = hash[notifyPos];
                    // Removed before unregistering, so a callback already running finds no entry
                    // and does nothing.
                    hash.Remove(notifyPos);
                    not.RegisteredWaitHandle.Unregister(not.WaitHandle);
                }
                else
                {
                    // An unknown position throws. Dispose passes only registered keys.
                    throw new Exception("NotifyPosition not registered");
                }
            }
        }

        #endregion

        /// <summary>
        /// The callback that is invoked if a notification is invoked and using the threadpool.
        /// </summary>
        /// <param name="state">The state object what is the corresponding slimdx.directsound.notificationposition instance.</param>
        /// <param name="executeOnlyOnce">Not used.</param>
        private void ThreadPoolCallback(object state, bool executeOnlyOnce)
        {
            var notifyPos = (NotificationPosition)state;
            ThreadPoolNotificationInfo info = null;
            lock (this)
            {
                if (hash.ContainsKey(notifyPos))
                {                  
                    info = hash[notifyPos];
                }
            }
            // The user callback runs outside the lock, so callbacks for other positions do not
            // queue behind it.
            if (info != null)
            {
                info.NotifcationCallback(notifyPos);
            }
        }
    }
}
