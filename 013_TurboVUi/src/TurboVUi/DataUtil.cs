/*
 * Static byte helpers for BinaryFormatter object serialization, GZip compression and DES
 * encryption, each working on whole in-memory arrays. Compress and Decompress form one pair, and
 * Encrypt and Decrypt another. Output only round-trips through its matching partner, with the same
 * key for the DES pair. ConvertAudio uses the GZip pair for audio.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace TurboVUi
{
    public class DataUtil
    {
        public static object Deserialize(byte[] data)
        {
            object retObj = null;

            BinaryFormatter formatter = new BinaryFormatter();

            // The data must hold one complete serialized graph, as written by Serialize.
            using (MemoryStream ms = new MemoryStream(data))
            {
                retObj = formatter.Deserialize(ms);
            }

            return retObj;
        }

        public static byte[] Serialize(object obj)
        {
            byte[] bytes;

            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream ms = new MemoryStream())
            {
                formatter.Serialize(ms, obj);
                ms.Seek(0, SeekOrigin.Begin);

                bytes = ms.ToArray();
            }

            return bytes;
        }

        public static byte[] Compress(byte[] data)
        {
            MemoryStream output = new MemoryStream();                                            
            System.IO.Compression.GZipStream stream = new System.IO.Compression.GZipStream(output, System.IO.Compression.CompressionMode.Compress, false);         
            stream.Write(data, 0, data.Length);
            // Closing the GZipStream writes the final compressed block and the footer, and ToArray
            // still works on the closed MemoryStream.
            stream.Close();
            
            return output.ToArray();
        }

        public static byte[] Decompress(byte[] data)
        {
            MemoryStream input = new MemoryStream(data);
            System.IO.Compression.GZipStream stream = new System.IO.Compression.GZipStream(input, System.IO.Compression.CompressionMode.Decompress, false);
            MemoryStream output = new MemoryStream();            
            byte[] bytes = new byte[10000];
            
            int n = -1;            
            
            // Copies at most 10000 bytes per read until Read returns 0, which marks the end of the
            // decompressed data.
            n = stream.Read(bytes, 0, bytes.Length);            

            while (n > 0)
            {
                output.Write(bytes, 0, n); 
                n = stream.Read(bytes, 0, bytes.Length);                
            }

            stream.Close();
            
            return output.ToArray();
        }

        public static byte[] Encrypt(byte[] originalData, string key)
        {
            try
            {
                // The key's ASCII bytes serve as both the DES key and the IV, so key must give
                // exactly 8 bytes; any other length makes CreateEncryptor throw, which is logged
                // and yields null.
                byte[] bKey = System.Text.Encoding.ASCII.GetBytes(key);   

                DESCryptoServiceProvider provider = new DESCryptoServiceProvider();                
                
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, provider.CreateEncryptor(bKey, bKey), CryptoStreamMode.Write);

                cs.Write(originalData, 0, originalData.Length);
                cs.Flush();
                // FlushFinalBlock pads the last block, by default with PKCS7, so the output length
                // rounds up to a multiple of 8: 13 input bytes give 16, and 16 give 24.
                cs.FlushFinalBlock();               
                cs.Flush();

                return ms.ToArray();
            }
            catch (Exception ex)
            {
                FileLogLib.FileLog.Error(ex.ToString() + "\n" + ex.StackTrace);
                return null;
            }
        }

        public static byte[] Decrypt(byte[] cryptedString, string key)
        {
            try
            {
                // The same key rule as Encrypt applies: the 8 ASCII bytes act as both key and IV.
                byte[] bKey = System.Text.Encoding.ASCII.GetBytes(key);

                DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
                byte[] input = cryptedString;
                MemoryStream ms = new MemoryStream();
                // In write mode, decrypted bytes land in ms as ciphertext is written, with the
                // last block held back until FlushFinalBlock.
                CryptoStream cs = new CryptoStream(ms, provider.CreateDecryptor(bKey, bKey), CryptoStreamMode.Write);

                cs.Write(input, 0, input.Length);
                cs.Flush();
                // FlushFinalBlock throws on invalid data; the partial result is returned.
                try
                {
                    cs.FlushFinalBlock();
                    cs.Flush();
                }
                catch (Exception)
                {
                    
                }

                return ms.ToArray();
            }
            catch (Exception ex)
            {
                FileLogLib.FileLog.Error(ex.ToString() + "\n" + ex.StackTrace);
                return null;
            }            
        }
    }
}
