/*
 * Sort direction passed to the database directory walks.
 */
namespace DBManagerLib
{
    public enum OrderType
    {
        ASCENDING,
        DESCENDING
    }
}
