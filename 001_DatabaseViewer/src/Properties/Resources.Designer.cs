namespace DatabaseViewer.Properties {
    /// <summary>
    ///   The viewer's images (blank placeholders: the art is not in the tree).
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DatabaseViewer.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap open {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("open", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap export {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("export", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap exit {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("exit", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap magnifying {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("magnifying", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap btnTimeIntervalSelector {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("btnTimeIntervalSelector", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap btnSmallTimeIntervalSelector {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("btnSmallTimeIntervalSelector", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap btnNotesOnly {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("btnNotesOnly", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap sound {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("sound", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap emerg2 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("emerg2", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap btnAlert {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("btnAlert", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap btnGPS {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("btnGPS", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap text_msg {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("text_msg", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap left_arrow {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("left_arrow", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap arrow {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("arrow", resourceCulture))); }
        }
    }
}
