using System;
using System.Drawing;

namespace Selravel.Util
{
    public static class GUIPaint
    {
        /// <summary>
        /// The colour with each channel scaled by (1 - amount): 0.5 gives half as bright.
        /// </summary>
        public static Color DarkenColor(Color color, double amount)
        {
            double f = Math.Max(0, Math.Min(1, 1 - amount));
            return Color.FromArgb(color.A, (int)(color.R * f), (int)(color.G * f), (int)(color.B * f));
        }
    }
}
