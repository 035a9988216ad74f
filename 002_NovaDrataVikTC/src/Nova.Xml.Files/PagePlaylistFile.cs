using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Nova.MediaItem;

namespace Nova.Xml.Files
{
    /// <summary>
    /// 页播放列表文件：
    /// &lt;Playlist&gt;&lt;BasicPage&gt;&lt;Window&gt;&lt;Media Type="File" Path="a.mp4"&gt;&lt;MediaMd5Code&gt;...&lt;/MediaMd5Code&gt;&lt;/Media&gt;&lt;/Window&gt;&lt;/BasicPage&gt;
    /// &lt;GlobalPage&gt;&lt;Window&gt;...&lt;/Window&gt;&lt;/GlobalPage&gt;&lt;/Playlist&gt;；
    /// 基本页（轮播）可有多个，全局页（浮动）至多一个；Url媒体的地址在Url属性中
    /// </summary>
    public class PagePlaylistFile : XmlFile
    {
        private const string PlaylistRoot = "Playlist";

        /// <summary>
        /// 打开播放列表文件
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="flag">打开方式</param>
        /// <param name="success">读取成功时为true</param>
        public PagePlaylistFile(string path, XmlFileFlag flag, ref bool success)
            : base(path, flag, PlaylistRoot, out success)
        {
        }

        /// <summary>
        /// 播放方案中的一个播放列表
        /// </summary>
        internal PagePlaylistFile(byte[] xmlBytes, ref bool success)
            : base(xmlBytes, PlaylistRoot, ref success)
        {
        }

        internal XmlElement Root
        {
            // Load always leaves a root element, so this is not null once construction finishes.
            get { return _XmlDoc.DocumentElement; }
        }

        public int BasicPageCount
        {
            get { return Count(Root, "BasicPage"); }
        }

        private static int Count(XmlNode parent, string name)
        {
            // A null parent counts as zero, so a count taken under a missing page or window is 0
            // rather than an exception.
            return parent == null ? 0 : parent.SelectNodes(name).Count;
        }

        private static XmlElement Child(XmlNode parent, string name, int index)
        {
            XmlNodeList list = parent == null ? null : parent.SelectNodes(name);
            // A missing parent or an out-of-range index gives null, and null passes down the
            // chain, so asking for window 0 of page 5 when there are two pages is null.
            return list != null && index >= 0 && index < list.Count ? (XmlElement)list[index] : null;
        }

        private XmlElement BasicWindow(int page, int window)
        {
            return Child(Child(Root, "BasicPage", page), "Window", window);
        }

        private XmlElement GlobalWindow(int window)
        {
            // Only the first GlobalPage is used; any later ones are ignored.
            return Child(Child(Root, "GlobalPage", 0), "Window", window);
        }

        public int BasicPage_GetWindowCount(int page)
        {
            return Count(Child(Root, "BasicPage", page), "Window");
        }

        public int BasicPage_GetMediaItemCountInWindow(int page, int window)
        {
            return Count(BasicWindow(page, window), "Media");
        }

        public bool BasicPage_GetMediaItemInWindow(int page, int window, int index, Type customObjType, out IMedia media)
        {
            return ReadMedia(Child(BasicWindow(page, window), "Media", index), customObjType, out media);
        }

        /// <param name="bSave">改后是否立即保存文件</param>
        public bool BasicPage_ModifyMediaItem(int page, int window, int index, bool bSave, IMedia media)
        {
            // The file is saved only when bSave is set and the write succeeded; IsRealTimeSave is
            // not consulted.
            return WriteMedia(Child(BasicWindow(page, window), "Media", index), media) && (!bSave || SaveXmlFile());
        }

        public int GlobalPage_GetWindowCount()
        {
            return Count(Child(Root, "GlobalPage", 0), "Window");
        }

        public int GlobalPage_GetMediaItemCountInWindow(int window)
        {
            return Count(GlobalWindow(window), "Media");
        }

        public bool GlobalPage_GetMediaItemInWindow(int window, int index, Type customObjType, out IMedia media)
        {
            return ReadMedia(Child(GlobalWindow(window), "Media", index), customObjType, out media);
        }

