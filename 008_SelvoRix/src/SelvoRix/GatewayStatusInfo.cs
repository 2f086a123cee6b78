/*
 * Turns gateway client state into table rows for display. GatewayStatusInfo is a serializable
 * snapshot. It is built in one of two ways. One way is from a ClientHolder, copying the live
 * client's name, versions, login reply, connection and radio state, plus permissions looked up
 * from the client manager and from shared properties. The other way is from just an address and
 * password. ClientTableRow owns ten cells, and UpdateStatus rewrites their text, colours and check
 * states from a snapshot. Snapshots compare equal, and hash, by their parsed Address alone.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TurboVUi;
using XPTable.Models;
using XPTable;
using GatewayManager;
using Timer = System.Windows.Forms.Timer;

namespace SelvoRix
{
    /// <summary>
    /// The ten cells are added in a fixed order, so the table's columns must follow it: selection,
    /// address, name, status, primary/secondary, radio, time, record, play, texts.
    /// </summary>
    public class ClientTableRow : Row
    {
        IClientManagerReadOnlyInterface clientManager;

        /// <summary>
        /// Holds the snapshot last passed to UpdateStatus. It is replaced on each call and is never
        /// null after construction, because UpdateStatus rejects null.
        /// </summary>
        public GatewayStatusInfo ClientStatus { get; private set; }

        private Cell checkboxCell = new Cell();
        private Cell addressCell = new Cell();
        private Cell gatewayNameCell = new Cell();
        private Cell gatewayStatusCell = new Cell();
		private Cell priSecCell = new Cell();
        private Cell radioStatusCell = new Cell();
        private Cell datetimeCell = new Cell();
        private Cell recordAudioCell = new Cell();
        private Cell playAudioCell = new Cell();
        private Cell allowTextsCell = new Cell();

        public ClientTableRow(GatewayStatusInfo clientStatus)
        {
            Cells.Add(checkboxCell);
            Cells.Add(addressCell);
            Cells.Add(gatewayNameCell);
            Cells.Add(gatewayStatusCell);
            Cells.Add(priSecCell);
            Cells.Add(radioStatusCell);
            Cells.Add(datetimeCell);
            Cells.Add(recordAudioCell);
            Cells.Add(playAudioCell);
            Cells.Add(allowTextsCell);
            
            // The cells are filled at once, so a null clientStatus makes the constructor throw as
            // well.
            UpdateStatus(clientStatus);

        }

        /// <summary>
        /// Backed by the first cell's checkbox, which UpdateStatus never touches, so the selection
        /// survives status refreshes.
        /// </summary>
        public bool IsSelected
        {
            get { return checkboxCell.Checked; }
            set { checkboxCell.Checked = value; }
        }

        /// <summary>
        /// Status text comes from a chain of separate ifs, where later matches overwrite earlier
        /// ones. The login-reply message is set first, then trial expiry, then "Not enough
        /// licenses" when AllowToConnect is false. "Not Saved" is set last and wins over all of
        /// these. Login replies not listed leave the previous text in place, and only
        /// LOGIN_REPLY_OK sets a colour other than red.
        /// </summary>
        public void UpdateStatus(GatewayStatusInfo clientStatus)
        {
            if ( clientStatus == null )
            {
                throw new Exception("clientStatus is null");
            }

			ClientStatus = clientStatus;

            Color ColourOK = Color.FromArgb(0, 200, 0);
            Color ColourFlash = Color.FromArgb(200, 0, 0);
            Color ColourSecondaryClient = Color.FromArgb(4, 36, 255);

            // Falls back to Address, and further down to a blank cell, when ClientStatus.Client or
            // ClientStatus.ClientHolder is unset.
            // Only the ClientHolder constructor sets them; an instance built from an address and
            // password leaves both null.
            addressCell.Text = ClientStatus.Client != null ? ClientStatus.Client.Host.ToString() : ClientStatus.Address;
            gatewayNameCell.Text = ClientStatus.GatewayName;

            // The version is shown as major.minor.build; for example, 2, 1 and 37 give "2.1.37".
            string softwareVersion = string.Format("{0}.{1}.{2}", ClientStatus.GatewayMajVers, ClientStatus.GatewayMinVers, ClientStatus.GatewayBuildVers);
            var loginReply = ClientStatus.LoginReply;
            if (loginReply == LOGIN_REPLY.LOGIN_REPLY_BAD_VERSION)
                gatewayStatusCell.Text = "Incorrect version - " + softwareVersion;
            if (loginReply == LOGIN_REPLY.LOGIN_REPLY_INCORRECT_PASSWORD)
                gatewayStatusCell.Text = "Incorrect password";
            if (loginReply == LOGIN_REPLY.LOGIN_REPLY_NOT_CONNECTED)
                gatewayStatusCell.Text = "Not Connected";
            if (loginReply == LOGIN_REPLY.LOGIN_REPLY_NO_RESPONSE)
                gatewayStatusCell.Text = "No response";
            if (loginReply == LOGIN_REPLY.LOGIN_REPLY_OK)
            {
                // Primary or secondary is decided by whether the host the client is using matches
                // the stored Address; any other host is shown in blue as Sec. This reads Client,
                // which only the ClientHolder constructor sets; the other constructors leave
                // LoginReply at NOT_CONNECTED.
                if (ClientStatus.Client.Host.ToString() == clientStatus.Address)
                {
                    gatewayStatusCell.ForeColor = ColourOK;
                    gatewayStatusCell.Text = "Connected (Pri) - " + softwareVersion;
                }
                else
                {
                    gatewayStatusCell.ForeColor = ColourSecondaryClient;
                    gatewayStatusCell.Text = "Connected (Sec) - " + softwareVersion;
                }
            }
            else
            {
                gatewayStatusCell.ForeColor = ColourFlash;
            }
            // This check comes after the colour step, so trial expiry keeps the red set by the
            // else branch.
            if (loginReply == LOGIN_REPLY.LOGIN_REPLY_TRIAL_EXPIRED)
                gatewayStatusCell.Text = "Gateway Trial Expired";

            // AllowToConnect defaults to false, so this text appears when the manager lookup found
            // no holder or no ClientHolder was given, unless "Not Saved" overrides it.
            if (!ClientStatus.AllowToConnect)
                gatewayStatusCell.Text = "Not enough licenses";

            if ( ClientStatus.RequiresSaving )
                gatewayStatusCell.Text = "Not Saved";
			
			// Left blank for snapshots built without a ClientHolder.
			priSecCell.Text = clientStatus.ClientHolder != null ? clientStatus.ClientHolder.PrimarySecondary.ToString() : "";
			
            if (ClientStatus.IsConnected && !ClientStatus.RequiresSaving) // must also be connected... protects filled values
            {
                
                if (ClientStatus.IsRadioConnected)
                {
                    radioStatusCell.Text = ClientStatus.RadioFirmwareVersion.ToString();
                    radioStatusCell.ForeColor = Color.Black;
                }
                else
                {
                    radioStatusCell.Text = "Radio not connected";
                    radioStatusCell.ForeColor = Color.FromArgb(200,0,0);
                }
                // GatewayTime is converted to local time and shown as short date, two spaces, then
                // long time, both in the current culture's formats.
                datetimeCell.Text = ClientStatus.GatewayTime.ToLocalTime().ToShortDateString() + "  " + ClientStatus.GatewayTime.ToLocalTime().ToLongTimeString();
            }
            else
            {
                // These cells are cleared rather than left alone, so a row that disconnects or
                // needs saving drops its old radio and time values.
                radioStatusCell.Text = "";
                datetimeCell.Text = "";
            }
            recordAudioCell.CheckState = ( ClientStatus.AllowRecording ? CheckState.Checked : CheckState.Unchecked);
            // The play cell is the inverse of VolumeMuted: a muted snapshot gives an unchecked
            // box.
            playAudioCell.CheckState = (ClientStatus.VolumeMuted ? CheckState.Unchecked : CheckState.Checked);
			allowTextsCell.CheckState = ( ClientStatus.AllowTexts ? CheckState.Checked : CheckState.Unchecked);

        }

        /// <summary>
        /// These three properties read the cells' current check state, not ClientStatus.
        /// VolumeMuted inverts the play cell back, so an unchecked play cell returns true.
        /// </summary>
        public bool VolumeMuted {
        	get { return !(playAudioCell.CheckState == CheckState.Checked); }
        }
        
        public bool AllowRecording
        {
        	get { return recordAudioCell.CheckState == CheckState.Checked; }
        }

        public bool AllowTexts
        {
            get { return allowTextsCell.CheckState == CheckState.Checked; }
        }
    }
	
    /// <summary>
    /// With the defaults, a snapshot reads as not connected and without licences or permissions:
    /// empty strings, zero versions, LOGIN_REPLY_NOT_CONNECTED and every flag false.
    /// </summary>
    [Serializable()]
    public class GatewayStatusInfo
    {
        public string Address = "";
        public string SecondaryAddress = "";
        public string Password = "";

		public DateTime GatewayTime;
        public string GatewayName = "";
        public UInt16 GatewayMajVers = 0;
        public UInt16 GatewayMinVers = 0;
        public UInt16 GatewayBuildVers = 0;
        public LOGIN_REPLY LoginReply = LOGIN_REPLY.LOGIN_REPLY_NOT_CONNECTED;
        public bool IsConnected = false;
        public bool IsRadioConnected = false;
        public string RadioFirmwareVersion = "";
        /// <summary>
        /// Only the ClientHolder constructor sets this field, and Client exposes it read-only; it
        /// is null otherwise.
        /// </summary>
        TurboVUi_Gateway_Client client;
        public ClientHolder ClientHolder { get; private set; }
        public bool AllowToConnect = false;
        public bool AllowRecording = false;
        public bool VolumeMuted = false;
        public bool AllowTexts = false;

        public bool RequiresSaving = false;

        public GatewayStatusInfo()
        {

        }

        /// <summary>
        /// Builds an entry from an address and password only. No client is attached, so the
        /// connection, radio and permission fields keep their defaults.
        /// </summary>
        public GatewayStatusInfo(string address, string pass, bool requiresSaving)
        {
        	RequiresSaving = requiresSaving;
            Address = address;
            Password = pass;
        }

        public TurboVUi_Gateway_Client Client
        {
            get { return client; }
        }

        /// <summary>
        /// The client's values are read once, here; later changes on the client only show up in a
        /// newly built snapshot.
        /// </summary>
        public GatewayStatusInfo(ClientHolder clientHolder, IClientManagerReadOnlyInterface clientManager)
        {
            if (clientHolder == null) throw new ArgumentNullException("clientHolder");            
            if (clientManager == null) throw new ArgumentNullException("clientManager");            

            client = clientHolder.Client;
            this.ClientHolder = clientHolder;
            RequiresSaving = false;
            Address = clientHolder.Addr.ToString();
            SecondaryAddress = clientHolder.SecondaryAddr.ToString();
            Password = client.Password;
            GatewayName = client.GatewayName;
            GatewayMajVers = client.GatewayMajVers;
            GatewayMinVers = client.GatewayMinVers;
            GatewayBuildVers = client.GatewayBuildVers;
            LoginReply = client.LoginReply.response;
            IsConnected = client.IsConnected();
            IsRadioConnected = client.IsRadioConnected;
            RadioFirmwareVersion = client.RadioFirmwareVersion.ToString();
			GatewayTime = client.GatewayTime;

            // AllowToConnect comes from the holder the manager returns for this client, not from
            // the clientHolder argument; with no match it stays false.
            var ch = clientManager.GetClientHolder(client);
            if ( ch != null)
            {
                AllowToConnect = ch.AllowToConnect;
            }

            // When the client has no shared properties, recording, mute and texts all stay false.
            var props = SharedClientProperties.GetProperties(client); 
            if ( props != null )
            {
                AllowRecording = props.AllowRecording;
                VolumeMuted = props.VolumeMuted;
                AllowTexts = props.AllowTexts;
            }

        }

        public static bool operator ==(GatewayStatusInfo a, GatewayStatusInfo b)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            // Return true if the fields match:
            return a.Equals(b);
        }

        public static bool operator !=(GatewayStatusInfo a, GatewayStatusInfo b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Equality uses only Address, parsed into a TurboVUiEndPoint and compared with IsEqualTo.
        /// Name, versions and status are ignored, so two snapshots of one gateway taken at
        /// different times are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            // If parameter cannot be cast to the other class, or is null, return false.
            if (obj == null)
            {
                return false;
            }

            GatewayStatusInfo p = obj as GatewayStatusInfo;
            if ((object)p == null)
            {
                return false;
            }

            return TurboVUi.TurboVUiEndPoint.Parse(Address).IsEqualTo(TurboVUi.TurboVUiEndPoint.Parse(p.Address)); 
        }

        /// <summary>
        /// This typed overload applies the same address-only rule as Equals(object).
        /// </summary>
        public bool Equals(GatewayStatusInfo p)
        {
            // If parameter is null, return false.
            if ((object)p == null)
            {
                return false;
            }

            // Return true if the fields match:
            return TurboVUi.TurboVUiEndPoint.Parse(Address).IsEqualTo(TurboVUi.TurboVUiEndPoint.Parse(p.Address));
        }

        /// <summary>
        /// Hashes the parsed endpoint's string form, so addresses written differently but parsing
        /// to the same endpoint text share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return TurboVUi.TurboVUiEndPoint.Parse(Address).ToString().GetHashCode(); 
        }



    }
}
