/*
 * Exercises DBManager on a temporary SQLite archive. Items are inserted with UTC timestamps and
 * written by FlushQueue, then read back through SQLiteDatabaseQuery and the paged
 * DatabaseQueryResult, either with Archive.Query (first page only) or with QueryDatabase directly
 * when page counts or later pages are checked. The tests cover time, keyword, type and notes-only
 * filters, types with self-referencing or null members, paging across day files, a flush that
 * fails and is retried, and refused inputs. Each test makes its own Archive, so no archive files
 * are shared between tests.
 */
using System;
using System.IO;
using System.Linq;
using DBManagerLib;
using Xunit;

public class StoreAndQueryTests
{
    /// <summary>
    /// The timestamps must be UTC: Insert and the query constructor throw ArgumentException for
    /// local times, as the last test shows.
    /// </summary>
    static readonly DateTime Day = new DateTime(2026, 3, 10, 8, 0, 0, DateTimeKind.Utc);

    [Fact]
    public void StoresEventsAndFindsThemByTimeKeywordsAndType()
    {
        using (var archive = new Archive()) {
            // Four items on two days: three on Day within ten minutes, and one call a day later;
            // nothing is queried before FlushQueue.
            archive.Manager.Insert(Day, new TestCall { caller = "Alpha", words = "fire on main street", channel = 1 });
            archive.Manager.Insert(Day.AddMinutes(5), new TestCall { caller = "Bravo", words = "main gate open", channel = 2 });
            archive.Manager.Insert(Day.AddMinutes(10), new TestText { words = "street closed" });
            archive.Manager.Insert(Day.AddDays(1), new TestCall { caller = "Charlie", words = "fire drill", channel = 3 });
            archive.Manager.FlushQueue();

            Type[] both = { typeof(TestCall), typeof(TestText) };
            // From an hour before Day to two days after, with no keywords, both types, and both
            // flags false; QueryDatabase is called directly so the result's page count and later
            // pages stay reachable.
            var result = archive.Manager.QueryDatabase(new SQLiteDatabaseQuery(Day.AddHours(-1), Day.AddDays(2), false, false, new string[0], both));
            var all = Archive.FirstPage(result);
            // A page holds one day's file: the next day starts page 2.
            Assert.Equal(new[] { "Alpha", "Bravo", null }, all.Select(o => (o.Data as TestCall)?.caller).ToArray());
            // Two pages: the first day's file gives three records and the next day's file gives
            // one, and RecordsFound sums them to 4.
            Assert.Equal(2, result.PageCount);
            Assert.Equal(4, result.RecordsFound);
            Assert.Equal("Charlie", ((TestCall)result.GetPage(2).Records.Single().Data).caller);
            var first = (TestCall)all[0].Data;
            Assert.Equal("fire on main street", first.words);
            Assert.Equal(1, first.channel);
            // The stored timestamp comes back as the exact value passed to Insert.
            Assert.Equal(Day, all[0].Timestamp);

            // The time range is half-open on the day after.
            Assert.Equal(3, archive.Query(Day, Day.AddHours(1), false, false, new string[0], both).Count);
            // Any keyword, all keywords, a quoted phrase (first day).
            Assert.Equal(2, archive.Query(Day, Day.AddDays(2), false, false, new[] { "fire", "gate" }, both).Count);
            // With all set, only the first call has both words: the text has only street, and the
            // next day's call is on page 2 anyway.
            Assert.Single(archive.Query(Day, Day.AddDays(2), true, false, new[] { "fire", "street" }, both));
            // The quoted phrase needs "main gate" in that order; the first call has "main" but is
            // followed by "street".
            Assert.Equal("Bravo", ((TestCall)archive.Query(Day, Day.AddDays(2), false, false, new[] { "\"main gate\"" }, both).Single().Data).caller);
            // Type filter.
            Assert.IsType<TestText>(archive.Query(Day, Day.AddDays(2), false, false, new[] { "street" }, typeof(TestText)).Single().Data);
        }
    }

    [Fact]
    public void KeywordsRestrictAQueryWithoutTypes()
    {
        using (var archive = new Archive()) {
            archive.Manager.Insert(Day, new TestCall { caller = "Alpha", words = "fire on main street" });
            archive.Manager.Insert(Day.AddMinutes(5), new TestText { words = "street closed" });
            archive.Manager.FlushQueue();

            // No types are passed, yet the keyword still applies: the text "street closed" lacks
            // "fire", so only the call remains.
            Assert.IsType<TestCall>(archive.Query(Day, Day.AddHours(1), false, false, new[] { "fire" }).Single().Data);
        }
    }

    [Fact]
    public void StoresAUnitThatRefersToItsOwnType()
    {
        using (var archive = new Archive()) {
            // parent is a TestUnit field left null; only the name is checked after the round trip.
            archive.Manager.Insert(Day, new TestUnit { name = "Engine 5" });
            archive.Manager.FlushQueue();

            var unit = (TestUnit)archive.Query(Day, Day.AddHours(1), false, false, new string[0], typeof(TestUnit)).Single().Data;
            Assert.Equal("Engine 5", unit.name);
        }
    }

    [Fact]
    public void ReadsANullCharColumnAsTheNullChar()
    {
        using (var archive = new Archive()) {
            // No radio: its char column is stored as NULL.
            archive.Manager.Insert(Day, new TestVehicle { name = "Truck 2" });
            archive.Manager.FlushQueue();

            var vehicle = (TestVehicle)archive.Query(Day, Day.AddHours(1), false, false, new string[0], typeof(TestVehicle)).Single().Data;
            // The record comes back with a radio object even though none was stored, and its band
            // is '\0'.
            Assert.Equal('\0', vehicle.radio.band);
        }
    }

