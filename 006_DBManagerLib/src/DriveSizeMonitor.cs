using System;
using CustomSerializer;
using System.IO;
using System.Timers;
using System.Runtime.CompilerServices;

namespace DBManagerLib
{
    public class DriveSizeMonitor : IDisposable
    {
        public static readonly TimeSpan DEFAULT_CHECK_FREQUENCY = TimeSpan.FromMinutes(30);

        #region DriveSize data
        private string driveName; // drive name.
        private DriveInfo driveInfo;
        #endregion

        #region Serializer object & methods associations.
        /// <summary>
        /// Ring buffer of the last 100 samples, loaded from and saved back to the drive size file.
        /// </summary>
        private readonly DriveSizeArray sizeData;
        #endregion

        private SafeTimer timer;

        /// <summary>
        /// Accumulates the intervals during which the drive could not be read, so the next sample
        /// records the full time since the last good one.
        /// </summary>
        private TimeSpan elapsedAccumulator;

        /// <summary>
        /// Watches the specified drive for the specified file, log freqency is optional.
        /// </summary>
        /// <param name="filepath"></param>
        public DriveSizeMonitor(string driveName, string filepath) :
            this(driveName, filepath, DEFAULT_CHECK_FREQUENCY)
        {
        }

        public DriveSizeMonitor(string driveName, string driveSizePath, TimeSpan checkSizeFrequency)
        {
            if(string.IsNullOrEmpty(driveSizePath)){
                throw new ArgumentNullException("Drive file cannot be null.");
            }
            
            if(string.IsNullOrEmpty(driveName)){
                throw new ArgumentNullException("Drive name cannot be null or empty.");
            }

            this.elapsedAccumulator = TimeSpan.Zero;
            this.driveName = driveName;
            this.driveInfo = new DriveInfo(driveName);

            DriveSizeFile data = new DriveSizeFile();
            data.SetFilename(driveSizePath);
            data.LoadSettings();

            this.sizeData = new DriveSizeArray(data);

            this.timer = new SafeTimer(checkSizeFrequency.TotalMilliseconds);
            this.timer.Elapsed += timer_Elapsed;

            timer.Start();
        }

        public double DaysUntilFull
        {
            // Free bytes divided by the per-day decrease, with the sign dropped. If no decrease
            // has been recorded, the rate is 0 and the double division gives infinity, or NaN when
            // free space is also 0.
            get { return Math.Abs(driveInfo.AvailableFreeSpace / ChangeInFreeSpacePerDay); }
        }

        public long OccupiedSpace
        {
            get { return driveInfo.TotalSize - driveInfo.AvailableFreeSpace; }
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            checkSize();
        }

        /// <summary>
        /// Performs a save of all stored drive size data at the recorded filepath.
        /// </summary>
        public void Save()
        {
            sizeData.Save();
        }

        private bool TryInitDrive()
        {
            if (this.driveInfo == null)
            {
                try
                {
                    driveInfo = new DriveInfo(driveName);

                    return true;
                }catch{}

                return false;
            }
            else
            {
                return true;
            }
        }

        public void checkSize()
        {
            if (TryInitDrive())
            {
                long? currentFreeSpace = null;

                try
                {
                    currentFreeSpace = this.driveInfo.AvailableFreeSpace;
                }
                catch (Exception)
                {
                    // Invalidate drive to reload.
                    this.driveInfo = null;
                }

                if (currentFreeSpace != null)
                {
                    long deltaFreeSpace = 0;

                    // Returns null only before the first sample is stored, so that sample records
                    // a delta of 0.
                    DriveSizeData latestMeasurement = this.sizeData.LastDriveData; // May return null

                    if (latestMeasurement != null)
                    {
                        // A negative delta means free space shrank since the previous sample.
                        deltaFreeSpace = currentFreeSpace.Value - latestMeasurement.availableFreeSpace;
                    }

                    DriveSizeData data = new DriveSizeData(currentFreeSpace.Value,
                            (this.elapsedAccumulator + timer.Interval).TotalMinutes, deltaFreeSpace);
                    sizeData.add(data);

                    // Saved on every sample, so at most one interval of data is lost if the
                    // process stops.
                    sizeData.Save();

                    this.elapsedAccumulator = TimeSpan.Zero;
                }
                else
                {
                    this.elapsedAccumulator += this.timer.Interval;
                }
            }
            else
            {
                this.elapsedAccumulator += this.timer.Interval;
            }
        }

