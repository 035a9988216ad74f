using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Nova.Zip
{
    /// <summary>
    /// 压缩的做法
    /// </summary>
    public class OperateType
    {
        /// <summary>
        /// 压缩级别，0（不压缩）到9
        /// </summary>
        public int CompressionLevel = 6;
    }

    /// <summary>
    /// 把文件压成zip包、解开内存中的zip包（SharpZipLib）
    /// </summary>
    public class ZipFile : IDisposable
    {
        /// <summary>
        /// 把文件压成zip包，已有的包被覆盖
        /// </summary>
        public bool ZipFiles(string srcPath, string zipPath)
        {
            // Uses compression level 6 and replaces an existing package.
            return ZipFiles(srcPath, zipPath, new OperateType(), true);
        }

        /// <summary>
        /// 把文件压成zip包，包中只有这一个文件
        /// </summary>
        /// <param name="srcPath">要压缩的文件</param>
        /// <param name="zipPath">zip包路径</param>
        /// <param name="operateType">压缩的做法</param>
        /// <param name="bOverWrite">已有zip包时是否覆盖</param>
        /// <returns>压缩成功时为true</returns>
        public bool ZipFiles(string srcPath, string zipPath, OperateType operateType, bool bOverWrite)
        {
            try
            {
                // With overwrite off, an existing package is left untouched and the result is
                // false.
                if (!bOverWrite && File.Exists(zipPath))
                {
                    return false;
                }
                using (ZipOutputStream zip = new ZipOutputStream(File.Create(zipPath)))
                {
                    // A level that SharpZipLib rejects throws here, and the caller gets false.
                    zip.SetLevel(operateType.CompressionLevel);
                    // The entry takes only the file name, so the source's folders are not kept in
                    // the package.
                    zip.PutNextEntry(new ZipEntry(Path.GetFileName(srcPath)));
                    using (FileStream src = File.OpenRead(srcPath))
                    {
                        src.CopyTo(zip);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                // Every failure, such as a missing source or an unwritable package path, comes
                // back only as false. The exception is dropped.
                return false;
            }
        }

        /// <summary>
        /// 解开内存中的zip包，取出其中的第一个文件
        /// </summary>
        public bool UnZipBytes(byte[] inputBytes, out byte[] outputBytes)
        {
            // outputBytes stays null on every path that returns false.
            outputBytes = null;
            try
            {
                using (ZipInputStream zip = new ZipInputStream(new MemoryStream(inputBytes)))
                using (MemoryStream output = new MemoryStream())
                {
                    // A package with no entries gives false.
                    if (zip.GetNextEntry() == null)
                    {
                        return false;
                    }
                    // ZipInputStream reads only up to the end of the current entry, so any later
                    // entries are ignored.
                    zip.CopyTo(output);
                    outputBytes = output.ToArray();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 每次压缩、解压都在方法内打开并关闭文件，这里没有要释放的
        /// </summary>
        public void Dispose()
        {
        }
    }
}
