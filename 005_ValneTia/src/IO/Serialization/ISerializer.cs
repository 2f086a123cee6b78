/*
 * Serializes one object to bytes; deserializing one buffer yields an array.
 */
namespace ValneTia.IO.Serialization
{
    public interface ISerializer<T>
    {
        byte[] Serialize(T obj);
        T[] Deserialize(byte[] data);
    }
}
