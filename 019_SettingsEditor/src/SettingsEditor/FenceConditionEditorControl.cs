/*
 * A WinForms user control that edits a single fence condition settings object. The constructor
 * fills the hit-test and condition combo boxes and the subscriber list, then pushes any given
 * condition into the controls through the Condition setter. The Condition getter works the other
 * way: it builds a new settings object from a copy of the last loaded settings and overwrites the
 * edited fields. SettingsToForm and FormToSettings both go through Condition. Almost every control
 * change calls fireRename, which rebuilds the whole condition to raise OnRename with its generated
 * name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SelvoRix;
using ComponentFactory.Krypton.Toolkit;
using DispatchCore.UserManager;
using DispatchCore.Gateways;
using TurboVUi;

namespace SettingsEditor
{
    public partial class FenceConditionEditorControl : UserControl, ISettingsControl<FenceConditionFileSettings>
    {
        /// <summary>
        /// Used only as a presence check in the Condition getter, which throws while it is null.
        /// </summary>
        private readonly GeoFenceData fenceData;
        /// <summary>
        /// The settings last passed to the Condition setter. The getter copies it as the base, so
        /// fields this control does not edit carry over.
        /// </summary>
        private FenceConditionFileSettings fileSettings;
        private ContactSettings contactSettings;
        private GPSFileSettings gpsFileSettings;
        /// <summary>
        /// Converts the speed spinner's value, read in gpsFileSettings.SpeedUnits, when the
        /// Condition getter builds a result.
        /// </summary>
        private MileUnitConverter mphConverter;

        /// <summary>
        /// Passes null GPS settings, contacts, condition and fence, with a subscriber list built
        /// over a new gateway list. Because the fence is null, reading Condition from an instance
        /// made this way throws, and the HIT_TEST entry is added.
        /// </summary>
        public FenceConditionEditorControl()
            : this(null, null, null, new DispatchSubscriberList(new GatewaySubscriberList()), null)
        {
        }

        public FenceConditionEditorControl(GPSFileSettings settings, ContactSettings contactSettings, FenceConditionFileSettings condition, DispatchSubscriberList subscriberList, GeoFenceData fence)
        {
            InitializeComponent();

            this.contactSettings = contactSettings;

            mphConverter = new MileUnitConverter();

            this.gpsFileSettings = settings;

            // Fixes the designer size (467 by 515) as the smallest size the control can take.
            this.MinimumSize = this.Size;

            // INSIDE is added first, so hit-test index 0 always means inside the fence.
            cmbHitTest.Items.Add(new HitTestWrapper(HitTestType.INSIDE));
            cmbHitTest.Items.Add(new HitTestWrapper(HitTestType.OUTSIDE));

            // A global fence has no inside or outside. The hit test is fixed to the first entry
            // (interior) and hidden, and the HIT_TEST entry is left out. For a global fence, index 0
            // of cmbCondition is therefore "stopped".
            if (fence is GlobalGeoFenceData)
            {
                cmbHitTest.SelectedIndex = 0;
                cmbHitTest.Enabled = false;
                cmbHitTest.Visible = false;
                lblAnd.Visible = false;

            }
            else
            {
                // HIT_TEST is added before the other entries, so for a non-global fence it sits at
                // index 0 and is the default selection.
                cmbCondition.Items.Add(new FenceTypeWrapper(FenceType.HIT_TEST, NumberCheck.LESS_THAN, "(blank)", null));
            }
            // Runs for both branches, so a non-global fence also starts with INSIDE selected.
            cmbHitTest.SelectedIndex = 0;

            // Only the two SPEED entries carry extra controls; cmbCondition_SelectedIndexChanged
            // moves these into the flow panel when either entry is chosen.
            cmbCondition.Items.Add(new FenceTypeWrapper(FenceType.STOP, NumberCheck.GREATER_THAN, "stopped", null));
            cmbCondition.Items.Add(new FenceTypeWrapper(FenceType.SPEED, NumberCheck.LESS_THAN, "speed less than", spnSpeed, lblSpeed));
            cmbCondition.Items.Add(new FenceTypeWrapper(FenceType.SPEED, NumberCheck.GREATER_THAN, "speed greater than", spnSpeed, lblSpeed));
            // Raises SelectedIndexChanged, which records the entry as lastSelectedWrapper. No
            // handler can be attached yet, so fireRename does nothing here.
            cmbCondition.SelectedIndex = 0;

            // Users are listed before the condition is applied, because the setter ticks existing
            // list items and cannot add any.
            loadUsers(subscriberList);

            // Assigned before the setter runs, so a Condition read triggered later by control
            // events finds a fence.
            fenceData = fence;

            if (condition != null)
            {
                Condition = condition;
            }
            
        }
        /// <summary>
        /// Keeps only subscribers whose user is a radio and not a group. Any other entry is
        /// skipped, so it can never be ticked by the setter.
        /// </summary>
        private void loadUsers(DispatchSubscriberList subscriberList)
        {
            var subscribers = subscriberList.GetAllUserStatuses();
            foreach (var subscriber in subscribers)
            {
                var user = subscriber.User;
                if (user.isMototrboRadio == false)
                {
                    continue;
                }

                if (user.isGroup == true)
                {
                    continue;
                }

                lstUsers.Items.Add(subscriber.User);
            }
        }

        /// <summary>
        /// Return a list of selected users
        /// The returned list can be empty: it will
        /// be empty if all subscribers are selected.
        /// </summary>
        /// <returns></returns>
        private List<User> getSelectedUsers()
        {
            // When specific subscribers are chosen but none are ticked, the list is also empty.
            // Only ApplyToAllUsers tells the two cases apart.
            List<User> selectedUsers = new List<User>();
            if (!radAllUsers.Checked)
            {
                for (int i = 0; i < lstUsers.CheckedItems.Count; i++)
                {
                    selectedUsers.Add((User)lstUsers.CheckedItems[i]);
                }
            }
            return selectedUsers;
        }

        /// <summary>
        /// get/set the user selected fence type
        /// </summary>
        public FenceConditionEditorControl.FenceTypeWrapper GUIFenceType
        {
            get 
            {
                // A selection of -1 means nothing is chosen, and the getter throws rather than
                // return a default.
                int i = cmbCondition.SelectedIndex;
                if (i > -1)
                {
                    return (FenceConditionEditorControl.FenceTypeWrapper)cmbCondition.Items[i];
                }
                else
                {
                    throw new ArgumentException("Should always have a condition type.");
                }
            }
            set
            {
                // The first matching entry wins. For example, SPEED with GREATER_THAN selects
                // "speed greater than", at index 3 for a normal fence (HIT_TEST, STOP, speed less
                // than, speed greater than) or at index 2 for a global fence.
                for (int i = 0; i < cmbCondition.Items.Count; i++)
                {
                    FenceConditionEditorControl.FenceTypeWrapper fenceType = (FenceConditionEditorControl.FenceTypeWrapper)cmbCondition.Items[i];

                    // STOP and HIT_TEST each have only one entry, so they are matched by
                    // FenceType alone and their NumberCheck is ignored. If no entry matches, the
                    // selection is left unchanged.
                    if (value.FenceType == FenceType.STOP || value.FenceType == FenceType.HIT_TEST)
                    {
                        if (fenceType.FenceType == value.FenceType)
                        {
                            cmbCondition.SelectedIndex = i;
                            break;
                        }
                    }
                    else
                    {
                        if (fenceType.FenceType == value.FenceType && fenceType.NumberCheck == value.NumberCheck)
                        {
                            cmbCondition.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// get/set the user selected hit test type
        /// </summary>
        public SelvoRix.HitTestType GUIHitTestType
        {
            get
            {
                int i = cmbHitTest.SelectedIndex;
                if (i > -1)
                {
                    HitTestWrapper wrapper = (HitTestWrapper)cmbHitTest.Items[i];
                    return wrapper.HitTest;
                }
                else
                {
                    throw new ArgumentException("A hit test type should always be selected.");
                }
            }
            set
            {
                // If no entry holds the value, the current selection is kept.
                for (int i = 0; i < cmbHitTest.Items.Count; i++)
                {
                    HitTestWrapper hitTest = (HitTestWrapper)cmbHitTest.Items[i];
                    if (hitTest.HitTest == value)
                    {
                        cmbHitTest.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// This returns the value that the UI has for the condition.
        /// But some data is used so don't use this to revert to a escond saved value.
        /// However when creating a new condition this should always be a valid value.
        /// </summary>
        public FenceConditionFileSettings Condition
        {
            get
            {
                if (fenceData == null)
                {
                    throw new ArgumentNullException("Don't know what fence object this condition belongs to.");
                }

                // Reading this property raises no events itself, but fireRename calls it after
                // every edit, so it must stay cheap and free of side effects on the controls.
                string conditionName = this.txtDescription.Text;
                // Minutes become whole milliseconds. For example, 2.5 becomes 150000, and the
                // maximum of 1440 becomes 86400000, which fits in an int.
                int inStateMS = (int)TimeSpan.FromMinutes((double)spnTimeInState.Value).TotalMilliseconds;
                bool applyToAllUsers = radAllUsers.Checked;
                List<User> selectedUsers = getSelectedUsers();
                HitTestType hitTest = this.GUIHitTestType;
                int congestedCount = 0;
                // The spinner shows speed in the configured units. The value is passed through the
                // mile converter with those units before it is stored, while the setter fills the
                // spinner through convertSpeed.
                double speed = mphConverter.Convert((double)spnSpeed.Value, gpsFileSettings.SpeedUnits);
                FenceTypeWrapper fenceType = this.GUIFenceType;

                FenceConditionFileSettings condition = new FenceConditionFileSettings(inStateMS, selectedUsers.ToArray(),
                    conditionName, fenceType.FenceType, hitTest);


                // Starts from the stored settings, so the assignments below overwrite only the
                // fields this control edits.
                condition.copy(fileSettings);

                condition.ApplyToAllUsers = applyToAllUsers;

                condition.fenceType = fenceType.FenceType;
                condition.HitTest = hitTest;
                condition.persistenceMS = inStateMS;
                condition.ApplyToAllUsers = applyToAllUsers;
                condition.speed = speed;
                condition.SetName(this.txtDescription.Text);
                condition.users = selectedUsers.ToArray();
                condition.IsAlertCondition = chkIsAlert.Checked;


                // NumberCheck is taken from the combo entry only for SPEED. Other types keep
                // whatever the constructor and copy produced.
                if (condition.fenceType == FenceType.SPEED)
                {
                    condition.numberCheck = fenceType.NumberCheck;
                }

                if (condition.fenceType == FenceType.CONGEST)
                {
                    condition.congestedCount = congestedCount;
                }

                // Contact groups are stored as the UIDs of the checked groups.
                condition.contactGroupUIDs = new List<int>(lstContactGroups.GetCheckedContactGroups().Select(s => s.contactGroupUID));

                return condition;
            }
            set
            {
                // The wrapper exists only so GUIFenceType can match an entry by type and check;
                // its text is never shown.
                FenceTypeWrapper wrapper = new FenceTypeWrapper(value.fenceType, value.numberCheck, value.GetName(gpsFileSettings.SpeedUnits), null);
                wrapper.FenceType = value.fenceType;

                // The stored speed is converted into the configured units for display.
                spnSpeed.Value = (decimal)convertSpeed(value.speed);

                this.GUIFenceType = wrapper;


                // A working copy of the condition's users, matched below against the list items.
                List<User> users = new List<User>();
                foreach (User user in value.User)
                {
                    users.Add(user);
                }
                // A generated name leaves the description box empty, so only a user-defined name
                // is shown for editing.
                if (!value.HasGeneratedName(gpsFileSettings.SpeedUnits))
                {
                    this.txtDescription.Text = value.userDefinedName;
                }
                else
                {
                    this.txtDescription.Text = String.Empty;
                }

                // Milliseconds become minutes, clamped into the spinner's range. For example,
                // 90000 ms becomes 1.5, and 172800000 ms (2880 minutes) becomes 1440.
                decimal minutes = (decimal)TimeSpan.FromMilliseconds((double)value.persistenceMS).TotalMinutes;
                minutes = Math.Min(Math.Max(spnTimeInState.Minimum, minutes), spnTimeInState.Maximum);
                spnTimeInState.Value = minutes;

                chkIsAlert.Checked = value.IsAlertCondition;

                // if this is a specific user then select it
                if (value.ApplyToAllUsers)
                {
                    radAllUsers.Checked = value.ApplyToAllUsers;
                }
                else
                {
                    radSpecificUsers.Checked = true;
                }

                // check any users
                for (int i = 0; i < lstUsers.Items.Count; i++)
                {
                    object item = lstUsers.Items[i];

                    bool checkit = false;
                    foreach (User user in users)
                    {
                        if (user.IsEqualTo((User)item))
                        {
                            checkit = true;
                            break;
                        }
                    }
                    lstUsers.SetItemChecked(i, checkit);
                }


                this.GUIHitTestType = value.HitTest;

                // The unit label follows the configured speed units.
                lblSpeed.Text = DistanceConvertUtil.GetPerHourAbberviation(gpsFileSettings.SpeedUnits);

                // Stored last, so a rename raised while the controls above are being set builds
                // from the previous value.
                this.fileSettings = value;
            }
        }

        /// <summary>
        /// Handles only kilometres and miles; any other unit throws NotImplementedException. The
        /// mile case converts miles to miles.
        /// </summary>
        private double convertSpeed(double speedMPH)
        {
            switch (gpsFileSettings.SpeedUnits)
            {
                case DistanceUnit.Kilometer:
                    return new KilometerUnitConverter().Convert(speedMPH, DistanceUnit.Mile);
                case DistanceUnit.Mile:
                    return new MileUnitConverter().Convert(speedMPH, DistanceUnit.Mile);
            }
            throw new NotImplementedException("Unsupported speed type " + gpsFileSettings.SpeedUnits);
        }

        /// <summary>
        /// Both radios raise CheckedChanged when the choice flips. Each handler sets Enabled
        /// without checking its own state.
        /// </summary>
        private void radAllUsers_CheckedChanged(object sender, EventArgs e)
        {
            lstUsers.Enabled = false;
            fireRename();
        }

        private void radSpecificUsers_CheckedChanged(object sender, EventArgs e)
        {
            lstUsers.Enabled = true;
            fireRename();
        }

        private void fireRename()
        {
            // The null check lets the control be filled before anyone subscribes. Once a handler
            // is attached, every edit builds a full Condition, which throws if no fence was given.
            if (OnRename != null)
            {
                string name = Condition.GetName(gpsFileSettings.SpeedUnits);
                OnRename(name);
            }
        }

        private void spnTimeInState_ValueChanged(object sender, EventArgs e)
        {
            fireRename();
        }

        private void radInsideFence_CheckedChanged(object sender, EventArgs e)
        {
            fireRename();
        }

        private void radOutsideFence_CheckedChanged(object sender, EventArgs e)
        {
            fireRename();
        }

        private void cmbCongestedComparison_SelectedIndexChanged(object sender, EventArgs e)
        {
            fireRename();
        }

        private void spnCongestedNumUsers_ValueChanged(object sender, EventArgs e)
        {
            fireRename();
        }

        private void cmbNumberCheck_SelectedIndexChanged(object sender, EventArgs e)
        {
            fireRename();
        }

        private void spnSpeed_ValueChanged(object sender, EventArgs e)
        {
            fireRename();
        }

        

        /// <summary>
        /// The items of cmbCondition. ToString supplies the displayed text, and Controls holds the
        /// extra inputs the entry puts into the condition row.
        /// </summary>
        public class FenceTypeWrapper
        {
            private String message;

            public FenceType FenceType { get; set; }
            public NumberCheck NumberCheck { get; set; }

            public Control[] Controls { get; private set; }

            /// <summary>
            /// Passing null for the params argument gives a null Controls array, which means the
            /// entry adds no extra inputs.
            /// </summary>
            public FenceTypeWrapper(FenceType type, NumberCheck numCheck, String message, params Control[] controls)
            {
                this.Controls = controls;
                this.FenceType = type;
                this.NumberCheck = numCheck;
                this.message = message;
            }
            public override string ToString()
            {
                return message;
            }
        }

        /// <summary>
        /// Remembers the previous entry so its extra controls can be taken out of the flow panel.
        /// </summary>
        FenceConditionEditorControl.FenceTypeWrapper lastSelectedWrapper = null;

        private void cmbCondition_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler assumes an entry is selected, as the constructor always selects one.
            int index = cmbCondition.SelectedIndex;
            FenceConditionEditorControl.FenceTypeWrapper fenceType = (FenceConditionEditorControl.FenceTypeWrapper)cmbCondition.Items[index];

            // remove the last row
            if (lastSelectedWrapper != null && lastSelectedWrapper.Controls != null)
            {
                foreach (Control control in lastSelectedWrapper.Controls)
                {
                    flowLayoutPanel1.Controls.Remove(control);
                }
            }

            // insert the new row
            if (fenceType.Controls != null)
            {
                // The time-in-state trio is removed and added back so it always follows the new
                // inputs. For speed less than, the row reads: When subscriber, hit test, and,
                // condition, speed spinner, unit, for, time spinner, minutes.
                flowLayoutPanel1.Controls.Remove(this.spnTimeInState);
                flowLayoutPanel1.Controls.Remove(this.lblTimeInState1);
                flowLayoutPanel1.Controls.Remove(this.lblTimeInState2);

                foreach (Control control in fenceType.Controls)
                {
                    // The speed controls are hidden in the designer, so they are made visible when
                    // first inserted.
                    control.Visible = true;
                    flowLayoutPanel1.Controls.Add(control);
                }

                flowLayoutPanel1.Controls.Add(this.lblTimeInState1);
                flowLayoutPanel1.Controls.Add(this.spnTimeInState);
                flowLayoutPanel1.Controls.Add(this.lblTimeInState2);

            }
            lastSelectedWrapper = fenceType;
            fireRename();
        }

        /// <summary>
        /// The items of cmbHitTest. ToString gives the displayed text and throws for any value
        /// other than INSIDE or OUTSIDE.
        /// </summary>
        public class HitTestWrapper
        {

            public HitTestType HitTest { get; set; }

            public HitTestWrapper(HitTestType type)
            {
                this.HitTest = type;
            }
            public override string ToString()
            {
                switch (HitTest)
                {
                    case HitTestType.INSIDE:
                        return "inside fence";
                    case HitTestType.OUTSIDE:
                        return "outside fence";
                }
                throw new ArgumentException("Unhandled type " + HitTest);
            }
        }


        private void cmbHitTest_SelectedIndexChanged(object sender, EventArgs e)
        {
            fireRename();
        }

        private void txtDescription_TextChanged(object sender, EventArgs e)
        {
            fireRename();
        }

        /// <summary>
        /// Fills the list with all groups from contactSettings, then ticks those whose UIDs are
        /// given.
        /// </summary>
        private void loadContactSettings(List<int> contactGroupNames)
        {
            lstContactGroups.SetContactGroups(contactSettings.contactGroups);
            lstContactGroups.SetChecked(contactGroupNames);
        }

        public void SettingsToForm(FenceConditionFileSettings settingsObject)
        {
            // The Condition setter does not touch contact groups, so they are loaded separately
            // afterwards.
            Condition = settingsObject;
            loadContactSettings(settingsObject.contactGroupUIDs);
        }

        public void FormToSettings(FenceConditionFileSettings settingsObject)
        {
            // Copies a condition freshly built from the controls into the caller's object, which
            // requires a fence to have been given.
            settingsObject.copy(Condition);
        }
    }
}
