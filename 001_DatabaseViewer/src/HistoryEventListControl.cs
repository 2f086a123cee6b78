/*
 * Wraps a HistoryEventTable in a user control that turns cell clicks, focus changes and double
 * clicks into HistoryEventSelected or HistoryEventDoubleClicked notifications carrying a
 * HistoryEventWrapper. Rows form a tree: a top-level row holds the history event in cell 1, and
 * its sub rows hold notes in cell 1. Each click or focus path climbs to the top-level row, selects
 * it with its sub rows, and builds the wrapper through ExtractHistoryEventFromRow, which also
 * serves HistoryEvents and GetSelectedEvents. Column visibility and speed units pass straight
 * through to the table, and the selection queries skip sub rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DatabaseViewer
{
    public partial class HistoryEventListControl : UserControl
    {
        /// <summary>
        /// The three table handlers are attached after InitializeComponent because the table field
        /// is created there; attaching them earlier would dereference a null field.
        /// </summary>
        public HistoryEventListControl()
        {
            InitializeComponent();
            this.table.CellGotFocus += new XPTable.Events.CellFocusEventHandler(table_CellGotFocus);
            this.table.CellClick += new XPTable.Events.CellMouseEventHandler(table_CellClick);
            this.table.CellDoubleClick += new XPTable.Events.CellMouseEventHandler(table_CellDoubleClick);
        }

        /// <summary>
        /// Nothing is stored in this control; reads and writes go straight to the table.
        /// </summary>
        public SelvoRix.DistanceUnit SpeedUnits
        {
            get
            {
                return this.table.SpeedUnits;
            }
            set
            {
                this.table.SpeedUnits = value;
            }
        }

        /// <summary>
        /// A double click is the only path that raises HistoryEventDoubleClicked rather than
        /// HistoryEventSelected.
        /// </summary>
        void table_CellDoubleClick(object sender, XPTable.Events.CellMouseEventArgs e)
        {
            selectCell(e.Cell, true);
        }


        /// <summary>
        /// Yields an object only when exactly one top-level TurboVuiRow is selected. With none or
        /// several it returns null; for example, selecting two event rows gives a list of two and
        /// so null.
        /// </summary>
        public DBManagerLib.DBObject SelectedDBObject
        {
            get
            {
                List<DBManagerLib.DBObject> l = GetSelectedDBObjects();
                if (l != null && l.Count == 1)
                {
                    return l[0];
                }
                return null;
            }
        }


        /// <summary>
        /// Returns the first top-level TurboVuiRow in the order the table reports its selected
        /// items, or null when none qualifies; any further selected rows are ignored.
        /// </summary>
        public TurboVuiRow SelectedRow
        {
            get
            {
                XPTable.Models.Row[] rows = table.SelectedItems;
                List<TurboVuiRow> l = new List<TurboVuiRow>();
                foreach (XPTable.Models.Row row in rows)
                {
                    //For some reason, we're sometimes selecting sub rows -- ignore them.
                    if (row.Parent == null)
                    {
                        if (row is TurboVuiRow)
                        {
                            l.Add((TurboVuiRow)row);
                        }
                    }
                }
                if (l.Count > 0)
                {
                    return l[0];
                }
                return null;
            }
        }

        /// <summary>
        /// Focus changes take the same path as a single click, so HistoryEventSelected listeners
        /// should not assume that a mouse action caused the notification.
        /// </summary>
        void table_CellGotFocus(object sender, XPTable.Events.CellFocusEventArgs e)
        {
            selectCell(e.Cell, false);
        }


        /// <summary>
        /// Each Visible property forwards to the matching column-visibility flag on the table, and
        /// the designer sets all six of these flags to true.
        /// </summary>
        public bool VisibleDescription
        {
            get
            {
                return table.ColumnDescriptionVisible;
            }
            set
            {
                table.ColumnDescriptionVisible = value;
            }
        }


        public bool VisibleTimestamp
        {
            get
            {
                return table.ColumnTimestampVisible;
            }
            set
            {
                table.ColumnTimestampVisible = value;
            }
        }

        public bool VisibleGateway
        {
            get
            {
                return table.ColumnGatewayVisible;
            }
            set
            {
                table.ColumnGatewayVisible = value;
            }
        }

        public bool VisibleZone
        {
            get
            {
                return table.ColumnZoneVisible;
            }
            set
            {
                table.ColumnZoneVisible = value;
            }
        }

        public bool VisibleChannelZone
        {
            get
            {
                return table.ColumnChannelZoneVisible;
            }
            set
            {
                table.ColumnChannelZoneVisible = value;
            }
        }

        public bool VisibleChannel
        {
            get
            {
                return table.ColumnChannelVisible;
            }
            set
            {
                table.ColumnChannelVisible = value;
            }
        }

        /// <summary>
        /// Only the table's rows are cleared; this control raises neither of its events here, so
        /// listeners holding a wrapper from an earlier selection are not told that it is gone.
        /// </summary>
        public void Clear()
        {
            table.ClearRows();
        }

        void table_CellClick(object sender, XPTable.Events.CellMouseEventArgs e)
        {
            selectCell(e.Cell, false);
        }

        /// <summary>
        /// Climbs the Parent links to the top-level row, so clicking a note sub row acts on the
        /// event that owns it.
        /// </summary>
        private void selectCell(XPTable.Models.Cell cell, bool isDoubleClick)
        {
            XPTable.Models.Row row = cell.Row;
            while (row.Parent != null)
            {
                row = row.Parent;
            }
            if (row.Cells.Count > 0)
            {
                // Selects column 0 from the top-level row's index to that index plus its sub row
                // count; for a row at index 4 with 2 sub rows, this covers indices 4 through 6.
                this.table.TableModel.Selections.SelectCells(row.Index, 0, row.Index + row.SubRows.Count, 0);
                object o = row.Cells[1].Data;
                // The test is against HistoryEvent but ExtractHistoryEventFromRow casts to
                // HistoryEventV2, so any HistoryEvent that is not a HistoryEventV2 throws
                // InvalidCastException here.
                if (o is TurboVUi.HistoryEvent)
                {
                    // The event with the notes of its sub rows.
                    HistoryEventWrapper hew = ExtractHistoryEventFromRow(row);
                    if (!isDoubleClick)
                    {
                        // Each event is tested for null because no handler may be attached, and
                        // invoking a null delegate would throw.
                        if (HistoryEventSelected != null)
                        {
                            HistoryEventSelected(hew);
                        }
                    }
                    else
                    {
                        if (HistoryEventDoubleClicked != null)
                        {
                            HistoryEventDoubleClicked(hew);
                        }
                    }
                }

            }
            // Scrolling runs whether or not an event was found, and it uses the top-level row's
            // index, not the clicked sub row's.
            int rowIndex = row.Index;
            table.EnsureVisible(rowIndex, 0);
        }

        public HistoryEventTable Table
        {
            get
            {
                return table;
            }
        }

        /// <summary>
        /// Walks every row in the model but keeps only the top-level ones; a top-level row without
        /// a history event still adds a null entry here, whereas GetSelectedEvents drops such
        /// nulls.
        /// </summary>
        public List<HistoryEventWrapper> HistoryEvents
        {
            get
            {
                List<HistoryEventWrapper> l = new List<HistoryEventWrapper>();
                foreach (XPTable.Models.Row parent in table.TableModel.Rows)
                {
                    if (parent.Parent == null)
                    {
                        HistoryEventWrapper he = ExtractHistoryEventFromRow(parent);
                        l.Add(he);
                    }
                }
                return l;
            }
        }

        
        /// <summary>
        /// Sub rows are filtered out first, so an event whose parent row and note rows are all
        /// selected is returned once rather than once per selected row.
        /// </summary>
        public List<HistoryEventWrapper> GetSelectedEvents()
        {
            List<HistoryEventWrapper> events = new List<HistoryEventWrapper>();
            XPTable.Models.Row[] rows = table.SelectedItems;
            List<XPTable.Models.Row> actualRows = new List<XPTable.Models.Row>();
            foreach (XPTable.Models.Row r in rows)
            {
                if (r.Parent == null)
                {
                    actualRows.Add(r);
                }
            }

            foreach (XPTable.Models.Row parent in actualRows)
            {
                HistoryEventWrapper he = ExtractHistoryEventFromRow(parent);
                if (he != null)
                {
                    events.Add(he);
                }
            }
            return events;
        }

        /// <summary>
        /// Top-level rows that are not TurboVuiRow are skipped, and a TurboVuiRow's DBObject is
        /// added as it is, even when it is null.
        /// </summary>
        public List<DBManagerLib.DBObject> GetSelectedDBObjects()
        {
            List<DBManagerLib.DBObject> l = new List<DBManagerLib.DBObject>();
            XPTable.Models.Row[] rows = table.SelectedItems;
            List<XPTable.Models.Row> actualRows = new List<XPTable.Models.Row>();
            foreach (XPTable.Models.Row r in rows)
            {
                if (r.Parent == null)
                {
                    actualRows.Add(r);
                }
            }
            foreach (XPTable.Models.Row r in actualRows)
            {
                if (r is TurboVuiRow)
                {
                    TurboVuiRow tr = (TurboVuiRow)r;
                    DBManagerLib.DBObject o = tr.DBObject;
                    l.Add(o);
                }
            }
            return l;
        }

        /// <summary>
        /// Returns null when the row has no cells or cell 1 holds no HistoryEvent, and only sub
        /// rows whose cell 1 holds a Note go into the note list (TurboVuiRow's layout).
        /// </summary>
        public HistoryEventWrapper ExtractHistoryEventFromRow(XPTable.Models.Row parent)
        {
            HistoryEventWrapper he = null;
            
            if (parent.Cells.Count > 0) {
                object o = parent.Cells[1].Data;
                if (o is TurboVUi.HistoryEvent) {
                    TurboVUi.HistoryEventV2 event1 = (TurboVUi.HistoryEventV2)o;
                    List<DBManagerLib.Note> notes = new List<DBManagerLib.Note>();
                    foreach (XPTable.Models.Row subRow in parent.SubRows) {
                        if (subRow.Cells.Count > 0) {
                            object o2 = subRow.Cells[1].Data;
                            if (o2 is DBManagerLib.Note) {
                                DBManagerLib.Note note = (DBManagerLib.Note)o2;
                                notes.Add(note);
                            }
                        }
                    }
                    he = new HistoryEventWrapper(event1, notes);
                }
            }
            return he;
        }
    }
}
