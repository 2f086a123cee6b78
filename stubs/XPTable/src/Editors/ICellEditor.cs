// Stand-in for XPTable's cell editor interface (XPTable is not served by NuGet); the stand-in edits no cells.
namespace XPTable.Editors
{
    public interface ICellEditor
    {
    }
}
