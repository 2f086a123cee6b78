using CustomSerializer;
using System.IO;

namespace Shared
{
    /// <summary>
    /// Branding options of our application
    /// </summary>
    public class BrandingOptions
    {
        /// <summary>
        /// Name of application
        /// </summary>
        public string ApplicationName { get; private set; }

        /// <summary>
        /// The dealer part number attached to the branding info
        /// </summary>
        public string PartNumber { get; private set; }

        /// <summary>
        /// Icon of application
        /// </summary>
        public string ApplicationIcon { get; private set; }

        /// <summary>
        /// Directory where we should put our application data (logs, settings, etc)
        /// </summary>
        public string AppDataDir { get; private set; }

        /// <summary>
        /// Default Color Theme
        /// </summary>
        public int ColorTheme { get; private set; }

        /// <summary>
        /// Create a BrandingOptions object. This is where application name and icon string will give the branding info
        /// </summary>
        public BrandingOptions()
        {
            // Empty-string defaults stay in place when the branding file is absent.
            ApplicationName = "";
            PartNumber = "";
            ApplicationIcon = "";
            AppDataDir = "";
            // The file name comes from the "appcfg" key given to the base class below; the
            // serializer decides the actual path.
            BrandingFileSettings bfs = new BrandingFileSettings();

            if (File.Exists(bfs.GetFilename()))
            {
                bfs.LoadSettings();
                ApplicationName = bfs.ApplicationName;
                PartNumber = bfs.PartNumber;
                ApplicationIcon = bfs.ApplicationIcon;
                // ColorTheme is never read from the file, so it stays 0.
                AppDataDir = bfs.AppDataDir;
            }
        }
    }

    /// <summary>
    /// BrandingFileSettings serializeable class containing relevant fields of the branding options.
    /// </summary>
    class BrandingFileSettings : FileSettingsSerializer
    {
        //Primary options start
        public string ApplicationName = ""; //Our application name
        public string PartNumber = ""; //Branded dealer part number		
        public string ApplicationIcon = ""; //Our application icon
        public string AppDataDir = ""; //Our data directory

        //Primary options end

        public BrandingFileSettings()
            : base("appcfg") /* set filename */
        { 
        }
    }
}
