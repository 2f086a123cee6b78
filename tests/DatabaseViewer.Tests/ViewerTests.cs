/*
 * Drives DatabaseViewerForm through the GuiTestBase helpers: Field reads and sets private fields
 * and Call invokes handlers by name, in place of clicks, and Boxed returns the text of the message
 * box an action raises or passes other forms to a handle callback. The constructor writes one
 * archive under the test folder: one event of each kind 30 s ago, a text three days back, 150
 * filler texts and a recording for the call. It then shuts its manager so each viewer opens the
 * files through its own. Search fills the box, turns on the text filter, presses Search and waits,
 * so every test starts from a settled page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ComponentFactory.Krypton.Ribbon;
using ComponentFactory.Krypton.Toolkit;
using DatabaseViewer;
using DBManagerLib;
using SelvoRix;
using TurboVUi;
using Xunit;

/// <summary>
/// The archive viewer's window on an archive written by 006 with every kind of history event (one class: the forms
/// share one UI thread).
/// </summary>
public class ViewerTests : GuiTestBase
{
    /// <summary>
    /// Ids 100 and 200; the map test compares the selected user's id with the second user's.
    /// </summary>
    static readonly User Alice = new User(100, "Alice") { isMototrboRadio = true }, Bob = new User(200, "Bob") { isMototrboRadio = true };
    readonly string root;

    public ViewerTests()
    {
        root = Path.Combine(dir, "archive");
        var m = new DBManager(root, new SQLiteDBFileFactory());
        // Thirty seconds back, so the events are already in the past when a search runs right
        // after.
        DateTime t = DateTime.UtcNow.AddSeconds(-30);
        var audio = new AudioHistoryEventV2 { timestamp = t, user = Alice, toUser = Bob, audio_id = new AudioID(Alice, 7, 1), event_elaps = TimeSpan.FromSeconds(1) };
        var events = new List<HistoryEventV2> { audio,
            new TextHistoryEventV2 { timestamp = t, user = Alice, toUser = Bob, text = "meet at the big world fair" },
            new CallAlertHistoryEventV2 { timestamp = t, user = Alice, toUser = Bob },
            new GPSHistoryEventV2(t, Bob, 1, 2, 39.5f, -89.5f, 30),
            new StopHistoryEvent(t, Bob, 39.5f, -89.5f),
            new EmergencyHistoryEventV2 { timestamp = t, user = Alice },
            new GeoFenceConditionHistoryEvent(t, Alice) { Name = "Yard", userNames = "Alice", Region = new GeoRegion { Lat1 = 40, Lng1 = -88 } },
            new UserStatusHistoryEventV2(t, Alice, 1, 2, true),
            new TextHistoryEventV2 { timestamp = t.AddDays(-3), user = Bob, toUser = Alice, text = "older" } };
        // Filler events go back one millisecond each, so they all fall just before t: 9 + 150 =
        // 159 events in total.
        for (int i = 0; i < 150; i++) events.Add(new TextHistoryEventV2 { timestamp = t.AddMilliseconds(-i), user = Bob, toUser = Alice, text = "filler" });
        // Each event is inserted at its own timestamp, so the older text goes into the day file
        // three days back.
        foreach (var e in events) m.Insert(e.timestamp, e);
        m.FlushQueue();
        // The call's recording, GSM 6.10 as the console records it, where the viewer looks for it.
        var recorder = new TurboVUiAudioLib.TurboVUiAudioManager(true) { AudioLogPath = m.GetDayDirectory(t) };
        recorder.BeginAudio(audio.audio_id, new PCMAudioFormat(11025, 16, AudioFormatCompression.NONE), false, null, 0, 100, false);
        // 22050 samples at 11025 Hz is two seconds of a sawtooth; i % 200 * 100 peaks at 19900,
        // which fits a short.
        recorder.AddToPlaybackStream(audio.audio_id, Enumerable.Range(0, 22050).SelectMany(i => BitConverter.GetBytes((short)(i % 200 * 100))).ToArray(), 0);
        recorder.EndAudio(audio.audio_id);
        // Shutdown and Dispose close this manager's files before the viewers open the same
        // archive.
        m.Shutdown();
        m.Dispose();
    }

    static DispatchLicenseSettings Licence()
    {
        // The same licence settings for every test; passing null instead closes the window with a
        // message (see the licence test).
        return new DispatchLicenseSettings(false, 0, false, 10, true, true, null);
    }

    DatabaseViewerForm Viewer(string path, DispatchLicenseSettings licence)
    {
        // Each viewer gets a new DBManager on the path, so tests never share an open manager.
        return (DatabaseViewerForm)Shown(new DatabaseViewerForm(new DBManager(path, new SQLiteDBFileFactory()), new GPSMapSettings(), licence));
    }

    /// <summary>Searches as the button does and waits for the first page; returns the shown events.</summary>
    List<HistoryEventWrapper> Search(DatabaseViewerForm form, string text = "")
    {
        Field<KryptonTextBox>(form, "txtSearch").Text = text;
        Field<KryptonRibbonGroupButton>(form, "btnText").Checked = true;
        Call(form, "btnSearch_Click", null, EventArgs.Empty);
        var result = Field<DatabaseQueryResult>(form, "result");
        // Waits until the search timer has stopped and either nothing was found or the first page
        // is loaded; checking only one of these could return before the list is filled.
        Until(() => result.RecordsFound == 0 && !Field<System.Windows.Forms.Timer>(form, "timerSearch").Enabled || Field<bool>(form, "firstPageLoaded") && !Field<System.Windows.Forms.Timer>(form, "timerSearch").Enabled);
        return Field<HistoryEventListControl>(form, "lstDatabaseView").HistoryEvents;
    }

    [Fact]
    public void SearchesFiltersPagesAndShowsEventDetails()
    {
        var form = Viewer(root, Licence());
        // Today, every type but user status (no filter): 157 events on two pages; page 2 holds the rest.
        Assert.Equal(100, Search(form).Count);
        Until(() => Field<CustomScrollTest.CustomScroller>(form, "pagePanel").MaxNumber == 2);
        Call(form, "pagePanel_NumberClicked", null, 2);
        var list = Field<HistoryEventListControl>(form, "lstDatabaseView");
        // Page 2 holds the remaining 157 − 100 = 57 events.
        Assert.Equal(57, list.HistoryEvents.Count);

        // A quoted phrase; " or " is refused; a bad character is dropped from the box.
        Assert.Equal("meet at the big world fair", ((TextHistoryEventV2)Search(form, "\"big world\"").Single().HistoryEvent).text);
        // The word "or" in the search text is refused with this message box.
        Assert.Equal("Invalid search term: 'or'. Please remove this search term.", Boxed(() => Search(form, "big or world")));
        var txtSearch = Field<KryptonTextBox>(form, "txtSearch");
        txtSearch.Text = "fa";
        // The semicolon is dropped as it is appended, leaving "fa" + "ir".
        txtSearch.AppendText(";ir");
        Assert.Equal("fair", txtSearch.Text);

        // Detail pane: a text in the box; with only GPS, the fix and the stop, the fix on the map; with only calls, the
        // call in the WAV player (and played).
        var split = Field<KryptonSplitContainer>(form, "splitContainer");
        // Selects the first row whose second cell holds an event of type t, and returns the
        // control shown in the detail panel, or null when that panel is collapsed.
        Func<Type, Control> select = t =>
        {
            var row = list.Table.TableModel.Rows.Cast<XPTable.Models.Row>().First(r => r.Cells.Count > 1 && r.Cells[1].Data?.GetType() == t);
            Call(list, "selectCell", row.Cells[1], false);
            return split.Panel2Collapsed ? null : split.Panel2.Controls[0];
        };
        var text = Search(form, "\"big world\"").Single().HistoryEvent;
        // A text's detail shows its timestamp in brackets before the text.
        Assert.Equal("(" + text.timestamp + ") meet at the big world fair", select(typeof(TextHistoryEventV2)).Text);
        foreach (var b in new[] { "btnAudio", "btnEmergency", "btnAlert", "btnGeoFence" }) Field<KryptonRibbonGroupButton>(form, b).Checked = false;
        Field<KryptonRibbonGroupButton>(form, "btnText").Enabled = false;
        // With audio, emergency, alert and geofence unchecked and text disabled, only the GPS
        // kinds remain. Ordered by type name, the fix comes before the stop.
        Assert.Equal(new[] { typeof(GPSHistoryEventV2), typeof(StopHistoryEvent) }, Search(form).Select(w => w.HistoryEvent.GetType()).OrderBy(x => x.Name));
        var map = Field<GPSDisplay.FullGPSControl>(form, "map");
        Assert.Same(map, select(typeof(GPSHistoryEventV2)));
        // Selecting the fix selects its sender, the second user, on the map.
        Assert.Equal(Bob.id, map.Map.SelectedUser.id);
        Field<KryptonRibbonGroupButton>(form, "btnGPS").Checked = false;
        Field<KryptonRibbonGroupButton>(form, "btnAudio").Checked = true;
        Search(form);
        var player = Field<AudioFilePlayer>(form, "audioPlayer");
        Assert.Same(player, select(typeof(AudioHistoryEventV2)));
        Assert.True(player.Enabled);
        // A double-click plays the selected call; the player's progress timer runs while it plays
        // and stops at the end of the two-second recording.
        Call(form, "Table_CellDoubleClick", null, null);
        Assert.True(Field<System.Windows.Forms.Timer>(player, "progressTimer").Enabled);
        Until(() => !Field<System.Windows.Forms.Timer>(player, "progressTimer").Enabled);

        // Custom range four to two days back: the older text only.
        foreach (var b in new[] { "btnGPS", "btnEmergency", "btnAlert", "btnGeoFence" }) Field<KryptonRibbonGroupButton>(form, b).Checked = true;
        Field<KryptonRibbonGroupButton>(form, "btnText").Enabled = true;
        var items = Field<List<KryptonContextMenuItemBase>>(form, "timeIntervalMenuItems");
        // items[0] switches to the custom range, so the two date pickers below set the search
        // range.
        Call(form, "wrapper_Click", items[0], EventArgs.Empty);
        Field<KryptonRibbonGroupDateTimePicker>(form, "dateTimeStartDate").Value = DateTime.Now.AddDays(-4).Date;
        Field<KryptonRibbonGroupDateTimePicker>(form, "dateTimeEndDate").Value = DateTime.Now.AddDays(-2).Date;
        // From four to two days back only the text three days back falls in range.
        Assert.Equal("older", ((TextHistoryEventV2)Search(form).Single().HistoryEvent).text);
    }

    [Fact]
    public void EnterWithACustomRangeEndingBeforeItStartsShowsTheRangeMessage()
    {
        var form = Viewer(root, Licence());
        Call(form, "wrapper_Click", Field<List<KryptonContextMenuItemBase>>(form, "timeIntervalMenuItems")[0], EventArgs.Empty);
        Field<KryptonRibbonGroupDateTimePicker>(form, "dateTimeStartDate").Value = DateTime.Now.AddDays(-2).Date;
        Field<KryptonRibbonGroupDateTimePicker>(form, "dateTimeEndDate").Value = DateTime.Now.AddDays(-4).Date;
        // Return in the search box starts a search; with the end date before the start date it
        // shows this message instead, and the search timer is not started.
        Assert.Equal("Start time must be before end time.", Boxed(() => Call(form, "txtSearch_KeyUp", null, new KeyEventArgs(Keys.Return))));
        Assert.False(Field<System.Windows.Forms.Timer>(form, "timerSearch").Enabled);
    }

    [Fact]
    public void AddsNotesExportsOpensFoldersAndKeepsTheRecentList()
    {
        var form = Viewer(root, Licence());
        var list = Field<HistoryEventListControl>(form, "lstDatabaseView");
        Search(form, "\"big world\"");

        // J9: a note on the text, found again by a notes-only search.
        var row = (TurboVuiRow)list.Table.TableModel.Rows[0];
        // AddNoteItem is a private nested type, built by reflection around the first row (the "big
        // world" text).
        var item = Activator.CreateInstance(typeof(DatabaseViewerForm).GetNestedType("AddNoteItem", BindingFlags.NonPublic), row);
        // The handler fills the note form's only TextBox and sets OK, which stores the note.
        Boxed(() => Call(form, "AddNoteItem_Click", item, EventArgs.Empty), handle: f =>
        {
            if (!(f is AddNoteForm)) return false;
            f.Controls.OfType<TextBox>().Single().Text = "checked by supervisor";
            f.DialogResult = DialogResult.OK;
            return true;
        });
        Field<KryptonRibbonGroupButton>(form, "btnNotesOnly").Checked = true;
        // Notes-only returns just the noted text, and its wrapper carries the note.
        var found = Search(form).Single();
        Assert.Equal("checked by supervisor", found.Notes.Single().Value);
        // Selecting the event hands on its notes too.
        HistoryEventWrapper selected = null;
        list.HistoryEventSelected += w => selected = w;
        Call(list, "selectCell", list.Table.TableModel.Rows[0].Cells[1], false);
        Assert.Equal("checked by supervisor", selected.Notes.Single().Value);
        Field<KryptonRibbonGroupButton>(form, "btnNotesOnly").Checked = false;

        // J10: page 2 (it holds the call), then all pages, with the audio one file per event and then combined.
        Search(form);
        // After a plain search, page 2 holds 57 events.
        Field<CustomScrollTest.CustomScroller>(form, "pagePanel").SelectedNum = 2;
        foreach (var test in new[] { Tuple.Create("page", false, false), Tuple.Create("all", true, true) })
        {
            string path = Path.Combine(dir, test.Item1 + ".csv");
            string box = Boxed(() => Call(form, "itmExportCSV_Click", null, EventArgs.Empty), handle: f =>
            {
                if (!(f is ExportDataForm)) return false;
                Field<KryptonTextBox>(f, "txtExportPath").Text = path;
                Field<KryptonRadioButton>(f, "radAllPages").Checked = test.Item2;
                Field<KryptonRadioButton>(f, "radCurrentPage").Checked = !test.Item2;
                Field<KryptonCheckBox>(f, "chkAudioExport").Checked = true;
                Field<KryptonCheckBox>(f, "chkCombineAudioFiles").Checked = test.Item3;
                Call(f, "btnOK_Click", null, EventArgs.Empty);
                return true;
            });
            Assert.Equal("Successfully exported data.", box);
            var lines = File.ReadAllLines(path);
            Assert.Equal("\"Radio Type\",\"Username\",\"ID\",\"Gateway\"", string.Join(",", lines[0].Split(',').Take(4)));
            // One header line plus the rows: 57 + 1 = 58 for page 2, and 157 + 1 = 158 for all
            // pages.
            Assert.Equal(test.Item2 ? 158 : 58, lines.Length);
        }
        // The page export without combining writes the call as a file named after its AudioID.
        Assert.True(File.Exists(Path.Combine(dir, new AudioID(Alice, 7, 1) + ".wav")));
        using (var wav = new NAudio.Wave.WaveFileReader(Path.Combine(dir, "all.wav")))
        {
            Assert.Equal(NAudio.Wave.WaveFormatEncoding.Pcm, wav.WaveFormat.Encoding);
            // With integer division 22050 / 320 = 68 whole frames, each decoded to 640 bytes, so
            // the combined file holds 43520 bytes.
            Assert.Equal(22050 / 320 * 640, wav.Length); // the whole GSM frames of the call, decoded
        }

        // J11: the about box.
        bool about = false;
        // The handler records whether the about form appeared and closes it.
        Boxed(() => Call(form, "btnAbout_Click", null, EventArgs.Empty), handle: f => { about = f is AboutDabaseViewerForm; f.Close(); return true; });
        Assert.True(about);

        // J1: a folder with no archive is refused; an archive opens and is remembered after closing.
        Assert.Equal("Unable to locate a database under this directory.", Boxed(() => Call(form, "OpenDatabase", dir)));
        Call(form, "OpenDatabase", root);
        Assert.Equal("Archive Viewer - " + root, form.Text);
        form.Close();
        // Closing the form leaves the opened archive first in the recent list.
        Assert.Equal(root, DatabaseViewerForm.LoadRecentDatabases()[0]);
    }

    [Fact]
    public void AfterASearchOpeningAnotherArchiveAndClosingLeaveNoFileForTheCachesFinalizer()
    {
        var form = Viewer(root, Licence());
        // Counts the entries in a manager's private file cache.
        Func<DBManager, int> cached = m => Field<LRUCache<string, DBFileAccessor>>(m, "dbFileCache").Count;
        Search(form);
        var first = Field<DBManager>(form, "manager");
        Assert.NotEqual(0, cached(first));
        Call(form, "OpenDatabase", root);
        // Opening an archive empties the previous manager's cache, so no open files are left for
        // its finalizer.
        Assert.Equal(0, cached(first));
        Search(form);
        form.Close();
        // Closing the form empties the current manager's cache as well.
        Assert.Equal(0, cached(Field<DBManager>(form, "manager")));
    }

    [Fact]
    public void TheEventTableKeepsAGapAfterEachText()
    {
        var table = Field<HistoryEventListControl>(Viewer(root, Licence()), "lstDatabaseView").Table;
        var sprites = Field<TypeModelMap>(table, "typeMap").GetModel(typeof(GPSHistoryEventV2))
            .GetRenderInformation(new GPSHistoryEventV2(DateTime.UtcNow, Bob, 1, 2, 39.125f, -89.199997f, 0)).ToList();
        // A GPS fix with speed 0 renders its speed as the last sprite.
        Assert.Equal("0 MPH", sprites.Last().ToString());
        // The columns the table's renderer inks for the row without the speed and with it.
        Func<int, bool[]> ink = n =>
        {
            using (var bmp = new System.Drawing.Bitmap(600, 30))
            using (var g = System.Drawing.Graphics.FromImage(bmp))
            {
                g.Clear(System.Drawing.Color.White);
                Field<CustomRenderer>(table, "renderer").SubitemRenderer.Render(g, new System.Drawing.Rectangle(0, 0, 600, 30), sprites.Take(n), false);
                return Enumerable.Range(0, 600).Select(x => Enumerable.Range(0, 30).Any(y => bmp.GetPixel(x, y).ToArgb() != -1)).ToArray();
            }
        };
        // The last inked column of the row without the speed; 792 finds the first inked column
        // after it once the speed is drawn.
        int fixEnd = Array.LastIndexOf(ink(sprites.Count - 1), true);
        int speedStart = Array.IndexOf(ink(sprites.Count), true, fixEnd + 1);
        // More blank columns than the glyphs' own spacing (a column or two) between "-89.199997" and "0 MPH".
        Assert.True(speedStart - fixEnd > PresentationModel.ICON_REP_PADDING / 2, fixEnd + " " + speedStart);
    }

    [Fact]
    public void WithoutALicenceTheWindowClosesWithItsMessage()
    {
        DatabaseViewerForm form = null;
        // With a null licence the message box appears and the form disposes itself; Until waits
        // for that.
        Assert.Equal("Missing software license. Please launch dispatch and import a software license.", Boxed(() => { form = Viewer(root, null); Until(() => form.IsDisposed); }));
    }

    [Fact]
    public void TheBuilderWritesAnArchiveTheViewerOpens()
    {
        string built = Path.Combine(dir, "built");
        // The builder is asked for 2 + 3 + 1 + 4 + 1 = 11 events between a day ago and now.
        var builder = new SimpleDatabaseBuilder(built, DateTime.Now.AddDays(-1), DateTime.Now) { numCalls = 2, numTexts = 3, numCallAlerts = 1, numGPS = 4, numEmergencies = 1 };
        builder.Generate();
        var form = Viewer(built, Licence());
        var items = Field<List<KryptonContextMenuItemBase>>(form, "timeIntervalMenuItems");
        Call(form, "wrapper_Click", items.OfType<KryptonContextMenuItem>().First(i => i.ToString() == new YesterdayInterval().ToString()), EventArgs.Empty);
        Call(form, "wrapper_Click", items[0], EventArgs.Empty);
        // With the end date set to tomorrow's date, the search finds all 11 built events.
        Field<KryptonRibbonGroupDateTimePicker>(form, "dateTimeEndDate").Value = DateTime.Now.Date.AddDays(1);
        Assert.Equal(11, Search(form).Count);
    }
}
