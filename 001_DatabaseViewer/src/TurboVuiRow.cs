/*
 * Builds one XPTable row per history event and places it in a table model at a requested position.
 * The main row shows the local date and time with an event image, then the event itself, gateway,
 * channel, zone name and zone/channel. A text event adds a subrow holding its message. Each note
 * adds a subrow of its own, either at construction or later through InsertNote, and SelectRow
 * selects the row together with its subrows.
 */
namespace DatabaseViewer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using XPTable.Models;
    using TurboVUi;
    using DBManagerLib;
    using System.Drawing;

    public class TurboVuiRow : Row
    {
        DBObject dbObj;
        public DBObject DBObject { get { return dbObj; } }

        const int NUM_COLS = 5;
        public const int
            SMALL_ROW_HEIGHT = 15,
            BIG_ROW_HEIGHT = 30;

        /// <summary>
        /// The row enters the model when only its first two cells exist; its remaining cells and
        /// subrows are added after that.
        /// </summary>
        public TurboVuiRow(TableModel tablemodel, DBObject obj, HistoryEventV2 evt, IEnumerable<Note> notes, int rowheight, Color backColor, int insertIdx)
        {
            this.dbObj = obj;

            BackColor = backColor;

            // idx 0 - the regular row
            // add the main cells - idx 0 on the row
            var dt = obj.Timestamp.ToLocalTime();
            var dateCell = new Cell(dt.ToString("MMM, d") + "     " + dt.ToLongTimeString(), PresentationModel.GetImageForEvent(evt));
            Cells.Add(dateCell);
            Cells.Add(new Cell(evt));

            // Any index past the last row appends: with 3 rows, insertIdx 3 appends, while
            // insertIdx 1 inserts before the current second row.
            if (tablemodel.Rows.Count == 0 || insertIdx > tablemodel.Rows.Count - 1)
            {
                tablemodel.Rows.Add(this);
            }
            else
            {
                tablemodel.Rows.Insert(insertIdx, this);
            }

            Height = rowheight;

            // 1+ for the next rows.
            // for this type of row which has info in the subrows.
            if (evt is TextHistoryEventV2)
            {
                // we have a row for the text
                var trow = new Row();
                trow.Height = rowheight;
                var textEvent = (TextHistoryEventV2)evt;
                // Each subrow has five cells: an empty first cell, the content cell spanning
                // NUM_COLS columns, then three empty cells; the left padding of 40 indents the
                // message.
                var microCell = new Cell(new StringWrap(textEvent.text));
                microCell.Padding = new CellPadding(40, 0, 0, 0);
                microCell.ColSpan = NUM_COLS;
                trow.Cells.Add(new Cell(""));
                trow.Cells.Add(microCell);
                for (int i = 0; i < NUM_COLS - 2; i++)
                {
                    trow.Cells.Add(new Cell(""));
                }
                // Subrows copy the parent's back color, which is set at the top of the
                // constructor.
                trow.BackColor = BackColor;
                SubRows.Add(trow);
            }

            Cells.Add(new Cell(evt.gatewayName));
            Cells.Add(new Cell(evt.channelName));
            Cells.Add(new Cell(evt.zoneName));
            Cells.Add(new Cell(evt.zone + "/" + evt.chan));

            // idx 1+ notess
            foreach (var note in notes)
            {
                var notecell = new Cell(note);
                notecell.ColSpan = NUM_COLS;
                var noterow = new Row();
                noterow.Height = rowheight;
                noterow.Cells.Add(new Cell(""));
                noterow.Cells.Add(notecell);
                for (int i = 0; i < NUM_COLS - 2; i++)
                {
                    noterow.Cells.Add(new Cell(""));
                }
                noterow.BackColor = BackColor;
                SubRows.Add(noterow);
            }
        }

        public void SelectRow()
        {
            // Selection runs from this row's index through Index + SubRows.Count in column 0, one
            // index per subrow.
            TableModel.Selections.SelectCells(Index, 0, Index + SubRows.Count, 0);
        }

        public void InsertNote(Note note)
        {
            Cell notecell = new Cell(note);
            notecell.ColSpan = NUM_COLS;
            Row noterow = new Row();
            // Notes added here take the row's current height and are appended after any text or
            // note subrows already present.
            noterow.Height = Height;
            noterow.Cells.Add(new Cell(""));
            noterow.Cells.Add(notecell);
            for (int i = 0; i < NUM_COLS - 2; i++)
            {
                noterow.Cells.Add(new Cell(""));
            }
            noterow.BackColor = BackColor;
            SubRows.Add(noterow);
        }

        /// <summary>
        /// The text cell's data is this wrapper, whose ToString returns the message unchanged.
        /// </summary>
        class StringWrap
        {
            string msg;
            public StringWrap(string msg) { this.msg = msg; }
            public override String ToString() { return msg; }
        }
    }
}
