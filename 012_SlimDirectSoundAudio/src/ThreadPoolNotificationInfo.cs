using System.Threading;

namespace SlimDirectSoundAudio
{
    /// <summary>
    /// Class wraps information that is needed to cleanup and complete a notification coming from the Windows ThreadPool manager.
    /// </summary>
    internal class ThreadPoolNotificationInfo
    {
        public int ID { get; private set; }
        public RegisteredWaitHandle RegisteredWaitHandle { get; private set; }
        public NotifcationCallbackDel NotifcationCallback { get; private set; }
        public WaitHandle WaitHandle { get; private set; }

        /// <summary>
        /// The pool registration is stored with the event it waits on and the callback it runs, so
        /// one record holds what is needed to finish and unregister a notification.
        /// </summary>
        public ThreadPoolNotificationInfo(int id, RegisteredWaitHandle rwh, NotifcationCallbackDel callback, WaitHandle waitHandle)
        {
            ID = id;
            RegisteredWaitHandle = rwh;
            NotifcationCallback = callback;
            WaitHandle = waitHandle;
        }
    }
}