        public double ChangeInFreeSpacePerDay
        {
            // Scales the average per-sample decrease to one day. For example, at 30-minute ticks,
            // -48 MB per sample gives -2304 MB per day. This assumes each sample spans one
            // interval, and ignores elapsedMin.
            get { return this.sizeData.ChangeInFreeSpace / this.timer.Interval.TotalDays; }
        }

        public void Dispose()
        {
            this.timer.Stop();
        }
    }

    /// <summary>
    /// Fixed-size ring buffer of drive size measurements, saved through a DriveSizeFile object.
    /// </summary>
    public class DriveSizeArray
    {
        public const int DRIVE_SIZE_MAX_DATA = 100;

        readonly DriveSizeData[] array;
        int writeIndex = 0;
        DriveSizeFile driveFile;


        /// <summary>
        /// Creates a array of DriveSizeData and sets the serializer object reference.
        /// </summary>
        /// <param name="file">The DriveSizeFile object the serializer uses.</param>
        public DriveSizeArray(DriveSizeFile file)
        {
            // Loads up to 100 stored samples in stored order, skipping empty slots. Slots are stored
            // oldest first, so the write position follows the newest sample.
            if (file == null) throw new ArgumentNullException("DriveSizeFile cannot be null.");

            array = new DriveSizeData[DRIVE_SIZE_MAX_DATA];
            driveFile = file;

            // read in old file data into drive size entries.
            int possibleCopyAmt = Math.Min(array.Length, file.sizeData.Length);

            for (int i = 0; i < possibleCopyAmt; i++)
            {
                if (file.sizeData[i] != null)
                {
                    add(file.sizeData[i]);
                }
            }
        }

        public void Save()
        {
            if (driveFile != null)
            {
                // The whole array is saved, oldest sample first. Until the buffer is full, slot 0
                // holds the oldest sample and the empty null slots follow the newest.
                DriveSizeData[] ordered = new DriveSizeData[array.Length];
                int oldestIndex = array[writeIndex] == null ? 0 : writeIndex;
                for (int i = 0; i < array.Length; i++)
                {
                    ordered[i] = array[(oldestIndex + i) % array.Length];
                }
                driveFile.sizeData = ordered;

                driveFile.SaveSettings();
            }
            else
            {
                throw new ArgumentNullException("Cannot save null data.");
            }
        }

        /// <summary>
        /// Returns the drive size data that was last inserted into the array, or null
        /// if no data has been inserted yet.
        /// </summary>
        public DriveSizeData LastDriveData
        {
            get
            {
                int index = writeIndex - 1;

                if (index < 0)
                {
                    index = array.Length - 1;
                }

                return array[index];
            }
        }

        public void add(DriveSizeData data)
        {
            // Overwrites the oldest slot once 100 samples exist. writeIndex always stays in 0..99.
            array[writeIndex] = data;
            writeIndex++;

            writeIndex %= array.Length;
        }

        /// <summary>
        /// Returns the average change in free space over the recorded measurements in which free space decreased.
        /// </summary>
        public double ChangeInFreeSpace
        {
            get
            {
                double sum = 0;
                int count = 0;

                int i = 0;
                // Stops at the first empty slot. This is complete only while the buffer is filled
                // from slot 0 without gaps.
                while (i < array.Length && array[i] != null)
                {
                    DriveSizeData data = array[i];

                    // Only decreases are averaged, so growth in free space never lowers the
                    // estimate. For example, deltas of -10, +5 and -30 average to -20.
                    if (data.deltaFreeSpace < 0)
                    {
                        sum += data.deltaFreeSpace;
                        count++;
                    }

                    i++;
                }

                if( count > 0){
                    sum /= count;
                }

                return sum;
            }
        }
    }

    /// <summary>
    /// Raw drive file object.
    /// </summary>
    public class DriveSizeFile : FileSettingsSerializer
    {
        public DriveSizeData[] sizeData = null;

        public DriveSizeFile()
        {
            sizeData = new DriveSizeData[0];
        }

        public DriveSizeFile(DriveSizeData[] data)
        {
            sizeData = data;
        }
    }

    public class DriveSizeData
    {
        public long availableFreeSpace;
        public double elapsedMin; // elapsed time over last period.
        public long deltaFreeSpace;

        public DriveSizeData() : this(0, 0, 0)
        {
        }

        public DriveSizeData(long availableSpace, double elapsedMin, long deltaFreeSpace)
        {
            this.elapsedMin = elapsedMin;
            this.availableFreeSpace = availableSpace;
            this.deltaFreeSpace = deltaFreeSpace;
        }
    }
}
