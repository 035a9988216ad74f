using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Nova.Xml
{
    /// <summary>
    /// XML文件基类：文档在内存中，可按路径存入文件；"级"指树的层次，0为根节点
    /// </summary>
    public class XmlFile
    {
        /// <summary>
        /// 打开文件的方式
        /// </summary>
        public enum XmlFileFlag
        {
            /// <summary>
            /// 读取已有文件
            /// </summary>
            Load,
            /// <summary>
            /// 文件存在则读取，否则创建空文件并保存
            /// </summary>
            Create,
            /// <summary>
            /// 读取已有文件
            /// </summary>
            Read,
            /// <summary>
            /// 读取已有文件
            /// </summary>
            File,
            /// <summary>
            /// 读取已有的UTF8文件
            /// </summary>
            UTF8,
            /// <summary>
            /// 同Create
            /// </summary>
            CreateReadAndWrite
        }

        /// <summary>
        /// XML文档
        /// </summary>
        protected XmlDocument _XmlDoc = new XmlDocument();

        /// <summary>
        /// 级数
        /// </summary>
        protected int _nTotalScale;

        /// <summary>
        /// 每一级的节点序号
        /// </summary>
        protected int[] _scaleIndex;

        /// <summary>
        /// 每一级的节点名，第0级为根节点名
        /// </summary>
        protected string[] _szScales;

        private readonly string _path;

        /// <summary>
        /// 从内存中的XML构造
        /// </summary>
        /// <param name="xmlBytes">XML内容</param>
        /// <param name="rootName">根节点名</param>
        /// <param name="success">内容可解析且根节点名相符时为true</param>
        protected XmlFile(byte[] xmlBytes, string rootName, ref bool success)
        {
            // No path is set here, so SaveXmlFile returns false for a document built from bytes.
            RootName = rootName;
            success = Load(new MemoryStream(xmlBytes));
        }

        /// <summary>
        /// 按路径构造
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="flag">打开方式</param>
        /// <param name="rootName">根节点名</param>
        /// <param name="success">文件读取或创建成功时为true</param>
        protected XmlFile(string path, XmlFileFlag flag, string rootName, out bool success)
        {
            RootName = rootName;
            _path = path;
            // There are three levels: root, record and field. Levels 1 and 2 stay null until a
            // derived class names them, and null counts as any element name.
            _nTotalScale = 3;
            _scaleIndex = new int[_nTotalScale];
            _szScales = new string[_nTotalScale];
            _szScales[0] = rootName;
            // An existing file is parsed whatever the flag; if it cannot be read, the file on disk
            // is left as it is and only the in-memory document is empty.
            if (System.IO.File.Exists(path))
            {
                using (FileStream fs = System.IO.File.OpenRead(path))
                {
                    success = Load(fs);
                }
            }
            else
            {
                Load(null);
                // Only Create and CreateReadAndWrite write a new file; with the other flags
                // success is false, but the empty in-memory document can still be used.
                success = (flag == XmlFileFlag.Create || flag == XmlFileFlag.CreateReadAndWrite) && SaveXmlFile();
            }
        }

        /// <summary>
        /// 根节点名
        /// </summary>
        public string RootName { get; private set; }

        /// <summary>
        /// 是否每次修改后立即保存到文件
        /// </summary>
        public bool IsRealTimeSave { get; set; } = true;

        /// <summary>
        /// 读入文档；读不成时文档只有空的根节点
        /// </summary>
        private bool Load(Stream stream)
        {
            try
            {
                if (stream != null)
                {
                    _XmlDoc.Load(stream);
                }
                // A root with a different name counts as a failure, and its content is discarded.
                if (_XmlDoc.DocumentElement != null && _XmlDoc.DocumentElement.Name == RootName)
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            // A new document replaces any partly loaded one, so nothing from a failed parse
            // remains.
            _XmlDoc = new XmlDocument();
            _XmlDoc.AppendChild(_XmlDoc.CreateElement(RootName));
            return false;
        }

        /// <summary>
        /// 保存到文件
        /// </summary>
        /// <returns>true：保存成功；没有路径或保存失败时为false</returns>
        public bool SaveXmlFile()
        {
            try
            {
                lock (_XmlDoc)
                {
                    // A bare file name gives "", which means the current directory.
                    string dir = Path.GetDirectoryName(_path);
                    if (dir != "" && !Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                    _XmlDoc.Save(_path);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 时间连同其种类（UTC或本地）一起写成文本
        /// </summary>
        protected static string DateTimeToString(DateTime time)
        {
            // RoundtripKind writes UTC with a Z suffix and local time with its offset, so
            // StringToDateTime restores the same Kind.
            return XmlConvert.ToString(time, XmlDateTimeSerializationMode.RoundtripKind);
        }

        /// <summary>
        /// 读出DateTimeToString写的时间
        /// </summary>
        protected static DateTime StringToDateTime(string text)
        {
            return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
        }

        /// <summary>
        /// 修改之后按IsRealTimeSave保存
        /// </summary>
        protected bool SaveIfRealTime()
        {
            // When real-time saving is off, this returns true without writing.
            return !IsRealTimeSave || SaveXmlFile();
        }

        /// <summary>
        /// 沿序号找到指定级的节点：第j级取上一级下第scaleIndex[j]个名为_szScales[j]的子节点
        /// </summary>
        private XmlElement GetScaleNode(int scale, int[] scaleIndex)
        {
            XmlElement node = _XmlDoc.DocumentElement;
            // Level 0 is the root, so the walk starts at 1; an index past the end gives null, and
            // so do all the levels below it.
            for (int j = 1; j <= scale && node != null; j++)
            {
                XmlNodeList children = node.SelectNodes(_szScales[j] ?? "*");
                node = scaleIndex[j] < children.Count ? (XmlElement)children[scaleIndex[j]] : null;
            }
            return node;
        }

        /// <summary>
        /// 指定级节点的子节点个数；下一级节点名已定时只数该名的子节点
        /// </summary>
        /// <param name="scale">级</param>
        /// <param name="scaleIndex">各级节点序号</param>
        /// <returns>子节点个数，路径无效时为0</returns>
        protected int GetXmlScaleChildCount(int scale, int[] scaleIndex)
        {
            XmlElement node = GetScaleNode(scale, scaleIndex);
            // At the last level no child name is set, so every child element is counted.
            string childName = scale + 1 < _nTotalScale ? _szScales[scale + 1] : null;
            return node == null ? 0 : node.SelectNodes(childName ?? "*").Count;
        }

        /// <summary>
        /// 在上一级节点下第scaleIndex[scale]个位置插入名为_szScales[scale]的节点，其子节点为names和values给出的名和值
        /// </summary>
        /// <param name="scale">新节点的级</param>
        /// <param name="scaleIndex">各级节点序号</param>
        /// <param name="count">子节点个数</param>
        /// <param name="names">子节点名</param>
        /// <param name="values">子节点值，为null的不添加</param>
        /// <returns>true：添加成功</returns>
        protected bool AddXmlScaleElement(int scale, int[] scaleIndex, int count, string[] names, string[] values)
        {
            try
            {
                lock (_XmlDoc)
                {
                    XmlElement parent = GetScaleNode(scale - 1, scaleIndex);
                    if (parent == null)
                    {
                        return false;
                    }
                    XmlElement element = _XmlDoc.CreateElement(_szScales[scale]);
                    for (int i = 0; i < count; i++)
                    {
                        // names and values must each hold at least count entries; a null value
                        // leaves out that field.
                        if (values[i] != null)
                        {
                            element.AppendChild(_XmlDoc.CreateElement(names[i])).InnerText = values[i];
                        }
                    }
                    XmlNodeList siblings = parent.SelectNodes(_szScales[scale]);
                    // An index past the last sibling, such as int.MaxValue, appends the new
                    // element at the end.
                    parent.InsertBefore(element, scaleIndex[scale] < siblings.Count ? siblings[scaleIndex[scale]] : null);
                }
                return SaveIfRealTime();
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 第1级节点（记录）各子节点的值，缺少的子节点为null
        /// </summary>
        /// <param name="names">子节点名</param>
        protected List<string[]> GetRecords(string[] names)
        {
            List<string[]> records = new List<string[]>();
            lock (_XmlDoc)
            {
                foreach (XmlNode node in _XmlDoc.DocumentElement.SelectNodes(_szScales[1]))
                {
                    string[] values = new string[names.Length];
                    for (int i = 0; i < names.Length; i++)
                    {
                        XmlNode child = node.SelectSingleNode(names[i]);
                        values[i] = child == null ? null : child.InnerText;
                    }
                    records.Add(values);
                }
            }
            return records;
        }

        /// <summary>
        /// 在末尾添加一个记录
        /// </summary>
        protected bool AddRecord(string[] names, string[] values)
        {
            lock (_XmlDoc)
            {
                // _scaleIndex is shared, so it is set and used under the lock; the nested lock in
                // AddXmlScaleElement can be taken again on the same thread.
                _scaleIndex[1] = int.MaxValue;
                return AddXmlScaleElement(1, _scaleIndex, names.Length, names, values);
            }
        }

        /// <summary>
        /// 把子节点keyName的值为key的第一个记录换成新记录，values为null时删除该记录
        /// </summary>
        /// <returns>true：找到该记录并保存成功</returns>
        protected bool ReplaceRecord(string keyName, string key, string[] names, string[] values)
        {
            lock (_XmlDoc)
            {
                XmlNodeList records = _XmlDoc.DocumentElement.SelectNodes(_szScales[1]);
                for (int i = 0; i < records.Count; i++)
                {
                    XmlNode keyNode = records[i].SelectSingleNode(keyName);
                    // Keys are compared by exact, case-sensitive InnerText, and only the first
                    // matching record is replaced.
                    if (keyNode == null || keyNode.InnerText != key)
                    {
                        continue;
                    }
                    _XmlDoc.DocumentElement.RemoveChild(records[i]);
                    if (values == null)
                    {
                        return SaveIfRealTime();
                    }
                    _scaleIndex[1] = i;
                    // After the removal, index i points at the following record, so the new record
                    // takes the old one's place: replacing B in A,B,C gives A,new,C.
                    return AddXmlScaleElement(1, _scaleIndex, names.Length, names, values);
                }
            }
            // If no record matches, nothing is changed or saved.
            return false;
        }
    }
}
