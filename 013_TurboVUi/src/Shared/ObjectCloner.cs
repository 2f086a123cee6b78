/*
 * Deep-copies and compares objects by serializing them with BinaryFormatter, and copies matching
 * public fields between objects by reflection. Clone and CompareCopies both go through
 * GetStreamFromObject, which turns an object graph into a byte array. CopyFieldsByName is separate
 * and works on the instance fields of any two objects.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Shared
{
    public static class ObjectCloner
    {
        /// <summary>
        /// Builds a new object graph from the serialized bytes of source; a null source returns
        /// default(T) without serializing.
        /// </summary>
        public static T Clone<T>(T source)
        {
            if (source != null)
            {
                //Get the array of bytes from the stream.            
                byte[] streamBytes = GetStreamFromObject(source);

                //Construct a temp stream and Deserialize           
                IFormatter NewFormatter = new BinaryFormatter();
                var returnObj = NewFormatter.Deserialize(new MemoryStream(streamBytes));

                //Type-cast and return.           
                return (T)returnObj;
            }
            else
                return default(T);
        }

        /// <summary>
        /// Two values count as equal only when their serialized bytes match exactly; two nulls both
        /// give empty arrays and so compare equal.
        /// </summary>
        public static bool CompareCopies<T>(T copy1, T copy2)
        {
            byte[] streamBytes1 = GetStreamFromObject(copy1);
            byte[] streamBytes2 = GetStreamFromObject(copy2);

            return ByteArrayCompare(streamBytes1, streamBytes2);
        }

        private static byte[] GetStreamFromObject<T>(T obj)
        {
            MemoryStream ms = new MemoryStream();

            // Null yields an empty array; for non-null values the serializable check uses the
            // declared type T, not the runtime type of obj.
            if (obj != null)
            {
                //Throw an exception if the Type is not Serializable           
                if (!typeof(T).IsSerializable)
                {
                    throw new ArgumentException("The type must be serializable.", typeof(T).ToString());
                }

                //Construct a temp stream and serialize           
                IFormatter sourceFormatter = new BinaryFormatter();

                using (ms)
                {
                    sourceFormatter.Serialize(ms, obj);
                }
            }

            // ToArray still works after the using block has disposed the MemoryStream.
            return ms.ToArray();
        }

        /// <summary>
        /// Returns false at the first length or byte difference, true only when every byte matches.
        /// </summary>
        private static bool ByteArrayCompare(byte[] a1, byte[] a2)
        {
            if (a1.Length != a2.Length)
                return false;

            for (int i = 0; i < a1.Length; i++)
                if (a1[i] != a2[i])
                    return false;

            return true;
        }

        /// <summary>
        /// Copies each public instance field of src into the same-named field of dst. A field
        /// missing from dst, or of a different type, throws inside the loop and is swallowed, so it
        /// is skipped while the rest still copy. A null src or dst throws before the loop.
        /// </summary>
        public static void CopyFieldsByName(object src, object dst)
        {
            Type srcType = src.GetType();
            Type dstType = dst.GetType();

            System.Reflection.FieldInfo[] srcFields = srcType.GetFields();
            foreach (System.Reflection.FieldInfo srcField in srcFields)
            {
                try
                {
                    if (srcField.IsPublic == true && srcField.IsStatic == false)
                    {
                        System.Reflection.FieldInfo dstField = dstType.GetField(srcField.Name);
                        if (dstField == null)
                        {
                            throw new Exception("Field does not exist in dst: " + srcField.Name);
                        }
                        if (dstField.FieldType != srcField.FieldType)
                        {
                            throw new Exception("Src and dst fields are not the same type: " + srcField.Name);
                        }
                        object value = srcField.GetValue(src);
                        dstField.SetValue(dst, value);
                    }
                }
                catch (Exception)
                {
                    /* not so nice but it lets us copy over whatever fields both types have in common */
                }
            }
        }
    }
}
