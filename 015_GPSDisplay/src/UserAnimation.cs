/*
 * Contract for a time-driven animation applied to one UserMarker. Update advances it by elapsed
 * time, and AnimationForceComplete ends it at once.
 */
using System;
using GPSDisplay.MapGUI;

namespace GPSDisplay
{
    public interface UserAnimation
    {
        UserMarker UserMarker { get; }
        bool AnimationComplete { get; }
        void AnimationForceComplete();
        void Update(TimeSpan elapsedTime);
    }
}
