using System;                          

namespace SelvoRix
{
    /// <summary>
    /// A class used to hold the data for a single BradeTra.
    /// </summary>
    [Serializable]
    public class TelemetryDeviceSettings
    {
        /// <summary>
        /// The default connect timeout.
        /// </summary>
        private static readonly double DEFAULT_CONNECT_TIMEOUT_SECS = 5.0;

        /// <summary>
        /// The default send timeout
        /// </summary>
        private static readonly double DEFAULT_SEND_TIMEOUT_SECS = 2.0;

        /// <summary>
        /// The default recieve timeout.
        /// </summary>
        private static readonly double DEFAULT_RECIEVE_TIMEOUT_SECS = 2.0;

        /// <summary>
        /// The default polling frequency secs.
        /// </summary>
        private static readonly double DEFAULT_POLLING_FREQ_SECS = 1.0;

        /// <summary>
        /// Holds all data for settings specific to BradeTra.
        /// </summary>
        public BradeTraTelemetrySettings bradetraSettings;

        /// <summary>
        /// A unique number that is used to denote this
        /// particualr device. This is used when the network
        /// is not guaranteed to have an open port.
        /// </summary>
        public string uniqueID;
 
        /// <summary>
        /// The type of this telemetry device.
        /// </summary>
        public TelemetryDeviceType deviceType;

        /// <summary>
        /// The field and the FriendlyName property share one value, so either can be used for
        /// serialization and binding.
        /// </summary>
        public string friendlyName;

        public string ipaddress;
        public int port;
        public double connectTimeoutSecs;
        public double sendTimeoutSecs;
        public double recieveTimeoutSecs;
        public double pollingFreqSecs;
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public string adamType;


        /// <summary>
        /// Empty constructor needed for serialization.
        /// </summary>
        public TelemetryDeviceSettings() : this(null, 0)
        {
        }

        /// <summary>
        /// Creates a new TelemetrySettings class with the given port and IP address.
        /// If port and IP are given as default values it may cause major problems.
        /// </summary>
        /// <param name="ipaddress">The IP address that the device should connect to.</param>
        /// <param name="port">The port that device should connect to</param>
        public TelemetryDeviceSettings(string ipaddress, int port) : this(ipaddress, port, DEFAULT_CONNECT_TIMEOUT_SECS, DEFAULT_SEND_TIMEOUT_SECS, DEFAULT_RECIEVE_TIMEOUT_SECS, DEFAULT_POLLING_FREQ_SECS)
        {
        }

        /// <summary>
        /// Creates a new TelemetrySettings class with the given port, IP address, and
        /// timeout values. If port and IP are given as default values it may cause
        /// a major problem.
        /// </summary>
        /// <param name="ipaddress">The IP address string representation.</param>
        /// <param name="port">The port number.</param>
        /// <param name="connectTimeoutSecs">The connection timeout.</param>
        /// <param name="sendTimeoutSecs">The send timeout.</param>
        /// <param name="recieveTimeoutSecs">The recieve timeout.</param>
        /// <param name="pollingFreqSecs">The polling frequency.</param>
        public TelemetryDeviceSettings(string ipaddress, int port, double connectTimeoutSecs, double sendTimeoutSecs, double recieveTimeoutSecs, double pollingFreqSecs)
        {
            // Each new instance, including those made by the serializer and by copy, gets a fresh
            // 32-character hex ID.
            this.uniqueID = Guid.NewGuid().ToString("N");
            // BradeTra settings start as radio 0 with an empty IP.
            this.bradetraSettings = new BradeTraTelemetrySettings(0, "");	// bradetra settings we are passing nothing in
            this.ipaddress = ipaddress;										// what we are passing in as ip
            this.port = port;												// port number passing in our constructor
            this.connectTimeoutSecs = connectTimeoutSecs;					// timeout we are passing in
            this.sendTimeoutSecs = sendTimeoutSecs;							// passing in for send
            this.recieveTimeoutSecs = recieveTimeoutSecs;					// passing in for recieve
            this.pollingFreqSecs = pollingFreqSecs;							// polling freqs
            this.adamType = "";
        }

        /// <summary>
        ///	We added this so we can grab the friendly name for the combobox.
        /// </summary>
        public string FriendlyName
        {
            get { return friendlyName; }
            set { friendlyName = value; }
        }

        /// <summary>
        /// Creates a copy of the given telemetry setting;
        /// </summary>
        /// <returns>A copy of this setting.</returns>
        public TelemetryDeviceSettings copy()
        {
            // The copy keeps its own new uniqueID, so findDevice never returns the copy for the
            // original's ID.
            TelemetryDeviceSettings settings = new TelemetryDeviceSettings();
            copyInto(settings);
            settings.bradetraSettings = this.bradetraSettings == null ? null : new BradeTraTelemetrySettings(this.bradetraSettings.radioID, this.bradetraSettings.ip);
            return settings;
        }

        /// <summary>
        /// Copies the TelemetryDeviceSettings into the given settings
        /// </summary>
        /// <param name="settings">The settings to copy into.</param>
        public void copyInto(TelemetryDeviceSettings settings)
        {
            // uniqueID, friendlyName and bradetraSettings are not copied; the target keeps its
            // own values for these.
            settings.ipaddress = this.ipaddress;
            settings.port = this.port;
            settings.connectTimeoutSecs = this.connectTimeoutSecs;
            settings.sendTimeoutSecs = this.sendTimeoutSecs;
            settings.recieveTimeoutSecs = this.recieveTimeoutSecs;
            settings.pollingFreqSecs = this.pollingFreqSecs;
            settings.adamType = this.adamType;
            settings.deviceType = this.deviceType;
        }

        /// <summary>
        /// The string representation of a radio router.
        /// (I.E 192.168.0.1, 10.0.0.1, etc)
        /// </summary>
        public string IPAddress
        {
            // Wraps the same field as ipaddress; the value is not parsed or checked.
            get { return ipaddress; }
            set { ipaddress = value; }
        }

        /// <summary>
        /// Gets or sets the telemetry connection port.
        /// </summary>
        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        /// <summary>
        /// Gets or sets the timeout when connecting to a server in seconds.
        /// </summary>
        public double ConnectTimeoutSecs
        {
            get { return connectTimeoutSecs; }
            set { connectTimeoutSecs = value; }
        }
        /// <summary>
        /// Gets or sets the timeout when sending data to a server in seconds.
        /// </summary>
        public double SendTimeoutSecs
        {
            get { return sendTimeoutSecs; }
            set { sendTimeoutSecs = value; }
        }

        /// <summary>
        /// Gets of sets the timeout when recieving data in seconds.
        /// </summary>
        public double RecieveTimeoutSecs
        {
            get { return recieveTimeoutSecs; }
            set { recieveTimeoutSecs = value; }
        }
        /// <summary>
        /// Gets or sets the current polling rate in seconds.
        /// </summary>
        public double PollingFrequencySecs
        {
            get { return pollingFreqSecs; }
            set { pollingFreqSecs = value; }
        }
        /// <summary>
        /// Gets or sets the Adam device type.
        /// </summary>
        public string AdamType
        {
            get { return adamType; }
            set { adamType = value; }
        }
    }
}