        /// <param name="bSave">改后是否立即保存文件</param>
        public bool GlobalPage_ModifyMediaItem(int window, int index, bool bSave, IMedia media)
        {
            return WriteMedia(Child(GlobalWindow(window), "Media", index), media) && (!bSave || SaveXmlFile());
        }

        /// <summary>
        /// 列表中的全部媒体，基本页在前
        /// </summary>
        internal bool GetAllMedia(Type customObjType, List<IMedia> mediaList)
        {
            // An XPath union returns nodes in document order, so basic media come first only when
            // the BasicPage elements come before the GlobalPage.
            foreach (XmlElement element in Root.SelectNodes("BasicPage/Window/Media|GlobalPage/Window/Media"))
            {
                IMedia media;
                if (!ReadMedia(element, customObjType, out media))
                {
                    // Media read before the failing one stay in mediaList.
                    return false;
                }
                mediaList.Add(media);
            }
            return true;
        }

        /// <summary>
        /// 读出Media节点；附加对象按customObjType从同名子节点反序列化，没有时为该类型的新对象
        /// </summary>
        private static bool ReadMedia(XmlElement element, Type customObjType, out IMedia media)
        {
            media = null;
            if (element == null)
            {
                return false;
            }
            try
            {
                MediaItemBase item;
                // The Type attribute must match a MediaType name exactly in case; a missing or
                // unknown name throws and is caught below, giving false.
                switch ((MediaType)Enum.Parse(typeof(MediaType), element.GetAttribute("Type")))
                {
                    case MediaType.File:
                        item = new FileMedia { Path = element.GetAttribute("Path") };
                        break;
                    case MediaType.StaticFile:
                        item = new StaticFileMedia { Path = element.GetAttribute("Path") };
                        break;
                    case MediaType.Url:
                        item = new URLMedia { UrlAddress = element.GetAttribute("Url") };
                        break;
                    default:
                        return false;
                }
                // A missing Name attribute reads as an empty string.
                item.Name = element.GetAttribute("Name");
                if (customObjType != null)
                {
                    // The child is found by the type's short name, which is the root element name
                    // XmlSerializer writes by default in WriteMedia.
                    XmlNode custom = element.SelectSingleNode(customObjType.Name);
                    // With no such child a new instance is made, which needs a public
                    // parameterless constructor; if there is none, the exception gives false.
                    item.CustomObj = custom == null ? Activator.CreateInstance(customObjType)
                        : new XmlSerializer(customObjType).Deserialize(new XmlNodeReader(custom));
                }
                media = item;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 把媒体写回Media节点
        /// </summary>
        private bool WriteMedia(XmlElement element, IMedia media)
        {
            if (element == null)
            {
                return false;
            }
            try
            {
                // This locks the same object as SaveXmlFile, so a save never writes a
                // half-rewritten element.
                lock (_XmlDoc)
                {
                    // RemoveAll clears attributes as well as children, so a Path, Url or custom
                    // object left from an earlier media type does not remain.
                    element.RemoveAll();
                    element.SetAttribute("Type", media.Type.ToString());
                    // An IMedia that is not a MediaItemBase throws here and is caught below,
                    // giving false.
                    MediaItemBase item = (MediaItemBase)media;
                    if (!string.IsNullOrEmpty(item.Name))
                    {
                        element.SetAttribute("Name", item.Name);
                    }
                    if (media is FileMedia)
                    {
                        element.SetAttribute("Path", ((FileMedia)media).Path);
                    }
                    else if (media is StaticFileMedia)
                    {
                        element.SetAttribute("Path", ((StaticFileMedia)media).Path);
                    }
                    else if (media is URLMedia)
                    {
                        element.SetAttribute("Url", ((URLMedia)media).UrlAddress);
                    }
                    if (item.CustomObj != null)
                    {
                        StringWriter writer = new StringWriter();
                        XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                        // The empty prefix mapping keeps the xsi and xsd namespace declarations
                        // off the custom element.
                        ns.Add("", "");
                        new XmlSerializer(item.CustomObj.GetType()).Serialize(writer, item.CustomObj, ns);
                        XmlDocument custom = new XmlDocument();
                        custom.LoadXml(writer.ToString());
                        // The custom object is parsed into its own document and must be imported
                        // before it can join _XmlDoc.
                        element.AppendChild(_XmlDoc.ImportNode(custom.DocumentElement, true));
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
