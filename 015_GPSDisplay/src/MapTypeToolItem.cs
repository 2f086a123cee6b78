/*
 * Menu entry for one map type, labelled with the enum name with underscores turned into spaces, so
 * Google_Satellite shows as "Google Satellite". Clicking it sets the map control's provider to the
 * one MapTypeUtil returns for that type.
 */
using System;
using SelvoRix;
using ComponentFactory.Krypton.Toolkit;
using GMap.NET.WindowsForms;

namespace GPSDisplay
{
    public class MapTypeToolItem : KryptonContextMenuItem
    {
        public MapType mapType;
        private GMapControl gpsControl;

        public MapTypeToolItem(MapType mapType, GMapControl gpsControl)
        {
            this.gpsControl = gpsControl;
            this.mapType = mapType;
            string name = mapType.ToString();
            name = name.Replace("_", " ");
            this.Text = name;
            this.Click += MapTypeToolItem_Click;
        }

        protected virtual void MapTypeToolItem_Click(object sender, EventArgs e)
        {
            this.gpsControl.MapProvider = MapTypeUtil.GetMapProviderFor(mapType);
        }
    }

}
