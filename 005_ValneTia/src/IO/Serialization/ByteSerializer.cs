/*
 * Encodes one value into a compact binary form and decodes it again, using a table that maps each
 * Type to a 16-bit id. Serialize writes the id of the top-level value and lets AddToStream write
 * its body. Deserialize reads that id, turns it back into a Type through GetType, and hands the
 * rest of the buffer to ReadFromStream. Nested values carry no id of their own, so the reader must
 * walk the same declared types in the same order as the writer, and both sides need the same
 * registrations. Multi-byte numbers go through BitConverter, so their byte order is the machine's
 * own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

// Fast and efficient binary encoding
namespace ValneTia.IO.Serialization
{
    /// <summary>
    /// Marker type registered under id 0. GetTypeId gives it that id before any table lookup, and a
    /// top-level id 0 decodes to this type.
    /// </summary>
    public class NULL_PLACEHOLDER
    {
    }

    /// <summary>
    /// Marker type registered under id 13, the id every enum is written with.
    /// </summary>
    public class ENUM_PLACEHOLDER
    {
    }

    public class ByteSerializer : ISerializer<object>
    {
        // **********************************
        // There can be a maximum 65.535 messages

        // msgId:2
        // ********* List : *********
        // msgId:2 : length	: content
        // ********* Array : *********
        // msgId:2 : length	: content
        // **********************************

        public Dictionary<Type, int> typesHash = new Dictionary<Type, int>();

        /// <summary>
        /// Fills ids 0 to 13 with the built-in kinds, so custom ids must avoid that range or
        /// RegisterType throws. Each C# alias names the same Type as its framework name. The second
        /// argument therefore lands on the same key and passes the duplicate check, which runs
        /// before either entry is stored.
        /// </summary>
        public ByteSerializer()
        {
            RegisterType(0, typeof (NULL_PLACEHOLDER));
            RegisterType(1, typeof (Boolean), typeof (bool));
            RegisterType(2, typeof (Byte), typeof (byte));
            RegisterType(3, typeof (Int16), typeof (short));
            RegisterType(4, typeof (UInt16), typeof (ushort));
            RegisterType(5, typeof (Int32), typeof (int));
            RegisterType(6, typeof (UInt32), typeof (uint));
            RegisterType(7, typeof (UInt64), typeof (ulong));
            RegisterType(8, typeof (Single), typeof (float));
            RegisterType(9, typeof (DateTime));
            RegisterType(10, typeof (TimeSpan));
            RegisterType(11, typeof (String), typeof (string));
            // Stands for every array and every List<T>, since GetTypeId maps both shapes here. A
            // top-level id 12 reads back through the array branch, so serializing a List<int> and
            // deserializing the bytes yields an int[].
            RegisterType(12, typeof (Array));
            RegisterType(13, typeof (ENUM_PLACEHOLDER));
        }

        /// <summary>
        /// Custom types are added after the built-ins. An entry whose array holds one or two types
        /// is registered, an array of any other length is passed over without error, and a null
        /// dictionary adds nothing.
        /// </summary>
        public ByteSerializer(Dictionary<int, Type[]> serializable_objects) : this()
        {
            if (serializable_objects != null)
            {
                foreach (var pair in serializable_objects)
                {
                    if (pair.Value.Length == 1)
                        RegisterType(pair.Key, pair.Value[0]);
                    else if (pair.Value.Length == 2)
                        RegisterType(pair.Key, pair.Value[0], pair.Value[1]);
                }
            }
        }

        public void RegisterType(int uid, Type type1)
        {
            RegisterType(uid, type1, null);
        }

        /// <summary>
        /// Every check runs before anything is stored, so a rejected call leaves the table
        /// unchanged. An id is refused if any type already holds it, and a type is refused if it
        /// already has an id.
        /// </summary>
        void RegisterType(int uid, Type type1, Type type2)
        {
            if (type1 == null && type2 == null)
            {
                throw new Exception("CompactSerializer: Message Type is NULL.");
            }
            if (typesHash.ContainsValue(uid))
                throw new Exception("CompactSerializer: Message Id is already registered: " + uid);
            if (type1 != null && typesHash.ContainsKey(type1))
                throw new Exception("CompactSerializer: Message Type is already registered: " + type1);
            if (type2 != null && typesHash.ContainsKey(type2))
                throw new Exception("CompactSerializer: Message Type is already registered: " + type2);
            if (type1 != null)
                typesHash[type1] = uid;
            if (type2 != null)
                typesHash[type2] = uid;
        }

        /// <summary>
        /// The runtime type of obj picks both the id and the encoding, and a null obj fails at
        /// GetType before anything is written. For example, an int 5 gives six bytes: the id 5 in
        /// two bytes, then the value in four.
        /// </summary>
        public byte[] Serialize(object obj)
        {
            MemoryStream ms = new MemoryStream();
            AddToStream(ms, obj, obj.GetType(), true);
            return ms.ToArray();
        }

        /// <summary>
        /// Returns null, not an empty array, when the leading id matches no type; otherwise it
        /// returns a one-element array. An empty buffer leaves both id bytes at zero, reads as id 0
        /// and, being already at the end of the stream, yields a new NULL_PLACEHOLDER.
        /// </summary>
        public object[] Deserialize(byte[] data)
        {
            MemoryStream ms = new MemoryStream(data);
            byte[] bytes = new byte[2];
            ms.Read(bytes, 0, 2);
            Type t = GetType(BitConverter.ToUInt16(bytes, 0));
            object[] toReturn = null;
            if (t != null)
            {
                object obj = ReadFromStream(ms, t);
                toReturn = new object[] {obj};
            }
            return toReturn;
        }

        /// <summary>
        /// Scans every entry without stopping, so if two distinct types share an id, the one met
        /// last in the dictionary's enumeration is returned. Stored ids are cast to ushort before
        /// comparing, so only their low 16 bits count.
        /// </summary>
        Type GetType(UInt16 id)
        {
            Type t = null;
            foreach (Type key in typesHash.Keys)
            {
                if ((ushort) typesHash[key] == id)
                {
                    t = key;
                }
            }
            return t;
        }

        /// <summary>
        /// Used for element ids read from the data, where an unknown id must end the read with an
        /// error instead of producing a null element type.
        /// </summary>
        Type GetRegisteredType(UInt16 id)
        {
            Type t = GetType(id);
            if (t == null)
                throw new Exception("CompactSerializer: Message Id is not registered: " + id);
            return t;
        }

        /// <summary>
        /// Guards reads whose length comes from the data, before a buffer of that size is
        /// allocated. At position 6 of a 10-byte stream, only 4 bytes remain, so a declared length
        /// of 5 throws.
        /// </summary>
        static void EnsureAvailable(MemoryStream ms, int count)
        {
            if (count > ms.Length - ms.Position)
                throw new Exception("CompactSerializer: Data is shorter than its declared length.");
        }

        /// <summary>
        /// The checks run in a fixed order. Enums, arrays and List&lt;T&gt; are recognised by their
        /// shape before the table lookup, so they need no registration of their own. Any other type
        /// must be in the table, or this throws.
        /// </summary>
        UInt16 GetTypeId(Type type)
        {
            if (type == typeof (NULL_PLACEHOLDER))
            {
                return (ushort) typesHash[typeof (NULL_PLACEHOLDER)];
            }
            if (type.IsEnum)
            {
                return (ushort) typesHash[typeof (ENUM_PLACEHOLDER)];
            }
            if (type.IsArray)
            {
                return (ushort) typesHash[typeof (Array)];
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof (List<>))
            {
                return (ushort) typesHash[typeof (Array)];
            }
            if (typesHash.ContainsKey(type))
            {
                return (ushort) typesHash[type];
            }
            throw new Exception("Type not registered: " + type);
        }

        /// <summary>
        /// addId is true only for the top-level call, so fields, elements and enum values are
        /// written bare and the reader supplies their types. The branch is chosen by the type
        /// passed in, which is the declared type for nested values. A field holding a subclass is
        /// therefore written with only the declared type's fields.
        /// </summary>
        void AddToStream(MemoryStream ms, object obj, Type type, bool addId)
        {
            // Type Id
            if (addId)
            {
                UInt16 typeId = GetTypeId(type);
                ms.Write(BitConverter.GetBytes(typeId), 0, 2);
            }

            // Value
            if (type == typeof (Boolean))
            {
                // One byte per boolean; the reader treats any nonzero byte as true.
                ms.WriteByte(((Boolean) obj) ? (byte) 1 : (byte) 0);
            }
            else if (type == typeof (Byte))
            {
                ms.WriteByte((Byte) obj);
            }
            else if (type == typeof (Int16))
            {
                ms.Write(BitConverter.GetBytes((Int16) obj), 0, 2);
            }
            else if (type == typeof (UInt16))
            {
                ms.Write(BitConverter.GetBytes((UInt16) obj), 0, 2);
            }
            else if (type == typeof (Int32))
            {
                ms.Write(BitConverter.GetBytes((Int32) obj), 0, 4);
            }
            else if (type == typeof (UInt32))
            {
                ms.Write(BitConverter.GetBytes((UInt32) obj), 0, 4);
            }
            else if (type == typeof (Int64))
            {
                ms.Write(BitConverter.GetBytes((Int64) obj), 0, 8);
            }
            else if (type == typeof (UInt64))
            {
                ms.Write(BitConverter.GetBytes((UInt64) obj), 0, 8);
            }
            else if (type == typeof (Single))
            {
                ms.Write(BitConverter.GetBytes((Single) obj), 0, 4);
            }
            else if (type == typeof (DateTime))
            {
                // Only Ticks are kept, so the value reads back through new DateTime(ticks) with
                // DateTimeKind.Unspecified.
                ms.Write(BitConverter.GetBytes(((DateTime) obj).Ticks), 0, 8);
            }
            else if (type == typeof (TimeSpan))
            {
                ms.Write(BitConverter.GetBytes(((TimeSpan) obj).Ticks), 0, 8);
            }
            else if (type == typeof (String))
            {
                string o = (string) obj;
                // A null string is written as an empty one, so it reads back as "".
                if (o == null)
                    o = "";
                byte[] encoded = Encoding.UTF8.GetBytes(o);
                // The prefix is the UTF-8 byte count, not the character count: "é" writes a prefix
                // of 2 followed by two bytes. The count is cast to 16 bits to fit the prefix.
                ms.Write(BitConverter.GetBytes((UInt16) encoded.Length), 0, 2);
                ms.Write(encoded, 0, encoded.Length);
            }
            else if (type.IsEnum)
            {
                // An enum is written as its underlying integer with no id of its own. A byte-based
                // enum takes one byte and an int-based one takes four.
                Type underlyingType = Enum.GetUnderlyingType(type);
                object converted = Convert.ChangeType(obj, underlyingType, new CultureInfo("en-US"));
                AddToStream(ms, converted, converted.GetType(), false);
            }
            else if (type.IsArray)
            {
                Array array = (Array) obj;
                Type itemType = type.GetElementType();
                // A null array is written as an empty one, so it reads back as a zero-length array
                // rather than null.
                if (array == null)
                    array = Array.CreateInstance(itemType, 0);
                // The element id is written even for nested arrays. The reader of a declared array
                // type reads it but uses the declared element type instead.
                UInt16 id = GetTypeId(itemType);
                ms.Write(BitConverter.GetBytes(id), 0, 2);
                UInt16 len = (UInt16) array.Length;
                ms.Write(BitConverter.GetBytes(len), 0, 2);

                // Byte arrays are copied as one block, and the reader matches this with a single
                // block read guarded by EnsureAvailable.
                if (itemType == typeof (byte))
                {
                    ms.Write((byte[]) (object) array, 0, array.Length);
                }
                else
                {
                    foreach (object dataItem in array)
                    {
                        object item = dataItem;
                        // Elements use the declared element type with no id, so an element of an
                        // object type gets its own null flag byte.
                        AddToStream(ms, item, itemType, false);
                    }
                }
            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof (List<>))
            {
                IList list = (IList) obj;
                Type itemType = type.GetGenericArguments()[0];
                // A null list is written as an empty one, as arrays are.
                if (list == null)
                {
                    Type listType = typeof (List<>).MakeGenericType(new[] {itemType});
                    list = (IList) Activator.CreateInstance(listType);
                }
                UInt16 id = GetTypeId(itemType);
                ms.Write(BitConverter.GetBytes(id), 0, 2);
                // The layout matches an array's: element id, 16-bit count, then the items. This
                // shared layout is why a top-level list reads back as an array.
                UInt16 len = (UInt16) list.Count;
                ms.Write(BitConverter.GetBytes(len), 0, 2);
                for (int c = 0; c < list.Count; c++)
                {
                    AddToStream(ms, list[c], itemType, false);
                }
            }
            else
            {
                // A flag byte tells the reader whether an object follows, so a nested null reads
                // back as null.
                if (obj == null)
                {
                    ms.WriteByte(0);
                }
                else
                {
                    ms.WriteByte(1);
                    // Objects are written as their public instance fields in GetFields order. The
                    // reader relies on that same order.
                    foreach (FieldInfo info in type.GetFields())
                    {
                        if (info.IsStatic || info.IsLiteral)
                        {
                            continue;
                        }
                        // Each field is written by its declared FieldType, so a nested object
                        // field gets its own flag byte and an enum field gets its underlying
                        // integer.
                        object value = info.GetValue(obj);
                        AddToStream(ms, value, info.FieldType, false);
                    }
                }
            }
        }

        /// <summary>
        /// type is the declared type the writer used, because the stream does not say which branch
        /// to take for nested values. When the stream is already exhausted, a freshly constructed
        /// instance of type is returned without reading, so data cut off at a value boundary yields
        /// a default such as 0 for an int.
        /// </summary>
        object ReadFromStream(MemoryStream ms, Type type)
        {
            object toReturn = null;
            if (ms.Position == ms.Length)
            {
                return Activator.CreateInstance(type);
            }
            else
            {
                // One scratch buffer serves all fixed-size values; 8 bytes is the most any of them
                // needs.
                byte[] tmp = new byte[10];
                // Value
                if (type == typeof (Boolean))
                {
                    bool b = ms.ReadByte() != 0;
                    toReturn = b;
                }
                else if (type == typeof (Byte))
                {
                    byte b = (byte) ms.ReadByte();
                    toReturn = b;
                }
                else if (type == typeof (Int16))
                {
                    ms.Read(tmp, 0, 2);
                    Int16 s = BitConverter.ToInt16(tmp, 0);
                    toReturn = s;
                }
                else if (type == typeof (UInt16))
                {
                    ms.Read(tmp, 0, 2);
                    UInt16 s = BitConverter.ToUInt16(tmp, 0);
                    toReturn = s;
                }
                else if (type == typeof (Int32))
                {
                    ms.Read(tmp, 0, 4);
                    Int32 i = BitConverter.ToInt32(tmp, 0);
                    toReturn = i;
                }
                else if (type == typeof (UInt32))
                {
                    ms.Read(tmp, 0, 4);
                    UInt32 i = BitConverter.ToUInt32(tmp, 0);
                    toReturn = i;
                }
                else if (type == typeof (Int64))
                {
                    ms.Read(tmp, 0, 8);
                    Int64 l = BitConverter.ToInt64(tmp, 0);
                    toReturn = l;
                }
                else if (type == typeof (UInt64))
                {
                    ms.Read(tmp, 0, 8);
                    UInt64 l = BitConverter.ToUInt64(tmp, 0);
                    toReturn = l;
                }
                else if (type == typeof (Single))
                {
                    ms.Read(tmp, 0, 4);
                    Single f = BitConverter.ToSingle(tmp, 0);
                    toReturn = f;
                }
                else if (type == typeof (DateTime))
                {
                    ms.Read(tmp, 0, 8);
                    Int64 l = BitConverter.ToInt64(tmp, 0);
                    toReturn = new DateTime(l);
                }
                else if (type == typeof (TimeSpan))
                {
                    ms.Read(tmp, 0, 8);
                    Int64 l = BitConverter.ToInt64(tmp, 0);
                    toReturn = new TimeSpan(l);
                }
                else if (type == typeof (String))
                {
                    ms.Read(tmp, 0, 2);
                    UInt16 len = BitConverter.ToUInt16(tmp, 0);
                    // The length is checked against the remaining bytes before the buffer is
                    // allocated, so a corrupt prefix throws instead of allocating.
                    EnsureAvailable(ms, len);
                    byte[] tmp1 = new byte[len];
                    ms.Read(tmp1, 0, len);
                    toReturn = Encoding.UTF8.GetString(tmp1, 0, tmp1.Length);
                }
                else if (type.IsEnum)
                {
                    Type underlyingType = Enum.GetUnderlyingType(type);
                    // Returns the boxed underlying integer, not a value of the enum type.
                    object value = ReadFromStream(ms, underlyingType);
                    toReturn = value;
                }
                else if (type == typeof (Array) || type.BaseType == typeof (Array))
                {
                    // The element id is read first to keep the position in step with the writer;
                    // it is used only when the declared type is Array itself.
                    ms.Read(tmp, 0, 2);
                    UInt16 id = BitConverter.ToUInt16(tmp, 0);
                    // A declared array type gives its element type. Only a top-level array
                    // resolves the element id through GetType, so there id 12 becomes
                    // typeof(Array) and id 13 becomes the enum placeholder.
                    Type itemType = type.IsArray ? type.GetElementType() : GetRegisteredType(id);
                    ms.Read(tmp, 0, 2);
                    UInt16 len = BitConverter.ToUInt16(tmp, 0);
                    if (itemType == typeof (byte))
                    {
                        EnsureAvailable(ms, len);
                        byte[] array = new byte[len];
                        ms.Read(array, 0, len);
                        toReturn = array;
                    }
                    else
                    {
                        // Other element types are read one at a time with the resolved element
                        // type, and a count of zero gives an empty array.
                        IList array = Array.CreateInstance(itemType, len);
                        for (int c = 0; c < len; c++)
                        {
                            array[c] = ReadFromStream(ms, itemType);
                        }
                        toReturn = array;
                    }
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof (List<>))
                {
                    ms.Read(tmp, 0, 2);
                    // The element id is passed over for the declared element type, as the id of
                    // an array or list element says only "Array".
                    Type itemType = type.GetGenericArguments()[0];
                    ms.Read(tmp, 0, 2);
                    UInt16 len = BitConverter.ToUInt16(tmp, 0);
                    Type listType = typeof (List<>).MakeGenericType(new[] {itemType});
                    // Built through IList, so an element type known only at run time needs no
                    // generic code; the result is a List<T> of the declared T.
                    IList list = (IList) Activator.CreateInstance(listType);
                    for (int c = 0; c < len; c++)
                    {
                        list.Add(ReadFromStream(ms, itemType));
                    }
                    toReturn = list;
                }
                else
                {
                    // Reads the flag written before every nested object: 0 yields null and
                    // consumes nothing more.
                    if (ms.ReadByte() == 0)
                    {
                        return null;
                    }
                    // The type needs a parameterless constructor. Its fields are then filled in
                    // place, in the writer's order.
                    object instance = Activator.CreateInstance(type);
                    foreach (FieldInfo info in type.GetFields())
                    {
                        // Static and const fields are skipped, as the writer skips them.
                        if (info.IsStatic || info.IsLiteral)
                        {
                            continue;
                        }
                        try
                        {
                            // A failure on one field is logged and ends the read, as the fields
                            // after it would be read from the wrong position.
                            info.SetValue(instance, ReadFromStream(ms, info.FieldType));
                        }
                        catch (Exception e)
                        {
                            Debug.WriteLine("Hidden Error: " + e.Message);
                            Debug.WriteLine(e.StackTrace);
                            throw;
                        }
                    }
                    toReturn = instance;
                }
                return toReturn;
            }
        }
    }
}
