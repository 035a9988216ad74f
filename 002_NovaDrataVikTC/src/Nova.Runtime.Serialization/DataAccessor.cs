using System;
using System.IO;
using System.Runtime.Serialization;

namespace Nova.Runtime.Serialization
{
    /// <summary>
    /// 用格式化器把一个对象存入文件或从文件读出
    /// </summary>
    public class DataAccessor
    {
        /// <summary>
        /// 各线程的存取依次进行，同一文件不会同时被打开写入
        /// </summary>
        private static readonly object FileLock = new object();

        private readonly IFormatter _formatter;
        private readonly string _path;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="formatter">格式化器</param>
        /// <param name="path">文件路径</param>
        public DataAccessor(IFormatter formatter, string path)
        {
            _formatter = formatter;
            _path = path;
        }

        /// <summary>
        /// 读出对象
        /// </summary>
        /// <returns>读出的对象；文件不存在或无法解析时为 null</returns>
        public object LoadInfo()
        {
            try
            {
                // The lock is held while the stream is open, so a SaveInfo on another thread
                // cannot truncate the file in the middle of a read.
                lock (FileLock)
                using (FileStream fs = new FileStream(_path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    return _formatter.Deserialize(fs);
                }
            }
            catch (Exception)
            {
                // A missing file, a locked file and unreadable content all give null; callers
                // cannot tell them apart.
                return null;
            }
        }

        /// <summary>
        /// 存入对象，覆盖原文件
        /// </summary>
        /// <param name="info">要存的对象</param>
        public void SaveInfo(object info)
        {
            // FileLock is static, so saves and loads on different paths also wait for each other.
            lock (FileLock)
            {
                // A bare file name gives "", which means the current directory, so there is
                // nothing to create.
                string dir = Path.GetDirectoryName(_path);
                if (dir != "" && !Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                // FileMode.Create truncates an existing file; exceptions from Serialize reach the
                // caller, unlike in LoadInfo.
                using (FileStream fs = new FileStream(_path, FileMode.Create, FileAccess.Write))
                {
                    _formatter.Serialize(fs, info);
                }
            }
        }
    }
}
