/*
 * Shows one subscriber's status as a row of labels with two icon buttons. Each text property reads
 * and writes its label directly and keeps no copy of its own. The constructor has to run
 * InitializeComponent first, because the labels only exist after that call.
 */
using System.Windows.Forms;
using SelvoRix;

namespace GPSDisplay
{
    public partial class GPSSubscriberStatusCtrl : UserControl
    {
        public GPSSubscriberStatusCtrl()
        {
            // The layout is built with sample text, so every label is blanked here. Both buttons
            // start disabled; they are public so the owning code can wire their clicks and enable
            // them.
            InitializeComponent();
            this.NameText = "";
            this.StatusText = "";
            this.AddressText = "";
            this.UpdatedTimeText = "";
            this.LatLngText = "";
            this.StreetViewButton.Enabled = false;
            this.CopyButton.Enabled = false;
        }

        public string NameText
        {
            get { return this.nameLabel.Text; }
            set { this.nameLabel.Text = value; }
        }

        public string StatusText
        {
            get { return this.statusLabel.Text; }
            set { this.statusLabel.Text = value; }
        }

        public string AddressText
        {
            get { return this.addressLabel.Text; }
            set { this.addressLabel.Text = value; }
        }

        public string UpdatedTimeText
        {
            get { return this.updatedTimeLabel.Text; }
            set { this.updatedTimeLabel.Text = value; }
        }

        public string LatLngText
        {
            get { return this.latLngLabel.Text; }
            set { this.latLngLabel.Text = value; }
        }
    }
}
