/*
 * Drives user-marker animations from a WinForms timer that ticks about every 100 ms on the UI
 * thread. On each tick it measures the real time since the previous tick, advances every animation
 * by that time and drops those that report completion. BlinkIconAnimation uses that time to toggle
 * a marker's visibility and to stop after its duration. The list is guarded by a lock and iterated
 * through a copy, so adding or removing animations during a tick does not disturb the loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using GPSDisplay.MapGUI;

namespace GPSDisplay
{
    /// <summary>
    /// Runs the map's user animations on a UI timer (100 ms): each tick advances them by the time elapsed and drops
    /// the finished ones.
    /// </summary>
    public class UserAnimationGroup : IDisposable
    {
        private readonly List<UserAnimation> animations = new List<UserAnimation>();
        private readonly Timer timer = new Timer();
        private readonly Stopwatch stopwatch = Stopwatch.StartNew();

        public UserAnimationGroup()
        {
            timer.Interval = 100;
            timer.Tick += timer_Tick;
            timer.Start();
        }

        public IEnumerable<UserAnimation> AnimationCopy
        {
            get { lock (animations) return animations.ToArray(); }
        }

        public void Add(UserAnimation animation)
        {
            lock (animations) animations.Add(animation);
        }

        public void Remove(UserAnimation animation)
        {
            // Forcing completion first lets the animation restore its marker, for example making a
            // blinking marker visible, before it leaves the list.
            animation.AnimationForceComplete();
            lock (animations) animations.Remove(animation);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            TimeSpan elapsed = stopwatch.Elapsed;
            // Resetting right after reading makes each tick see only the time since the last one.
            // The first tick also counts the time since construction.
            stopwatch.Reset();
            stopwatch.Start();
            foreach (UserAnimation animation in AnimationCopy)
            {
                animation.Update(elapsed);
                if (animation.AnimationComplete)
                {
                    lock (animations) animations.Remove(animation);
                }
            }
        }

        public void Dispose()
        {
            timer.Dispose();
            lock (animations) animations.Clear();
        }
    }

    /// <summary>
    /// Blinks a user marker (visible/hidden every half second) for a time, then leaves it visible.
    /// </summary>
    public class BlinkIconAnimation : UserAnimation
    {
        private static readonly TimeSpan BLINK = TimeSpan.FromMilliseconds(500);
        private readonly TimeSpan duration;
        private TimeSpan elapsed = TimeSpan.Zero;
        private TimeSpan sinceToggle = TimeSpan.Zero;

        public BlinkIconAnimation(UserMarker marker, TimeSpan duration)
        {
            UserMarker = marker;
            this.duration = duration;
        }

        public static BlinkIconAnimation CreateInfiniteBlink(UserMarker marker)
        {
            // TimeSpan.MaxValue is the value Update checks to skip the duration test, so this
            // blink runs until it is removed or force-completed.
            return new BlinkIconAnimation(marker, TimeSpan.MaxValue);
        }

        public UserMarker UserMarker { get; private set; }
        public bool AnimationComplete { get; private set; }

        public void AnimationForceComplete()
        {
            AnimationComplete = true;
            UserMarker.IsVisible = true;
            Invalidate();
        }

        public void Update(TimeSpan elapsedTime)
        {
            if (AnimationComplete)
                return;
            elapsed += elapsedTime;
            sinceToggle += elapsedTime;
            if (duration != TimeSpan.MaxValue && elapsed >= duration)
            {
                AnimationForceComplete();
                return;
            }
            if (sinceToggle >= BLINK)
            {
                // Resetting to zero drops any excess time. With 100 ms ticks the marker toggles
                // every fifth tick, so a 3-second duration gives about five toggles and the marker
                // ends visible.
                sinceToggle = TimeSpan.Zero;
                UserMarker.IsVisible = !UserMarker.IsVisible;
                Invalidate();
            }
        }

        private void Invalidate()
        {
            if (UserMarker.Map != null)
                UserMarker.Map.Invalidate(UserMarker.InvadateBounds);
        }
    }
}
