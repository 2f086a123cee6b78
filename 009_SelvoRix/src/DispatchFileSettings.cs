using System;
using System.Collections.Generic;
using System.Net.Sockets;
using CustomSerializer;

namespace SelvoRix {
    /// <summary>
    /// Root settings saved to the file at path. It nests the GPS, telemetry, general, action and
    /// contact settings.
    /// </summary>
    [Serializable]
    public class DispatchFileSettings : FileSettingsSerializer {

        public bool passwordRequired;
        public string password;
        public List<GatewayConnectionSettings> gateways;
        public bool maximized = true;
        public int left = 0;
        public int top = 0;
        public int width = 0;
        public int height = 0;

        /// <summary>
        /// Created with defaults. LoadSettings clears its collections before reading the file.
        /// </summary>
        public GPSFileSettings gpsSettings = new GPSFileSettings();
        public TelemetryFileSettings telemetrySettings = new TelemetryFileSettings();
        public GeneralSettings settings = new GeneralSettings();

        public ActionsSettings Actions = new ActionsSettings();
        public ContactSettings ContactSettings = new ContactSettings();
        public List<TabPageSettings> tabPages;
        public USBHidButtonConfig[] UsbHidButtonConfig = new USBHidButtonConfig[] { };


        /// <summary>
        /// Button Configuration
        /// </summary>
        /// 
        public ToolbarButtonConfig[] ToolbarButtons = new ToolbarButtonConfig[] { };

        /// <summary>
        /// Button Visibility
        /// </summary>
        /// 
        public ToolbarButtonVisibility MapButtonVisibility = ToolbarButtonVisibility.Always;
        public ToolbarButtonVisibility ReportButtonVisibility = ToolbarButtonVisibility.Always;
        public ToolbarButtonVisibility ArchiveViewerButtonVisibility = ToolbarButtonVisibility.Always;



        



        public DispatchFileSettings(string path)
            : base(path) {

        }

        /// <summary>
        /// Replaces each gateway address found in prevAddresses with the entry at the same index in
        /// newAddresses. The loop bound of 4 matches the length of both arrays.
        /// </summary>
        public void ConvertOldDemoAddressToNewDemoAddress() {
            string[] prevAddresses = new string[] { "203.0.113.1:48222", "203.0.113.2:48222", "203.0.113.3:48222", "203.0.113.4:48222" };
            string[] newAddresses = new string[] { "203.0.113.11:48222", "203.0.113.12:48222", "203.0.113.13:48222", "203.0.113.14:48222" };


            // When gateways is null, nothing is changed.
            if (this.gateways != null) {
                foreach (GatewayConnectionSettings set in this.gateways) {
                    for (int i = 0; i < 4; ++i) {
                        if (set.address == prevAddresses[i]) {
                            set.address = newAddresses[i];
                        }
                    }

                }
            }
        }

        /// <summary>
        /// The order matters here. Defaults are cleared first so that loaded values are not mixed
        /// with them; with no file nothing is read, so the defaults stay. Old map types are
        /// upgraded only after the file has been read.
        /// </summary>
        public void LoadSettings() {
            if (System.IO.File.Exists(this.GetFilename()))
                this.gpsSettings.ClearDefaults();
            base.LoadSettings();
            this.gpsSettings.UpdateOldData();
        }


    }

    /// <summary>
    /// Titlebar colours, panel options, queue timing and the list of dispatch users.
    /// </summary>
    [Serializable]
    public class GeneralSettings {

        public System.Drawing.Color selectRadioTitlebar = System.Drawing.Color.Orange;
        public System.Drawing.Color unselectRadioTitlebar = System.Drawing.Color.LightGray;

        public HistoryPanelSettings historyPanelSettings = new HistoryPanelSettings();
        public SubscriberPanelSettings subscriberPanelSettings = new SubscriberPanelSettings();

        /// <summary>
        /// Proxy Settings
        /// </summary>
        public ProxySettings ProxySettings = new ProxySettings();
        /// <summary>
        /// Seconds to retry a disabled request if a queue state doesn't update.
        /// </summary>
        public int disableQueueTimeout = 10;
        /// <summary>
        /// Seconds are not stated for this field. Only disableQueueTimeout and
        /// emergencyQueueTimeout are described as seconds.
        /// </summary>
        public int streamTransmitExpiration = 5;
        public QueuedAudioStreamInteruptAction queuedAudioStreamInteruptAction = QueuedAudioStreamInteruptAction.RetryEntireStream;
        public int maxQueuedStreamsPerRadio = 10;

        public bool ruthlessPremption = true;
        public int maxSimultaneousTransmittingQueues = 10;

        /// <summary>
        /// How long to wait till emergency can be retried. -- Normally 60 seconds.
        /// </summary>
        public int emergencyQueueTimeout = 60;

        /// <summary>
        /// Lock selected channels
        /// </summary>
        public bool LockSelectedChannels = false;

        /// <summary>
        /// Deselect channels for Tab Pages that aren't in view.
        /// </summary>
        public bool UnselectChannelsForNonVisibleTabPages = false;

        /// <summary>
        /// Should Hide Minimize, Maximize, and Close buttons.
        /// </summary>
        public bool HideMinMaxCloseButtons = false;

        //History Logging
        
        public DBSettings HistoryLogging = new DBSettings();

        /// <summary>
        /// How long to wait until debouncing a tone button (tone shows press, and unpress) in miliseconds.
        /// </summary>
        public int ButtonDebounceTimeMs = 500;

        public EmergencyClearedOpt emergencyClearedAction = EmergencyClearedOpt.None;

        public string[] DispatchUsers = {"Default"};

    }

    [Serializable]
    public class DBSettings {
        public bool Enabled = false;
        public string Path = "";
    }

    [Serializable]
    public class LayoutSettings {

    }

    [Serializable]
    public class LatLngRegion {
        public double Lat;
        public double Lng;
        public double LngWidth;
        public double LatHeight;

        public LatLngRegion() { }

        public LatLngRegion(double lat, double lng, double lngWidth, double latHeight) {
            this.Lat = lat;
            this.Lng = lng;
            this.LngWidth = lngWidth;
            this.LatHeight = latHeight;
        }

    }

    [Serializable]
    public class SubscriberPanelSettings {
        /// <summary>
        /// Timeout in Minutes.
        /// </summary>
        public int userAvailabilityTimeout = 30;

        public bool showGPSLocate = true;
        public bool showShowOnMap = true;

        public bool showRadioCheck = true;
        public bool showCallAlert = true;
        public bool showRemoteMonitor = true;
        public bool showRemoteEnable = true;
        public bool showRemoteDisable = true;
        public bool showAllGroup = true;
        public bool showPTT = true;

    }

    [Serializable]
    public class HistoryPanelSettings {
        public int MaxHistoryItems = 50;
        public HistoryPanelColumn[] columns = new HistoryPanelColumn[] { };
    }

    [Serializable]
    public class HistoryPanelColumn {
        public string Name = "";
        public int Width = 20;
        public bool Visible = true;
    }



    
    


    /// <summary>
    /// USB Hid Button Configuration
    /// </summary>
    [Serializable]
    public class USBHidButtonConfig {

        /// <summary>
        /// USB VID of Device
        /// </summary>
        public int vid = 0;
        /// <summary>
        /// USB PID of Device 
        /// </summary>
        public int pid = 0;
        /// <summary>
        /// Button Name
        /// </summary>
        public string buttonName = "";
        /// <summary>
        /// Action ID to execute.
        /// </summary>
        public UInt32 ActionId = 0;

    }
}
