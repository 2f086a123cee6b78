/*
 * Edits a DBSettings object's logging flag and storage folder. The browse handler checks a chosen
 * folder in stages: the drive must be ready and must not be the system drive, low free space only
 * warns, and a DBManager write test must succeed. It then measures disk speed on a worker through
 * a LoadingForm and offers to create a database before accepting the path. Writing
 * StorageLocation.Text fires StorageLocation_TextChanged, which refreshes the free-space and
 * time-until-full labels. The worker callback and the UI thread share diskSpeedStats, which is
 * reset before each speed test and read after the dialog closes.
 */
using ComponentFactory.Krypton.Toolkit;
using DBManagerLib;
using Shared;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelvoRix;

namespace SettingsEditor.UserControls
{
    public partial class HistoryLoggingSettingsControl : UserControl, ISettingsControl<DBSettings>
    {
        /// <summary>
        /// The default constructor leaves the checkbox visible so the user can turn logging off.
        /// </summary>
        public HistoryLoggingSettingsControl() : this(false) { }

        public HistoryLoggingSettingsControl(bool alwaysEnabled)
        {
            InitializeComponent();
            // The designer size (400x267) becomes the minimum, so the anchored text box and group
            // box cannot shrink below their laid-out width.
            MinimumSize = Size;

            // When alwaysEnabled is set, the checkbox is forced on and hidden, so the user cannot
            // disable logging.
            if (alwaysEnabled)
            {
                EnableLogging.Checked = true;
                EnableLogging.Visible = false;
            }
            else
            {
                EnableLogging.Checked = false;
                EnableLogging.Visible = true;
            }
        }

        /// <summary>
        /// Written by the worker callback and read on the UI thread once the dialog returns. Null
        /// means no measurement has finished.
        /// </summary>
        private volatile DiskSpeedStats diskSpeedStats = null;

        private void measureDiskSpeed_AsyncCallback(LoadArgs loadArgs)
        {
            // ThreadArgs carries the folder passed to LoadingForm; concatenating it with "" turns
            // it into a string.
            String dbfile = loadArgs.ThreadArgs + "";

            try
            {
                // Any exception is swallowed, so a failed measurement shows up only as
                // diskSpeedStats still being null.
                DiskSpeedStats d = DBManager.MeasureDiskSpeed(dbfile, TimeSpan.FromSeconds(5));

                diskSpeedStats = d;
            }
            catch (Exception) { }
        }


        private void StorageLocationBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog browser = new FolderBrowserDialog();
            browser.ShowNewFolderButton = true;

