using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GPSDisplay.MapGUI;

namespace GPSDisplay
{
    public partial class GPSMapControl
    {
        /// <summary>
        /// Hover: the top visible user under the cursor becomes the hovered user, named in the map's tooltip; off any
        /// user, the hover and the tooltip clear (the pattern of ImageOverlayEdit.map_MouseMove).
        /// </summary>
        private void map_MouseMove(object sender, MouseEventArgs e)
        {
            Point mousePoint = localizeMousePoint(e.X, e.Y);
            UserMarker top = null;
            foreach (UserMarker marker in HitTestUsers(mousePoint.X, mousePoint.Y))
            {
                if (marker.IsVisible && (top == null || marker.ZOrder > top.ZOrder))
                    top = marker;
            }
            HoveredUser = top == null ? null : top.GPSUser.User;
            string text = top == null ? "" : top.GPSUser.User.ToString();
            if (tooltip.GetToolTip(map) != text)
                tooltip.SetToolTip(map, text);
        }
    }
}
