/*
 * Lets the user choose who an action targets: intercom, the gateway's default contact, the
 * subscriber currently selected in the subscribers list or in the missed call list, or a fixed
 * subscriber picked in an embedded SelectSubscriberCtrl. The settings constructor records which
 * choices are allowed and greys out the intercom and default contact buttons when they are not. It
 * then checks the button matching the stored mode, loads the stored fixed subscriber, and only
 * after that attaches the handlers. Every option change, subscriber pick or ValidateWizardControl
 * call runs UpdateChanges, which writes the mode and fixed subscriber back into the settings and
 * raises OnWizardFormChange with whether the current choice is acceptable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelvoRix.Config_Wizard
{
    // Wizard page for selecting the user of an action
    public class WizardSelectUser : UserControl, IWizardUserControl
    {
        // GUI
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton staticUser;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton selectedUser;
        /// <summary>
        /// The embedded picker for the fixed subscriber; it is enabled only while the staticUser
        /// option is checked.
        /// </summary>
        private SelectSubscriberCtrl selectStaticUser;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton defaultContact;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton missedCallUser;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton intercom;

        // on change delegate
        private OnWizardFormChangeDel wizardFormChanged;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.staticUser = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.selectedUser = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.selectStaticUser = new SelvoRix.SelectSubscriberCtrl();
            this.defaultContact = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.missedCallUser = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.intercom = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.SuspendLayout();
            // 
            // staticUser
            // 
            this.staticUser.Location = new System.Drawing.Point(22, 132);
            this.staticUser.Name = "staticUser";
            this.staticUser.OverrideFocus.Image.Transparency = ((short)(-1));
            this.staticUser.Size = new System.Drawing.Size(18, 12);
            this.staticUser.StateCommon.Image.Transparency = ((short)(-1));
            this.staticUser.StateDisabled.Image.Transparency = ((short)(-1));
            this.staticUser.StateNormal.Image.Transparency = ((short)(-1));
            this.staticUser.TabIndex = 0;
            this.staticUser.Values.Text = "";
            // 
            // selectedUser
            // 
            this.selectedUser.Location = new System.Drawing.Point(22, 62);
            this.selectedUser.Name = "selectedUser";
            this.selectedUser.OverrideFocus.Image.Transparency = ((short)(-1));
            this.selectedUser.Size = new System.Drawing.Size(265, 20);
            this.selectedUser.StateCommon.Image.Transparency = ((short)(-1));
            this.selectedUser.StateDisabled.Image.Transparency = ((short)(-1));
            this.selectedUser.StateNormal.Image.Transparency = ((short)(-1));
            this.selectedUser.TabIndex = 0;
            this.selectedUser.Values.Text = "   Selected subscriber in the \'Subscribers List\'";
            // 
            // selectStaticUser
            // 
            this.selectStaticUser.BackColor = System.Drawing.Color.Transparent;
            this.selectStaticUser.Location = new System.Drawing.Point(46, 124);
            this.selectStaticUser.Name = "selectStaticUser";
            this.selectStaticUser.Size = new System.Drawing.Size(231, 29);
            this.selectStaticUser.TabIndex = 1;
            // 
            // defaultContact
            // 
            this.defaultContact.Location = new System.Drawing.Point(22, 36);
            this.defaultContact.Name = "defaultContact";
            this.defaultContact.OverrideFocus.Image.Transparency = ((short)(-1));
            this.defaultContact.Size = new System.Drawing.Size(255, 20);
            this.defaultContact.StateCommon.Image.Transparency = ((short)(-1));
            this.defaultContact.StateDisabled.Image.Transparency = ((short)(-1));
            this.defaultContact.StateNormal.Image.Transparency = ((short)(-1));
            this.defaultContact.TabIndex = 0;
            this.defaultContact.Values.Text = "   Default Contact for the selected gateway";
            // 
            // missedCallUser
            // 
            this.missedCallUser.Location = new System.Drawing.Point(22, 88);
            this.missedCallUser.Name = "missedCallUser";
            this.missedCallUser.OverrideFocus.Image.Transparency = ((short)(-1));
            this.missedCallUser.Size = new System.Drawing.Size(265, 20);
            this.missedCallUser.StateCommon.Image.Transparency = ((short)(-1));
            this.missedCallUser.StateDisabled.Image.Transparency = ((short)(-1));
            this.missedCallUser.StateNormal.Image.Transparency = ((short)(-1));
            this.missedCallUser.TabIndex = 0;
            this.missedCallUser.Values.Text = "   Selected subscriber in the \'Missed Call List\'";
            // 
            // intercom
            // 
            this.intercom.Location = new System.Drawing.Point(22, 10);
            this.intercom.Name = "intercom";
            this.intercom.OverrideFocus.Image.Transparency = ((short)(-1));
            this.intercom.Size = new System.Drawing.Size(81, 20);
            this.intercom.StateCommon.Image.Transparency = ((short)(-1));
            this.intercom.StateDisabled.Image.Transparency = ((short)(-1));
            this.intercom.StateNormal.Image.Transparency = ((short)(-1));
            this.intercom.TabIndex = 0;
            this.intercom.Values.Text = "   Intercom";
            // 
            // WizardSelectUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.selectStaticUser);
            this.Controls.Add(this.staticUser);
            this.Controls.Add(this.intercom);
            this.Controls.Add(this.defaultContact);
            this.Controls.Add(this.missedCallUser);
            this.Controls.Add(this.selectedUser);
            this.DoubleBuffered = true;
            this.Name = "WizardSelectUser";
            this.Size = new System.Drawing.Size(357, 201);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        /// <summary>
        /// Forwards subscriptions to the private wizardFormChanged delegate, which UpdateChanges
        /// raises with its validity result.
        /// </summary>
        public event OnWizardFormChangeDel OnWizardFormChange
        {
            add { wizardFormChanged += value; }
            remove { wizardFormChanged -= value; }
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The parameterless constructor keeps this default instance; the settings constructor
        /// replaces it with the caller's object, which UpdateChanges then writes into.
        /// </summary>
        private WizardSelectUserSettings settings = new WizardSelectUserSettings();

        /// <summary>
        /// These flags feed only the validity check in UpdateChanges; allowAllCall has no button of
        /// its own and only decides whether an all-call Id can be accepted as the fixed subscriber.
        /// </summary>
        private bool allowAllCall = false;
        private bool allowDefaultContact = false;
        private bool allowIntercom = false;

        // constructor
        public WizardSelectUser()
        {
            InitializeComponent();
        }

        public WizardSelectUser(WizardSelectUserSettings settings, bool allowAllCall, bool allowDefaultContact, 
            bool allowIntercom) : this()
        {
            // set up local vars
            this.settings = settings;
            this.allowAllCall = allowAllCall;
            this.allowDefaultContact = allowDefaultContact;
            // Disabling only greys out the button; a stored DefaultContact mode is still checked
            // below, and UpdateChanges then reports it invalid while allowDefaultContact is false.
            defaultContact.Enabled = allowDefaultContact;
            this.allowIntercom = allowIntercom;
            intercom.Enabled = allowIntercom;

            // update the control with the settings
            if (settings.SelectedUserMode == WizardSelectUserMode.Intercom)
            {
                intercom.Checked = true;
                selectStaticUser.Enabled = false;
            }
            else if (settings.SelectedUserMode == WizardSelectUserMode.CurrentlySelected)
            {
                selectedUser.Checked = true;
                selectStaticUser.Enabled = false;
            }
            else if (settings.SelectedUserMode == WizardSelectUserMode.DefaultContact)
            {
                defaultContact.Checked = true;
                selectStaticUser.Enabled = false;
            }
            else if (settings.SelectedUserMode == WizardSelectUserMode.MissedCallUser)
            {
                missedCallUser.Checked = true;
                selectStaticUser.Enabled = false;
            }
            else
            {
                // Any other mode, including StaticUser, lands on the fixed-subscriber option and
                // enables the picker.
                staticUser.Checked = true;
                selectStaticUser.Enabled = true;
            }

            // The stored fixed subscriber is loaded whatever the mode, so switching to that option
            // later shows the previously saved subscriber.
            selectStaticUser.SelectedUser = UserToSettingsConverter.GetUserFromUserSettings(settings.StaticUser);

            // change the users when the option is changed
            intercom.CheckedChanged += new EventHandler(selectUserOption_CheckedChanged);
            // Handlers are attached only after the initial state is set, so loading the settings
            // does not call UpdateChanges.
            staticUser.CheckedChanged += new EventHandler(selectUserOption_CheckedChanged);
            selectedUser.CheckedChanged += new EventHandler(selectUserOption_CheckedChanged);
            defaultContact.CheckedChanged += new EventHandler(selectUserOption_CheckedChanged);
            missedCallUser.CheckedChanged += new EventHandler(selectUserOption_CheckedChanged);
            // Picking a subscriber re-validates the page without changing which option is checked.
            selectStaticUser.OnSubscriberSelected += new MethodInvoker(selectStaticUser_OnSubscriberSelected);
        }

        // IWizardUserControl interface functions
        public string GetWizardTitleText()
        {
            return "Select a User";
        }

        // Get the title icon
        public Image GetWizardTitleIcon()
        {
            return SettingsEditor.Properties.Resources.user;
        }

        // Get the layout mode
        public WizardLayoutMode GetWizardLayoutMode()
        {
            return WizardLayoutMode.Centered;
        }

        private void selectUserOption_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the picker usable only while the fixed-subscriber option is checked, then
            // records the new choice.
            selectStaticUser.Enabled = staticUser.Checked;

            UpdateChanges();
        }

        private void selectStaticUser_OnSubscriberSelected()
        {
            UpdateChanges();
        }

        public void ValidateWizardControl()
        {
            // Re-runs UpdateChanges so the settings and the host's validity flag match what is on
            // screen, even if no event fired.
            UpdateChanges();
        }

        /// <summary>
        /// Update the configuration with the form changes.
        /// </summary>
        private void UpdateChanges()
        {
            // update what user they selected
            if (intercom.Checked)
            {
                settings.SelectedUserMode = WizardSelectUserMode.Intercom;
            }
            else if (selectedUser.Checked)
            {
                settings.SelectedUserMode = WizardSelectUserMode.CurrentlySelected;
            }
            else if (defaultContact.Checked)
            {
                settings.SelectedUserMode = WizardSelectUserMode.DefaultContact;
            }
            else if (missedCallUser.Checked)
            {
                settings.SelectedUserMode = WizardSelectUserMode.MissedCallUser;
            }
            else if (staticUser.Checked)
            {
                // If no button is checked at all, the mode keeps whatever value it already had.
                settings.SelectedUserMode = WizardSelectUserMode.StaticUser;
            }

            // update the static user selected
            settings.StaticUser = UserToSettingsConverter.GetUserSettingsFromUser(selectStaticUser.SelectedUser);

            // check if valid...
            bool valid = false;

            // CurrentlySelected and MissedCallUser are always valid; DefaultContact and Intercom only when the
            // constructor allowed them.
            if (settings.SelectedUserMode == WizardSelectUserMode.CurrentlySelected || settings.SelectedUserMode == WizardSelectUserMode.MissedCallUser)
            {
                valid = true;
            }
            else if (settings.SelectedUserMode == WizardSelectUserMode.DefaultContact && allowDefaultContact)
            {
                valid = true;
            }
            else if (settings.SelectedUserMode == WizardSelectUserMode.StaticUser)
            {
                // filter the all call group, if they are not allowed
                if (settings.StaticUser.Id != 0 && settings.StaticUser.Type != UserTypeFileSettings.None)
                {
                    // Reached only for a picked user (nonzero Id, type not None); all-call Ids
                    // pass only when allowAllCall is set.
                    if (allowAllCall || (!allowAllCall && !TurboVUi.User.IsAllCall(settings.StaticUser.Id)))
                        valid = true;
                }
            }
            else if (settings.SelectedUserMode == WizardSelectUserMode.Intercom && allowIntercom)
            {
                // Intercom counts as valid only when allowed; any other unmatched case leaves
                // valid false.
                valid = true;
            }

            // For example, the StaticUser mode with an all-call Id and allowAllCall false leaves
            // valid false, while an ordinary picked subscriber gives true.
            if (wizardFormChanged != null)
            {
                wizardFormChanged(valid);
            }
        }

        // Get the next wizard control to move to
        public IWizardUserControl[] GetNextWizardControls()
        {
            // Returns null, so this page names no follow-on pages of its own.
            return null;
        }
    }
}
