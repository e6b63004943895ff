/*
 * Compresses bytes and strings with GZip and can wrap the result as Base64 text. Strings are
 * encoded as UTF-8 before compression and decoded as UTF-8 afterwards. The flag on the string
 * methods selects either Base64 or a raw one-byte-per-character form, and decompression must use
 * the same form that compression chose.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace PluginImplUtil
{
    public static class StringCompress
    {
        /// <summary>
        /// Compress 压缩(输出Base64格式字符串)
        /// </summary>
        /// <param name="data">数据</param>
        /// <returns>压缩过的字符串</returns>
        public static string CompressToBase64String(byte[] data)
        {
            // Example: data that compresses to 20 bytes becomes a 28-character Base64 string,
            // since Base64 uses four characters for every three bytes, rounded up.
            string str = "";
            byte[] zipStr = StringCompress.Compress(data);
            str = Convert.ToBase64String(zipStr);
            return str;
        }

        /// <summary>
        /// 解压缩
        /// </summary>
        /// <param name="str">压缩过的字符串</param>
        /// <returns>原版数据</returns>
        public static byte[] DecompressFromBase64String(string str)
        {
            // Convert throws a FormatException when str is not valid Base64, before any
            // decompression starts.
            byte[] bytes = null;
            bytes = Convert.FromBase64String(str);
            byte[] decompressed = Decompress(bytes);
            return decompressed;
        }

        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="str">需要压缩的字符串</param>
        /// <param name="ToBase64String">是否输出Base64格式数据</param>
        /// <returns>压缩过的字符串</returns>
        public static string CompressString(string str, bool ToBase64String = false)
        {
            string outPut = "";
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            byte[] compressed = StringCompress.Compress(bytes);

            // Without Base64, each raw gzip byte maps to one ISO-8859-1 character.
            if (ToBase64String)
                outPut = Convert.ToBase64String(compressed);
            else
                outPut = Encoding.GetEncoding("iso-8859-1").GetString(compressed);
            return outPut;
        }

        /// <summary>
        /// 解压缩
        /// </summary>
        /// <param name="str">压缩过的字符串</param>
        /// <param name="FromBase64String">是否来自于Base64格式</param>
        /// <returns>原中内容</returns>
        public static string DecompressString(string str, bool FromBase64String = false)
        {
            string outPut = "";
            byte[] bytes = null;

            // Must match the flag passed to CompressString; reading Base64 text as ISO-8859-1
            // bytes, or the reverse, gives input that is not a GZip stream.
            if (FromBase64String)
                bytes = Convert.FromBase64String(str);
            else
                bytes = Encoding.GetEncoding("iso-8859-1").GetBytes(str);
            byte[] decompressed = StringCompress.Decompress(bytes);
            outPut = Encoding.UTF8.GetString(decompressed);

            return outPut;
        }

        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="data">等压缩的数据</param>
        /// <returns>压缩后数据流</returns>
        public static byte[] Compress(byte[] data)
        {
            try
            {
                MemoryStream ms = new MemoryStream();

                // leaveOpen is true so the MemoryStream can still be read after the GZip stream
                // closes; closing first writes the final block and trailer, so the buffer holds a
                // complete GZip stream.
                using (GZipStream compressedzipStream = new GZipStream(ms, CompressionMode.Compress, true))
                {
                    compressedzipStream.Write(data, 0, data.Length);
                    compressedzipStream.Close();
                }

                // Even empty input gives a non-empty result made of the GZip header and trailer.
                byte[] buffer = new byte[ms.Length];
                ms.Position = 0;
                ms.Read(buffer, 0, buffer.Length);
                ms.Close();
                return buffer;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception with only the original message, so
                // callers cannot catch specific exception types from this method.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 解压缩
        /// </summary>
        /// <param name="data">已压缩的字符串</param>
        /// <returns>原数据内容</returns>
        public static byte[] Decompress(byte[] data)
        {
            try
            {
                MemoryStream ms = new MemoryStream(data);
                using (GZipStream compressedzipStream = new GZipStream(ms, CompressionMode.Decompress, true))
                {
                    MemoryStream outBuffer = new MemoryStream();
                    // The output size is not known in advance, so the stream is read in 4096-byte
                    // blocks until Read returns 0, and each block is appended to a growing buffer.
                    byte[] block = new byte[4096];
                    while (true)
                    {
                        int read = compressedzipStream.Read(block, 0, block.Length);

                        if (read <= 0)
                        {
                            break;
                        }
                        else
                        {
                            outBuffer.Write(block, 0, read);
                        }
                    }
                    compressedzipStream.Close();
                    ms.Close();

                    outBuffer.Position = 0;
                    // ToArray copies only the bytes written, whatever the Position is.
                    block = outBuffer.ToArray();
                    outBuffer.Close();

                    return block;
                }
            }
            catch (Exception ex)
            {
                // Corrupt or non-GZip input also ends up here as a plain Exception.
                throw new Exception(ex.Message);
            }
        }
    }
}
