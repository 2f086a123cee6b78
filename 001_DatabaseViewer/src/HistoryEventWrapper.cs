/*
 * Pairs one archived event with its notes behind GPSHandler.IHistoryEventWrapper; both are set
 * once in the constructor and exposed read-only.
 */
using System.Collections.Generic;
using DBManagerLib;
using TurboVUi;

namespace DatabaseViewer
{
    /// <summary>
    /// An archived event with the notes stored for it.
    /// </summary>
    public class HistoryEventWrapper : GPSHandler.IHistoryEventWrapper
    {
        private readonly HistoryEventV2 historyEvent;
        private readonly List<Note> notes;

        public HistoryEventWrapper(HistoryEventV2 historyEvent, List<Note> notes)
        {
            this.historyEvent = historyEvent;
            // The list is kept by reference, so later changes the caller makes to it show through
            // Notes.
            this.notes = notes;
        }

        public HistoryEventV2 HistoryEvent
        {
            get { return historyEvent; }
        }

        public IEnumerable<Note> Notes
        {
            get { return notes; }
        }
    }
}
