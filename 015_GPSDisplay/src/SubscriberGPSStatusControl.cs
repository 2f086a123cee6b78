/*
 * Shows a live table with one row per subscriber, built from a SubscriberGPSStatusManager's status
 * events, and filters those rows with a search box. A UserHash maps each user to a GPSStatusRow,
 * so a later update for the same user rewrites that row instead of adding another. The same map
 * holds the full set of rows that filtering chooses from. Manager events can arrive off the UI
 * thread, so the methods that change the table re-enter themselves through
 * UIHandler.Instance.Invoke when InvokeRequired is true. Double-clicking a row raises
 * OnUserDoubleClicked with that row's user.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using XPTable.Models;
using XPTable.Events;
using XPTable.Editors;
using XPTable.Sorting;
using XPTable.Renderers;
using GPSHandler;
using Shared;
using SelvoRix;
using TurboVUi;

namespace GPSDisplay
{
    public partial class SubscriberGPSStatusControl : UserControl
    {
        /// <summary>
        /// Raised with the user from the double-clicked row's LastStatus.
        /// </summary>
        public event System.Action<User> OnUserDoubleClicked;

        /// <summary>
        /// Holds every known row, including rows the current filter has removed from tableModel;
        /// access is under lock on the map itself.
        /// </summary>
        private readonly UserHash<GPSStatusRow> statusMap;
        private SubscriberGPSStatusManager gpsStatusManager;
        /// <summary>
        /// Passed to each new GPSStatusRow; it is set only by the two-argument constructor.
        /// </summary>
        private IDistanceConvert speedConvert;        
        
        public SubscriberGPSStatusControl()
        {
            InitializeComponent();
            
            statusMap = new UserHash<GPSStatusRow>();

            // Column order must match the cell order that GPSStatusRow adds.
            TextColumn textColumn = new TextColumn("Subscriber");
            textColumn.Editable = false;
            TextColumn locationColumn = new TextColumn("Updated At");
            locationColumn.Editable = false;
            TextColumn textColumn1 = new TextColumn("Location");
            textColumn1.Editable = false;
            TextColumn textColumn2 = new TextColumn("Status");
            textColumn2.Editable = false;
            TextColumn textColumn3 = new TextColumn("Speed");
            textColumn3.Editable = false;

            columnModel.Columns.Add(textColumn);
            columnModel.Columns.Add(locationColumn);
            columnModel.Columns.Add(textColumn1);
            columnModel.Columns.Add(textColumn2);
            columnModel.Columns.Add(textColumn3);
            gpsStatusTable.CellDoubleClick += new CellMouseEventHandler(gpsStatusTable_CellDoubleClick);
        }

        public SubscriberGPSStatusControl(SubscriberGPSStatusManager gpsStatusManager, IDistanceConvert speedConvert)
            : this()
        {
            // This is assigned before the manager because the manager setter repopulates the
            // table, which creates rows that need the converter.
            this.speedConvert = speedConvert;

            this.SubscriberGPSStatusManager = gpsStatusManager;
            PopulateTable();
        }

        private void gpsStatusTable_CellDoubleClick(object sender, CellMouseEventArgs e)
        {
            int row = e.Row;

            // Indexes outside the model, such as -1, are ignored.
            if (row > -1 && row < tableModel.Rows.Count)
            {
                Row clickedRow = tableModel.Rows[row];
                GPSStatusRow statusRow = clickedRow as GPSStatusRow;
                if (statusRow != null)
                {
                    FireDoubleClick(statusRow.LastStatus.User);
                }
            }
        }

        private void FireDoubleClick(User user)
        {
            if (OnUserDoubleClicked != null)
                OnUserDoubleClicked(user);
        }

        /// <summary>
        /// Rebuilds the table from scratch: clears the rows and map, then upserts every status the
        /// manager currently holds.
        /// </summary>
        private void PopulateTable()
        {
            if (this.InvokeRequired)
            {
                UIHandler.Instance.Invoke(() =>
                {
                    PopulateTable();
                });
            }
            else
            {
                ClearTable();
                SubscriberGPSStatusManager gpsDisplay = this.SubscriberGPSStatusManager;
                if (gpsDisplay != null)
                {
                    foreach (SubscriberGPSStatusEventArgs status in gpsDisplay.GetAllGPSStatus())
                    {
                        UpdateGPSStatusRow(status);
                    }
                }
            }
        }

        public SubscriberGPSStatusManager SubscriberGPSStatusManager
        {
            get { return gpsStatusManager; }
            set
            {
                // Unhooks from the previous manager so its events stop updating this control, then
                // hooks the new one and reloads the table.
                if (gpsStatusManager != null)
                {
                    gpsStatusManager.OnStatusChanged -= new GPSHandler.Action<SubscriberGPSStatusEventArgs>(gpsStatusManager_OnStatusChanged);
                    gpsStatusManager.OnStatusCleared -= new GPSHandler.Action<SubscriberGPSStatusManager>(gpsStatusManager_OnStatusCleared);
                }

                gpsStatusManager = value;

                gpsStatusManager.OnStatusChanged += new GPSHandler.Action<SubscriberGPSStatusEventArgs>(gpsStatusManager_OnStatusChanged);
                gpsStatusManager.OnStatusCleared += new GPSHandler.Action<SubscriberGPSStatusManager>(gpsStatusManager_OnStatusCleared);

                PopulateTable();
            }
        }

        /// <summary>
        /// Upserts one user's row. For example, with two updates for the same user, the first
        /// creates the row and adds it to the table, and the second finds it in the map and only
        /// rewrites its cells. The lock covers only the map lookup and insert; the table is changed
        /// outside it.
        /// </summary>
        private void UpdateGPSStatusRow(SubscriberGPSStatusEventArgs status)
        {
            if (this.InvokeRequired)
            {
                UIHandler.Instance.Invoke(() =>
                {
                    this.UpdateGPSStatusRow(status);
                });
            }
            else
            {
                GPSStatusRow row = null;

                bool exists;
                lock (statusMap)
                {
                    exists = statusMap.ContainsKey(status.User);

                    if (exists)
                    {
                        row = statusMap[status.User];
                    }
                    else
                    {
                        row = new GPSStatusRow(speedConvert);
                        statusMap[status.User] = row;
                    }
                }

                
                // A row enters tableModel only the first time its user is seen; later updates
                // change the row in place.
                if (!exists)
                {
                    tableModel.Rows.Add(row);
                }

                row.UpdateStatus(status);
            }
        }

        private void ClearTable()
        {
            if (this.InvokeRequired)
            {
                UIHandler.Instance.Invoke(() =>
                {
                    ClearTable();
                });
            }
            else
            {
                lock (statusMap)
                {
                    // The map is cleared as well, so the next update for any user creates a fresh
                    // row.
                    statusMap.Clear();
                }
                
                tableModel.Rows.Clear();
            }
        }

        void gpsStatusManager_OnStatusCleared(SubscriberGPSStatusManager obj)
        {
            ClearTable();
        }

        void gpsStatusManager_OnStatusChanged(SubscriberGPSStatusEventArgs statusUpdate)
        {
            UpdateGPSStatusRow(statusUpdate);
        }

        /// <summary>
        /// Splits the search text on spaces, drops empty tokens and lowercases the rest; for
        /// example, "  Bob  42 " becomes ["bob", "42"]. It then rebuilds the visible rows from the
        /// full map.
        /// </summary>
        private void FilterRows(string filterText)
        {                        
            filterText = filterText.Trim();

            string[] split = filterText.Split(new char[] { ' ' });
            split = split.Select(s => s.Trim()).Where(s => s != "").ToArray();
            split = split.Select(s => s.ToLower()).ToArray();
            
            GPSStatusRow[] rows = null;                        
            lock (statusMap)
            {
                // Takes a snapshot under the lock so the table can be rebuilt without holding it.
                rows = statusMap.GetValues();
            }            

            tableModel.Rows.Clear();
            foreach (Row row in rows)
            {
                GPSStatusRow statusRow = row as GPSStatusRow;
                if (statusRow != null)
                {
                    if (ShouldDisplayRow(statusRow, split))
                    {
                        tableModel.Rows.Add(statusRow);
                    }
                }
            }
        }

        /// <summary>
        /// A row is shown if any keyword matches. A keyword matches if it is a case-insensitive
        /// substring of the name or a substring of the id string, or if it parses as a number equal
        /// to the id. No keywords shows every row.
        /// </summary>
        private bool ShouldDisplayRow(GPSStatusRow row, string[] keywords)
        {
            if (keywords.Length == 0)
                return true;

            //if any result matches we should display it
            foreach (string keyword in keywords)
            {
                SubscriberGPSStatusEventArgs status = row.LastStatus;
                User user = status.User;

                if (user.name.ToLower().Contains(keyword))
                {
                    return true;
                }
                if (user.GetIdString().Contains(keyword))
                {
                    return true;
                }
                ulong value;
                // For example, the keyword "42" shows the user whose id is 42 even if it does not
                // appear in the id string.
                if (ulong.TryParse(keyword, out value))
                {
                    if (user.id == value)
                        return true;
                }
            }
            return false;            
        }

        /// <summary>
        /// Each text change refilters the whole table.
        /// </summary>
        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            string filterText = txtSearch.Text;
            FilterRows(filterText);
        }
    }
}
