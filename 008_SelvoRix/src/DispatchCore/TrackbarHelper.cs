using System;
using ComponentFactory.Krypton.Toolkit;

namespace DispatchCore
{
    /// <summary>A track bar's position as a fraction of its range: 0 at Minimum, 1 at Maximum.</summary>
    public static class TrackbarHelper
    {
        /// <summary>The fraction is clamped to 0..1 and rounded to the nearest step.</summary>
        public static void SetTrackbarFromPercent(KryptonTrackBar trackBar, float percent)
        {
            percent = Math.Max(0, Math.Min(1, percent));
            trackBar.Value = trackBar.Minimum + (int)Math.Round((trackBar.Maximum - trackBar.Minimum) * percent);
        }

        /// <summary>0 when the range is empty.</summary>
        public static float GetPercentFromTrackbar(KryptonTrackBar trackBar)
        {
            int range = trackBar.Maximum - trackBar.Minimum;
            return range > 0 ? (float)(trackBar.Value - trackBar.Minimum) / range : 0;
        }
    }
}
