/*
 * Describes one change to an ObservableList: the operation performed and the affected item.
 */
namespace ValneTia
{
	public enum ListOp
	{
		Add,
		Remove,
		Clear
	};

	public delegate void ListOperationHandler<T>(ObservableList<T> list, ListOp operation, T item);
}
