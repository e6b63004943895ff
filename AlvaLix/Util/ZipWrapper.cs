using System;
using System.IO;
using System.IO.Compression;

namespace AlvaLix.Util
{
    public class ZipWrapper
    {
        /// <summary>
        /// Text to UTF-8 bytes, gzip, then Base64. The inner Base64 encode and decode returns the
        /// same bytes.
        /// </summary>
        public static string Compress(string str)
        {
            return Convert.ToBase64String(ZipWrapper.Compress(Convert.FromBase64String(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(str)))));
        }

        public static string Decompress(string str)
        {
            // Reverses the string Compress: Base64 to bytes, gunzip, then decode as UTF-8.
            return System.Text.Encoding.UTF8.GetString(ZipWrapper.Decompress(Convert.FromBase64String(str)));
        }

        public static byte[] Compress(byte[] bytes)
        {
            using (MemoryStream memoryStream = new System.IO.MemoryStream())
            {
                GZipStream gZipStream = new GZipStream(memoryStream, CompressionMode.Compress); 
                gZipStream.Write(bytes, 0, bytes.Length);
                // Closing the gzip stream writes its last block and footer, so it has to come
                // before ToArray. ToArray still works after the MemoryStream underneath has been
                // closed.
                gZipStream.Close();
                return memoryStream.ToArray();
            }
        }

        public static byte[] Decompress(byte[] bytes)
        {
            using (MemoryStream unstream = new MemoryStream())
            {
                using (MemoryStream cstream = new MemoryStream(bytes))
                {
                    GZipStream gZipStream = new GZipStream(cstream, CompressionMode.Decompress);
                    // Reads until the end of the compressed data. Bytes that are not valid gzip
                    // throw InvalidDataException.
                    gZipStream.CopyTo(unstream);
                    gZipStream.Close();
                    return unstream.ToArray();
                }
            }
        }
    }
}
