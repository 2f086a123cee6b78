/*
 * Edits the licensed subscriber ID ranges of a GPSFileSettings through an embedded editor.
 * SettingsToForm turns each SubscriberRangeSettings into a Range, and FormToSettings turns the
 * editor's ranges back and replaces the whole array.
 */
using System;
using SelvoRix;
using SelvoRix.GPSSubscriberControls;
using System.Linq;
using System.Windows.Forms;

namespace SettingsEditor.UserControls
{
    public partial class GPSLicensedSubscribersSettingsControl : UserControl, ISettingsControl<GPSFileSettings>
    {
        public GPSLicensedSubscribersSettingsControl()
        {
            InitializeComponent();
            // The designed size, 244 by 239, becomes the smallest size the control can shrink to.
            MinimumSize = Size;
        }

        public GPSLicensedSubscribersSettingsControl(int maxSubscribers) : this()
        {
            gpsSubscribersEditorControl.MaximumAllowedIds = maxSubscribers;
        }

        #region ISettingsControl<GPSFileSettings> Members

        public void SettingsToForm(GPSFileSettings settingsObject)
        {
            // A null range list leaves the editor showing whatever it held before.
            if (settingsObject.LicenseSubscribers != null)
            {
                RangeCollection licensedSubscribers = new RangeCollection();
                foreach (SubscriberRangeSettings range in settingsObject.LicenseSubscribers)
                {
                    Range r = new Range((ulong)range.Min, (ulong)range.Max);
                    licensedSubscribers.Add(r);
                }

                gpsSubscribersEditorControl.SetLicensedSubscriberIds(licensedSubscribers);
            }
        }

        public void FormToSettings(GPSFileSettings settingsObject)
        {
            // Replaces the array rather than merging into it, so ranges removed in the editor
            // disappear from the settings.
            settingsObject.LicenseSubscribers = gpsSubscribersEditorControl.GetLicensedSubscriberIds()
                .Select(r => new SubscriberRangeSettings((uint)r.Min, (uint)r.Max)).ToArray();
        }

        #endregion
    }
}