    [Fact]
    public void NotesAreStoredAndSearchable()
    {
        using (var archive = new Archive()) {
            DBObject call = archive.Manager.Insert(Day, new TestCall { caller = "Alpha", words = "routine" });
            archive.Manager.Insert(Day.AddMinutes(1), new TestCall { caller = "Bravo", words = "routine" });
            archive.Manager.FlushQueue();

            // First() is the earlier call, the first caller's, at Day.
            DBObject stored = archive.Query(Day, Day.AddHours(1), false, false, new string[0], typeof(TestCall)).First();
            stored.AddNote(new DBNote(DateTime.UtcNow, "suspicious vehicle"));
            // Inserting the queried DBObject again after AddNote is what stores the note; the
            // second flush writes it.
            archive.Manager.Insert(stored);
            archive.Manager.FlushQueue();

            // notesOnly set: the second call has no note, so only the first call is returned.
            var withNotes = archive.Query(Day, Day.AddHours(1), false, true, new string[0], typeof(TestCall));
            Assert.Equal("Alpha", ((TestCall)withNotes.Single().Data).caller);
            Assert.Equal("suspicious vehicle", withNotes.Single().GetNotes().Single().Note);
            // The keyword appears only in the note, not in either call's words, so a keyword
            // search matches notes too.
            var byNote = archive.Query(Day, Day.AddHours(1), false, false, new[] { "suspicious" }, typeof(TestCall));
            Assert.Equal("Alpha", ((TestCall)byNote.Single().Data).caller);
        }
    }

    [Fact]
    public void PagesThroughLargeResultsAcrossDays()
    {
        using (var archive = new Archive()) {
            // 103 pages on the first day (past the 101 that are all cached), none on the second,
            // two on the third.
            for (int i = 0; i < 10250; i++)
                archive.Manager.Insert(Day.AddSeconds(i), new TestText { words = "item" + i });
            for (int i = 0; i < 150; i++)
                archive.Manager.Insert(Day.AddDays(2).AddSeconds(i), new TestText { words = "late" + i });
            archive.Manager.FlushQueue();

            // The range covers all three days; the middle day has no items, so it adds no page.
            var result = archive.Manager.QueryDatabase(new SQLiteDatabaseQuery(Day, Day.AddDays(3), false, false, new string[0], new[] { typeof(TestText) }));
            // The first page arrives while the query still runs; counts are read only once
            // IsRunning is false.
            Assert.Equal(100, Archive.FirstPage(result).Count);
            Assert.True(System.Threading.SpinWait.SpinUntil(() => !result.IsRunning(), 20000));
            // 10250 + 150 = 10400 records. The first day gives 102 full pages plus 50 records,
            // which is 103 pages; the third day gives 100 + 50, which is 2 pages; that makes 105
            // pages.
            Assert.Equal(10400, result.RecordsFound);
            Assert.Equal(105, result.PageCount);
            Assert.Equal("item100", ((TestText)result.GetPage(2).Records[0].Data).words);
            // Page 102 starts at record 101 × 100 = 10100 of the first day.
            Assert.Equal("item10100", ((TestText)result.GetPage(102).Records[0].Data).words);
            // Page 103 holds the first day's last records, item10200 to item10249.
            Assert.Equal(50, result.GetPage(103).Records.Count);
            Assert.Equal("late0", ((TestText)result.GetPage(104).Records[0].Data).words);
            Assert.Equal("late149", ((TestText)result.GetPage(105).Records[49].Data).words);

            // Page 102 is counted from page 101 in the first day's file; when that file can't be
            // read (its header overwritten), the walk and its retry fail and there is no page.
            using (var file = new FileStream(DBManager.GetDBFileInfo(archive.Root, Day).FullName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
                file.Write(Enumerable.Repeat((byte)0x55, 100).ToArray(), 0, 100);
            Assert.Null(result.GetPage(102));
        }
    }

    [Fact]
    public void AnItemWhoseDayFolderCantBeMadeIsStoredAtTheNextFlush()
    {
        using (var archive = new Archive()) {
            // A file stands where the year's folder goes.
            string year = Path.GetDirectoryName(Path.GetDirectoryName(archive.Manager.GetDayDirectory(Day)));
            // A file at that path makes creating the folder fail during the flush, but the queued
            // item is not lost.
            File.WriteAllText(year, "");
            archive.Manager.Insert(Day, new TestText { words = "kept" });
            archive.Manager.FlushQueue();

            File.Delete(year);
            // Once the file is gone, this second flush stores the item; Single() shows it is
            // stored once.
            archive.Manager.FlushQueue();
            Assert.Equal("kept", ((TestText)archive.Query(Day, Day.AddHours(1), false, false, new string[0], typeof(TestText)).Single().Data).words);
        }
    }

    [Fact]
    public void RefusesLocalTimesAndMissingRoot()
    {
        using (var archive = new Archive()) {
            // DateTime.Now has Kind Local, which both Insert and the query constructor refuse.
            Assert.Throws<ArgumentException>(() => archive.Manager.Insert(DateTime.Now, new TestText()));
            Assert.Throws<ArgumentException>(() => new SQLiteDatabaseQuery(DateTime.Now, DateTime.Now.AddHours(1), false, false, null, null));
            // Constructing a manager on a missing root does not throw; only QueryDatabase does.
            // Null keywords and types are accepted by the constructor.
            using (var missing = new DBManager(archive.Root + "-missing", new SQLiteDBFileFactory()))
                Assert.Throws<DatabaseUnavailableException>(() => missing.QueryDatabase(new SQLiteDatabaseQuery(Day, Day.AddHours(1), false, false, null, null)));
        }
    }
}
