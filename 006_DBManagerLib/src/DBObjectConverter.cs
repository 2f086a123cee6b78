/*
 * Converts objects to and from strings and names the database column type used for them.
 */
namespace DBManagerLib
{
    public interface DBObjectConverter
    {
        string Serialize(object obj);

        object Unserialize(string s);

        string GetDBDataType();
    }
}
