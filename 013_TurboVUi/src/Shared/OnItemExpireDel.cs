/*
 * Callback taking a key, a value and a by-reference remove flag.
 */
namespace Shared
{
    public delegate void OnItemExpireDel<K, V>(K key, V value, ref bool remove);
}
