using System;
using System.Threading;
using System.Collections.Generic;
using SlimDX.DirectSound;

namespace SlimDirectSoundAudio
{
    /// <summary>
    /// Implements a Sound notification manager that sleeps until one of its notifications fire.
    /// Each instance of this class runs its own thread.
    /// This manager can waitfor at most 64 waithandles (meaning 63 notification positions).
    /// If you need more, you'll have to create additional instances of this manager.
    /// </summary>
    public class DedicatedThreadNotificationManager : INotificationManager, IDisposable
    {
        private Thread thread = null;
        private bool isDisposed = false;
        
        //Not included in the notifications
        private AutoResetEvent stopWaitSignal = new AutoResetEvent(false);
        /// <summary>
        /// Index 0 of the wait list is always stopWaitSignal. WaitAny returning 0 means reload the
        /// lists or exit, not that a marker was reached.
        /// </summary>
        private const int STOP_WAIT_SIGNAL = 0;

        private WaitHandle[] waitHandleList = new WaitHandle[0];
        private NotificationPosition[] notifyPosList = new NotificationPosition[0];
        /// <summary>
        /// WaitAny accepts at most 64 handles and one is taken by stopWaitSignal. That leaves 63
        /// markers, so the check in AddNotification throws on the 64th.
        /// </summary>
        const int MAX_WAIT_HANDLES = 64;

        private Dictionary<NotificationPosition, Container> hash = new Dictionary<NotificationPosition, Container>();

        //A thread that loops and waits for one of its notifypositions to fire, and a callback must be registered
        public DedicatedThreadNotificationManager()
        {
            thread = new Thread(RunThread);
            thread.IsBackground = true;
            thread.Start();
        }

        ~DedicatedThreadNotificationManager() { Dispose(); }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            // isDisposed must be set before signalling, so the woken thread leaves its loop and
            // Join can return.
            isDisposed = true;
            stopWaitSignal.Set();
            thread.Join();
            hash.Clear();
            notifyPosList = null;
            waitHandleList = null;
        }

        public int Count()
        {
            lock (this)
            {
                return hash.Count;
            }
        }
        #region Internals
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
            //If another thread calls AddNotification or RemoveNotification while in the middle of updating the lists, we must lock 
            lock (this)
            {
                if (hash.Count >= MAX_WAIT_HANDLES - 1)
                {
                    throw new Exception("Maximum notifications has been reached with this thread.");
                }
                if (hash.ContainsKey(notifyPos))
                {
                    throw new Exception("NotifyPosition already exists");
                }

                Container container = new Container(callback);
                hash[notifyPos] = container;

                // UpdateLists takes the same lock again. This is allowed because Monitor locks are
                // re-entrant on the owning thread.
                UpdateLists();
            }
        }

        private void UpdateLists()
        {
            //Waithandles to notify the thread of
            List<WaitHandle> waitHandleList = new List<WaitHandle>();
            List<NotificationPosition> posList = new List<NotificationPosition>();

            //Update the new list to be used by the other thread
            lock (this)
            {
                //Will not sleep for the 0th index
                posList.Add(new NotificationPosition());
                //Must always include a waits with a waithandle that can figure out to do work
                waitHandleList.Add(stopWaitSignal);

                foreach(NotificationPosition notifyPos in hash.Keys)
                {
                    posList.Add(notifyPos);
                    waitHandleList.Add(notifyPos.Event);
                }

                // New arrays replace the old ones instead of being changed in place. The worker
                // thread keeps using the consistent pair it copied until it reloads.
                this.waitHandleList = waitHandleList.ToArray();
                this.notifyPosList = posList.ToArray();
            }

            //Signal to the thread that the waitHandle list has been updated
            stopWaitSignal.Set();//The thread picks this up, and then calls WaitAny in a loop
        }

        public void RemoveNotification(NotificationPosition notifyPos)
        {
            lock (this)
            {
                if (!hash.ContainsKey(notifyPos))
                {
                    throw new Exception("NotifyPosition not registered");
                }
                hash.Remove(notifyPos);

                UpdateLists();
            }
        }

        private void RunThread()
        {
            while (!isDisposed)
            {
                WaitHandle[] waitList = null;
                NotificationPosition[] posList = null;
                lock (this)
                {
                    waitList = this.waitHandleList;
                    posList = this.notifyPosList;
                }

                //Can be called from a different thread that updates the list as soon it's unlocked
                if (waitList.Length > 0)
                {
                    // A Set on stopWaitSignal wakes this call. The current pair is only read again
                    // after that.
                    int waitIndex = WaitHandle.WaitAny(waitList);//Blocks. When either are called, this function returns
                    if (waitIndex != STOP_WAIT_SIGNAL && waitIndex != WaitHandle.WaitTimeout)//We don't want to return the stopevent, that really doesn't need a callback i think.
                    {
                        if (waitIndex < posList.Length)
                        {
                            //Call callback
                            Container container = null;
                            var notifyPos = posList[waitIndex];
                            // The marker may have been removed after the snapshot was taken, so
                            // its callback is looked up again and skipped if it is gone.
                            lock (this)
                            {
                                if (hash.ContainsKey(notifyPos))
                                {
                                    container = hash[notifyPos];
                                }
                            }
                            if (container != null)
                            {
                                // The callback runs outside the lock, so other threads can add or
                                // remove markers while it executes.
                                container.Callback(notifyPos);
                            }
                        }
                    }
                }
                else
                {
                    //This may seem unnecessary but the whole notification process will not function without it.

                    //There are no waithandles registered yet
                    stopWaitSignal.WaitOne();

                }
            }    
        }
        #endregion
    }

    /// <summary>
    /// Dictionary value holding the callback registered for one notification position.
    /// </summary>
    class Container
    {
        public NotifcationCallbackDel Callback { get; private set; }
        public Container(NotifcationCallbackDel callback)
        {
            this.Callback = callback;
        }
    }
}
