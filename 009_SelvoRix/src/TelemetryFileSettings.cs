using System;                         
using System.Collections.Generic;
using System.Linq;

namespace SelvoRix
{
    /// <summary>
    /// Holds the settings for multiple TelemetryDeviceSettings.
    /// </summary>
    [Serializable]
    public class TelemetryFileSettings
    {
        /// <summary>
        /// The array used to hold the devices that will be polled
        /// for telemetry data.
        /// </summary>
        public TelemetryDeviceSettings[] controllers;

        /// <summary>
        /// The array used to hold the Digital Pin control config
        /// options that will be used.
        /// </summary>
        public DigitalPinControlConfig[] digitalPinConfig;

        /// <summary>
        /// Guards the swaps of both arrays; the arrays themselves are replaced on each change.
        /// </summary>
        private readonly object settingsLock = new object();

        /// <summary>
        /// Creates a new TelemetryFileSettings set.
        /// </summary>
        public TelemetryFileSettings() : this(new TelemetryDeviceSettings[0], new DigitalPinControlConfig[0])
        {
        }

        /// <summary>
        /// Finds the corresponding TelemetryDeviceSettings for the given 
        /// uniqueID.
        /// </summary>
        /// <param name="uniqueID">The id to search for.</param>
        /// <returns>A TelemetryDeviceSettings if it exists, null otherwise.</returns>
        public TelemetryDeviceSettings findDevice(string uniqueID)
        {
            // Compares IDs with ordinal string equality; the first match is returned, and a null
            // uniqueID matches only a device whose ID is also null.
            foreach (TelemetryDeviceSettings settings in controllers)
            {
                if (settings.uniqueID == uniqueID)
                {
                    return settings;
                }
            }

            return null;
        }

        /// <summary>
        /// Creates a new TelemetryFileSettings for the given controllers and config.
        /// </summary>
        /// <param name="settings">The device settings to use.</param>
        /// <param name="digitalPinConfig">The digital pin config to use.</param>
        public TelemetryFileSettings(TelemetryDeviceSettings[] settings, DigitalPinControlConfig[] digitalPinConfig)
        {
            // Both arrays must be non-null. Empty arrays are accepted and give a set with no
            // devices or pin configs.
            if (settings == null)
            {
                throw new ArgumentNullException("Pin settings can't be null.");
            }
            if (digitalPinConfig == null)
            {
                throw new ArgumentNullException("Digital pin config cannot be null.");
            }

            this.digitalPinConfig = digitalPinConfig;
            // Gives controllers a non-null array before the property setter below replaces it.
            this.controllers = new TelemetryDeviceSettings[0];

            // Copies the caller's array, so later changes to it do not reach these settings.
            PinControllerSettings = new List<TelemetryDeviceSettings>(settings);

        }

        /// <summary>
        /// Removes The given value from an array of the given type.
        /// </summary>
        /// <typeparam name="T">The type of array to remove the value from.</typeparam>
        /// <param name="value">The value to remove.</param>
        /// <param name="ary">The ary to remove it from.</param>
        /// <returns>An array containing all of the items in ary, except for value.</returns>
        private T[] removeFromArray<T>(T value, T[] ary)
        {
            // Removes only the first item that equals value; when nothing matches, the result has
            // the same items as before.
            List<T> tmp = new List<T>(ary);
            tmp.Remove(value);
            return tmp.ToArray();
        }

        /// <summary>
        /// Adds the given value to an array of the given type.
        /// </summary>
        /// <typeparam name="T">The type of array.</typeparam>
        /// <param name="value">The value to add.</param>
        /// <param name="ary">The original array.</param>
        /// <returns>An array containing all of the items in ary, plus value.</returns>
        private T[] addToArray<T>(T value, T[] ary)
        {
            // Duplicates are not checked, so adding the same value twice stores it twice.
            List<T> tmp = new List<T>(ary);
            tmp.Add(value);
            return tmp.ToArray();
        }

        /// <summary>
        /// Removes the DigitalPinControlConfig from the array.
        /// </summary>
        /// <param name="config">The DigitalPinControlConfig to remove.</param>
        public void RemoveDigitalPinConfig(DigitalPinControlConfig config)
        {
            lock (settingsLock)
            {
                digitalPinConfig = removeFromArray(config, digitalPinConfig);
            }
        }

        /// <summary>
        /// Removes The TelemetryDeviceSettings from the array.
        /// </summary>
        /// <param name="settings">The TelemetryDevieSettings to remove.</param>
        public void RemoveTelemetryDeviceSettings(TelemetryDeviceSettings settings)
        {
            lock (settingsLock)
            {
                controllers = removeFromArray(settings, controllers);
            }
        }
        /// <summary>
        /// Gets or sets the pin controller settings.
        /// </summary>
        public List<TelemetryDeviceSettings> PinControllerSettings
        {
            // Returns a copy; changing the list does not change the stored devices until it is
            // assigned back.
            get { return new List<TelemetryDeviceSettings>(controllers); }                                  
            set
            {
                // The new value is copied before the lock so the lock is held only for the field
                // swap; a null value throws here.
                List<TelemetryDeviceSettings> tmp = new List<TelemetryDeviceSettings>(value);
                lock (settingsLock)
                {
                    controllers = tmp.ToArray();
                }
            }
        }

        /// <summary>
        /// Adds a single TelemetryDeviceSettings to the controllers array.
        /// </summary>
        /// <param name="settings">The settings to add.</param>
        public void AddTelemetryDeviceSettings(TelemetryDeviceSettings settings)
        {
            lock (settingsLock)
            {
                controllers = addToArray(settings, controllers);
            }
        }

        /// <summary>
        /// Adds a single DigitalPinControlConfig to the digitalPinConfig array.
        /// </summary>
        /// <param name="digitalPinControl">The config to add.</param>
        public void AddDigitialPinSettings(DigitalPinControlConfig digitalPinControl)
        {
            lock (settingsLock)
            {
                digitalPinConfig = addToArray(digitalPinControl, digitalPinConfig);
            }
        }
    }
}