            if (DialogResult.OK == browser.ShowDialog())
            {
                String root = browser.SelectedPath;
                // The drive comes from the path's root, so "D:\Logs" is checked as "D:\".
                DriveInfo driveInfo = new DriveInfo(Path.GetPathRoot(root));

                String os_root = Environment.GetEnvironmentVariable("SystemRoot");

                if (!driveInfo.IsReady)
                {
                    KryptonMessageBox.Show("The drive you have selected is not ready.", "Drive Not Ready", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    StorageLocation.Text = "";
                    return;
                }

                // If SystemRoot is "C:\Windows", both roots are "C:\", so any folder on C: is
                // rejected.
                if (Path.GetPathRoot(root) == Path.GetPathRoot(os_root))
                {
                    KryptonMessageBox.Show("The drive you have selected is the same drive of your current operating system. Please select a different drive.", "Invalid Storage Drive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    StorageLocation.Text = "";
                    return;
                }
                else if (driveInfo.TotalFreeSpace < (1024L * 1024 * 1024))
                {
                    // 1024³ bytes is 1 GiB. This case only warns and then continues with
                    // validation.
                    KryptonMessageBox.Show("The drive you have selected has less than 1GB of disk space. Consider freeing up disk space or choosing another location.", "Limited Disk Space", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                using (DBManager manager = new DBManager(root, new SQLiteDBFileFactory()))
                {
                    try
                    {
                        // Any exception from the location test is treated as a permissions failure
                        // and clears the path.
                        manager.TestDatabaseLocationValidity();
                    }
                    catch (Exception)
                    {
                        KryptonMessageBox.Show("Insufficient privelages at this location.  Choose another location.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        StorageLocation.Text = "";
                        return;
                    }  


                    // Reset before the test so a result left over from an earlier browse cannot
                    // satisfy the null check below.
                    diskSpeedStats = null;


                    using (LoadingForm f = new LoadingForm(new LoadStart(measureDiskSpeed_AsyncCallback), root,false , "Measuring disk speed...",ProgressType.PROGRESS_BAR))
                    {
                        f.Text = "Please wait";

                        DialogResult dr = f.ShowDialog(this);

                        // A cancelled dialog or a callback that threw both end here.
                        // StorageLocation keeps its previous text.
                        if ((dr != System.Windows.Forms.DialogResult.OK) || diskSpeedStats == null)
                        {
                            KryptonMessageBox.Show(this, "Unable to complete speed test. Please try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }

                    // A slow drive only shows a warning; it does not stop the folder from being
                    // accepted. A passing test hides any warning left from an earlier choice.
                    if (diskSpeedStats.SpeedTestPassed)
                    {
                        lblWarningLabel.Visible = false;

                        lblDriveSpeed.Text = "OK";
                        lblDriveSpeed.ForeColor = Color.Green;
                    }
                    else
                    {
                        lblDriveSpeed.Text = "Slow";
                        lblDriveSpeed.ForeColor = Color.Red;
                        Image img = CommonImages.GetImage(CommonImageEnum.EXCEPTION_IMAGE, 24);
                        lblWarningLabel.Values.Image = img;
                        lblWarningLabel.Text = "This drive is slow. Selecting a faster drive is recommended.";
                        lblWarningLabel.Visible = true;
                    }

                    bool isFresh = DBManager.IsDatabaseRootDirectory(root);

                    // A folder that is not already a database root needs confirmation. Cancel
                    // clears the path.
                    if (!isFresh)
                    {
                        DialogResult dr = KryptonMessageBox.Show("Selected directory is not currently a TurboVUi Database. Create a new database here?",
                                                       "Create New Database",
                                                       MessageBoxButtons.OKCancel,
                                                       MessageBoxIcon.Warning);
                        if (dr == System.Windows.Forms.DialogResult.Cancel)
                        {
                            StorageLocation.Text = "";
                            return;
                        }
                    }

                    manager.Shutdown();
                    manager.Dispose();
                    // Set last, after all checks, because the assignment triggers
                    // StorageLocation_TextChanged, which reads the drive's statistics.
                    StorageLocation.Text = root;
                }
            }
        }

        /// <summary>
        /// Runs on every text change, including the assignments in SettingsToForm and the browse
        /// handler.
        /// </summary>
        private void StorageLocation_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(StorageLocation.Text.Trim()))
                {
                    
                    DriveInfo info = new DriveInfo(Directory.GetDirectoryRoot(StorageLocation.Text));

                    float percentage = 1 - ((float)info.TotalFreeSpace / (float)info.TotalSize);

                    // For example, 53,687,091,200 free bytes divided by 1024 three times shows "50
                    // GB".
                    AvailableDiskSpaceLable.Text = String.Format("{0} GB", Math.Round((double)info.TotalFreeSpace / 1024 / 1024 / 1024, 2));

                    // calculate disk used in past 30 minutes and determine
                    // how many days it will be until drive is full.
                    String dataDir = DispatchController.GetAllUsersAppDataDir();
                    // DriveSizeMonitor keeps its data in this shared file and judges growth over a
                    // 30-minute window.
                    dataDir = Path.Combine(dataDir, "drive_monitor.dat");

                    String driveNameLetter = Path.GetPathRoot(StorageLocation.Text.Trim());
                    double daysUntilFull = 0;

                    using (DriveSizeMonitor drvMonitor = new DriveSizeMonitor(driveNameLetter,
                                                                              dataDir,
                                                                              TimeSpan.FromMinutes(30)))
                    {
                        daysUntilFull = drvMonitor.DaysUntilFull;
                    }

                    // Over 1825 days shows a fixed text. Over 90 days shows months: 400 days gives
                    // 400/30 = 13.33, rounded to "13 Months". Otherwise the raw day count is
                    // shown, so 0 gives "0 Days".
                    if (daysUntilFull > 5 * 365)
                        EstimatedStorageLeftLabel.Text = "More than 60 Months";
                    else 
                        if(daysUntilFull > 90)
                        EstimatedStorageLeftLabel.Text = Math.Round(daysUntilFull/30).ToString() + " Months";
                    else
                        EstimatedStorageLeftLabel.Text = daysUntilFull.ToString() + " Days";                  
                }
                else
                {
                    // Blank or whitespace-only text resets both labels to "-".
                    AvailableDiskSpaceLable.Text = "-";
                    EstimatedStorageLeftLabel.Text = "-";

                }
            }
            catch (Exception)
            {  
                // Any failure, such as an unready drive or a malformed path, ends up here, and the
                // labels keep their earlier values.
                KryptonMessageBox.Show("Cannot find storage location: " + StorageLocation.Text, "Storage Location", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void EnableLogging_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the group box disables every storage control inside it.
            groupBox.Enabled = EnableLogging.Checked;
        }


        public void SettingsToForm(DBSettings settingsObject)
        {
            this.EnableLogging.Checked = settingsObject.Enabled;
            // This assignment fires StorageLocation_TextChanged, which recomputes the disk-space
            // labels for the saved path.
            this.StorageLocation.Text = settingsObject.Path;
            // The speed result is not part of DBSettings, so it is blanked until the user browses
            // again.
            lblDriveSpeed.Text = "";

            // Called directly because setting Checked to its current value may not raise
            // CheckedChanged, which would leave groupBox out of step.
            EnableLogging_CheckedChanged(null, null);
        }

        public void FormToSettings(DBSettings settingsObject)
        {
            settingsObject.Enabled = this.EnableLogging.Checked;
            string nsl = this.StorageLocation.Text;
            bool same = nsl.Equals(settingsObject.Path);
            var deepEqual = ObjectCloner.CompareCopies(nsl, settingsObject.Path);
            // The path is saved exactly as displayed, so it is empty when a browse was rejected
            // and cleared the text.
            settingsObject.Path = nsl;        
        }
    }
}
