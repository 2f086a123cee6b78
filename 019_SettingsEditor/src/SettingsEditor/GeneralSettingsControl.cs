/*
 * Moves general application settings between a SelvoRix.GeneralSettings object and the check
 * boxes, number boxes and radio buttons built in InitializeComponent. A caller loads the controls
 * with SettingsToForm, lets the user edit them, then copies them back with FormToSettings. The
 * controls themselves hold the only state between the two calls.
 */
using System;
using System.Windows.Forms;

namespace SettingsEditor
{
    public partial class GeneralSettingsControl
    {
        public GeneralSettingsControl()
        {
            InitializeComponent();
            // Pins the minimum to the designed size of 330 by 329, so a resizing parent never
            // shrinks the control below its fields.
            this.MinimumSize = this.Size;
        }


        public void SettingsToForm(SelvoRix.GeneralSettings settings)
        {
            lockSelectedChannels.Checked = settings.LockSelectedChannels;
            hideMinMaxClose.Checked = settings.HideMinMaxCloseButtons;
            // A NumericUpDown throws when given a value outside its Minimum and Maximum, and the
            // empty catch leaves the box at its previous value. For example, a stored
            // MaxHistoryItems of 0 is below recentHistoryItems' Minimum of 1, so that box keeps 1.
            try { emergencyTimout.Value = settings.emergencyQueueTimeout; } catch { }
            try { recentHistoryItems.Value = settings.historyPanelSettings.MaxHistoryItems; } catch { }
            try { keyDebounce.Value = settings.ButtonDebounceTimeMs; } catch { }

            switch (settings.emergencyClearedAction)
            {
                case SelvoRix.EmergencyClearedOpt.None: radEmerencyClearedNone.Checked = true; break;
                case SelvoRix.EmergencyClearedOpt.BackAndP4: radBackAndP4.Checked = true; break;
                case SelvoRix.EmergencyClearedOpt.RebootRadio: radRebootRadio.Checked = true; break;
                default: throw new NotImplementedException("Did not handle " + typeof(SelvoRix.EmergencyClearedOpt).Name + " : " + settings.emergencyClearedAction);
            }
        }

        public void FormToSettings(SelvoRix.GeneralSettings settings)
        {
            settings.LockSelectedChannels = lockSelectedChannels.Checked;
            settings.HideMinMaxCloseButtons = hideMinMaxClose.Checked;
            settings.emergencyQueueTimeout = (int)emergencyTimout.Value;
            settings.historyPanelSettings.MaxHistoryItems = (int)recentHistoryItems.Value;
            settings.ButtonDebounceTimeMs = (int)keyDebounce.Value;

            // The Back and P4 radio is hidden, but SettingsToForm can still check it, so a stored
            // BackAndP4 survives a round trip.
            if (radEmerencyClearedNone.Checked) settings.emergencyClearedAction = SelvoRix.EmergencyClearedOpt.None; 
            else if (radBackAndP4.Checked) settings.emergencyClearedAction = SelvoRix.EmergencyClearedOpt.BackAndP4;
            else if (radRebootRadio.Checked) settings.emergencyClearedAction = SelvoRix.EmergencyClearedOpt.RebootRadio;
            else throw new ArgumentException("No emergency cleared option selected");
        }
    }
}
