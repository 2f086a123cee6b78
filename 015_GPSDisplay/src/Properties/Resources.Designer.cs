namespace GPSDisplay.Properties {
    /// <summary>
    ///   The map's images (blank placeholders: the art is not in the tree).
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("GPSDisplay.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap bullet_black_grad {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("bullet_black_grad", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap road {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("road", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap image_missing {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("image_missing", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap map {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("map", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap zoom_in {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("zoom_in", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap zoom_in_small {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("zoom_in_small", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap zoom_out {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("zoom_out", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap zoom_out_small {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("zoom_out_small", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap text_msg_icon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("text_msg_icon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap lightning2 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("lightning2", resourceCulture))); }
        }
    }
}
