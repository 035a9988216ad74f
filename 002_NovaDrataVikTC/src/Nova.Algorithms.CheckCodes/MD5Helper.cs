using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Nova.Algorithms.CheckCodes
{
    /// <summary>
    /// MD5校验码计算，结果为小写十六进制字符串
    /// </summary>
    public static class MD5Helper
    {
        /// <summary>
        /// 文件MD5的计算范围，服务器以整数给出
        /// </summary>
        public enum CaculateMode
        {
            /// <summary>
            /// 整个文件
            /// </summary>
            all = 0,
            /// <summary>
            /// 只算文件开头的若干字节
            /// </summary>
            OnlyCalculateForward = 1
        }

        /// <summary>
        /// 计算文件MD5的结果
        /// </summary>
        public enum FileMD5ErrorMode
        {
            OK,
            FileNotExist,
            ReadErr
        }

        /// <summary>
        /// 计算内存数据的MD5
        /// </summary>
        /// <param name="buffer">数据</param>
        /// <param name="offset">起始位置</param>
        /// <param name="count">长度</param>
        /// <param name="md5Code">MD5码</param>
        /// <returns>是否成功</returns>
        public static bool CreateMD5(byte[] buffer, int offset, int count, ref string md5Code)
        {
            using (MD5 md5 = MD5.Create())
            {
                md5Code = ToHex(md5.ComputeHash(buffer, offset, count));
            }
            return true;
        }

        /// <summary>
        /// 计算整个文件的MD5
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="md5Code">MD5码</param>
        /// <returns>计算结果</returns>
        public static FileMD5ErrorMode CreateMD5(string filePath, ref string md5Code)
        {
            return CreateMD5(filePath, CaculateMode.all, 0, ref md5Code);
        }

        /// <summary>
        /// 按计算范围计算文件的MD5
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="mode">计算范围</param>
        /// <param name="length">只算开头时的字节数</param>
        /// <param name="md5Code">MD5码</param>
        /// <returns>计算结果</returns>
        public static FileMD5ErrorMode CreateMD5(string filePath, CaculateMode mode, int length, ref string md5Code)
        {
            if (!File.Exists(filePath))
            {
                return FileMD5ErrorMode.FileNotExist;
            }
            try
            {
                using (FileStream stream = File.OpenRead(filePath))
                using (MD5 md5 = MD5.Create())
                {
                    if (mode == CaculateMode.OnlyCalculateForward && length > 0 && length < stream.Length)
                    {
                        byte[] head = new byte[length];
                        int read = 0;
                        while (read < length)
                        {
                            read += stream.Read(head, read, length - read);
                        }
                        md5Code = ToHex(md5.ComputeHash(head));
                    }
                    else
                    {
                        md5Code = ToHex(md5.ComputeHash(stream));
                    }
                }
                return FileMD5ErrorMode.OK;
            }
            catch (IOException)
            {
                return FileMD5ErrorMode.ReadErr;
            }
            catch (UnauthorizedAccessException)
            {
                return FileMD5ErrorMode.ReadErr;
            }
        }

        private static string ToHex(byte[] hash)
        {
            StringBuilder sb = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
