using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace GPSDisplay.MapGUI
{
    /// <summary>
    /// Sorts iRenderables by
    ///     - ZOrder first, and then by:
    ///     - Anchoring from the bottom left.  This is to ensure markers that are higher up on the screen
    ///       do not markers that overlap them.
    /// </summary>
    public class DefaultRenderableSorter : IComparer<IRenderable>
    {
        /// <summary>
        /// Orders by ZOrder ascending, then by the top of the bounds, then by the left edge. Items
        /// sorted first are drawn first. An item at Y 100 is drawn before one at Y 150, so the
        /// lower one overlaps it.
        /// </summary>
        public int Compare(IRenderable r1, IRenderable r2)
        {
            //Compare them based on z order first
            if (r1.ZOrder == r2.ZOrder)
            {
                // Bounds are computed on every comparison, which for some items means a map
                // projection each time.
                Rectangle b1 = r1.InvadateBounds;
                Rectangle b2 = r2.InvadateBounds;
                    
                //Then compare them by anchoring from bottome left
                int offset = b1.Y.CompareTo(b2.Y);               
                if (offset == 0)
                {
                    int second = b1.X.CompareTo(b2.X);
                    if (second == 0)
                    {
                        // List.Sort is not stable, so items with equal keys may swap places
                        // between renders.
                        return 0;
                    }
                    else
                    {
                        return second;
                    }
                }
                else
                {
                    return offset;
                }
            }
            else
            {
                return r1.ZOrder.CompareTo(r2.ZOrder);
            }

        }
    }
}
