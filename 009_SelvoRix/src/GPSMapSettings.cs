using System.Linq;

namespace SelvoRix
{
    /// <summary>
    /// A class that holds the data contained in the
    /// GPS map settings.
    /// </summary>
    public class GPSMapSettings
    {
        /// <summary>
        /// The map types that can be used.
        /// </summary>
        private MapType[] mapTypes;

        /// <summary>
        /// The selected map type enum.
        /// </summary>
        private MapType selectedMapType;

        /// <summary>
        /// The view presests
        /// </summary>
        private GPSViewPreset[] presets;

        /// <summary>
        /// The distance unit to use.
        /// </summary>
        private DistanceUnit distanceUnit;

        /// <summary>
        /// Creates a new GPSMapSettings with the default settings.
        /// </summary>
        public GPSMapSettings()
            : this(MapType.Google_Map,
                    new MapType[] {
                                        MapType.Google_Map, 
                                        MapType.Google_Hybrid, 
                                        MapType.Google_Satellite 
                    },
                    new GPSViewPreset[]{},
                    DistanceUnit.Mile
                  )
        {
        }

        /// <summary>
        /// Creates a new GPSMAPSettings with the given properties.
        /// </summary>
        /// <param name="selectedMapType">The selected map type.</param>
        /// <param name="mapTypes">The available map types to be selected from.</param>
        ///<param name="presets">The GPSViewPreset presets to use.</param>
        /// <param name="distanceUnit">The distance unit to use.</param>
        public GPSMapSettings(MapType selectedMapType, MapType[] mapTypes, GPSViewPreset[] presets,
                                DistanceUnit distanceUnit)
        {
            // The arrays are stored as given without a copy, and nothing checks that
            // selectedMapType is one of mapTypes.
            this.MapTypes = mapTypes;
            this.SelectedMapType = selectedMapType;
            this.ViewPresets = presets;
            this.DistanceUnit = distanceUnit;
        }

        /// <summary>
        /// The map types that can be selected from.
        /// </summary>
        public MapType[] MapTypes
        {
            // Returns the stored array, so a caller that writes into it changes these settings.
            get { return mapTypes; }
            private set { mapTypes = value; }
        }

        /// <summary>
        /// The selected map type.
        /// </summary>
        public MapType SelectedMapType
        {
            get { return selectedMapType; }
            private set { selectedMapType = value; }
        }

        /// <summary>
        /// The presets for this map.
        /// </summary>
        public GPSViewPreset[] ViewPresets
        {
            get { return presets; }
            private set { presets = value; }
        }

        /// <summary>
        /// The distance unit to use.
        /// </summary>
        public DistanceUnit DistanceUnit
        {
            get { return distanceUnit; }
            private set { distanceUnit = value; }
        }
    }
}
