/*
 * Generates synthetic history events for demos and load tests. The static constructor builds a
 * fixed pool of ten users from a seeded Random. lastUserPosition runs parallel to that pool by
 * index and carries each user's last GPS point between calls, so later GPS events for a user
 * continue from it. buildTestDatabase drives ExecutePrimitiveInsertTest, which inserts a set
 * number of randomly typed events per day into a DBManager and attaches random notes.
 * GetRandomEvent builds one event with the same type mix without inserting it, and PrimitiveTest
 * runs a separate insert-and-paged-query check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DBManagerLib;
using TurboVUi;
namespace DatabaseViewer
{
    public class TurboDemoDatabaseBuilder
    {
        /// <summary>
        /// Filled once by the static constructor. getRandomUser draws from it, and the position
        /// methods search it with User.IsEqualTo.
        /// </summary>
        public static User[] randomUsers;
        /// <summary>
        /// Same length and index order as randomUsers: entry i is the last point for
        /// randomUsers[i], with latitude in X, longitude in Y, and PointF.Empty meaning no point
        /// yet.
        /// </summary>
        public static PointF[] lastUserPosition;
        private static string[] names;

        /// <summary>
        /// Draws names until ten distinct users exist. Each user gets an id equal to its slot plus
        /// one (1 to 10) and random admin and base flags. The fixed seed makes the pool, and so its
        /// names and flags, the same on every run.
        /// </summary>
        static TurboDemoDatabaseBuilder()
        {
            names = new string[] { "Bob", "Will", "Greg", "Chris", "Tom", "Dave", "Dan", "Crystal", "John", "Rick", "Adam"};
            ulong count = 0;
            ulong max = 10;
            randomUsers = new User[max];
            lastUserPosition = new PointF[max];
            Random random = new Random(4013);
            while (count < max)
            {
                // (int)(NextDouble() * 10) yields 0 to 9, so only the first ten of the eleven
                // names can be drawn. With max = 10 the loop ends once each of those ten has been
                // picked; raising max above ten would leave no unused name to find.
                string name = names[(int)(random.NextDouble() * (names.Length - 1))];
                bool skip = false;
                // Rejects a name already used by an earlier slot so names stay unique. A repeated
                // draw just runs the outer loop again without advancing count.
                for(ulong x = 0; x < count; x++)
                {
                    if(randomUsers[x].name.Equals(name))
                    {
                        skip = true;
                        break;
                    }
                }
                if (!skip)
                {
                    User user = new User();
                    user.name = name;
                    user.id = count+1;
                    // Next(2) == 0 gives about a one in two chance; Next(3) == 0 gives about one
                    // in three.
                    user.isAdmin = random.Next(2)==0;
                    user.isBase = random.Next(3) == 0;
                    user.isClient = false;
                    user.isGateway = false;
                    user.isGroup = false;
                    user.isMDC = false;
                    user.isMototrboRadio = true;
                    randomUsers[count] = user;
                    count++;
                }
            }
        }

        /// <summary>
        /// Stores the last known position for the user.
        /// </summary>
        /// <param name="user">The user whose position is stored</param>
        /// <param name="lastGPSPosition">The last known position</param>
        public static void SetLastPositionForUser(User user, PointF lastGPSPosition)
        {
            // Linear search. A user that is not in the pool is ignored, and nothing is stored.
            for(int i=0; i < randomUsers.Length; i++)
            {
                if(User.IsEqualTo(user, randomUsers[i]))
                {
                    lastUserPosition[i] = lastGPSPosition;
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the stored point for the matching pool user, or PointF.Empty when the user is
        /// not in the pool or has no point yet. The GPS generators treat Empty as a signal to pick
        /// a fresh random start.
        /// </summary>
        public static PointF GetLastPositionForUser(User user)
        {
            for (int i = 0; i < randomUsers.Length; i++)
            {
                if (User.IsEqualTo(user, randomUsers[i]))
                {
                    return lastUserPosition[i];
                }
            }
            return PointF.Empty;
        }

        /// <summary>
        /// Inserts 1000 PrimitiveObject records spaced one second apart going back from now, then
        /// queries the last day for field1 of that type.
        /// </summary>
        public static void PrimitiveTest()
        {
            DBManager manager = new DBManager("", new SQLiteDBFileFactory());
            DateTime start = DateTime.UtcNow;
            for (int x = 0; x < 1000; x++)
            {
                manager.Insert(start.AddSeconds(-x), new PrimitiveObject());
            }
            DatabaseQueryResult result = manager.QueryDatabase(new SQLiteDatabaseQuery(start.AddDays(-1), DateTime.UtcNow, false, false, new string[] { "field1" }, new Type[] { typeof(PrimitiveObject) }));
            // Queued inserts are flushed before the query is started below.
            manager.FlushQueue();
            // The handlers are attached before Start so events raised once the query runs reach
            // them.
            result.OnQueryPageComplete += new QueryPageComplete(result_OnQueryPageComplete);
            result.OnQueryComplete += new QueryComplete(result_queryComplete);
            result.Start();
        }

        private static void result_queryComplete(DatabaseQueryResult result)
        {
        }

        /// <summary>
        /// Reads page 1 of the result regardless of which page just completed, casting each
        /// record's Data to PrimitiveObject. A record of another type makes that cast throw
        /// InvalidCastException.
        /// </summary>
        private static void result_OnQueryPageComplete(DatabaseQueryResult result, DatabasePage newPage)
        {
            DatabasePageInfo page = result.GetPage(1);
            if (page != null)
            {
                List<DBObject> set = page.Records;
                foreach (DBObject obj in set)
                {
                    object data = obj.Data;
                    PrimitiveObject prim = (PrimitiveObject)data;
                }
            }
            Console.WriteLine("Query page complete.");
        }

        /// <summary>
        /// Fills an on-disk database with 5000 events per day from midnight two days back through
        /// now, flushes the queue, then prints the elapsed milliseconds and the event count.
        /// </summary>
        public static void buildTestDatabase()
        {
            SQLiteDBFileFactory factory = new SQLiteDBFileFactory();
            String path = "C:\\Users\\tester\\Desktop\\TEST_DATABASE\\Test2";
            // A leading file:\ prefix is stripped so the manager gets a plain file-system path.
            if (path.StartsWith("file:\\"))
            {
                path = path.Replace("file:\\", "");
            }
            DBManager manager = new DBManager(path, factory);
            Console.WriteLine("Writing to: " + path);
            DateTime start = DateTime.UtcNow;
            int entriesPerDay = 5000;

            // Midnight of the UTC clock's current date, then moved back two days. If run at 15:00
            // on day D, dt becomes 00:00 on D-2. The insert loop then covers D-2, D-1 and D,
            // because D's midnight is still at or before end, writing 3 × 5000 = 15000 events.
            DateTime dt = new DateTime(start.Year, start.Month, start.Day);
            DateTime end = DateTime.UtcNow;
            dt = dt.AddDays(-2);
            int inserted = ExecutePrimitiveInsertTest(dt, end, manager, entriesPerDay);
            manager.FlushQueue();
            double total = (DateTime.UtcNow - start).TotalMilliseconds;
            Console.WriteLine("Test complete: " + total + "ms, numInserted=" + inserted);
        }

        /// <summary>
        /// Next(Length) yields 0 to Length - 1, so any pool user can be returned. The caller's
        /// Random decides which one, which keeps seeded runs repeatable.
        /// </summary>
        public static User getRandomUser(Random random)
        {
            return randomUsers[random.Next(randomUsers.Length)];
        }

        /// <summary>
        /// Builds 1 to 19 words from the name list, because Next's upper bound is exclusive. Each
        /// word is followed by a space, so the result always ends with one.
        /// </summary>
        private static string getRandomWords(Random random)
        {
            int numWords = random.Next(1, 20);
            string result = "";
            for (int i = 0; i < numWords; i++)
                result += names[random.Next(names.Length)] + " ";
            return result;
        }

        /// <summary>
        /// Sets the shared routing fields to random values: gateway1 to gateway20, a dotted address
        /// with each part in 1 to 254, zone1 to zone3, and channel1 to channel20.
        /// </summary>
        private static void fillHistoryEvent(HistoryEventV2 evt, Random random)
        {
            evt.gatewayName = "gateway" + random.Next(1, 21);
            evt.gatewayIPAddress = random.Next(1, 255) + "." + random.Next(1, 255) + "." + random.Next(1, 255) + "." + random.Next(1, 255);
            evt.zoneName = "zone" + random.Next(1, 4);
            evt.channelName = "channel" + random.Next(1, 21);
        }

        /// <summary>
        /// Writes entriesPerDay events for each day whose first timestamp is at or before end, and
        /// returns the total number of events. Every day runs all of its entries, so the last day
        /// can extend past end. Throws ArgumentException when start is after end.
        /// </summary>
        private static int ExecutePrimitiveInsertTest(DateTime start, DateTime end, DBManager manager, int entriesPerDay)
        {
            // Holds the last GPS event per user, so a user's next GPS event can repeat it with a
            // new timestamp.
            UserHash<GPSHistoryEventV2> lastEvents = new UserHash<GPSHistoryEventV2>();
            int numberInserted = 0;
            // Spacing between events within a day. For 5000 entries this is 24 / 5000 = 0.0048
            // hours, about 17.3 seconds.
            double hoursPerEntry = 24.0 / (double)entriesPerDay;
            if (start > end)
                throw new ArgumentException("Start time must be before end time.");

            DateTime time = start;
            int count = 0;
            // The fixed seed gives the same event sequence on every run for the same range and
            // rate.
            Random random = new Random(4013);
            while (time <= end)
            {
                DateTime startTime = time;
                for (int y = 0; y < entriesPerDay; y++)
                {
                    // Each entry is offset from the day's first time rather than from the previous
                    // entry, so rounding error does not build up.
                    time = startTime.AddHours(y * hoursPerEntry);
                    double randRadioTypeProb = random.NextDouble();
                    // Type mix: up to 0.25 is GPS; above 0.25 up to 0.5 is audio; anything else is
                    // one of five other kinds chosen with Next(0, 5), so each of those is about
                    // 0.5 / 5 = 10% of events.
                    if (randRadioTypeProb <= 0.25) // GPS
                    {
                        GPSHistoryEventV2 hist = null;
                        User randomUser = getRandomUser(random);
                        double append = random.NextDouble();
                        // A new GPS point is made when the flip is above 0.5 or the user has no
                        // earlier GPS event. Otherwise the stored event is reused with the current
                        // time.
                        if (append > 0.5 || !lastEvents.ContainsKey(randomUser))
                        {
                            ushort chan = (ushort)random.Next(ushort.MaxValue);
                            ushort zone = (ushort)random.Next(ushort.MaxValue);
                            PointF lastPlace = GetLastPositionForUser(randomUser);
                            float lat = 0; float lon = 0;
                            // With no stored position, the start is random in latitude 39 to 44
                            // and longitude -98 to -93. With one, latitude moves up 0.1 and
                            // longitude is kept, so a last point of (40.0, -95.0) gives (40.1,
                            // -95.0).
                            if (lastPlace.IsEmpty)
                            {
                                lat = 39 + (float)random.NextDouble() * 5;
                                lon = -98 + (float)random.NextDouble() * 5;
                            }
                            else
                            {
                                lat = lastPlace.X + 0.1f;
                                lon = lastPlace.Y;
                            }
                            hist = new GPSHistoryEventV2((DateTime)time, randomUser, chan, zone, lat, lon, (float)100);
                            fillHistoryEvent(hist, random);
                            // Recorded so the next new GPS event for this user continues from this
                            // point, whether it is made here or in GetRandomEvent.
                            SetLastPositionForUser(randomUser, new PointF(lat, lon));
                        }
                        else
                        {
                            hist = lastEvents[randomUser];
                            hist.timestamp = time;
                        }
                        DBObject res = manager.Insert(time, hist);
                        addNotes(res, random);
                        // Stores a new instance built from the inserted event, with speed set to
                        // 100. A later timestamp change on reuse therefore edits this stored
                        // instance, not the object already passed to Insert.
                        lastEvents[randomUser] = new GPSHistoryEventV2(hist.timestamp, hist.user, hist.chan, hist.zone, hist.lat, hist.lon, (float)100);
                    }
                    else if (randRadioTypeProb > 0.25 && randRadioTypeProb <= 0.5) // Audio
                    {
                        int toGroup = random.Next(int.MaxValue);
                        ushort chan = (ushort)random.Next(ushort.MaxValue);
                        ushort zone = (ushort)random.Next(ushort.MaxValue);
                        User randomUser = getRandomUser(random);
                        // The call id is drawn from the non-negative int range and widened to
                        // ulong.
                        ulong callid = (ulong)random.Next(int.MaxValue);
                        ushort srcMachineId = (ushort)random.Next(ushort.MaxValue);
                        AudioID audioID = new AudioID(randomUser, srcMachineId, callid);
                        // Call length of 0 to 49 whole seconds.
                        TimeSpan timeSpan = new TimeSpan(0, 0, random.Next(50));
                        // TX_PRIVATE or RX_PRIVATE with equal chance.
                        AUDIOEVENT_DIR dir = (random.Next(2) == 0 ? AUDIOEVENT_DIR.TX_PRIVATE : AUDIOEVENT_DIR.RX_PRIVATE);
                        AudioHistoryEventV2 hist = new AudioHistoryEventV2();
                        hist.timestamp = (DateTime)time;
                        hist.user = randomUser;
                        hist.toUser = getRandomUser(random);
                        hist.toGroup = toGroup;
                        hist.chan = chan;
                        hist.zone = zone;
                        hist.audio_id = audioID;
                        hist.event_elaps = timeSpan;
                        hist.audio_dir = dir;
                        fillHistoryEvent(hist, random);
                        DBObject res = manager.Insert(time, hist);
                        addNotes(res, random);
                    }
                    else // Some other type
                    {
                        int randAlertType = random.Next(0, 5);
                        if (randAlertType == 0)
                        {
                            ushort chan = (ushort)random.Next(ushort.MaxValue);
                            ushort zone = (ushort)random.Next(ushort.MaxValue);
                            TextHistoryEventV2 hist = new TextHistoryEventV2();
                            hist.timestamp = (DateTime)time;
                            hist.user = getRandomUser(random);
                            hist.chan = chan;
                            hist.zone = zone;
                            hist.toUser = getRandomUser(random);
                            hist.text = getRandomWords(random);
                            fillHistoryEvent(hist, random);
                            DBObject res = manager.Insert(time, hist);
                            addNotes(res, random);
                        }
                        else if (randAlertType == 1)
                        {
                            ushort chan = (ushort)random.Next(ushort.MaxValue);
                            ushort zone = (ushort)random.Next(ushort.MaxValue);
                            EmergencyHistoryEventV2 hist = new EmergencyHistoryEventV2();
                            hist.timestamp = (DateTime)time;
                            hist.user = getRandomUser(random);
                            hist.chan = chan;
                            hist.zone = zone;
                            fillHistoryEvent(hist, random);
                            DBObject res = manager.Insert(time, hist);
                            addNotes(res, random);
                        }
                        else if (randAlertType == 2)
                        {
                            ushort chan = (ushort)random.Next(ushort.MaxValue);
                            ushort zone = (ushort)random.Next(ushort.MaxValue);
                            CallAlertHistoryEventV2 hist = new CallAlertHistoryEventV2();
                            hist.timestamp = (DateTime)time;
                            hist.user = getRandomUser(random);
                            hist.toUser = getRandomUser(random);
                            hist.chan = chan;
                            hist.zone = zone;
                            fillHistoryEvent(hist, random);
                            DBObject res = manager.Insert(time, hist);
                            addNotes(res, random);
                        }
                        else if (randAlertType == 3)
                        {
                            ushort chan = (ushort)random.Next(ushort.MaxValue);
                            ushort zone = (ushort)random.Next(ushort.MaxValue);
                            bool desired = random.Next(2) == 0;
                            UserStatusHistoryEventV2 hist = new UserStatusHistoryEventV2((DateTime)time, getRandomUser(random), chan, zone, desired);
                            fillHistoryEvent(hist, random);
                            DBObject res = manager.Insert(time, hist);
                            addNotes(res, random);
                        }
                        else if (randAlertType == 4)
                        {
                            // Geofence events get only a user, a user-name string and a fixed
                            // fence name. They skip fillHistoryEvent and addNotes, so they get no
                            // random gateway, zone, channel or notes.
                            User user = getRandomUser(random);
                            GeoFenceConditionHistoryEvent hist = new GeoFenceConditionHistoryEvent(time, user);
                            hist.userNames = user.ToString();
                            hist.Name = "Some Fence";
                            DBObject res = manager.Insert(time, hist);
                        }
                    }
                    count++;
                    // With entriesPerDay at 5000, y % 10000 is 0 only at y = 0, so the queue is
                    // flushed at each day's first entry. Higher rates add a flush every 10000
                    // entries.
                    if ((y % 10000) == 0)
                    {
                        manager.FlushQueue();
                    }
                }
                // The next day starts one day after this day's first time, whatever the last
                // entry's timestamp was.
                time = startTime.AddDays(1);
                numberInserted++;
            }
            // count is the event total across all days.
            return count;
        }

        /// <summary>
        /// Builds one random event with the same type mix and field ranges as
        /// ExecutePrimitiveInsertTest, stamped with local DateTime.Now, but does not insert it. A
        /// new unseeded Random on each call makes the results differ between runs.
        /// </summary>
        public static HistoryEventV2 GetRandomEvent()
        {
            Random random = new Random();
            double randRadioTypeProb = random.NextDouble();
            DateTime time = DateTime.Now;
            // Created empty on each call, so ContainsKey is false and the GPS branch builds a new
            // point. That point links to earlier calls only through lastUserPosition.
            UserHash<GPSHistoryEventV2> lastEvents = new UserHash<GPSHistoryEventV2>();
            if (randRadioTypeProb <= 0.25) // GPS
            {
                GPSHistoryEventV2 hist = null;
                User randomUser = getRandomUser(random);
                double append = random.NextDouble();
                if (append > 0.5 || !lastEvents.ContainsKey(randomUser))
                {
                    ushort chan = (ushort)random.Next(ushort.MaxValue);
                    ushort zone = (ushort)random.Next(ushort.MaxValue);
                    PointF lastPlace = GetLastPositionForUser(randomUser);
                    float lat = 0; float lon = 0;
                    if (lastPlace.IsEmpty)
                    {
                        lat = 39 + (float)random.NextDouble() * 5;
                        lon = -98 + (float)random.NextDouble() * 5;
                    }
                    else
                    {
                        lat = lastPlace.X + 0.1f;
                        lon = lastPlace.Y;
                    }
                    hist = new GPSHistoryEventV2((DateTime)time, randomUser, chan, zone, lat, lon, (float)100);
                    fillHistoryEvent(hist, random);
                    SetLastPositionForUser(randomUser, new PointF(lat, lon));
                }
                else
                {
                    hist = lastEvents[randomUser];
                    hist.timestamp = time;
                }
                lastEvents[randomUser] = new GPSHistoryEventV2(hist.timestamp, hist.user, hist.chan, hist.zone, hist.lat, hist.lon, (float)100);
                // Returns the instance stored in lastEvents, whose speed is 100.
                return lastEvents[randomUser];
            }
            else if (randRadioTypeProb > 0.25 && randRadioTypeProb <= 0.5) // Audio
            {
                int toGroup = random.Next(int.MaxValue);
                ushort chan = (ushort)random.Next(ushort.MaxValue);
                ushort zone = (ushort)random.Next(ushort.MaxValue);
                User randomUser = getRandomUser(random);
                ulong callid = (ulong)random.Next(int.MaxValue);
                ushort srcMachineId = (ushort)random.Next(ushort.MaxValue);
                AudioID audioID = new AudioID(randomUser, srcMachineId, callid);
                TimeSpan timeSpan = new TimeSpan(0, 0, random.Next(50));
                AUDIOEVENT_DIR dir = (random.Next(2) == 0 ? AUDIOEVENT_DIR.TX_PRIVATE : AUDIOEVENT_DIR.RX_PRIVATE);
                AudioHistoryEventV2 hist = new AudioHistoryEventV2();
                hist.timestamp = time;
                hist.user = randomUser;
                hist.toUser = getRandomUser(random);
                hist.toGroup = toGroup;
                hist.chan = chan;
                hist.zone = zone;
                hist.audio_id = audioID;
                hist.event_elaps = timeSpan;
                hist.audio_dir = dir;
                fillHistoryEvent(hist, random);
                return hist;
            }
            else // Some other type
            {
                int randAlertType = random.Next(0, 5);
                if (randAlertType == 0)
                {
                    ushort chan = (ushort)random.Next(ushort.MaxValue);
                    ushort zone = (ushort)random.Next(ushort.MaxValue);
                    TextHistoryEventV2 hist = new TextHistoryEventV2();
                    hist.timestamp = time;
                    hist.user = getRandomUser(random);
                    hist.chan = chan;
                    hist.zone = zone;
                    hist.toUser = getRandomUser(random);
                    hist.text = getRandomWords(random);
                    fillHistoryEvent(hist, random);
                    return hist;
                }
                else if (randAlertType == 1)
                {
                    ushort chan = (ushort)random.Next(ushort.MaxValue);
                    ushort zone = (ushort)random.Next(ushort.MaxValue);
                    EmergencyHistoryEventV2 hist = new EmergencyHistoryEventV2();
                    hist.timestamp = time;
                    hist.user = getRandomUser(random);
                    hist.chan = chan;
                    hist.zone = zone;
                    fillHistoryEvent(hist, random);
                    return hist;
                }
                else if (randAlertType == 2)
                {
                    ushort chan = (ushort)random.Next(ushort.MaxValue);
                    ushort zone = (ushort)random.Next(ushort.MaxValue);
                    CallAlertHistoryEventV2 hist = new CallAlertHistoryEventV2();
                    hist.timestamp = time;
                    hist.user = getRandomUser(random);
                    hist.toUser = getRandomUser(random);
                    hist.chan = chan;
                    hist.zone = zone;
                    fillHistoryEvent(hist, random);
                    return hist;
                }
                else if (randAlertType == 3)
                {
                    ushort chan = (ushort)random.Next(ushort.MaxValue);
                    ushort zone = (ushort)random.Next(ushort.MaxValue);
                    bool desired = random.Next(2) == 0;
                    UserStatusHistoryEventV2 hist = new UserStatusHistoryEventV2(time, getRandomUser(random), chan, zone, desired);
                    fillHistoryEvent(hist, random);
                    return hist;
                }
                else if(randAlertType == 4)
                {
                    User user = getRandomUser(random);
                    GeoFenceConditionHistoryEvent hist = new GeoFenceConditionHistoryEvent(time, user);
                    hist.userNames = user.ToString();
                    hist.Name = "Some Fence";
                    return hist;
                }
            }
            return null;
        }

        /// <summary>
        /// With a one in five chance, attaches 1 to 3 notes named "note 0", "note 1" and so on,
        /// each stamped with the record's own timestamp.
        /// </summary>
        private static void addNotes(DBObject obj, Random random)
        {
            if(random.Next(5) == 0)
            {
                int num = random.Next(1, 4);
                for (int x = 0; x < num; x++)
                {
                    obj.AddNote(new DBNote(obj.Timestamp, "note " + x));
                }
            }
        }
    }
}
