/*
 * Callback signature for a removed key and value; DBManager uses it to close dropped accessors.
 */
namespace DBManagerLib
{
    public delegate void KeyRemoved<T, S>(T entry, S value);
}
