using System;
using System.Threading;

namespace SelvoRix
{
    /// <summary>
    /// The default value means no key: validKey false, serial 0 and no date.
    /// </summary>
    public struct HardwareKeyInfo
    {
        public bool validKey; //The dongle is plugged in
        public uint SerialNumber;
        public DateTime? lastAccessed;
    }

    /// <summary>
    /// Polls the key every 2 seconds until the first successful read, then every 2 minutes. The
    /// last good result is kept until three reads in a row fail.
    /// </summary>
    public class HardwareKeyPoller:IDisposable
    {
        const int MaxReadFailures = 3;

        Timer timer;
        TimeSpan dongleCheckFrequency = TimeSpan.FromSeconds(2);
        static object obj = new object();
        int failReadCount;
        HardwareKeyInfo lastKey;
        static bool k = false;

        public HardwareKeyPoller()
        {
            failReadCount = 0;
            // Polls once synchronously so GetHardwareKeyInfo has a result as soon as the
            // constructor returns.
            checkDongleThread(null);
            timer = new Timer(checkDongleThread, null, dongleCheckFrequency, dongleCheckFrequency);
        }

        public HardwareKeyInfo GetHardwareKeyInfo()
        {
            return lastKey;
        }

        private void checkDongleThread(object state)
        {
            HardwareKeyInfo info = TryReadKey();
            
            if (info.validKey)
            {
                //We succeeded in reading, store in a local
                lastKey = info;
                //Kill local failure countdown
                failReadCount = 0;
                //Once we're here we can modify the checking frequency to 2 min
                lock (this)
                {
                    if (timer != null)
                        timer.Change(TimeSpan.FromMinutes(2), TimeSpan.FromMinutes(2));
                }
            }
            else
            {
                //We failed to read because we didn't get the mutex or failed to initialize
                failReadCount++;
            }

            // A single failure, such as a busy mutex, keeps the last key. Only the third
            // consecutive failure clears it and restarts the count.
            if (failReadCount >= MaxReadFailures)
            {
                //delete the dongle because we must have removed the key
                lastKey = new HardwareKeyInfo();
                failReadCount = 0;
            }
        }

        /// <summary>
        /// Waits at most 1 ms for the shared lock. If the lock is busy, the result has validKey
        /// false, and this counts as a failure in the poller.
        /// </summary>
        public static HardwareKeyInfo TryReadKey()
        {
            //Obtain local mutex to not step on toes in terms of reading.
            bool gotMutex = Monitor.TryEnter(obj, 1);

            HardwareKeyInfo info = new HardwareKeyInfo();

            if (gotMutex)
            {
                try
                {
                    TurboVUiDongle dongle = DetectDongle.LoadDongle();
                    if (dongle != null)
                    {
                        DateTime? date = dongle.ReadDate();
                        uint? serNo = dongle.ReadSerialNumber(ShouldUpdateDate);

                        if (serNo.HasValue)
                        {
                            info.lastAccessed = date;
                            info.SerialNumber = serNo.Value;
                            info.validKey = true;
                        }
                        else
                        {
                            //We couldn't read the serial number for some reason.
                            info.validKey = false;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(obj);
                }
            }

            //If we don't have the mutex, don't proceed and thus exit without validKey.
            return info;
        }

        /// <summary>
        /// Static, so the setting applies to every poller and to direct calls to TryReadKey.
        /// </summary>
        public static bool ShouldUpdateDate { get => k; set => k = value; }

        /// <summary>
        /// The lock matches the one in checkDongleThread, so a running poll never calls Change on a
        /// disposed timer.
        /// </summary>
        public void Dispose()
        {

            if (timer != null)
            {
                lock (this)
                {
                    timer.Dispose();
                    timer = null;
                }
            }
        }
    }
}
