/*
 * Dialog for entering a gateway endpoint: an IP address and port, an optional secondary address
 * that shares the same port, and a password. Callers fill and read it through the Address,
 * SecondaryAddress and Password properties. Add, Enter in the password box and Test all run
 * ValidateFields first. Test opens a one-off gateway client with the entered values and shows the
 * login reply in the status label when its OnConnect callback arrives.
 */
using System;
using System.Windows.Forms;
using TurboVUi;
using ComponentFactory.Krypton.Toolkit;
using System.Net;
using Shared;

namespace SelvoRix
{
    public partial class AddGatewayForm : BrandedForm
    {
        public AddGatewayForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only relabels the Add button; what a click does stays the same.
        /// </summary>
        public string OKButtonText
        {
            get { return addButton.Text; }
            set { addButton.Text = value; }
        }

        public TurboVUiEndPoint Address
        {
            // Builds the endpoint from the current text on each read, so IPAddress.Parse throws on
            // text that doesn't parse; the callers in this form read it only after ValidateFields
            // has passed. The (int) cast can't overflow because the designer limits portNumber to
            // 1–65535.
            get 
            {
                return new TurboVUiEndPoint(IPAddress.Parse(gatewayTxt.Text), (int)portNumber.Value);
            }
            set
            {
                gatewayTxt.Text = value.Address.ToString();
                portNumber.Value = value.Port;
            }
        }

        public TurboVUiEndPoint SecondaryAddress
        {
            get
            {
                if (secondaryCheckbox.Checked)
                {
                    try
                    {
                        return new TurboVUiEndPoint(IPAddress.Parse(secondaryAddress.Text), (int)portNumber.Value);
                    }
                    catch
                    {

                    }

                }

                return new TurboVUiEndPoint(IPAddress.Parse("0.0.0.0"), (int)portNumber.Value);
            }
            set
            {
                if (value == null || value.Address.ToString() == "0.0.0.0")
                {
                    this.secondaryCheckbox.Checked = false;
                    secondaryAddress.Text = "";
                }
                else
                {
                    this.secondaryCheckbox.Checked = true;
                    secondaryAddress.Text = value.Address.ToString();
                }
            }
        }

        public string Password
        {
            get { return passwordTxt.Text; }
            set { passwordTxt.Text = value; }
        }

        /// <summary>
        /// Checks in a fixed order and stops at the first problem, after showing a message box:
        /// gateway parse, then secondary parse and the duplicate check (only while the secondary is
        /// enabled), then a non-empty password. Returns true only when every check passes.
        /// </summary>
        private bool ValidateFields()
        {
            try
            {
                System.Net.IPAddress.Parse(gatewayTxt.Text);
            }
            catch
            {
                KryptonMessageBox.Show("The gateway address is invalid.");
                return false;
            }
            if (secondaryCheckbox.Checked)
            {
                try
                {
                    System.Net.IPAddress.Parse(secondaryAddress.Text);
                }
                catch
                {
                    KryptonMessageBox.Show("The secondary address is invalid.");
                    return false;
                }

                // Compares the two fields' text as entered.
                if (gatewayTxt.Text == secondaryAddress.Text)
                {
                    KryptonMessageBox.Show("The primary and secondary addresses can not be the same.");
                    return false;
                }
            }

            if (string.IsNullOrEmpty(passwordTxt.Text))
            {
                KryptonMessageBox.Show("A password is required.");
                return false;
            }

            return true;
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the form when it was shown with ShowDialog; if
            // validation fails, the dialog stays open with its message already shown.
            if (ValidateFields() == true)
            {
                DialogResult = DialogResult.OK;
            }

        }

        private void testButton_Click(object sender, EventArgs e)
        {
            if (this.ValidateFields() == true)
            {
                // Stays disabled until client_OnConnect re-enables it, or until the catch below
                // does so if Connect throws.
                testButton.Enabled = false;
                statusLabel.Text = "";

                // Lets the disabled button and the cleared status be processed before Connect
                // runs.
                Application.DoEvents();

                TurboVUi_Gateway_Client client = new TurboVUi_Gateway_Client(LICENSE_TYPE.LICENSE_TYPE_DISPATCHER, this.Address, "Test", Password);

                client.OnConnect += new OnConnectDel(client_OnConnect);

                try
                {
                    client.Connect();
                }
                catch (Exception err)
                {
                    testButton.Enabled = true;
                    KryptonMessageBox.Show(this, err.Message, "Error");
                }
            }
        }

        /// <summary>
        /// Disconnects at once, since this client exists only for the test, then maps the reply
        /// onto the status label. OK and VIEW_ONLY both count as success, NO_RESPONSE and
        /// BAD_REQUEST both report that the server can't be reached, and any other reply shows
        /// Unknown Error.
        /// </summary>
        void client_OnConnect(TurboVUi_Gateway_Client client, LoginReply reply)
        {
            UIHandler.Instance.Invoke(new MethodInvoker(delegate()
            {
                client.Disconnect();

                if (reply.response == LOGIN_REPLY.LOGIN_REPLY_NO_RESPONSE || reply.response == LOGIN_REPLY.LOGIN_REPLY_BAD_REQUEST)
                {
                    statusLabel.Text = "Cannot connect to server.";
                }
                else if (reply.response == LOGIN_REPLY.LOGIN_REPLY_INCORRECT_PASSWORD)
                {
                    statusLabel.Text = "Invalid password.";
                }
                else if (reply.response == LOGIN_REPLY.LOGIN_REPLY_OK || reply.response == LOGIN_REPLY.LOGIN_REPLY_VIEW_ONLY)
                {
                    statusLabel.Text = "Connection successful";
                }
                else
                {
                    statusLabel.Text = "Unknown Error";
                }

                testButton.Enabled = true;
            }));
        }

        private void passwordTxt_KeyUp(object sender, KeyEventArgs e)
        {
            // The && short-circuit means ValidateFields runs only for Return, so Enter here acts
            // like Add.
            if( e.KeyCode == Keys.Return && ValidateFields() )
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void secondaryCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            // The designer starts the field disabled, to match the unchecked box.
            secondaryAddress.Enabled = secondaryCheckbox.Checked;
        }
    }

}
