/*
 * Fills a database with synthetic history events for testing. The constructor fixes a whole-day
 * UTC range, two fake gateways, three radio users, default event counts and a DBManager over the
 * given path. Generate then wipes that database and, for each day, writes five event kinds into
 * consecutive fifth-of-a-day slices. It spaces the events of each slice evenly in time and fills
 * in their sender, recipient and gateway at random. GenerateEmptyFiles separately creates per-day
 * directories that hold blank text files.
 */
namespace DatabaseViewer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using DBManagerLib;
    using TurboVUi;

    /// <summary>
    /// generates a database with the first version of all of the stuff inside
    /// </summary>
    public class SimpleDatabaseBuilder
    {
        /// <summary>
        /// Both bounds are midnight UTC after construction, and generation covers start inclusive
        /// up to end exclusive.
        /// </summary>
        DateTime start;
        DateTime end;

        /// <summary>
        /// Counts apply per day, not per whole range: every day of the range gets numCalls audio
        /// events, numTexts texts and so on.
        /// </summary>
        public int numTexts;
        public int numCalls;
        public int numGPS;
        public int numEmergencies;
        public int numCallAlerts;
        public int numGeofenceConditions;

        public List<TurboVUi.User> users = new List<TurboVUi.User>();
        public List<FakeGateway> gateways = new List<FakeGateway>();

        Random random;
        DBManager dbmanager;

        /// <summary>
        /// dates are rounded to days at midnight.
        /// </summary>
        public SimpleDatabaseBuilder(String path,DateTime start, DateTime end)
        {
            // SpecifyKind only relabels the rounded value as UTC; it does not shift the clock
            // time.
            start = DateTime.SpecifyKind(DateTimeUtil.RoundToDay(start), DateTimeKind.Utc);
            end = DateTime.SpecifyKind(DateTimeUtil.RoundToDay(end), DateTimeKind.Utc);
            this.start = start;
            this.end = end;

            // fake users.
            users = new List<TurboVUi.User>();

            gateways = new List<FakeGateway>();
            gateways.Add(new FakeGateway("Home", "192.168.0.1", 1000));
            gateways.Add(new FakeGateway("Google", "192.168.100.100", 777));
            
            var u1 = new User(100, "Alice");
            u1.isMototrboRadio = true;
            var u2 = new User(200, "Dave");
            u2.isMototrboRadio = true;
            var u3 = new User(300, "Carol");
            u3.isMototrboRadio = true;
            users.Add(u1);
            users.Add(u2);
            users.Add(u3);

            // defaults
            numTexts = 20000;
            numCalls = 200000;
            numGPS = 520000;
            numEmergencies = 10000;
            numCallAlerts = 10000;
            numGeofenceConditions = 200000;

            random = new Random();
            // This manager is used by every write below and is flushed, shut down and disposed at
            // the end of Generate.
            dbmanager = new DBManager(path, new SQLiteDBFileFactory());
        }

        /// <summary>
        /// stripped down files with no data. to try and get a lot of files.
        /// </summary>
        public void GenerateEmptyFiles(int filesToCreate)
        {
            // Existing directories and files are left in place, so repeated calls only add what is
            // missing; with filesToCreate of 3, each day gets fake0.txt, fake1.txt and fake2.txt.
            DateTime current = start;
            String jnk = "fake";
            for (; current < end; current = current.AddDays(1))
            {
                var path = DBManager.GetDayDirectory(current, "X:\\");
                var dir = new DirectoryInfo(path);
                if (!dir.Exists)
                {
                    dir.Create();
                }

                for (int i = 0; i < filesToCreate; i++)
                {
                    var file = Path.Combine(path, jnk + i + ".txt");
                    if (!File.Exists(file))
                    {
                        // Close releases the file handle at once, leaving a zero-length file.
                        File.Create(file).Close();
                    }
                }
            }
        }

        /// <summary>
        /// Clears the existing database first, then writes day by day and flushes the manager's
        /// queue after each day, so inserts do not pile up across the whole range; the final flush,
        /// Shutdown and Dispose end the manager's use.
        /// </summary>
        public void Generate()
        {
            // fuck whatever is there
            dbmanager.Delete();

            DateTime current = start;
            // With 5 divisions each slice is 0.2 days (4 h 48 min); from midnight, audio fills
            // 00:00 to 04:48, texts 04:48 to 09:36, call alerts 09:36 to 14:24, GPS 14:24 to 19:12
            // and emergencies 19:12 to 24:00, so current reaches the next midnight before the loop
            // test.
            var dayDivs = 5;
            var percDay = 1.0/(double)dayDivs;
            while (current < end)
            {
                writeAudioEvents(current, current.AddDays(percDay));
                current = current.AddDays(percDay);

                writeTextEvents(current, current.AddDays(percDay));
                current = current.AddDays(percDay);

                writeCallAlerts(current, current.AddDays(percDay));
                current = current.AddDays(percDay);

                writeGPSEvents(current, current.AddDays(percDay));
                current = current.AddDays(percDay);

                writeEmergencies(current, current.AddDays(percDay));
                current = current.AddDays(percDay);
                dbmanager.FlushQueue();
            }

            dbmanager.FlushQueue();
            dbmanager.Shutdown();
            dbmanager.Dispose();
        }

        /// <summary>
        /// Returns the point a fraction weight of the way from time to end; weight 0.5 over a slice
        /// from 00:00 to 04:48 gives 02:24.
        /// </summary>
        DateTime interpolateDate(DateTime time, DateTime end, double weight)
        {
            time = time.AddDays((end - time).TotalDays * weight);
            return time;
        }

        void writeAudioEvents(DateTime date, DateTime end)
        {
            for (int i = 0; i < numCalls; i++)
            {
                var evt = newAudioEvent();
                // i / numCalls runs from 0 up to but not including 1, so the first event sits at
                // the slice start and the last falls just before its end; 4 events over 4 h 48 min
                // land 72 minutes apart.
                var newdate = interpolateDate(date, end, ((double)i / (double)numCalls));
                evt.timestamp = newdate;
                // The event's own timestamp is the insert key, so each event is filed under the
                // time just given to it.
                dbmanager.Insert(evt.timestamp, evt);
            }
        }

        void writeTextEvents(DateTime date, DateTime endDate)
        {
            for (int i = 0; i < numTexts; i++)
            {
                var evt = newTextHistory();
                var newdate = interpolateDate(date, endDate, ((double)i / (double)numTexts)); 
                evt.timestamp = newdate;
                dbmanager.Insert(evt.timestamp, evt);
            }
        }

        void writeCallAlerts(DateTime date, DateTime endDate)
        {
            for (int i = 0; i < numCallAlerts; i++) 
            {
                var evt = newCallAlert();
                var newdate = interpolateDate(date, endDate, ((double)i / (double)numCallAlerts));
                evt.timestamp = newdate;
                dbmanager.Insert(evt.timestamp, evt);
            }
        }

        void writeGPSEvents(DateTime date, DateTime endDate)
        {
            for (int i = 0; i < numGPS; i++)
            {
                var evt = newGPSEvent();
                var newdate = interpolateDate(date, endDate, ((double)i / (double)numGPS)); 
                evt.timestamp = newdate;
                dbmanager.Insert(evt.timestamp, evt);
            }
        }

        void writeEmergencies(DateTime date, DateTime endDate)
        {
            for (int i = 0; i < numEmergencies; i++)
            {
                var evt = newEmergency();
                var newdate = interpolateDate(date, endDate, ((double)i / (double)numEmergencies));
                evt.timestamp = newdate;
                dbmanager.Insert(evt.timestamp, evt);
            }
        }

        TurboVUi.User GetRandomUser()
        {
            // Throws if users is empty, since Next(0) returns 0 and index 0 is then out of range.
            return users[random.Next(users.Count)];
        }

        TurboVUi.AudioHistoryEventV2 newAudioEvent()
        {
            var evt = new TurboVUi.AudioHistoryEventV2();
            this.populateHistoryEvent(evt);

            evt.toUser = this.GetRandomUser();
            // Next excludes its upper bound, so durations are whole seconds from 1 to 60.
            evt.event_elaps = TimeSpan.FromSeconds((double)random.Next(1, 61));
            evt.audio_dir = TurboVUi.AUDIOEVENT_DIR.TX_PRIVATE;
            return evt;
        }

        TurboVUi.TextHistoryEventV2 newTextHistory()
        {
            var evt = new TurboVUi.TextHistoryEventV2();
            this.populateHistoryEvent(evt);

            evt.toUser = this.GetRandomUser();
            // The message is one character repeated 10 to 100 times, because the upper bound of
            // Next is exclusive.
            evt.text = new String( (char)(65 + random.Next(0, 27)), random.Next(10,101)); 
            return evt;
        }

        TurboVUi.CallAlertHistoryEventV2 newCallAlert()
        {
            var evt = new TurboVUi.CallAlertHistoryEventV2();
            this.populateHistoryEvent(evt);

            evt.toUser = this.GetRandomUser();
            return evt;
        }

        TurboVUi.GPSHistoryEventV2 newGPSEvent()
        {
            var evt = new TurboVUi.GPSHistoryEventV2();
            this.populateHistoryEvent(evt);

            // Latitude is uniform over 39 to 49 and longitude over -88 to -78, stored as floats.
            evt.lat = (float)(random.NextDouble() * 10.0 + 39.0);
            evt.lon = (float)(random.NextDouble() * 10.0 - 88.0);
            return evt;
        }

        TurboVUi.EmergencyHistoryEventV2 newEmergency()
        {
            var evt = new TurboVUi.EmergencyHistoryEventV2();
            this.populateHistoryEvent(evt);
            return evt;
        }

        /// <summary>
        /// Sender and gateway are drawn independently, and callers draw toUser separately, so
        /// sender and recipient can be the same user.
        /// </summary>
        void populateHistoryEvent(TurboVUi.HistoryEventV2 evt)
        {
            var def = gateways[random.Next(gateways.Count)];
            evt.user = users[random.Next(users.Count)];
            evt.gatewayIPAddress = def.ip;
            evt.gatewayName = def.name;
            evt.gatewayMAC = def.mac;
        }
    }

    public class FakeGateway
    {
        public String name;
        public UInt64 mac;
        public String ip;

        public FakeGateway(String name, String ip, UInt64 mac)
        {
            this.name = name;
            this.ip = ip;
            this.mac = mac;
        }
    }
}
