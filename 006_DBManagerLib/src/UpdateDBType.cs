/*
 * Kinds of database write: none, insert or update.
 */
namespace DBManagerLib
{
    public enum UpdateDBType
    {
        NONE = 0,
        INSERT = 1,
        UPDATE = 2  
    }
}
