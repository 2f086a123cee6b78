/*
 * Delegate type taking one history event wrapper, returning nothing.
 */
namespace DatabaseViewer
{
    public delegate void OnHistoryEventSelected(HistoryEventWrapper evt);
}
