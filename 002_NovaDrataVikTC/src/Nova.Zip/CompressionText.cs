using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Nova.Zip
{
    /// <summary>
    /// 把文本压缩成可放入XML的字符串
    /// </summary>
    public static class CompressionText
    {
        /// <summary>
        /// 压缩文本：按给定编码读出的文本以UTF8编码GZip压缩，再转成Base64
        /// </summary>
        /// <param name="data">文本的字节</param>
        /// <param name="encoding">文本的编码</param>
        /// <returns>Base64字符串</returns>
        public static string Compress(byte[] data, Encoding encoding)
        {
            // The text is decoded with the given encoding and re-encoded as UTF-8, so the
            // compressed result is always UTF-8 whatever encoding the input bytes used.
            byte[] text = Encoding.UTF8.GetBytes(encoding.GetString(data));
            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream zip = new GZipStream(output, CompressionMode.Compress))
                {
                    zip.Write(text, 0, text.Length);
                }
                // ToArray is called after the GZipStream is disposed, because disposing writes the
                // last block and the GZip trailer.
                return Convert.ToBase64String(output.ToArray());
            }
        }
    }
}
