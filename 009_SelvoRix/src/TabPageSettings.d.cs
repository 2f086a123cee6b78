/*
 * Describes one tab page: its name, its page type, its GPS map options, and the gateways placed on
 * it.
 */
using System;
using System.Collections.Generic;

namespace SelvoRix
{
    [Serializable]
    public class TabPageSettings
    {
        public string name = "";
        public TabPageType pageType = TabPageType.VOICE;
        public GPSTabPageSettings gpsTabSettings = new GPSTabPageSettings();
        /// <summary>
        /// Has no initializer, so this list is null until it is set.
        /// </summary>
        public List<GatewayReferenceSettings> gatewayReferences;
    }

    [Serializable]
    public class GPSTabPageSettings
    {
        public List<string> availablePresetNames = new List<string>();
        public List<MapType> availableMapTypes = new List<MapType>();
        /// <summary>
        /// Null means no starting preset has been chosen.
        /// </summary>
        public string startingPresetName = null;
        public MapType startingMapType;
    }
}
