using System;
using System.IO;
using System.Text;

namespace Nova.Diagnostics
{
    /// <summary>
    /// 把跟踪信息逐行写入文本文件，每行以时间开头
    /// </summary>
    public class TextTraceSaver
    {
        private readonly string _path;
        private readonly bool _append;
        private readonly object _lockObj = new object();
        private StreamWriter _writer;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="append">是否接在已有内容之后</param>
        public TextTraceSaver(string path, bool append)
        {
            _path = path;
            _append = append;
        }

        /// <summary>
        /// 打开文件
        /// </summary>
        public void InitTextWrite()
        {
            lock (_lockObj)
            {
                _writer = new StreamWriter(_path, _append, Encoding.UTF8);
                _writer.AutoFlush = true;
            }
        }

        /// <summary>
        /// 写入一行
        /// </summary>
        /// <param name="text">内容</param>
        public void AddText(string text)
        {
            lock (_lockObj)
            {
                if (_writer != null)
                {
                    _writer.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text);
                }
            }
        }

        /// <summary>
        /// 关闭文件
        /// </summary>
        public void UnInitTextWrite()
        {
            lock (_lockObj)
            {
                if (_writer != null)
                {
                    _writer.Dispose();
                    _writer = null;
                }
            }
        }
    }
}
