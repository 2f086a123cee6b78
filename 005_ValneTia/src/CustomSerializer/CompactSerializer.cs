using System;
using ValneTia.IO.Serialization;

namespace CustomSerializer
{
    /// <summary>
    /// The process-wide compact serializer: one ByteSerializer whose message types are registered
    /// here by id (ids 0 to 13 are its built-in types).
    /// </summary>
    public static class CompactSerializer
    {
        static readonly ByteSerializer serializer = new ByteSerializer();

        public static void RegisterType(int id, Type type)
        {
            lock (serializer)
            {
                serializer.RegisterType(id, type);
            }
        }

        public static byte[] Serialize(object obj)
        {
            return serializer.Serialize(obj);
        }

        /// <summary>
        /// The object held in data, or null when its leading id is not registered.
        /// </summary>
        public static object Deserialize(byte[] data)
        {
            object[] objs = serializer.Deserialize(data);
            return objs == null ? null : objs[0];
        }
    }
}
