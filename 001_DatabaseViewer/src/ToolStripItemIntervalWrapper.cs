/*
 * Gives DatabaseViewerForm's nested wrapper class a constructor that stores the given time
 * interval calculator in its interval field.
 */
namespace DatabaseViewer
{
    public partial class DatabaseViewerForm
    {
        private partial class ToolStripItemIntervalWrapper
        {
            public ToolStripItemIntervalWrapper(DBManagerLib.TimeIntervalCalculator interval)
            {
                this.interval = interval;
            }
        }
    }
}
