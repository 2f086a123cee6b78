using System;
using SlimDX.DirectSound;

namespace SlimDirectSoundAudio
{
    /// <summary>
    /// Classes implementing this class allow multple buffer slots in a circular buffer to be filled at once,
    /// which allows the upstream callback to be passed matadata to determine easier which buffer slot(s) are free.
    /// </summary>
    /// <param name="notifyPos">The meta data what caused this callback</param>
    public delegate void NotifcationCallbackDel(NotificationPosition notifyPos);

    /// <summary>
    /// Add and Remove may throw on bad or repeated input. NotificationPositionCollection depends on
    /// that to undo partial registration, and ignores errors during removal.
    /// </summary>
    public interface INotificationManager : IDisposable
    {
        void AddNotification(NotificationPosition notifyPos, NotifcationCallbackDel callback);
        void RemoveNotification(NotificationPosition notiftPos);
        int Count();
    }
}
