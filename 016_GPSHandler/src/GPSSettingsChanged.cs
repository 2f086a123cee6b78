using SelvoRix;

namespace GPSHandler
{
    /// <summary>
    /// Invoked when the GPS settings have been altered.
    /// </summary>
    /// <param name="newSettings">The new gps settings (the current active settings)</param>
    /// <param name="oldSettings">The old gps settings (the settings that are no longer in affect)</param>
    public delegate void GPSSettingsChanged(GPSFileSettings newSettings, GPSFileSettings oldSettings);
}
