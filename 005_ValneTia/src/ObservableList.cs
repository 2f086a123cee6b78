using System.Collections.Generic;

namespace ValneTia
{
    /// <summary>
    /// List that reports each Add, Remove and Clear through ListChanged.
    /// </summary>
    public class ObservableList<T> : List<T>
    {
        public event ListOperationHandler<T> ListChanged;

        /// <summary>
        /// These methods hide the List&lt;T&gt; members rather than override them. Calls through a
        /// List&lt;T&gt; or IList&lt;T&gt; reference, and AddRange, Insert, RemoveAt and the
        /// indexer, raise no event.
        /// </summary>
        public new void Add(T item)
        {
            base.Add(item);
            OnListChanged(ListOp.Add, item);
        }

        public new bool Remove(T item)
        {
            bool removed = base.Remove(item);
            // A Remove that finds nothing raises no event.
            if (removed)
                OnListChanged(ListOp.Remove, item);
            return removed;
        }

        public new void Clear()
        {
            base.Clear();
            // Clear passes default(T) as the item and fires even when the list was already empty.
            OnListChanged(ListOp.Clear, default(T));
        }

        void OnListChanged(ListOp operation, T item)
        {
            // The local copy keeps a handler removed on another thread between the check and the
            // call from causing a null invoke.
            ListOperationHandler<T> handler = ListChanged;
            if (handler != null)
                handler(this, operation, item);
        }
    }
}
