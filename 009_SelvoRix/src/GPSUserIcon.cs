using System;

namespace SelvoRix
{
    /// <summary>
    /// Holds information about an Icon that can be used to
    /// be placed for a GPS coordinate.
    /// </summary>
    [Serializable]
    public class GPSUserIcon
    {
        /// <summary>
        /// The string path for the icon image file.
        /// </summary>
        public string path;

        /// <summary>
        /// The anchorx point for the upper left point of the icon.
        /// </summary>
        public int anchorx;

        /// <summary>
        /// The anchory point for the upper left point of the icon.
        /// </summary>
        public int anchory;

        /// <summary>
        /// Creates a new GPSUserIcon with an empty path, and the
        /// top left corner for the anchor.
        /// </summary>
        public GPSUserIcon() : this("", 0, 0){}

        /// <summary>
        /// Creates a new GPSUserIcon with the given parameters.
        /// </summary>
        /// <param name="path">The path for the icon image file.</param>
        /// <param name="anchorx">The anchor x point.</param>
        /// <param name="anchory">The anchor y point.</param>
        public GPSUserIcon(string path, int anchorx, int anchory)
        {
            // Path may be empty but not null.
            if (path == null)
            {
                throw new ArgumentNullException("Path cannot be null.");
            }
            // Anchor values are stored as given, and negative offsets are accepted.
            this.path = path;
            this.anchorx = anchorx;
            this.anchory = anchory;
        }
    }
}
