/*
 * Edits GPS map settings in a Windows Forms control. The Settings setter pushes a GPSFileSettings
 * object into route radios, a checked list of map types, an initial-map combo, a distance-unit
 * combo and a minutes spinner. The getter writes the form back into the same object through
 * FormToSettings. The checked rows of lstMapType feed cmbFirstMap, which updateInitialSelectedMap
 * rebuilds, and errorCheck reads both to show one message in lblError. An offline import runs on a
 * background thread that clears the GMap.NET caches, imports and upgrades the database, then
 * reloads the list on the UI thread while a modal LoadingDialog is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.WindowsForms;
using ComponentFactory.Krypton.Toolkit;
using SelvoRix;
using GMap.NET.Internals;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections;
using System.Diagnostics;
using System.Collections.Concurrent;

namespace SettingsEditor
{
    public class GPSSettingsRootControl : UserControl, ISettingsControl<GPSFileSettings>
    {
        /// <summary>
        /// Modal progress dialog shown by btnImportOfflineMap_Click; the worker thread writes its
        /// Info text and closes it through closeWaitDialog.
        /// </summary>
        private LoadingDialog waitDialog;
        /// <summary>
        /// File chosen in the import dialog; it is set before the worker thread starts, because the
        /// worker reads it both to import and to query.
        /// </summary>
        private string offlineFilename;
        private Thread thread;

        private GPSFileSettings settings;
        private KryptonLabel kryptonLabel2;
        private KryptonPanel kryptonPanel1;
        /// <summary>
        /// Reading Settings first copies the current form state into the held object, so callers
        /// always get what the user sees. When no object is held, it returns null without touching
        /// the form.
        /// </summary>
        public GPSFileSettings Settings
        {
            get
            {
                if (settings != null)
                {
                    FormToSettings(settings);
                }
                return settings;
            }
            set
            {
                settings = value;
                if (settings != null)
                {
                    // Two flags map onto three radios: ShowRoutes false checks radShowRoutes ("No
                    // Routes"). ShowRoutes true with RequestRoutes true checks snap-to-road, and
                    // with RequestRoutes false checks straight line. FormToSettings reverses this
                    // mapping.
                    if(!settings.ShowRoutes)
                    {
                        radShowRoutes.Checked = true;
                    }
                    else
                    {
                        if(settings.RequestRoutes)
                        {
                            radSnapToRoadRoutes.Checked = true;
                        }
                        else
                        {
                            radStraightLineRoutes.Checked = true;
                        }
                    }


                    chkShowSelected.Checked = settings.DisplaySelectedUser;

                    // This pass marks the allowed types in the list as it stands before the
                    // mode-specific reload below.
                    checkMapTypes(settings.AllowedMapTypesCopy);

                    // Assigning these radios raises their CheckedChanged handlers, which can
                    // reload the list and write AccessMode back into settings.
                    radOffline.Checked = settings.AccessMode == AccessMode.CacheOnly;
                    radOnline.Checked = settings.AccessMode == AccessMode.ServerAndCache;

                    SelectedUnitType = settings.SpeedUnits;

                    // In cache-only mode the list is replaced by the map types found in the local
                    // database, all checked. Otherwise it is reloaded with the supported types.
                    if (settings.AccessMode == AccessMode.CacheOnly)
                        QueryLocalDatabase(getLocalDBPath());
                    else
                        loadMapTypes();

                    // Applied again because the reload above replaced or re-checked the rows.
                    // After this, exactly the allowed types that are present in the list are
                    // checked.
                    checkMapTypes(settings.AllowedMapTypesCopy);
                    // Keeps the stored minutes inside the spinner's range, because assigning a
                    // NumericUpDown value out of range throws. With the designer maximum of 2880,
                    // a stored 5000 becomes 2880.
                    spnTrackUpdatesMin.Value = (decimal) clamp((double)spnTrackUpdatesMin.Minimum, (double)spnTrackUpdatesMin.Maximum, settings.MinutesToTrackRoutes);
                }
                else
                {
                    // Defaults used when there is no settings object: snap-to-road, show the
                    // selected subscriber, 30 minutes. loadMapTypes then clears the list and
                    // checks each supported type that appeared anywhere in it before, checked or
                    // not. These three entries therefore only matter if they were not already
                    // listed.
                    radSnapToRoadRoutes.Checked = true;
                    lstMapType.Items.Add(new MapTypeWrapper(MapType.Google_Map));
                    lstMapType.Items.Add(new MapTypeWrapper(MapType.Google_Satellite));
                    lstMapType.Items.Add(new MapTypeWrapper(MapType.Google_Hybrid));

                    chkShowSelected.Checked = true;

                    spnTrackUpdatesMin.Value = 30;
                    loadMapTypes();
                }

                // The combo can only select what it holds, so it is rebuilt from the checked rows
                // before the stored initial map is looked up.
                updateInitialSelectedMap(-1,false);

                if (settings != null)
                {
                    MapType initialMap = settings.SelectedMapType;
                    for (int i = 0; i < lstMapType.Items.Count; i++)
                    {
                        MapTypeWrapper wrapper = (MapTypeWrapper)lstMapType.Items[i];
                        // Matches on the MapType value, then selects the list's own wrapper
                        // instance, which is the same object updateInitialSelectedMap added to the
                        // combo.
                        if (wrapper.type == initialMap)
                        {
                            cmbFirstMap.SelectedItem = wrapper;
                            break;
                        }
                    }
                }
                

                // Runs last so that lblError reflects the fully loaded form.
                errorCheck();
            }
        }


        /// <summary>
        /// Translates between DistanceUnit and the display strings added by loadDistanceTypes. The
        /// getter needs a selection: with SelectedIndex -1 the Items indexer throws. Any other text
        /// ends in the ArgumentException below.
        /// </summary>
        public DistanceUnit SelectedUnitType
        {
            get
            {
                int index = cmbDistanceUnits.SelectedIndex;
                string text = (string) cmbDistanceUnits.Items[index];

                if (text.Equals("Miles"))
                {
                    return DistanceUnit.Mile;
                }
                else if (text.Equals("Kilometers"))
                {
                    return DistanceUnit.Kilometer;
                }

                throw new ArgumentException("unhandled type.");
            }
            set
            {
                string text = "";
                switch (value)
                {
                    case DistanceUnit.Mile:
                        text = "Miles";
                        break;
                    case DistanceUnit.Kilometer:
                        text = "Kilometers";
                        break;
                    default:
                        throw new ArgumentException("Unhandled type.");
                }

                // IndexOf returns -1 when the text is missing, which clears the selection. This is
                // why the constructor loads the unit strings before assigning Settings.
                int index = cmbDistanceUnits.Items.IndexOf(text);
                cmbDistanceUnits.SelectedIndex = index;
            }
        }

        private DistanceUnit lastSelectedUnits;

        /// <summary>
        /// Returns null when no initial map is chosen (SelectedIndex -1).
        /// </summary>
        private MapType? getInitiallySelectedMap()
        {
            MapType? type = null;
            int index = cmbFirstMap.SelectedIndex;
            if (index > -1)
            {
                type = ((MapTypeWrapper) cmbFirstMap.Items[index]).type;
            }
            return type;
        }

        /// <summary>
        /// A null argument clears the selection. A type not present in the combo leaves the current
        /// selection unchanged.
        /// </summary>
        private void setInitiallySelectedMap(MapType? mapType)
        {
            if (mapType != null)
            {
                for (int i = 0; i < cmbFirstMap.Items.Count; i++)
                {
                    MapTypeWrapper wrap = (MapTypeWrapper)cmbFirstMap.Items[i];
                    if(wrap.type == mapType.Value)
                {
                    cmbFirstMap.SelectedIndex = i;
                    break;
                }
                }
            }
            else
            {
                cmbFirstMap.SelectedIndex = -1;
            }
        }

        private void uncheckAllMapTypes()
        {
            for(int i=0; i<lstMapType.Items.Count; i++)
            {
                lstMapType.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// Each requested type is found by a linear scan. When it is absent, index ends equal to
        /// Count and the type is skipped. Duplicate requests just check the same row again.
        /// </summary>
        private void checkMapTypes(IEnumerable<MapType> mapTypes)
        {
            uncheckAllMapTypes();
            foreach(MapType type in mapTypes)
            {
                int index = 0;
                foreach(object obj in lstMapType.Items)
                {
                    MapType mt = ((MapTypeWrapper)obj).type;
                    if(mt == type)
                    {
                        break;
                    }
                    index++;
                }
                if(index < lstMapType.Items.Count)
                {
                    lstMapType.SetItemChecked(index, true);
                }
            }
            updateInitialSelectedMap(-1,false);
        }

        /// <summary>
        /// The index and value pair lets the ItemCheck handler preview a pending change: ItemCheck
        /// fires before the list applies the new state, so GetItemChecked still returns the old
        /// value for that row. For example, unchecking row 2 with (2, false) drops it from the
        /// combo at once. Pass -1 for no override.
        /// </summary>
        private void updateInitialSelectedMap(int index, bool value)
        {
            object selectedItem = cmbFirstMap.SelectedItem;
            bool found = false;

            // After Clear the combo has no selection. The previous item is restored only if that
            // same wrapper object was added again, and the combo is disabled when it is left
            // empty.
            cmbFirstMap.Items.Clear();
            for (int i = 0; i < lstMapType.Items.Count; i++)
            {
                bool isChecked = lstMapType.GetItemChecked(i);
                if (i == index)
                {
                    isChecked = value;
                }

                if (isChecked)
                {
                    MapTypeWrapper wrapper = (MapTypeWrapper)lstMapType.Items[i];
                    cmbFirstMap.Items.Add(wrapper);

                    if (selectedItem == wrapper)
                    {
                        found = true;
                    }
                }
            }

            if (found)
            {
                cmbFirstMap.SelectedItem = selectedItem;
            }
            cmbFirstMap.Enabled = cmbFirstMap.Items.Count > 0;
        }

        private void errorCheck()
        {
            errorCheck(-1, false);
        }

        /// <summary>
        /// Checks three rules in order and shows only the first failure: the list has rows, at
        /// least one row is checked (with the pending ItemCheck override applied), and an initial
        /// map is chosen. Calls made off the UI thread are re-posted to it with Invoke.
        /// </summary>
        private void errorCheck(int index, bool state)
        {
            if (InvokeRequired)
            {
                try
                {
                    MethodInvoker mi = () => errorCheck(index, state);
                    Invoke(mi);
                    return;
                }
                catch
                {
                    //we don't care if this fails.
                }
            }
            string errorMessage = "";
            if (string.IsNullOrEmpty(errorMessage))
            {
                int count = 0;
                foreach (object obj in lstMapType.Items)
                {
                    count++;
                }
                
                // This message is shown whenever the list is empty, whichever map mode is
                // selected.
                if (count == 0)
                {
                    errorMessage = "No offline maps found in database.";
                }
            }

            if (string.IsNullOrEmpty(errorMessage))
            {
                bool value = false;
                // The loop stops at the first checked row.
                for (int i = 0; !value && i < lstMapType.Items.Count; i++)
                {
                    bool isChecked = lstMapType.GetItemChecked(i);
                    if (i == index)
                    {
                        isChecked = state;
                    }
                    if(!value)
                    {
                        value = isChecked;
                    }
                }

                if (!value)
                {
                    errorMessage = "At least one map type must be selected.";
                }
            }
            if(string.IsNullOrEmpty(errorMessage))
            {
                // updateInitialSelectedMap can drop the selection when its map is unchecked, and
                // this rule reports that.
                if(cmbFirstMap.SelectedIndex < 0)
                {
                    errorMessage = "Please choose an initially selected map.";
                }    
            }
                

            if (!string.IsNullOrEmpty(errorMessage))
            {
                lblError.Text = errorMessage;
                lblError.Visible = true;
            }
            else
            {
                lblError.Visible = false;
            }
        }

        /// <summary>
        /// Only the SHOW_SELECTED flag can be set here; otherwise NONE is returned.
        /// </summary>
        private UserVisibility getVisibility()
        {
            UserVisibility visibility = UserVisibility.NONE;
            if (chkShowSelected.Checked)
            {
                visibility |= UserVisibility.SHOW_SELECTED;
            }
            return visibility;
        }

        /// <summary>
        /// Checked rows only, in list order. MapTypes below returns every row whether checked or
        /// not.
        /// </summary>
        public List<MapType> SelectedMapTypes
        {
            get
            {
                List<MapType> array = new List<MapType>();
                for (int i=0; i<lstMapType.Items.Count;i++)
                {
                    MapTypeWrapper wrapper = (MapTypeWrapper) lstMapType.Items[i];
                    MapType type = wrapper.type;
                    if (lstMapType.GetItemChecked(i))
                    {
                        array.Add(type);
                    }
                }
                return array;
            }
        }

        public List<MapType> MapTypes
        {
            get
            {
                List<MapType> array = new List<MapType>();
                for (int i = 0; i < lstMapType.Items.Count; i++)
                {
                    MapTypeWrapper wrapper = (MapTypeWrapper)lstMapType.Items[i];
                    MapType type = wrapper.type;
                    array.Add(type);
                }
                return array;
            }
        }

        /// <summary>
        /// Replaces the rows with the supported types. A type is checked if it appeared anywhere in
        /// the previous list, checked or not, because MapTypes is used rather than
        /// SelectedMapTypes.
        /// </summary>
        private void loadMapTypes()
        {
            List<MapType> previousTypes = MapTypes;
            lstMapType.Items.Clear();

            foreach (MapType type in MapTypeUtil.GetSupportedMapTypes())
            {
                lstMapType.Items.Add(new MapTypeWrapper(type));
                if (previousTypes.Contains(type))
                {
                    lstMapType.SetItemChecked(lstMapType.Items.Count - 1, true);
                }
            }
        }

        /// <summary>
        /// Chains with null, which gives the default-state form from the Settings setter.
        /// </summary>
        public GPSSettingsRootControl()
            :this(null)
        {

        }
        public GPSSettingsRootControl(GPSFileSettings settings)
        {
            InitializeComponent();

            // The order matters: controls must exist, the minimum size is taken from the designer
            // size, and both lists must be filled before the Settings setter selects items in
            // them.
            lastSelectedUnits = DistanceUnit.Mile;

            this.MinimumSize = this.Size;

            loadMapTypes();
            loadDistanceTypes();
            this.Settings = settings;
        }

        private void loadDistanceTypes()
        {
            cmbDistanceUnits.Items.Add("Miles");
            cmbDistanceUnits.Items.Add("Kilometers");
        }

        /// <summary>
        /// Writes straight to the held settings when the snap radio changes. FormToSettings later
        /// recomputes RequestRoutes from the radio anyway.
        /// </summary>
        private void RequestRoutes(bool value)
        {
            if (settings != null)
            {
                settings.RequestRoutes = value;
            }
        }

        private void chkShowAvailable_CheckedChanged(object sender, EventArgs e)
        {
            errorCheck();
        }

        private void chkShowUnavailable_CheckedChanged(object sender, EventArgs e)
        {
            errorCheck();
        }

        private void chkShowSelected_CheckedChanged(object sender, EventArgs e)
        {
            errorCheck();
        }

        /// <summary>
        /// ItemCheck fires before the new state is applied, so the new value is passed explicitly
        /// to both methods.
        /// </summary>
        private void lstMapType_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            updateInitialSelectedMap(e.Index,e.NewValue == CheckState.Checked);
            errorCheck(e.Index, e.NewValue == CheckState.Checked);
        }

        private void cmbFirstMap_SelectedIndexChanged(object sender, EventArgs e)
        {
            errorCheck();
        }

        /// <summary>
        /// Reading Settings here first syncs the form into the settings object handed to the
        /// dialog. On OK, the request body lists center, view, zoom and the comma-joined map types,
        /// each followed by "%0A%0A", the percent-encoded form of two line feeds in a mailto body.
        /// </summary>
        private void kryptonLinkLabel1_LinkClicked(object sender, EventArgs e)
        {
            OfflineMapSelectorDialog dlg = new OfflineMapSelectorDialog(Settings);
            DialogResult result = dlg.ShowDialog(this);


            StringBuilder sb = new StringBuilder();
            if (result == DialogResult.OK)
            {
                MapType[] types = dlg.MapTypes;
                string seperator = "%0A%0A";

                sb.Append("Center: " + dlg.MapPosition + seperator);
                sb.Append("View: " +  dlg.MapView + seperator);
                sb.Append("Zoom: " + dlg.MapZoom + seperator);

                List<string> stemp = new List<string>();
                foreach (MapType type in types)
                    stemp.Add(type.ToString());

                string s5 = String.Join(",", stemp.ToArray());
                sb.Append(s5 + seperator);
                MailTo("support@vendor.example", "Offline Map Request", sb.ToString(), seperator);

            }
        }

        /// <summary>
        /// Builds a mailto URI and asks the shell to open it with Process.Start. If that throws,
        /// the body is shown in OfflineMapSelectionDisplay instead, with each delineator turned
        /// into CRLF so it reads as separate lines.
        /// </summary>
        public void MailTo(string toMail, string subject, string body, string delineator)
        {
            string link = String.Format("mailto:{0}?subject={1}&body={2}",toMail, subject, body);
            bool linkOpened = false;
            try
            {
                Process.Start(link);
                linkOpened = true;
            }
            catch
            {
               // do nothing
            }

            if (!linkOpened)
            {
                body = body.Replace(delineator, "\r\n");
                OfflineMapSelectionDisplay display = new OfflineMapSelectionDisplay(body);
                display.ShowDialog(this);
            }
        }

        /// <summary>
        /// Returns the import result from GMaps.ImportFromGMDB unchanged.
        /// </summary>
        public bool ImportOfflineMap(string offlineSQLiteCachePath)
        {
            bool success = GMaps.Instance.ImportFromGMDB(offlineSQLiteCachePath);
            return success;
        }

        /// <summary>
        /// Empties every cache layer before an import: it stops tile caching, clears the memory
        /// cache, and deletes from the primary and secondary caches everything older than now, with
        /// no type value. A null cache layer is skipped.
        /// </summary>
        public void ClearDB()
        {
            GMaps instance = GMaps.Instance;

            instance.CancelTileCaching();
            instance.MemoryCache.Clear();
            PureImageCache primaryCache = instance.PrimaryCache;
            PureImageCache secondaryCache = instance.SecondaryCache;
            DateTime time = DateTime.Now;
            if (primaryCache != null)
            {
                primaryCache.DeleteOlderThan(time, new int?());
            }

            if (secondaryCache != null)
            {
                secondaryCache.DeleteOlderThan(time, new int?());
            }
        }

        private void btnImportOfflineMap_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            DialogResult result = dialog.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                string file = dialog.FileName;
                offlineFilename = file;
                // Checking radOffline raises its handler, which enables the import button and sets
                // AccessMode to CacheOnly.
                radOffline.Checked = true;

                waitDialog = new LoadingDialog();
                waitDialog.Info = "Begining to import offline map...";
                // The thread is started before the modal ShowDialog. ShowDialog blocks the UI
                // until the worker closes the dialog through closeWaitDialog, and the background
                // flag keeps the thread from holding the process open.
                thread = new Thread(asyncImportOfflineMap);
                thread.IsBackground = true;
                thread.Start();
                waitDialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Runs on the worker thread. The import runs only after the caches are cleared, and the
        /// upgrade only if the import succeeded. The first failure chooses the message. On every
        /// path the wait dialog is closed before a message box is shown.
        /// </summary>
        private void asyncImportOfflineMap()
        {
            string errorMessage = "";
            waitDialog.Info = "Clearing current cache...";
            ClearDB();

            waitDialog.Info = "Importing offline map...";
            bool value = ImportOfflineMap(offlineFilename);
            bool upgraded = false;
            if (value)
            {
                waitDialog.Info = "Checking database integrity...";
                upgraded = GPSHandler.GMapQuery.UpgradeDatabase(getLocalDBPath());
            }

            if (!value)
            {
                errorMessage = "Failed to import database. Please try again.";
            }
            else if (!upgraded)
            {
                errorMessage = "Failed to perform integrity check. Please try again.";
            }

            if (string.IsNullOrEmpty(errorMessage))
            {
                waitDialog.Info = "Clean up...";
                GMaps.Instance.MemoryCache.Clear();
                try
                {
                    // Invoke can run while the UI thread sits in waitDialog.ShowDialog, because
                    // the modal loop keeps pumping messages. The list is rebuilt from the imported
                    // file itself rather than from getLocalDBPath.
                    MethodInvoker mi = () =>
                    {
                        QueryLocalDatabase(offlineFilename);
                    };
                    Invoke(mi);
                }
                catch (Exception ep)
                {
                    // A failure while reloading the list is only written to the console, and the
                    // success message still follows.
                    Console.WriteLine(ep);
                }

                waitDialog.Info = "Complete.";
                closeWaitDialog();
                showDialog("Offline import complete.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                closeWaitDialog();
                showDialog(errorMessage, "IO Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Re-posts itself to the UI thread when called from the worker. CanClose is set just
        /// before Close on the UI thread.
        /// </summary>
        private void closeWaitDialog()
        {
            if (waitDialog != null)
            {
                if (InvokeRequired)
                {
                    try
                    {
                        MethodInvoker mi = () => closeWaitDialog();
                        Invoke(mi);
                    }
                    catch
                    {
                        // dont care.
                    }
                }
                else
                {
                    waitDialog.CanClose = true;
                    waitDialog.Close();
                }
            }
        }

        /// <summary>
        /// Re-posts to the UI thread when needed so the message box is owned by this control.
        /// </summary>
        private void showDialog(string msg, string caption, MessageBoxButtons btn, MessageBoxIcon icon)
        {
            if (InvokeRequired)
            {
                try
                {
                    MethodInvoker mi = () => showDialog(msg, caption, btn, icon);
                    Invoke(mi);
                }
                catch
                {
                    // dont care
                }
            }
            else
            {
                KryptonMessageBox.Show(this, msg, caption, btn, icon);
            }
        }

        /// <summary>
        /// Builds LocalApplicationData\GMap.NET\TileDBv5\en\Data.gmdb with Path.Combine, so the
        /// platform's separators are used.
        /// </summary>
        private string getLocalDBPath()
        {
            string directoryPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            directoryPath = Path.Combine(directoryPath, "GMap.NET");

            string cachePath = Path.Combine(Path.Combine("TileDBv5", "en"), "Data.gmdb");
            cachePath = Path.Combine(directoryPath, cachePath);

            return cachePath;
        }

        /// <summary>
        /// Opens a GMapQuery on the file and returns its statistics. The caller treats null as no
        /// usable data.
        /// </summary>
        private GMapCacheStats RunQuery(string cacheLocation)
        {
            bool exists = File.Exists(cacheLocation);
            
            GPSHandler.GMapQuery query = new GPSHandler.GMapQuery(cacheLocation);
            GMapCacheStats stats = query.RunQuery(cacheLocation);

            return stats;
        }

        /// <summary>
        /// Requires a non-null settings object, since the stats are stored in it. The initial map
        /// is read before the rows are cleared. Each row is added checked, and SetItemChecked
        /// raises ItemCheck, which rebuilds the combo. Example: previous initial map Google_Hybrid,
        /// database types [Google_Map, Google_Satellite], so firstMap becomes Google_Map.
        /// </summary>
        private void QueryLocalDatabase(string dbFile)
        {
            MapType? firstMap = getInitiallySelectedMap();

            GMapCacheStats stats = RunQuery(dbFile);
            if(stats != null)
            {
                settings.CacheStats = stats;
                lstMapType.Items.Clear();

                foreach(MapType type in stats.MapTypes)
                {
                    lstMapType.Items.Add(new MapTypeWrapper(type));
                    lstMapType.SetItemChecked(lstMapType.Items.Count - 1, true);
                }
                if(firstMap != null)
                {
                    bool isFound = false;
                    for (int i = 0; !isFound && i < stats.MapTypes.Length; i++)
                    {
                        MapType type = stats.MapTypes[i];
                        isFound = type == firstMap.Value;
                    }
                    if(!isFound && stats.MapTypes.Length > 0)
                    {
                        firstMap = stats.MapTypes[0];
                    }
                }
                else if(stats.MapTypes.Length > 0)
                {
                    firstMap = stats.MapTypes[0];
                }

                setInitiallySelectedMap(firstMap);
            }
            else
            {
                // When the query yields nothing, the existing rows are kept but unchecked.
                uncheckAllMapTypes();
            }
        }

        private void radOffline_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires for the radio being unchecked, so work happens only when
            // it becomes checked. The list is not reloaded here; that happens after an import or
            // in the Settings setter.
            if(radOffline.Checked)
            {
                btnImportOfflineMap.Enabled = true;
                if (settings != null)
                    settings.AccessMode = AccessMode.CacheOnly;
                errorCheck();
            }
        }

        private void radOnline_CheckedChanged(object sender, EventArgs e)
        {
            if(radOnline.Checked)
            {
                // The checked types and the initial map are saved before loadMapTypes replaces the
                // rows, so they can be restored afterwards. AccessMode is written into settings,
                // which must be non-null at this point.
                MapType? firstMap = getInitiallySelectedMap();
                List<MapType> selectedMapTypes = SelectedMapTypes;
                loadMapTypes();
                uncheckAllMapTypes();
                for (int i = 0; i < lstMapType.Items.Count; i++)
                {
                    MapTypeWrapper wrapper = (MapTypeWrapper)lstMapType.Items[i];
                    if(selectedMapTypes.Contains(wrapper.type))
                    {
                        lstMapType.SetItemChecked(i, true);
                    }
                }
                setInitiallySelectedMap(firstMap);

                btnImportOfflineMap.Enabled = false;
                lstMapType.Enabled = true;
                settings.AccessMode = AccessMode.ServerAndCache;
                errorCheck();
            }
        }

        private void setShowEvents(bool value)
        {
            if(settings != null)
            {
                settings.ShowEvents = value;
            }
        }

        private void setShowRoutes(bool value)
        {
            if (settings != null)
            {
                settings.ShowRoutes = value;
            }
        }

        /// <summary>
        /// Same as assigning the Settings property.
        /// </summary>
        public void SettingsToForm(GPSFileSettings settingsObject)
        {
            Settings = settingsObject;
        }

        /// <summary>
        /// Overwrites every edited field of the given object. ShowEvents mirrors ShowRoutes,
        /// SelectedMapType is left unchanged when no initial map is chosen, and the spinner's
        /// decimal value is stored as a double.
        /// </summary>
        public void FormToSettings(GPSFileSettings settingsObject)
        {
            List<MapType> types = new List<MapType>();
            foreach (var obj in lstMapType.CheckedItems)
            {
                MapTypeWrapper wrapper = (MapTypeWrapper)obj;
                MapType type = wrapper.type;
                types.Add(type);
            }

            settingsObject.SetAllowedMapTypes(types);
            settingsObject.SpeedUnits = SelectedUnitType;
            settingsObject.RequestRoutes = this.radSnapToRoadRoutes.Checked;
            settingsObject.UserVisibility = getVisibility();
            settingsObject.ShowRoutes = radStraightLineRoutes.Checked || radSnapToRoadRoutes.Checked;
            settingsObject.ShowEvents = settingsObject.ShowRoutes;
            MapType? defaultSelected = getInitiallySelectedMap();
            if (defaultSelected != null)
            {
                settingsObject.SelectedMapType = defaultSelected.Value;
            }

            var mode = radOffline.Checked ? AccessMode.CacheOnly : AccessMode.ServerAndCache;
            settingsObject.AccessMode = mode;
            settingsObject.MinutesToTrackRoutes = (double)spnTrackUpdatesMin.Value;
        }

        /// <summary>
        /// Limits value to the range [min, max]. With min 0 and max 2880, -5 gives 0 and 45.5 stays
        /// 45.5.
        /// </summary>
        private double clamp(double min, double max, double value)
        {
            return Math.Min(Math.Max(min, value), max);
        }

        /// <summary>
        /// CheckedChanged handler of the snap-to-road radio.
        /// </summary>
        private void kryptonRadioButton1_CheckedChanged(object sender, EventArgs e)
        {
            RequestRoutes(this.radSnapToRoadRoutes.Checked);
        }

        // Private member-variables
        private KryptonGroupBox kryptonGroupBox1;
        private KryptonCheckBox chkShowSelected;
        /// <summary>
        /// Rows are MapTypeWrapper objects. The same instances are added to cmbFirstMap, which lets
        /// selections be compared by reference.
        /// </summary>
        private KryptonCheckedListBox lstMapType;
        private KryptonLabel kryptonLabel1;
        private KryptonLabel lblError;
        private KryptonComboBox cmbFirstMap;
        private ToolTip toolTip1;
        /// <summary>
        /// Container that owns the tooltip; it is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private KryptonGroupBox kryptonGroupBox2;
        private KryptonLinkLabel kryptonLinkLabel1;
        private KryptonRadioButton radOnline;
        private KryptonButton btnImportOfflineMap;
        private KryptonRadioButton radOffline;
        private KryptonNumericUpDown spnTrackUpdatesMin;
        private KryptonLabel kryptonLabel3;
        private KryptonLabel kryptonLabel4;
        private KryptonGroupBox kryptonGroupBox3;
        private KryptonComboBox cmbDistanceUnits;
        private KryptonLabel kryptonLabel5;
        private KryptonRadioButton radStraightLineRoutes;
        private KryptonRadioButton radSnapToRoadRoutes;
        private KryptonRadioButton radShowRoutes;
        private KryptonGroupBox kryptonGroupBox4;

        /// <summary>
        /// Disposes the component container when disposing, then lets the base class release the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.kryptonGroupBox4 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.radSnapToRoadRoutes = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.radShowRoutes = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.radStraightLineRoutes = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonGroupBox3 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.spnTrackUpdatesMin = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.cmbDistanceUnits = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonGroupBox2 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.kryptonLinkLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLinkLabel();
            this.radOnline = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.btnImportOfflineMap = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.radOffline = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.cmbFirstMap = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.lblError = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonGroupBox1 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.chkShowSelected = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.lstMapType = new ComponentFactory.Krypton.Toolkit.KryptonCheckedListBox();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox4)).BeginInit();
            this.kryptonGroupBox4.Panel.SuspendLayout();
            this.kryptonGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox3)).BeginInit();
            this.kryptonGroupBox3.Panel.SuspendLayout();
            this.kryptonGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDistanceUnits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2)).BeginInit();
            this.kryptonGroupBox2.Panel.SuspendLayout();
            this.kryptonGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFirstMap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).BeginInit();
            this.kryptonGroupBox1.Panel.SuspendLayout();
            this.kryptonGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.Location = new System.Drawing.Point(14, 364);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new System.Drawing.Size(80, 20);
            this.kryptonLabel2.TabIndex = 3;
            this.kryptonLabel2.Values.Text = "Maps to use:";
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.kryptonGroupBox4);
            this.kryptonPanel1.Controls.Add(this.kryptonGroupBox3);
            this.kryptonPanel1.Controls.Add(this.kryptonGroupBox2);
            this.kryptonPanel1.Controls.Add(this.cmbFirstMap);
            this.kryptonPanel1.Controls.Add(this.lblError);
            this.kryptonPanel1.Controls.Add(this.kryptonGroupBox1);
            this.kryptonPanel1.Controls.Add(this.lstMapType);
            this.kryptonPanel1.Controls.Add(this.kryptonLabel1);
            this.kryptonPanel1.Controls.Add(this.kryptonLabel2);
            this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel1.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new System.Drawing.Size(528, 516);
            this.kryptonPanel1.TabIndex = 0;
            // 
            // kryptonGroupBox4
            // 
            this.kryptonGroupBox4.Location = new System.Drawing.Point(14, 1);
            this.kryptonGroupBox4.Name = "kryptonGroupBox4";
            // 
            // kryptonGroupBox4.Panel
            // 
            this.kryptonGroupBox4.Panel.Controls.Add(this.radSnapToRoadRoutes);
            this.kryptonGroupBox4.Panel.Controls.Add(this.radShowRoutes);
            this.kryptonGroupBox4.Panel.Controls.Add(this.radStraightLineRoutes);
            this.kryptonGroupBox4.Size = new System.Drawing.Size(480, 93);
            this.kryptonGroupBox4.TabIndex = 15;
            this.kryptonGroupBox4.Values.Heading = "Routes";
            // 
            // radSnapToRoadRoutes
            // 
            this.radSnapToRoadRoutes.Location = new System.Drawing.Point(14, 3);
            this.radSnapToRoadRoutes.Name = "radSnapToRoadRoutes";
            this.radSnapToRoadRoutes.Size = new System.Drawing.Size(241, 20);
            this.radSnapToRoadRoutes.TabIndex = 14;
            this.toolTip1.SetToolTip(this.radSnapToRoadRoutes, "Find subscriber\'s most probable route.");
            this.radSnapToRoadRoutes.Values.Text = "Snap-to-Road Routes (requires internet)";
            this.radSnapToRoadRoutes.CheckedChanged += new System.EventHandler(this.kryptonRadioButton1_CheckedChanged);
            // 
            // radShowRoutes
            // 
            this.radShowRoutes.Location = new System.Drawing.Point(14, 45);
            this.radShowRoutes.Name = "radShowRoutes";
            this.radShowRoutes.Size = new System.Drawing.Size(80, 20);
            this.radShowRoutes.TabIndex = 14;
            this.toolTip1.SetToolTip(this.radShowRoutes, "Don\'t connect positions with routes");
            this.radShowRoutes.Values.Text = "No Routes";
            // 
            // radStraightLineRoutes
            // 
            this.radStraightLineRoutes.Location = new System.Drawing.Point(14, 24);
            this.radStraightLineRoutes.Name = "radStraightLineRoutes";
            this.radStraightLineRoutes.Size = new System.Drawing.Size(132, 20);
            this.radStraightLineRoutes.TabIndex = 14;
            this.toolTip1.SetToolTip(this.radStraightLineRoutes, "Display a line connecting subscriber\'s positions");
            this.radStraightLineRoutes.Values.Text = "Straight Line Routes";
            // 
            // kryptonGroupBox3
            // 
            this.kryptonGroupBox3.Location = new System.Drawing.Point(14, 100);
            this.kryptonGroupBox3.Name = "kryptonGroupBox3";
            // 
            // kryptonGroupBox3.Panel
            // 
            this.kryptonGroupBox3.Panel.Controls.Add(this.spnTrackUpdatesMin);
            this.kryptonGroupBox3.Panel.Controls.Add(this.cmbDistanceUnits);
            this.kryptonGroupBox3.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonGroupBox3.Panel.Controls.Add(this.kryptonLabel5);
            this.kryptonGroupBox3.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonGroupBox3.Size = new System.Drawing.Size(480, 88);
            this.kryptonGroupBox3.TabIndex = 13;
            this.kryptonGroupBox3.Values.Heading = "Location History";
            // 
            // spnTrackUpdatesMin
            // 
            this.spnTrackUpdatesMin.AlwaysActive = false;
            this.spnTrackUpdatesMin.DecimalPlaces = 1;
            this.spnTrackUpdatesMin.Location = new System.Drawing.Point(54, 1);
            this.spnTrackUpdatesMin.Maximum = new decimal(new int[] {
            2880,
            0,
            0,
            0});
            this.spnTrackUpdatesMin.Name = "spnTrackUpdatesMin";
            this.spnTrackUpdatesMin.Size = new System.Drawing.Size(70, 24);
            this.spnTrackUpdatesMin.StateActive.Border.Color1 = System.Drawing.Color.Gray;
            this.spnTrackUpdatesMin.StateActive.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.spnTrackUpdatesMin.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.spnTrackUpdatesMin.StateCommon.Border.Rounding = 3;
            this.spnTrackUpdatesMin.TabIndex = 11;
            this.spnTrackUpdatesMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.spnTrackUpdatesMin.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // cmbDistanceUnits
            // 
            this.cmbDistanceUnits.AlwaysActive = false;
            this.cmbDistanceUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDistanceUnits.DropDownWidth = 224;
            this.cmbDistanceUnits.Location = new System.Drawing.Point(133, 29);
            this.cmbDistanceUnits.Name = "cmbDistanceUnits";
            this.cmbDistanceUnits.Size = new System.Drawing.Size(108, 23);
            this.cmbDistanceUnits.StateActive.ComboBox.Border.Color1 = System.Drawing.Color.Gray;
            this.cmbDistanceUnits.StateActive.ComboBox.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.cmbDistanceUnits.StateCommon.ComboBox.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.cmbDistanceUnits.StateCommon.ComboBox.Border.Rounding = 3;
            this.cmbDistanceUnits.StateNormal.ComboBox.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.cmbDistanceUnits.TabIndex = 7;
            // 
            // kryptonLabel4
            // 
            this.kryptonLabel4.Location = new System.Drawing.Point(128, 3);
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Size = new System.Drawing.Size(156, 20);
            this.kryptonLabel4.TabIndex = 3;
            this.kryptonLabel4.Values.Text = "minutes of location history";
            // 
            // kryptonLabel5
            // 
            this.kryptonLabel5.Location = new System.Drawing.Point(14, 33);
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Size = new System.Drawing.Size(112, 20);
            this.kryptonLabel5.TabIndex = 3;
            this.kryptonLabel5.Values.Text = "Display distance in";
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.Location = new System.Drawing.Point(14, 3);
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Size = new System.Drawing.Size(38, 20);
            this.kryptonLabel3.TabIndex = 3;
            this.kryptonLabel3.Values.Text = "Keep";
            // 
            // kryptonGroupBox2
            // 
            this.kryptonGroupBox2.Location = new System.Drawing.Point(14, 194);
            this.kryptonGroupBox2.Name = "kryptonGroupBox2";
            // 
            // kryptonGroupBox2.Panel
            // 
            this.kryptonGroupBox2.Panel.Controls.Add(this.kryptonLinkLabel1);
            this.kryptonGroupBox2.Panel.Controls.Add(this.radOnline);
            this.kryptonGroupBox2.Panel.Controls.Add(this.btnImportOfflineMap);
            this.kryptonGroupBox2.Panel.Controls.Add(this.radOffline);
            this.kryptonGroupBox2.Size = new System.Drawing.Size(230, 114);
            this.kryptonGroupBox2.TabIndex = 10;
            this.kryptonGroupBox2.Values.Heading = "Map Mode";
            // 
            // kryptonLinkLabel1
            // 
            this.kryptonLinkLabel1.Location = new System.Drawing.Point(14, 62);
            this.kryptonLinkLabel1.Name = "kryptonLinkLabel1";
            this.kryptonLinkLabel1.Size = new System.Drawing.Size(120, 20);
            this.kryptonLinkLabel1.TabIndex = 10;
            this.kryptonLinkLabel1.Values.Text = "Request offline map";
            this.kryptonLinkLabel1.LinkClicked += new System.EventHandler(this.kryptonLinkLabel1_LinkClicked);
            // 
            // radOnline
            // 
            this.radOnline.Checked = true;
            this.radOnline.Location = new System.Drawing.Point(14, 7);
            this.radOnline.Name = "radOnline";
            this.radOnline.Size = new System.Drawing.Size(195, 20);
            this.radOnline.TabIndex = 8;
            this.radOnline.Values.Text = "Online Mode (requires internet)";
            this.radOnline.CheckedChanged += new System.EventHandler(this.radOnline_CheckedChanged);
            // 
            // btnImportOfflineMap
            // 
            this.btnImportOfflineMap.Location = new System.Drawing.Point(109, 31);
            this.btnImportOfflineMap.Name = "btnImportOfflineMap";
            this.btnImportOfflineMap.Size = new System.Drawing.Size(100, 25);
            this.btnImportOfflineMap.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.btnImportOfflineMap.StateCommon.Border.Rounding = 3;
            this.btnImportOfflineMap.TabIndex = 9;
            this.toolTip1.SetToolTip(this.btnImportOfflineMap, "Import map for offline display.");
            this.btnImportOfflineMap.Values.Text = "Import Map...";
            this.btnImportOfflineMap.Click += new System.EventHandler(this.btnImportOfflineMap_Click);
            // 
            // radOffline
            // 
            this.radOffline.Location = new System.Drawing.Point(14, 33);
            this.radOffline.Name = "radOffline";
            this.radOffline.Size = new System.Drawing.Size(94, 20);
            this.radOffline.TabIndex = 8;
            this.radOffline.Values.Text = "Offline Mode";
            this.radOffline.CheckedChanged += new System.EventHandler(this.radOffline_CheckedChanged);
            // 
            // cmbFirstMap
            // 
            this.cmbFirstMap.AlwaysActive = false;
            this.cmbFirstMap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFirstMap.DropDownWidth = 224;
            this.cmbFirstMap.Location = new System.Drawing.Point(14, 335);
            this.cmbFirstMap.Name = "cmbFirstMap";
            this.cmbFirstMap.Size = new System.Drawing.Size(230, 23);
            this.cmbFirstMap.StateActive.ComboBox.Border.Color1 = System.Drawing.Color.Gray;
            this.cmbFirstMap.StateActive.ComboBox.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.cmbFirstMap.StateCommon.ComboBox.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.cmbFirstMap.StateCommon.ComboBox.Border.Rounding = 3;
            this.cmbFirstMap.StateNormal.ComboBox.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.cmbFirstMap.TabIndex = 7;
            this.toolTip1.SetToolTip(this.cmbFirstMap, "Map type loaded when GPS form is first displayed.");
            this.cmbFirstMap.SelectedIndexChanged += new System.EventHandler(this.cmbFirstMap_SelectedIndexChanged);
            // 
            // lblError
            // 
            this.lblError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblError.Location = new System.Drawing.Point(13, 493);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(81, 20);
            this.lblError.TabIndex = 6;
            this.lblError.Values.Image = global::SettingsEditor.Properties.Resources.small_x;
            this.lblError.Values.Text = "[ERRORS]";
            this.lblError.Visible = false;
            // 
            // kryptonGroupBox1
            // 
            this.kryptonGroupBox1.CaptionStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.kryptonGroupBox1.Location = new System.Drawing.Point(279, 194);
            this.kryptonGroupBox1.Name = "kryptonGroupBox1";
            // 
            // kryptonGroupBox1.Panel
            // 
            this.kryptonGroupBox1.Panel.Controls.Add(this.chkShowSelected);
            this.kryptonGroupBox1.Size = new System.Drawing.Size(215, 60);
            this.kryptonGroupBox1.TabIndex = 5;
            this.kryptonGroupBox1.Values.Heading = "Subscriber Visibility";
            // 
            // chkShowSelected
            // 
            this.chkShowSelected.Location = new System.Drawing.Point(16, 8);
            this.chkShowSelected.Name = "chkShowSelected";
            this.chkShowSelected.Size = new System.Drawing.Size(206, 20);
            this.chkShowSelected.TabIndex = 0;
            this.chkShowSelected.Values.Text = "Show selected subscriber on map";
            this.chkShowSelected.CheckedChanged += new System.EventHandler(this.chkShowSelected_CheckedChanged);
            // 
            // lstMapType
            // 
            this.lstMapType.AlwaysActive = false;
            this.lstMapType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lstMapType.CheckOnClick = true;
            this.lstMapType.Location = new System.Drawing.Point(14, 381);
            this.lstMapType.Name = "lstMapType";
            this.lstMapType.Size = new System.Drawing.Size(480, 106);
            this.lstMapType.StateActive.Border.Color1 = System.Drawing.Color.Gray;
            this.lstMapType.StateActive.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.lstMapType.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.lstMapType.StateCommon.Border.Rounding = 3;
            this.lstMapType.TabIndex = 4;
            this.lstMapType.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstMapType_ItemCheck);
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(14, 314);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(128, 20);
            this.kryptonLabel1.TabIndex = 3;
            this.kryptonLabel1.Values.Text = "Initially selected map:";
            // 
            // GPSSettingsRootControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "GPSSettingsRootControl";
            this.Size = new System.Drawing.Size(528, 516);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox4)).EndInit();
            this.kryptonGroupBox4.ResumeLayout(false);
            this.kryptonGroupBox4.Panel.ResumeLayout(false);
            this.kryptonGroupBox4.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox3)).EndInit();
            this.kryptonGroupBox3.ResumeLayout(false);
            this.kryptonGroupBox3.Panel.ResumeLayout(false);
            this.kryptonGroupBox3.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDistanceUnits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2)).EndInit();
            this.kryptonGroupBox2.ResumeLayout(false);
            this.kryptonGroupBox2.Panel.ResumeLayout(false);
            this.kryptonGroupBox2.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFirstMap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).EndInit();
            this.kryptonGroupBox1.ResumeLayout(false);
            this.kryptonGroupBox1.Panel.ResumeLayout(false);
            this.kryptonGroupBox1.Panel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
