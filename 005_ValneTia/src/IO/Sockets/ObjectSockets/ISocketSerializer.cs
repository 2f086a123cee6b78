/*
 * Packet serializer for sockets; one received buffer decodes to an array of packets.
 */
namespace ValneTia.IO.Sockets.ObjectSockets
{
    public interface ISocketSerializer<T>
    {
        byte[] Serialize(T obj);
        T[] Deserialize(byte[] data);
    }
}
