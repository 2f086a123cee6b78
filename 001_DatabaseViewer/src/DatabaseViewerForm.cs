/*
 * Lets a user browse an archive of history events: it opens a database directory, runs a keyword
 * query limited by time range and event type, and shows the results page by page, with a detail
 * pane for the selected event. The constructor wires the controls and hides filter buttons the
 * license lacks. It also loads the recent-database list and builds the quick time-interval menu,
 * then selects Today. Search cancels any earlier result and builds a SQLiteDatabaseQuery from the
 * interval, terms and filters. It then subscribes to that result's page and completion events,
 * which marshal back to the UI thread to fill the pager and the list. The shared state is manager,
 * result and firstPageLoaded, and a callback from an outdated query is recognised by comparing its
 * result with the result field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Linq;

using System.Collections;

using XPTable.Models;
using DBManagerLib;

namespace DatabaseViewer
{
    using Color = System.Drawing.Color;
    using Image = System.Drawing.Image;
    using ComponentFactory.Krypton.Toolkit;
    using ComponentFactory.Krypton.Ribbon;
    using SelvoRix;
    using GPSDisplay;
    using GMap.NET;
    using GMap.NET.MapProviders;

    public partial class DatabaseViewerForm : Form
    {
        public const String LOG_FILE = "dbviewer.log";
        public const String APP_TITLE = "Archive Viewer";

        //The db path points to a text file which contains a list of recent databases
        private static readonly String RECENT_DB_PATH = Path.Combine(DispatchController.GetAllUsersAppDataDir(), RECENT_DB_FILENAME);
        /// <summary>
        /// A const is fixed at compile time, so RECENT_DB_PATH above can use it even though it is
        /// declared later; a static readonly field declared later would still be null when
        /// RECENT_DB_PATH is initialised.
        /// </summary>
        private const String RECENT_DB_FILENAME = "Archive Viewer recent db.dat";

        /// <summary>
        /// The open database. The DatabaseManager setter and OpenDatabase replace it, and the
        /// designer's closing handler disposes it.
        /// </summary>
        private DBManagerLib.DBManager manager;
        /// <summary>
        /// The query in flight or last finished, or null when no search has run against the current
        /// database. Page and completion callbacks compare their own result with this field to tell
        /// current answers from outdated ones.
        /// </summary>
        private DBManagerLib.DatabaseQueryResult result;

        /// <summary>
        /// Set once the first page has been shown, so later page callbacks only widen the pager.
        /// Cleared whenever a search starts or the database changes.
        /// </summary>
        private bool firstPageLoaded;

        /// <summary>
        /// Splitter distances remembered separately for text and map details. 0 means nothing has
        /// been saved yet, and the detail code then falls back to 60% of the container height.
        /// </summary>
        private int textMsgSplitterPos;
        private int mapsSplitterPos;

        /// <summary>
        /// The event last shown in the detail pane. SaveSplitterPosition uses its type to pick
        /// which remembered distance to update.
        /// </summary>
        private TurboVUi.HistoryEventV2 lastHistoryEvent;

        #region Init

        /// <summary>
        /// Newest first, at most ten entries. It is also the lock object, and SetRecentDocs
        /// rebuilds the ribbon's recent entries from it.
        /// </summary>
        private List<string> recentDocs;
        

        /// <summary>
        /// The interval chosen in the drop-down. Search asks it for the range at the moment of
        /// searching, so a relative choice such as Today is always computed afresh.
        /// </summary>
        private DBManagerLib.TimeIntervalCalculator timeInterval;
        

        /// <summary>
        /// Specifies the time that a search button is pressed
        /// </summary>
        private DateTime startSearch;

        /// <summary>
        /// Receives the database manager, map settings and license settings. The manager must not
        /// be null, because the DatabaseManager setter reads its RootPath.
        /// </summary>
        public DatabaseViewerForm(DBManagerLib.DBManager dbManager, GPSMapSettings mapSettings, DispatchLicenseSettings license)
        {
            // This must run first, because every control field used below is created inside it.
            InitializeComponent();

            // Falls back to the software license file when no settings are passed in. If that also
            // yields null, the field stays null and DatabaseViewerForm_Shown closes the form.
            this.licenseSettings = license;

            if (license == null)
            {
                SoftwareLicenseFile licenseFile = DispatchLicenseManager.GetSoftwareLicenseParameters();
                if (licenseFile != null)
                {
                    this.licenseSettings = new DispatchLicenseSettings(false, (int)licenseFile.MaxGatewayConnections, licenseFile.Telemetry, (int)licenseFile.GPSSubscribers, licenseFile.Voice, 
                        licenseFile.TextMessaging, licenseFile.ExpirationDate);
                }
            }

            //Hide elements based on license
            checkBranding(this.licenseSettings);

            //Initialize GUI elements
            splitContainer.SplitterWidth = 5;
            // This second closing handler sits beside the designer's Form1_FormClosing and only
            // stops audio playback.
            this.FormClosing += new FormClosingEventHandler(DatabaseViewerForm_FormClosing);
            
            //Provide the map control & history viewer with necessary controls
            GPSHandler.MockGPSControl gpsControl = new GPSHandler.MockGPSControl();
            // Right-clicks on cells open the add-note menu through Table_CellClick.
            this.lstDatabaseView.Table.CellClick += new XPTable.Events.CellMouseEventHandler(Table_CellClick);

            // The mock GPS control supplies the distance conversion for the configured unit. The
            // map receives it wrapped in a NullDispatchControl.
            gpsControl.DistanceConversion = DistanceConvertUtil.GetConvertFor(mapSettings.DistanceUnit);
            this.map.DispatchController = new NullDispatchControl(gpsControl);
            this.map.Map.ShowLastUpdated = false;
            this.lstDatabaseView.SpeedUnits = mapSettings.DistanceUnit;

            Image recentMarkerImg = CommonImages.GetImage(CommonImageEnum.GPSRecentMarker);
            GPSDisplay.MapGUI.ImageWrapper recentWrapper = new GPSDisplay.MapGUI.ImageWrapper(recentMarkerImg);

            // Must run before DatabaseManager is assigned below, because the setter adds the root
            // path to recentDocs. A missing or unreadable file gives an empty list, since
            // LoadRecentDocs catches the error.
            SetRecentDocs(LoadRecentDatabases());

            //Setup events
            this.itmExportCSV.Click += new EventHandler(itmExportCSV_Click);
            this.itmOpen.Click += new EventHandler(itmOpen_Click);
            this.itmExit.Click += new EventHandler(itmExit_Click);
            this.btnAbout.Click += new EventHandler(btnAbout_Click);

            //Initialize misc. variables
            textMsgSplitterPos = 0;
            mapsSplitterPos = 0;

            lastHistoryEvent = null;

            //Register events
            this.lstDatabaseView.Table.CellDoubleClick += new XPTable.Events.CellMouseEventHandler(Table_CellDoubleClick);

            //Add the application menu items
            kryptonRibbon1.RibbonAppButton.AppButtonMenuItems.Add(itmOpen);
            kryptonRibbon1.RibbonAppButton.AppButtonMenuItems.Add(itmExportCSV);
            kryptonRibbon1.RibbonAppButton.AppButtonMenuItems.Add(itmExit);

            kryptonRibbon1.QATLocation = ComponentFactory.Krypton.Ribbon.QATLocation.Above;
            kryptonRibbon1.QATLocation = ComponentFactory.Krypton.Ribbon.QATLocation.Hidden;
            
            // The detail pane stays collapsed until an event with details is selected.
            splitContainer.Panel2Collapsed = true;
            // Assigning the property runs the setter's full reset. It clears the list and pager,
            // puts the manager's root at the head of the recent list and sets the window title.
            DatabaseManager = dbManager;


            //Add the specified time intervals				
            //Create quick interval buttons
            addInterval(timeIntervalMenuItems, new CustomInterval(dateTimeStartDate, dateTimeStartTime, dateTimeEndDate, dateTimeEndTime));
            
            // The custom interval added just above must stay at index 0, because the public Search
            // overload selects timeIntervalMenuItems[0] to switch to custom dates. Separators
            // divide the remaining quick intervals into groups.
            timeIntervalMenuItems.Add(new KryptonContextMenuSeparator());
            addInterval(timeIntervalMenuItems, new ThisHourInterval());
            addInterval(timeIntervalMenuItems, new LastHourInterval());

            timeIntervalMenuItems.Add(new KryptonContextMenuSeparator());
            // Today is the default interval. Its wrapper is kept so the constructor can click it
            // in code at the end.
            TodayInterval today = new TodayInterval();
            ToolStripItemIntervalWrapper todayWrapper = addInterval(timeIntervalMenuItems, today);
            this.timeInterval = today;
            addInterval(timeIntervalMenuItems, new YesterdayInterval());

            timeIntervalMenuItems.Add(new KryptonContextMenuSeparator());
            addInterval(timeIntervalMenuItems, new ThisWeekInterval());
            addInterval(timeIntervalMenuItems, new LastWeekInterval());

            timeIntervalMenuItems.Add(new KryptonContextMenuSeparator());
            addInterval(timeIntervalMenuItems, new ThisMonthInterval());
            addInterval(timeIntervalMenuItems, new LastMonthInterval());

            timeIntervalMenuItems.Add(new KryptonContextMenuSeparator());
            addInterval(timeIntervalMenuItems, new ThisYearInterval());
            addInterval(timeIntervalMenuItems, new LastYearInterval());


            //Add item that contains menu items to top level context menu
            KryptonContextMenuItems menuHoldsItems = new KryptonContextMenuItems(this.timeIntervalMenuItems.ToArray());
            // All wrappers and separators go into one KryptonContextMenuItems block, which becomes
            // the single entry of the drop-down menu.
            this.cmbTimeInterval.Items.Add(menuHoldsItems);

            btnTimeIntervalSelector.KryptonContextMenu = cmbTimeInterval;
            // Each time the menu opens, its labels are recomputed for the current time.
            cmbTimeInterval.Opening += new System.ComponentModel.CancelEventHandler(cmbTimeInterval_Opening);

            // Clicking a page number loads that page of the current result.
            pagePanel.NumberClicked += new CustomScrollTest.CustomScroller.OnNumberClicked(pagePanel_NumberClicked);
            // The map reads tiles from the server and keeps a cache, using the Google map
            // provider.
            this.map.Map.Mode = AccessMode.ServerAndCache;
            this.map.Map.MapProvider = GoogleMapProvider.Instance;


            //Hook up events
            this.lstDatabaseView.HistoryEventSelected += lstDatabaseView_HistoryEventSelected;

            // The ribbon's filter buttons take their images from the shared image set at runtime,
            // replacing the designer images.
            btnText.ImageLarge = CommonImages.GetImage(CommonImageEnum.SendTextMessage);
            btnAlert.ImageLarge = CommonImages.GetImage(CommonImageEnum.CallAlert);
            btnGPS.ImageLarge = CommonImages.GetImage(CommonImageEnum.GPSLocate);
            btnEmergency.ImageLarge = CommonImages.GetImage(CommonImageEnum.TransmitEmergency);
            btnAudio.ImageLarge = CommonImages.GetImage(CommonImageEnum.TransmitAudioCall);
            btnNotesOnly.ImageLarge = CommonImages.GetImage(CommonImageEnum.HistoryEventNote);
            btnGeoFence.ImageLarge = CommonImages.GetImage(CommonImageEnum.GeoFenceCondition);

            // Runs the same path as a user choosing Today. It sets timeInterval, disables the four
            // pickers and fills them with today's computed range.
            wrapper_Click(todayWrapper, null);

            map.Map.ShowStatusToolbar = true;
            map.SelectedMapType = mapSettings.SelectedMapType;
            map.MapTypes = mapSettings.MapTypes;
            map.ViewPresets = mapSettings.ViewPresets;
        }

        /// <summary>
        /// Null when neither the caller nor the license file supplies settings.
        /// </summary>
        private DispatchLicenseSettings licenseSettings;

        /// <summary>
        /// For each option the license lacks, it hides, disables and unchecks the matching filter
        /// buttons. Null settings leave every button as designed. GetSelectedFilters requires
        /// Enabled as well as Checked, so a disabled button contributes no event type even if
        /// btnSelectAll checks it later.
        /// </summary>
        private void checkBranding(DispatchLicenseSettings licenseSettings)
        {
            if (licenseSettings != null)
            {
                if (!licenseSettings.TextOption)
                {
                    //Ribbon modification **************
                    this.btnText.Enabled = false;
                    this.btnText.Checked = false;
                    this.btnText.Visible = false;
                }

                // The GPS option governs both the geofence and the GPS buttons.
                if (!licenseSettings.GPSOption)
                {
                    //Ribbon modification **************
                    this.btnGeoFence.Enabled = false;
                    this.btnGeoFence.Checked = false;
                    this.btnGeoFence.Visible = false;
                    this.btnGPS.Enabled = false;
                    this.btnGPS.Checked = false;
                    this.btnGPS.Visible = false;

                }

                if (!licenseSettings.VoiceOption)
                {
                    //Ribbon modification **************
                    this.btnAudio.Enabled = false;
                    this.btnAudio.Visible = false;
                    this.btnAudio.Checked = false;
                }
            }
        }

        /// <summary>
        /// Replays from position 0 whichever audio file the player last opened when an audio event
        /// was selected.
        /// </summary>
        private void Table_CellDoubleClick(object sender, XPTable.Events.CellMouseEventArgs e)
        {
            this.audioPlayer.Play(0);
        }

        private void DatabaseViewerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.audioPlayer.Stop();
        }

        /// <summary>
        /// Before the interval menu appears, each wrapper recomputes its interval for the current
        /// time and refreshes its label. Separators are skipped by the type test. The button
        /// caption is then reset to the active interval.
        /// </summary>
        void cmbTimeInterval_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //Update the texts
            for (int i = 0; i < timeIntervalMenuItems.Count; i++)
            {
                if (timeIntervalMenuItems[i] is ToolStripItemIntervalWrapper)
                {
                    ((ToolStripItemIntervalWrapper)timeIntervalMenuItems[i]).UpdateText();
                }
            }
            btnTimeIntervalSelector.TextLine1 = timeInterval.ToString();
        }

        /// <summary>
        /// Acts only on right-clicks. The menu is emptied and rebuilt with one item bound to the
        /// currently selected row, so items from earlier clicks never pile up. A row without a
        /// DBObject gets no menu.
        /// </summary>
        private void Table_CellClick(object sender, XPTable.Events.CellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TurboVuiRow tblRow = lstDatabaseView.SelectedRow;

                if (tblRow != null)
                {
                    DBManagerLib.DBObject row = tblRow.DBObject;
                    if (row != null)
                    {
                        this.menuAddNote.Items.Clear();
                        AddNoteItem addNoteItem = new AddNoteItem(tblRow);
                        this.menuAddNote.Items.Add(addNoteItem);
                        addNoteItem.Click += new EventHandler(AddNoteItem_Click);

                        menuAddNote.Show(lstDatabaseView, e.Location);
                    }
                }
            }
        }

        /// <summary>
        /// Carries the table row from the right-click to the Click handler, which reads it back
        /// from the sender.
        /// </summary>
        private class AddNoteItem : ToolStripMenuItem
        {
            public TurboVuiRow row;
            public AddNoteItem(TurboVuiRow row) : base("Add Note")
            {
                this.row = row;
            }
        }

        /// <summary>
        /// Shows the note dialog for the row's event. After OK, the note is stored with the object
        /// and also added to the visible row, so the list updates without running the query again.
        /// Cancel leaves note null, and nothing is written.
        /// </summary>
        void AddNoteItem_Click(object sender, EventArgs e)
        {
            string note = null;
            if (sender != null && sender is AddNoteItem)
            {
                AddNoteItem addNote = (AddNoteItem)sender;
                TurboVuiRow tableRow = addNote.row;
                if (tableRow != null)
                {
                    DBManagerLib.DBObject row = addNote.row.DBObject;
                    if (row != null)
                    {
                        AddNoteForm noteForm = new AddNoteForm((TurboVUi.HistoryEventV2)row.Data);
                        DialogResult result = noteForm.ShowDialog(this);
                        if (result == DialogResult.OK)
                        {
                            note = noteForm.NoteText;
                        }

                        if (note != null)
                        {
                            // The note is stamped in UTC at the moment it is saved.
                            DBNote newNote = new DBNote(DateTime.UtcNow, note);
                            row.AddNote(newNote, false);
                            // The object is inserted again with its new note, and the manager's
                            // queue is flushed before the visible row is changed.
                            manager.Insert(row);
                            manager.FlushQueue();
                            // The table row receives its own Note built from the stored note's
                            // text and timestamp, and is then reselected and repainted.
                            tableRow.InsertNote(new DBManagerLib.Note(newNote.Note, newNote.Timestamp));
                            tableRow.SelectRow();
                            this.lstDatabaseView.Invalidate();
                        }
                    }
                }
            }
        }

        void btnAbout_Click(object sender, EventArgs e)
        {
            AboutDabaseViewerForm about = new AboutDabaseViewerForm();
            about.ShowDialog(this);
        }

        void itmExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Cancelling the folder picker changes nothing. A chosen folder still has to pass
        /// IsValidDirectory inside OpenDatabase.
        /// </summary>
        void itmOpen_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();

            DialogResult result = folderBrowser.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                String directory = folderBrowser.SelectedPath;
                this.OpenDatabase(directory);
            }
        }

        /// <summary>
        /// Determines whether a selected folder can be interpreted as a database directory root
        /// </summary>
        /// <param name="directory"></param>
        /// <returns></returns>
        private bool IsValidDirectory(string directory)
        {
            // A null or empty path returns true without any check.
            if (!String.IsNullOrEmpty(directory))
            {
                String errorString = "";
                bool isDbRoot = DBManagerLib.DBManager.IsDatabaseRootDirectory(directory);

                if (!isDbRoot)
                {
                    // When the bad path is already in the recent list, the user is offered its
                    // removal instead of a plain error.
                    bool inRecentDocs = recentDocs.Contains(directory);
                    errorString = "Unable to locate a database under this directory.";

                    if (inRecentDocs)
                    {
                        errorString += " Remove from recent history?";
                        DialogResult result = KryptonMessageBox.Show(this, errorString, "No Database", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                        if (result == DialogResult.Yes)
                        {
                            RemoveRecentDocument(directory);
                        }
                    }
                    else
                    {
                        KryptonMessageBox.Show(this, errorString, "No Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                // errorString is only filled in when the directory is not a database root, so this
                // returns the outcome of that check.
                return (errorString == "");
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// The setter reads RootPath from the new value, so it does not accept null. It does not
        /// dispose the previous manager; OpenDatabase does that before replacing it.
        /// </summary>
        public DBManagerLib.DBManager DatabaseManager
        {
            get { return manager; }
            set
            {
                manager = value;

                // The old query is cancelled before being dropped, so its callbacks no longer
                // match this.result.
                if (this.result != null)
                {
                    this.result.CancelQuery();
                }
                this.result = null;

                splitContainer.Panel2Collapsed = true;
                // With result now null, this also hides the search-info panel through
                // UpdateRecordsSearchedLabel.
                ResetSearchGUI();

                pagePanel.Visible = false;
                firstPageLoaded = false;

                this.lstDatabaseView.Clear();

                // Moves the root path to the head of the recent list, or inserts it there.
                this.AddRecentDoc(manager.RootPath);
                this.Text = "Archive Viewer - " + manager.RootPath;
            }
        }

        /// <summary>
        /// Sets the database manager to the specified directory if the directory is a valid database directory
        /// </summary>
        /// <param name="dirpath"></param>
        private void OpenDatabase(String dirpath)
        {
            // An invalid directory leaves the current database, list and title unchanged.
            if (IsValidDirectory(dirpath))
            {
                // This does the same reset as the DatabaseManager setter, but stores the path as
                // given. The setter stores the manager's RootPath instead. The query reads the old
                // manager's files, so it is cancelled before that manager is disposed.
                if (this.result != null)
                {
                    this.result.CancelQuery();
                }
                this.result = null;

                this.manager.Dispose();
                // The new manager is built over the chosen path with the SQLite file factory.
                this.manager = new DBManagerLib.DBManager(dirpath, new DBManagerLib.SQLiteDBFileFactory());

                this.splitContainer.Panel2Collapsed = true;
                this.ResetSearchGUI();

                this.pagePanel.Visible = false;
                this.firstPageLoaded = false;

                this.lstDatabaseView.Clear();

                this.AddRecentDoc(dirpath);
                this.Text = "Archive Viewer - " + dirpath;
            }
        }

        

        /// <summary>
        /// Returns a copy of the recent documents list
        /// </summary>
        /// <returns></returns>
        public List<string> GetRecentDatabases()
        {
            // Callers receive a copy, so changing it does not affect recentDocs or the ribbon.
            return new List<string>(recentDocs);
        }

        /// <summary>
        /// Fills the gui with data from the list
        /// </summary>
        /// <param name="docs"></param>
        private void SetRecentDocs(List<string> docs)
        {
            // The ribbon entries are cleared first, then docs itself (not a copy) becomes
            // recentDocs. AddRecentDoc and RemoveRecentDocument pass recentDocs in, so the ribbon
            // is rebuilt from the same list. docs must not be null, because it is locked.
            kryptonRibbon1.RibbonAppButton.AppButtonRecentDocs.Clear();

            recentDocs = docs;

            lock (recentDocs)
            {

                foreach (string path in recentDocs)
                {
                    // The full path serves as both the stored path and the shown text.
                    RecentDBDocItem itm = new RecentDBDocItem(path, path);
                    itm.Click += new EventHandler(itm_Click);

                    kryptonRibbon1.RibbonAppButton.AppButtonRecentDocs.Add(itm);
                }
            }
        }


        /// <summary>
        /// Keeps the path apart from the displayed Text, so the click handler reads the path from
        /// the item itself.
        /// </summary>
        private class RecentDBDocItem : KryptonRibbonRecentDoc
        {
            public String FilePath { get; set; }

            public RecentDBDocItem(String path, String shorthand)
            {
                this.FilePath = path;
                this.Text = shorthand;
            }
        }

        /// <summary>
        /// Checks that the directory exists before opening it. A missing directory instead triggers
        /// an offer to drop it from the list. An existing one still goes through IsValidDirectory
        /// inside OpenDatabase.
        /// </summary>
        void itm_Click(object sender, EventArgs e)
        {
            //Sender should always be of type RecentDBDocItem
            if (sender is RecentDBDocItem)
            {
                RecentDBDocItem itm = (RecentDBDocItem)sender;
                String path = itm.FilePath;

                bool exists = Directory.Exists(itm.FilePath);
                if (exists)
                {
                    OpenDatabase(path);
                }
                else
                {
                    DialogResult result = KryptonMessageBox.Show(this, "Unable to locate directory. Remove from recent documents?", "Missing Directory", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        RemoveRecentDocument(path);
                    }
                }

            }
        }

        /// <summary>
        /// Removes the first matching path and rebuilds the ribbon. The file on disk only changes
        /// when SaveRecentDocs runs at closing.
        /// </summary>
        public void RemoveRecentDocument(String absPath)
        {
            if (recentDocs != null)
            {
                lock (recentDocs)
                {
                    //remove the mapping that contains the specified database and reset the list
                    recentDocs.Remove(absPath);

                }
                this.SetRecentDocs(recentDocs);
            }
        }

        /// <summary>
        /// Adds a recent document to the list, if absPath is an existing database path managed by system.
        /// </summary>
        /// <param name="absPath"></param>
        private void AddRecentDoc(String absPath)
        {
            if (!String.IsNullOrEmpty(absPath))
            {
                if (recentDocs != null)
                {
                    // Example: [A, B, C] plus B gives [B, A, C]; adding a new D to a full list of
                    // ten gives eleven entries, and the last one is dropped to restore ten.
                    // Removing one entry is enough because each call inserts at most one.
                    lock (recentDocs)
                    {
                        //Checks to see if the file path was already in the list.
                        //If it was, the record is instead bumped to the front of the list.
                        bool found = false;
                        for (int i = 0; i < recentDocs.Count && !found; i++)
                        {
                            if (!String.IsNullOrEmpty(recentDocs[i]))
                            {
                                if (recentDocs[i] == absPath)
                                {
                                    //remove the record and insert it at the front of the list
                                    recentDocs.Remove(absPath);
                                    recentDocs.Insert(0, absPath);
                                    found = true;
                                    break;
                                }
                            }
                        }

                        //if we did not find the record previously in the list, we insert it at the front
                        if (!found) { recentDocs.Insert(0, absPath); }

                        //Cap the list at 10 documents
                        if (recentDocs.Count > 10) { recentDocs.Remove(recentDocs[recentDocs.Count - 1]); }
                    }
                    

                    // Rebuilds the ribbon from the reordered list.
                    SetRecentDocs(recentDocs);
                }
            }
        }

        /// <summary>
        /// Writes the recent list to disk
        /// </summary>
        private void SaveRecentDocs()
        {
            // File.Create replaces the whole file, and the non-empty entries are written one per
            // line, newest first. Errors are logged and written to the console rather than thrown.
            if (recentDocs != null)
            {
                lock (recentDocs)
                {
                    FileStream stream = null;
                    try
                    {
                        stream = File.Create(RECENT_DB_PATH);
                        StreamWriter writer = new StreamWriter(stream);
                        foreach (String loc in recentDocs)
                        {
                            if (!String.IsNullOrEmpty(loc))
                            {
                                writer.WriteLine(loc);
                                // The writer is never closed, only the stream under it, so
                                // flushing after each line keeps buffered text from being lost.
                                writer.Flush();
                            }
                        }

                    }
                    catch (Exception e)
                    {
                        String creationError = "DatabaseViewerForm.SaveRecentDocs(): Unable to save recent docs, " + e;
                        FileLogLib.FileLog.Error(creationError);
                        Console.WriteLine(creationError);
                    }
                    finally
                    {
                        if (stream != null)
                        {
                            stream.Close();
                            stream.Dispose();
                            stream = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a constant placeholder path for both the location on disk at which recent databases are stored
        /// </summary>
        /// <returns></returns>
        public static String GetRecentDatabasePath()
        {
            // The recent-list file lives in the all-users application data directory.
            return RECENT_DB_PATH;
        }

        /// <summary>
        /// Returns a list of the recent databases
        /// </summary>
        /// <returns></returns>
        public static List<String> LoadRecentDatabases()
        {
            return LoadRecentDocs(GetRecentDatabasePath());
        }

        public static List<string> LoadRecentDocs(string filepath)
        {
            
            List<string> docs = new List<string>();
            StreamReader reader = null;
            try
            {
                reader = new StreamReader(filepath);

                while (docs.Count < 10 && !reader.EndOfStream)
                {
                    String path = reader.ReadLine();
                    if (!String.IsNullOrEmpty(path))
                    {
                        docs.Add(path);
                    }
                }

            }
            catch (Exception e)
            {
                String loadError = "DatabaseViewerForm.LoadRecentDocs(): Unable to load recent docs, " + e;
                FileLogLib.FileLog.Error(loadError);
                Console.WriteLine(loadError);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                    reader = null;
                }
            }
            return docs;
        }

        #endregion

        private void itmExportCSV_Click(object sender, EventArgs e)
        {
            // A CSV writer built over a TypeModelMap. ExportData decides whether there is anything
            // to export.
            HistoryEventCSVWriter writer = new HistoryEventCSVWriter(new TypeModelMap()); 
            this.ExportData(writer);
        }

        

        /// <summary>
        /// Exports a single page under the supplied writer
        /// </summary>
        /// <param name="writer"></param>
        private void ExportData(IExportWriter writer)
        {
            // Needs a search first. The wizard receives the live result, the manager, and the
            // pager's current page and maximum as they stand at that moment.
            if (this.result != null)
            {
                using (ExportDataForm exportWizard = new ExportDataForm(writer, this.result, this.pagePanel.SelectedNum, this.pagePanel.MaxNumber, this.manager))
                {
                    exportWizard.ShowDialog(this);
                }
            }
            else
            {
                KryptonMessageBox.Show(this, "A search must be executed before data can be exported.", "No Data", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Page numbers start at 1, as with the pager's MinNumber and the GetPage(1) call for the
        /// first page. A null page leaves the list as it was.
        /// </summary>
        void pagePanel_NumberClicked(object sender, int pageIndex)
        {
            if (this.result != null)
            {
                DatabasePageInfo info = this.result.GetPage(pageIndex);
                if (info != null)
                {
                    LoadData(info.Records);
                }
            }
           
        }


        #region Time Interval buttons

        /// <summary>
        /// Reads the four pickers each time it is asked, so the custom range always follows what
        /// the user has entered. The DateTime passed in is ignored.
        /// </summary>
        private class CustomInterval : AbstractTimeIntervalCalculator, DBManagerLib.TimeIntervalCalculator
        {
            private KryptonRibbonGroupDateTimePicker startDate;
            private KryptonRibbonGroupDateTimePicker startTime;
            private KryptonRibbonGroupDateTimePicker endDate;
            private KryptonRibbonGroupDateTimePicker endTime;

            public CustomInterval(KryptonRibbonGroupDateTimePicker startDate, KryptonRibbonGroupDateTimePicker startTime, KryptonRibbonGroupDateTimePicker endDate, KryptonRibbonGroupDateTimePicker endTime)
            {
                this.startDate = startDate;
                this.startTime = startTime;
                this.endDate = endDate;
                this.endTime = endTime;
            }

            /// <summary>
            /// Combines the date part of the date picker with the time of day of the time picker.
            /// Example: day D at any time plus 14:30 on the time picker gives day D at 14:30.
            /// </summary>
            public override DateTime getStart(DateTime start)
            {
                start = this.startDate.Value.Date;
                TimeSpan time = this.startTime.Value.TimeOfDay;
                start = start.Add(time);
                return start;
            }

            public override DateTime getEnd(DateTime end)
            {
                end = this.endDate.Value.Date;
                TimeSpan time = this.endTime.Value.TimeOfDay;
                end = end.Add(time);
                return end;
            }

            public override string ToString()
            {
                return "Custom Interval";
            }
        }

        private partial class ToolStripItemIntervalWrapper : KryptonContextMenuItem
        {
            /// <summary>
            /// The calculator this menu item selects. Its text always comes from the calculator's
            /// ToString.
            /// </summary>
            public DBManagerLib.TimeIntervalCalculator interval;

            /// <summary>
            /// Asks the interval for the current time first, then takes the label from its
            /// ToString.
            /// </summary>
            public void UpdateText()
            {
                this.interval.GetTimeInterval(DateTime.Now);
                this.Text = this.ToString();
            }

            public override string ToString()
            {
                return this.interval.ToString();
            }
        }

        /// <summary>
        /// Order matters: index 0 is the custom interval, which the public Search overload selects
        /// directly.
        /// </summary>
        List<KryptonContextMenuItemBase> timeIntervalMenuItems = new List<KryptonContextMenuItemBase>();

        /// <summary>
        /// Wires the click handler and appends the wrapper. A null list only creates and returns
        /// it.
        /// </summary>
        private ToolStripItemIntervalWrapper addInterval(List<KryptonContextMenuItemBase> list, DBManagerLib.TimeIntervalCalculator interval)
        {
            ToolStripItemIntervalWrapper wrapper = new ToolStripItemIntervalWrapper(interval);
            wrapper.Click += new EventHandler(wrapper_Click);
            if (list != null)
            {
                list.Add(wrapper);
            }
            return wrapper;
        }

        /// <summary>
        /// Also called directly with a wrapper and a null event argument, so the sender must be an
        /// interval wrapper for the cast to succeed.
        /// </summary>
        void wrapper_Click(object sender, EventArgs e)
        {
            ToolStripItemIntervalWrapper itm = (ToolStripItemIntervalWrapper)sender;
            this.timeInterval = itm.interval;
            btnTimeIntervalSelector.TextLine1 = this.timeInterval.ToString();

            // Custom intervals unlock the pickers and keep their current values. Every other
            // interval locks them and displays its computed range, so the user sees what will be
            // searched.
            if (this.timeInterval is CustomInterval)
            {
                dateTimeEndDate.Enabled = true;
                dateTimeEndTime.Enabled = true;
                dateTimeStartDate.Enabled = true;
                dateTimeStartTime.Enabled = true;
            }
            else
            {
                dateTimeEndDate.Enabled = false;
                dateTimeEndTime.Enabled = false;
                dateTimeStartDate.Enabled = false;
                dateTimeStartTime.Enabled = false;

                TimeInterval interval = this.timeInterval.GetTimeInterval(System.DateTime.Now);
                DateTime end = interval.End;
                DateTime start = interval.Start;
                dateTimeEndDate.Value = end.Date;
                // The time pickers receive the full DateTime, but only the time of day is shown
                // and read back.
                dateTimeEndTime.Value = end;
                dateTimeStartDate.Value = start.Date;
                dateTimeStartTime.Value = start;
            }
        }

        #endregion


        #region Filters

        private class TypeFilterWrapper
        {
            public Type type;
            public String displayName;

            public TypeFilterWrapper(Type type, String displayName)
            {
                this.displayName = displayName;
                this.type = type;
            }

            public override string ToString()
            {
                return displayName;
            }
        }

        /// <summary>
        /// Returns the set of all selected filters
        /// </summary>
        /// <returns></returns>
        private List<Type> GetSelectedFilters()
        {
            // Order follows the buttons: Alert, Audio, GPS, Emergency, Text, Geo Fence. An empty
            // list makes Search refuse to run.
            List<Type> types = new List<Type>();
            
            if (this.btnAlert.Checked && this.btnAlert.Enabled)
            {
                types.Add(typeof(TurboVUi.CallAlertHistoryEventV2));
            }
            if (this.btnAudio.Checked && this.btnAudio.Enabled)
            {
                types.Add(typeof(TurboVUi.AudioHistoryEventV2));
            }
            if (this.btnGPS.Checked && this.btnGPS.Enabled)
            {
                // The GPS button covers two event types, GPS fixes and stop events.
                types.Add(typeof(TurboVUi.GPSHistoryEventV2));
                types.Add(typeof(TurboVUi.StopHistoryEvent));
            }
            if (this.btnEmergency.Checked && this.btnEmergency.Enabled)
            {
                types.Add(typeof(TurboVUi.EmergencyHistoryEventV2));
            }
            if (this.btnText.Checked && this.btnText.Enabled)
            {
                types.Add(typeof(TurboVUi.TextHistoryEventV2));
            }
            if (this.btnGeoFence.Checked && this.btnGeoFence.Enabled)
            {
                types.Add(typeof(TurboVUi.GeoFenceConditionHistoryEvent));
            }

            return types;
        }

        #endregion

        /// <summary>
        /// Ensures that database resources are closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DatabaseViewer_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.manager != null)
            {
                this.manager.Shutdown();
            }
        }

        #region Search Area
       
        private void btnNext_Click(object sender, EventArgs e)
        {
            // Next stops at the pager's maximum and Previous stops at page 1.
            if (this.pagePanel.SelectedNum < this.pagePanel.MaxNumber)
            {
                this.pagePanel.SelectedNum += 1;
            }
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            if (this.pagePanel.SelectedNum > 1)
            {
                this.pagePanel.SelectedNum -= 1;
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                this.Search();
            }
            catch (ArgumentException)
            {
                // Search turned the busy ring and the search timer on before the query refused
                // the range.
                this.ResetSearchGUI();
                KryptonMessageBox.Show(this, "Start time must be before end time.", "Invalid Time Range", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Breaks a query into an array of words.
        /// Words wrapped in quotes will be interpreted as one word and returned as is
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        private string[] GetUserQuery(String query)
        {
            // Quoted phrases come first, with their quotes kept, and then the remaining words.
            // Example: `fire "main st" truck` yields `"main st"`, `fire`, `truck`.
            query = query.Trim();

            int lastQuoteIndex = -1;
            // True while a quote has been opened and is waiting for its partner. A quote left
            // unmatched at the end is removed later, and its text is split into ordinary words.
            bool lastQuoteWasEnd = false;

            List<String> terms = new List<string>();

            //Extracts quoted substrings and removes them from the string
            for (int i = 0; i < query.Length; i++)
            {
                if (query[i] == '\"')
                {
                    if (lastQuoteWasEnd)
                    {
                        int len = (i - lastQuoteIndex + 1);
                        if (len > 0)
                        {
                            terms.Add(query.Substring(lastQuoteIndex, len));

                            lastQuoteWasEnd = false;
                            lastQuoteIndex = -1;
                        }
                    }
                    else
                    {
                        lastQuoteWasEnd = true;
                        lastQuoteIndex = i;
                    }
                }
            }

            foreach (String term in terms)
            {
                // Replace removes every occurrence of a phrase, so a repeated quoted phrase still
                // leaves only one term in the list.
                query = query.Replace(term, "");
            }

            //Removes any floating quote marks and then splits the unquoted text by spaces
            query = query.Replace("\"", "");
            // Splits on single spaces only, dropping the empty entries that runs of spaces
            // produce.
            String[] words = query.Trim().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

            terms.AddRange(words);

            return terms.ToArray();
        }

        /// <summary>
        /// Determines whether a user has entered words that interfere or are disallowed from the query
        /// </summary>
        /// <param name="userquery"></param>
        /// <returns></returns>
        private bool containsInvalidWords(String userquery)
        {
            // The match includes the surrounding spaces and ignores case, so "fire OR truck" is
            // rejected, while "for", a leading "or" or a trailing "or" pass.
            String[] disallowedWords = new String[] {" or "};
            foreach (String word in disallowedWords)
            {
                if (userquery.ToLower().Contains(word))
                {
                    //Reset both search GUIS, and let the user know what word was invalid
                    this.ResetSearchGUI();

                    KryptonMessageBox.Show(this, "Invalid search term: " + "'" + word.Trim() + "'" + ". Please remove this search term.", "Missing Filters", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return true;
                }
            }
                
            return false;
        }

        /// <summary>
        /// A search run from outside the viewer (the console's Quick Reports): the custom interval from start to end,
        /// the keywords in the search box, and of the filter buttons' event types only the given ones.
        /// </summary>
        public void Search(DateTime start, DateTime end, string keywords, params Type[] types)
        {
            // Selecting item 0 switches to the custom interval and unlocks the pickers. The date
            // pickers then receive the full DateTimes, of which CustomInterval reads only the date
            // part. Setting the text runs it through the search box's TextChanged cleaning.
            wrapper_Click(timeIntervalMenuItems[0], null);
            dateTimeStartDate.Value = dateTimeStartTime.Value = start;
            dateTimeEndDate.Value = dateTimeEndTime.Value = end;
            txtSearch.Text = keywords;
            Search(types);
        }

        /// <summary>
        /// only (when given) narrows the filter buttons' event types.
        /// </summary>
        private void Search(params Type[] only)
        {
            // Checks the current root again, because the directory may have vanished since it was
            // opened.
            if (DBManagerLib.DBManager.IsDatabaseRootDirectory(this.manager.RootPath))
            {
                if (result != null)
                {
                    // Handlers are detached before cancelling. this.result is only replaced after
                    // QueryDatabase succeeds, so without this the old result would still pass the
                    // callbacks' identity check.
                    this.result.OnQueryPageComplete -= result_OnQueryPageComplete;
                    this.result.OnQueryComplete -= queryCompleted;
                }
                


                // Shrinks the pager so a new search starts from an empty page range.
                this.pagePanel.MaxNumber = 0;

                if (this.result != null)
                {
                    this.result.CancelQuery();
                }

                //Initiate the timer to start checking how many records have been searched
                this.startSearch = DateTime.Now;

                // Intersects the active buttons with the requested types, and an empty request
                // applies no narrowing. Example: buttons give Alert, GPS and Stop, and a request
                // for GPS leaves only GPS.
                List<Type> filters = this.GetSelectedFilters().Where(t => only.Length == 0 || only.Contains(t)).ToList();

                if (filters.Count == 0)
                {
                    //Reset both search GUIS, and let the user know that we need to select a filter
                    this.ResetSearchGUI();

                    KryptonMessageBox.Show(this, "No filters selected. At least one filter must be selected to search.", "Missing Filters", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    String userQuery = this.txtSearch.Text;

                    //Verify that terms are valid - if this terminates the search, return immediately.
                    bool invalidTermSpecified = containsInvalidWords(userQuery);
                    if (invalidTermSpecified) { return; }

                    // The interval is computed now, and the pickers are updated to the exact range
                    // being searched.
                    TimeInterval interval = this.timeInterval.GetTimeInterval(System.DateTime.Now);
                    DateTime end = interval.End;
                    DateTime start = interval.Start;

                    dateTimeEndDate.Value = end.Date;
                    dateTimeEndTime.Value = end;
                    dateTimeStartDate.Value = start.Date;
                    dateTimeStartTime.Value = start;

                    // Shows the busy ring and starts the timer that refreshes the record count
                    // while the query runs.
                    this.lblRecordsSearched.Text = "0";
                    this.timerSearch.Enabled = true;
                    this.panelSearchInfo.Visible = true;
                    this.loadingIcon.Active = true;
                    this.lblSearchInactive.Visible = false;
                    this.splitContainer.Panel2Collapsed = true;

                    bool allTermsMustMatch = this.radAllMustMatch.Checked;
                    bool onlyNotes = this.btnNotesOnly.Checked;

                    //break the query into string terms
                    string[] terms = this.GetUserQuery(userQuery);
                    // The pickers hold local time, and the query receives UTC.
                    DateTime utcStart = start.ToUniversalTime();
                    DateTime utcEnd = end.ToUniversalTime();

                    // btnSearch_Click reports an ArgumentException as a start-after-end range.
                    // txtSearch_KeyUp reports it the same way when Enter is pressed.
                    DBManagerLib.SQLiteDatabaseQuery query = new SQLiteDatabaseQuery(utcStart, utcEnd, allTermsMustMatch, onlyNotes, terms, filters);
                    bool badAccess = false;
                    try
                    {
                        this.result = manager.QueryDatabase(query);
                    }
                    catch (DatabaseUnavailableException)
                    {
                        badAccess = true;
                        // Only a message is shown here, and the list and this.result keep their
                        // previous contents.
                        KryptonMessageBox.Show(this, "Database does not exist.", "Database Unavilable", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    

                    if (!badAccess)
                    {
                        this.audioPlayer.Stop();
                        this.lstDatabaseView.Clear();

                        //reset the pagination box
                        this.firstPageLoaded = false;

                        // Handlers are attached before Start, so no page can complete before
                        // anything is listening.
                        result.OnQueryComplete += queryCompleted;
                        result.OnQueryPageComplete += result_OnQueryPageComplete;
                        result.Start();
                    }
                }
            }
            else
            {
                // Shown when the current root is no longer a database directory.
                KryptonMessageBox.Show(this, "Unable to locate database.", "Missing Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// If we have not yet loaded the first page, this method attempts to select the first page and populate the pagination box.
        /// Otherwise, it simply informs the pagination box to update its maximum capacity.
        /// </summary>
        /// <param name="result"></param>
        /// <param name="newPage"></param>
        private void result_OnQueryPageComplete(DatabaseQueryResult result, DatabasePage newPage)
        {
            // A callback from any result other than the current one cancels that result and
            // changes nothing on screen.
            if (this.result != null && this.result == result)
            {
                //if we want to 'load' the first page, do it now
                if (!firstPageLoaded)
                {
                    DatabasePageInfo info = result.GetPage(1);
                    if (info != null)
                    {
                        // The page callback runs off the UI thread, so every control change is
                        // marshalled through the form's Invoke (the hidden pager may have no handle,
                        // and Mono then runs its Invoke on the calling thread). The first page is
                        // fetched with GetPage(1) and shown once, and firstPageLoaded then keeps
                        // later pages from replacing what the user is viewing.
                        this.Invoke((MethodInvoker)delegate() {
                            this.pagePanel.MaxNumber = newPage.PageIndex;
                            this.pagePanel.SelectedNum = 1;
                            this.pagePanel.Visible = true;
                            List<DBObject> arr = info.Records;
                            this.LoadData(arr);
                            
                            firstPageLoaded = true; 
                        });
                    }
                    
                }

                // Every page, the first one included, raises the pager's maximum to the index of
                // that page. Example: pages 1, 2 and 3 arriving leave page 1 shown and a maximum
                // of 3. Invoke waits for the UI thread to finish, so firstPageLoaded is already
                // set when this callback returns.
                this.Invoke((MethodInvoker)delegate() { this.pagePanel.MaxNumber = newPage.PageIndex; });
            }
            else
            {
                //This result was for a query that was already canceled!
                result.CancelQuery();
            }
        }

        /// <summary>
        /// Fills the list with the specified data
        /// </summary>
        /// <param name="objects"></param>
        private void LoadData(IEnumerable<DBManagerLib.DBObject> objects)
        {
            // Saves the splitter position and collapses the detail pane before the table is
            // emptied, so no detail of a removed row stays on screen.
            this.ResetHistoryEventControls();
            this.lstDatabaseView.Table.ClearAllData();

            List<DBObject> objectlist = new List<DBObject>(objects);
            // Sorts a copy, so the caller's sequence keeps its order. Rows are shown in
            // DBObjectComparer order.
            objectlist.Sort(new DBObjectComparer());

            foreach (DBObject row in objectlist)
            {
                // Objects whose data is not a HistoryEventV2 are skipped without notice.
                if (row.Data is TurboVUi.HistoryEventV2)
                {
                    TurboVUi.HistoryEventV2 evt = (TurboVUi.HistoryEventV2)row.Data;

                    IEnumerable<DBNote> notes = row.GetNotes();
                    List<DBManagerLib.Note> noteTextAndTimestamp = new List<DBManagerLib.Note>();
                    foreach (DBNote note in notes)
                    {
                        // Each stored note is converted into the Note type the table takes.
                        noteTextAndTimestamp.Add(new DBManagerLib.Note(note.Note, note.Timestamp));
                    }

                    this.lstDatabaseView.Table.AddEvent(row, evt, noteTextAndTimestamp);
                }
            }
        }

        private void queryCompleted(DatabaseQueryResult result)
        {
            // A completion from an outdated result is ignored here, not cancelled. End-of-search
            // work runs on the UI thread through loadingIcon.Invoke.
            if (this.result != null && this.result == result)
            {
                this.loadingIcon.Invoke((MethodInvoker)delegate()
                {
                    this.EndSearch();                   
                });
            }
        }

        #endregion

        /*
            GUI Methods
         */
        #region GUI

        /// <summary>
        /// Resets the elements concerning searching under the GUI
        /// </summary>
        private void ResetSearchGUI()
        {
            // Stops the busy ring and the count timer, and shows the magnifier again. When result
            // is null, the count label also hides the info panel.
            this.loadingIcon.Active = false;
            this.lblSearchInactive.Visible = true;
            this.timerSearch.Enabled = false;
            this.UpdateRecordsSearchedLabel();
        }

        private void txtSearch_KeyUp(object sender, KeyEventArgs e)
        {
            // Pressing Enter runs the same search, with the same range error handling as the
            // Search button.
            if (e.KeyCode == Keys.Return)
            {
                try
                {
                    this.Search();
                }
                catch (ArgumentException)
                {
                    this.ResetSearchGUI();
                    KryptonMessageBox.Show(this, "Start time must be before end time.", "Invalid Time Range", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// This is the closing handler registered by the designer. It cancels any running query,
        /// disposes the manager (its day files are closed here, not by the cache's finalizer after
        /// their connections were finalized), and saves the recent list.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.result != null)
            {
                this.result.CancelQuery();
            }

            if (manager != null)
            {
                this.manager.Dispose();
            }

            // The recent list is written last, after the manager is disposed.
            SaveRecentDocs();
        }

        /// <summary>
        /// Code for "All" button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectAll_Click(object sender, System.EventArgs e)
        {
            // b stays true while each adjacent pair of enabled buttons agrees. In that case every
            // button is toggled; otherwise every button is checked. Example: all six checked gives
            // all unchecked, the next click gives all checked, and any mix gives all checked.
            // Pairs in which one button is disabled are not compared, but the toggle still reaches
            // disabled buttons, which GetSelectedFilters ignores.
            bool b = true;
            KryptonRibbonGroupButton[] btnArr = { this.btnAlert, this.btnAudio, this.btnEmergency, this.btnGPS, this.btnText, this.btnGeoFence };

            for (int i = 0; i < (btnArr.Length - 1) && b == true; ++i)
                if (btnArr[i].Enabled && btnArr[i+1].Enabled && (btnArr[i].Checked != btnArr[i + 1].Checked))
                    b = false;

            if (b)
            {
                foreach (KryptonRibbonGroupButton btn in btnArr)
                    btn.Checked = !btn.Checked;
            }
            else
            {
                foreach (KryptonRibbonGroupButton btn in btnArr)
                    btn.Checked = true;
            }

        }

        #endregion

        private void UpdateRecordsSearchedLabel()
        {
            // Shows the result's RecordsFound. With no result, the label is reset and the info
            // panel is hidden.
            if (this.result != null)
            {
                int n = result.RecordsFound;
                if (n == 0) { this.lblRecordsSearched.Text = "0"; }
                else { this.lblRecordsSearched.Text = String.Format("{0}", n); }
            }
            else
            {
                this.lblRecordsSearched.Text = "0";
                this.panelSearchInfo.Visible = false;
            }
        }

        /// <summary>
        /// Keeps letters, digits, whitespace, '*' and '"', and drops everything else. Example: `a-b
        /// "c"!` becomes `ab "c"`. Quotes survive so GetUserQuery can still find phrases.
        /// </summary>
        private string SanitizeString(string str)
        {
            string san = "";
            foreach (char c in str)
            {
                if (Char.IsLetter(c) || Char.IsNumber(c) || Char.IsWhiteSpace(c) || c == '*' || c == '"')
                {
                    san += c;
                }
            }
            return san;
        }

        /// <summary>
        /// Fires every 250 ms while a search is running and refreshes the count of records found.
        /// </summary>
        private void timerSearch_Tick(object sender, EventArgs e)
        {
            this.UpdateRecordsSearchedLabel();
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            String text = this.txtSearch.Text;

            String cleared = SanitizeString(text);
            // Assigning Text raises TextChanged again, but the cleaned string is unchanged on the
            // second pass, so the handler stops there.
            if (cleared != txtSearch.Text)
            {
                // The caret moves back by the number of removed characters. Example: typing '-'
                // after "ab" gives "ab-" with the caret at 3, which becomes "ab" with the caret at
                // 2.
                int c = Math.Abs(txtSearch.Text.Length - cleared.Length);
                int position = this.txtSearch.SelectionStart - c;

                this.txtSearch.Text = cleared;
                this.txtSearch.SelectionStart = position;
            }
        }

        /// <summary>
        /// Must run while lastHistoryEvent still holds the outgoing event. Only text and GPS
        /// details record a distance.
        /// </summary>
        private void SaveSplitterPosition()
        {
            //Save the splitter position
            if (lastHistoryEvent != null)
            {
                if (lastHistoryEvent is TurboVUi.TextHistoryEventV2)
                {
                    this.textMsgSplitterPos = this.splitContainer.SplitterDistance;
                }
                else if (lastHistoryEvent is TurboVUi.GPSHistoryEventV2)
                {
                    this.mapsSplitterPos = this.splitContainer.SplitterDistance;
                }
            }
        }

        /// <summary>
        /// Empties the detail pane and collapses it after remembering the splitter position.
        /// </summary>
        private void ResetHistoryEventControls()
        {
            SaveSplitterPosition();
            this.splitContainer.Panel2.Controls.Clear();
            this.splitContainer.Panel2Collapsed = true;
        }

        /// <summary>
        /// Displays the given history event in the detailed info box
        /// </summary>
        /// <param name="evt"></param>
        private void lstDatabaseView_HistoryEventSelected(HistoryEventWrapper evt)
        {
            // The outgoing detail's splitter distance is saved before the pane changes content.
            SaveSplitterPosition();

            if(evt.HistoryEvent is TurboVUi.GPSHistoryEventV2)
            {
                this.splitContainer.Panel2Collapsed = false;
                this.splitContainer.IsSplitterFixed = false;

                //Update the GUI
                if (this.splitContainer.Panel2.Controls.Count == 0 || this.splitContainer.Panel2.Controls[0] != this.map)
                {
                    this.splitContainer.Panel2.Controls.Clear();
                    this.splitContainer.Panel2.Controls.Add(this.map);
                    int y = this.mapsSplitterPos;
                    if(y == 0)
                    {
                        // Example: a container 358 px high puts the splitter at 214.
                        y = (int)(this.splitContainer.Height * 0.6);
                    }
                    this.splitContainer.SplitterDistance = y;
                    this.splitContainer.Panel2.Size = new System.Drawing.Size(this.splitContainer.Panel2.Size.Width, y);
                    this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.None;
                }

                TurboVUi.GPSHistoryEventV2 gps = (TurboVUi.GPSHistoryEventV2)evt.HistoryEvent;

                // The map then shows a single archived user with a one-point track, selected and
                // centred on the fix.
                this.map.Map.ClearUsers();
                
                List<TurboVUi.HistoryEventV2> track = new List<TurboVUi.HistoryEventV2>();
                track.Add(gps);

                this.map.DispatchController.GPSController.SubscriberGPSStatusManager.TrackStatus(gps);
                this.map.Map.AddArchivedUser(gps.user, track);
                this.map.Map.SelectedUser = gps.user;
                this.map.Map.Position = new PointLatLng(gps.lat, gps.lon);
            }
            else if(evt.HistoryEvent is TurboVUi.AudioHistoryEventV2)
            {
                //Update the GUI
                this.splitContainer.Panel2.Controls.Clear();

                //To fix the m_pFileStream == 0 bug in the wav player when using Uninitialize
                //and Audio recordings overlapping into the next section
                audioPlayer.ResetPlaybackPosition();
                
                this.audioPlayer.Enabled = true;
                this.splitContainer.Panel2.Controls.Add(this.audioPlayer);
                this.splitContainer.Panel2Collapsed = false;
                this.splitContainer.IsSplitterFixed = true;
                // Leaves a fixed strip of about 75 px for the player. Example: a height of 358
                // puts the splitter at 283, and FixedPanel keeps that strip the same size when the
                // form is resized.
                this.splitContainer.SplitterDistance = this.splitContainer.Height - 75;
                this.splitContainer.Panel2.Size = new System.Drawing.Size(this.splitContainer.Panel2.Size.Width, 200);
                this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;

                //Now find the data for this audio time stamp
                TurboVUi.AudioHistoryEventV2 audio = (TurboVUi.AudioHistoryEventV2)evt.HistoryEvent;

                String audiofilepath = DispatchController.GetDBPathFromAudioEvent(this.manager, audio);
              

                try
                {
                    // If the file cannot be opened, the player stays visible but disabled.
                    this.audioPlayer.OpenFile(audiofilepath);
                }
                catch
                {
                    this.audioPlayer.Enabled = false;
                }
            }
            else if (evt.HistoryEvent is TurboVUi.TextHistoryEventV2)
            {
                this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.None;

                this.splitContainer.Panel2Collapsed = false;
                this.splitContainer.IsSplitterFixed = false;
                this.splitContainer.Panel2.Controls.Clear();
                this.splitContainer.Panel2.Controls.Add(this.txtTextMsg);

                TurboVUi.TextHistoryEventV2 txt = (TurboVUi.TextHistoryEventV2)evt.HistoryEvent;
                // Shows the message as "(timestamp) text" in the read-only box.
                this.txtTextMsg.Text = "(" + txt.timestamp + ") " + txt.text;

                int y = this.textMsgSplitterPos;
                if (y == 0)
                {
                    y = (int)(this.splitContainer.Height * 0.6);
                }
                this.splitContainer.SplitterDistance = y;
                this.splitContainer.Panel2.Size = new System.Drawing.Size(this.splitContainer.Panel2.Size.Width, y);
            }
            else if(evt.HistoryEvent is TurboVUi.GeoFenceConditionHistoryEvent)
            {
                this.splitContainer.Panel2Collapsed = false;
                this.splitContainer.IsSplitterFixed = false;

                //Update the GUI
                if (this.splitContainer.Panel2.Controls.Count == 0 || this.splitContainer.Panel2.Controls[0] != this.map)
                {
                    this.splitContainer.Panel2.Controls.Clear();
                    this.splitContainer.Panel2.Controls.Add(this.map);
                    int y = this.mapsSplitterPos;
                    if (y == 0)
                    {
                        y = (int)(this.splitContainer.Height * 0.6);
                    }
                    this.splitContainer.SplitterDistance = y;
                    this.splitContainer.Panel2.Size = new System.Drawing.Size(this.splitContainer.Panel2.Size.Width, y);
                    this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.None;
                }

                // The region's first corner (Lat1, Lng1) is used as the map centre. A GPS event is
                // built from the condition's timestamp, user, channel and zone at that point, so
                // the map can show it as a track.
                TurboVUi.GeoFenceConditionHistoryEvent gfch = (TurboVUi.GeoFenceConditionHistoryEvent)evt.HistoryEvent;
                GMap.NET.PointLatLng center = new PointLatLng(gfch.Region.Lat1, gfch.Region.Lng1);
                this.map.Map.Position = center;
                double zoom = map.Map.Zoom;

                this.map.Map.ClearUsers();

                List<TurboVUi.HistoryEventV2> ts = new List<TurboVUi.HistoryEventV2>();
                ts.Add(new TurboVUi.GPSHistoryEventV2(gfch.timestamp, gfch.user, gfch.chan, gfch.zone, (float)center.Lat, (float)center.Lng, 0.0F));
                this.map.Map.AddArchivedUser(gfch.user, ts);
                this.map.Map.SelectedUser = gfch.user;
                this.map.Map.Position = center;
            }
            else
            {
                // Other event types have no detail view, so the pane is emptied and collapsed.
                this.splitContainer.Panel2.Controls.Clear();
                this.splitContainer.Panel2Collapsed = true;
            }
            
            //Update the last history event
            lastHistoryEvent = evt.HistoryEvent;
        }

        private void lstDatabaseView_CellGotFocus(object sender, XPTable.Events.CellFocusEventArgs e)
        {
            int row = e.Row;
            XPTable.Models.Row internalRow = this.lstDatabaseView.Table.TableModel.Rows[row];

            while (internalRow.Parent != null)
            {
                internalRow = internalRow.Parent;
            }

            object userObj = null;
            if (internalRow.Cells.Count > 0)
            {
                userObj = internalRow.Cells[0].Data;
            }
        }       

        private void DatabaseViewerForm_Shown(object sender, EventArgs e)
        {
            // A failed read test closes the form and skips the license check, so only one message
            // is shown.
            bool forceQuit = false;

            if (this.DatabaseManager != null)
            {
                try
                {
                    this.DatabaseManager.TestDatabaseCanRead();
                }
                catch (Exception ex)
                {
                    KryptonMessageBox.Show(this, "Unable to read files from this database location.", "Insufficient Permissions", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    String root = (this.DatabaseManager != null ? this.DatabaseManager.RootPath : "<null>");
                    FileLogLib.FileLog.Error("Database cannot read from location '" + root + "' : " + ex);
                    this.Close();
                    forceQuit = true;
                }
            }

            if(!forceQuit)
            {
                // Without license settings, the viewer closes right after it is shown.
                if (this.licenseSettings == null)
                {
                    KryptonMessageBox.Show(this, "Missing software license. Please launch dispatch and import a software license.", "Missing License", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                }
            }

        }

        /// <summary>
        /// If the search inactive icon is clicked, seet the history list to show a smaller width
        /// without as many columns
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblSearchInactive_MouseClick(object sender, MouseEventArgs e)
        {
            // Each click on the magnifier switches the table between its small and large layouts.
            if (this.lstDatabaseView.Table.DisplaySize == TableDisplaySize.SMALL)
            {
                this.lstDatabaseView.Table.DisplaySize = TableDisplaySize.LARGE;
            }
            else
            {
                this.lstDatabaseView.Table.DisplaySize = TableDisplaySize.SMALL;
            }
        }

        private void EndSearch()
        {
            // Runs on the UI thread when the current query finishes. The result is still set, so
            // the info panel stays visible with the final count.
            this.loadingIcon.Active = false;
            this.lblSearchInactive.Visible = true;
            this.timerSearch.Enabled = false;
            this.UpdateRecordsSearchedLabel();

            TimeSpan diff = DateTime.Now - this.startSearch;
        }
    }
}
