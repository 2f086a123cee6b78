/*
 * Callback signature raised with a query result and each new page.
 */
namespace DBManagerLib
{
    public delegate void QueryPageComplete(DatabaseQueryResult result, DatabasePage newPage);
}
