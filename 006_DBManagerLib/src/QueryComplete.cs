/*
 * Callback signature raised when a query result has finished.
 */
namespace DBManagerLib
{
    public delegate void QueryComplete(DatabaseQueryResult result);
}
