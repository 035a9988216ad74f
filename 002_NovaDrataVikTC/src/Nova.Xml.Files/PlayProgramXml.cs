using System.Collections.Generic;
using System.Text;
using System.Xml;
using Nova.MediaItem;

namespace Nova.Xml.Files
{
    /// <summary>
    /// 播放方案文件：根节点PlayProgram下的各个Playlist节点，每个的格式同PagePlaylistFile
    /// </summary>
    public class PlayProgramXml : XmlFile
    {
        private readonly List<PagePlaylistFile> _playlists = new List<PagePlaylistFile>();

        /// <summary>
        /// 打开播放方案文件
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="flag">打开方式</param>
        /// <param name="success">读取成功且各播放列表可解析时为true</param>
        public PlayProgramXml(string path, XmlFileFlag flag, ref bool success)
            : base(path, flag, "PlayProgram", out success)
        {
            // Each Playlist is parsed into its own PagePlaylistFile from a copy; changes made
            // through it reach this document only in SaveXmlFile.
            foreach (XmlElement element in _XmlDoc.DocumentElement.SelectNodes("Playlist"))
            {
                bool ok = false;
                _playlists.Add(new PagePlaylistFile(Encoding.UTF8.GetBytes(element.OuterXml), ref ok));
                // One unreadable playlist makes success false, but it is still added so the
                // indexes keep matching the Playlist elements.
                success &= ok;
            }
        }

        public int PlaylistCount
        {
            get { return _playlists.Count; }
        }

        /// <summary>
        /// 各播放列表；对它们的修改由本类的SaveXmlFile存入文件
        /// </summary>
        public List<PagePlaylistFile> PlaylistCollection
        {
            get { return _playlists; }
        }

        /// <summary>
        /// 连同各播放列表的修改保存到文件
        /// </summary>
        public new bool SaveXmlFile()
        {
            XmlNodeList elements = _XmlDoc.DocumentElement.SelectNodes("Playlist");
            for (int i = 0; i < elements.Count; i++)
            {
                // The i-th Playlist element is replaced by the i-th object's root, so the list
                // must match the elements one to one and in the same order.
                _XmlDoc.DocumentElement.ReplaceChild(_XmlDoc.ImportNode(_playlists[i].Root, true), elements[i]);
            }
            // base is needed because this method hides SaveXmlFile rather than overriding it.
            return base.SaveXmlFile();
        }

        /// <summary>
        /// 方案中全部文件媒体的路径
        /// </summary>
        public bool GetAllFileListInPlaylist(out List<string> fileList)
        {
            fileList = new List<string>();
            List<IMedia> mediaList = new List<IMedia>();
            foreach (PagePlaylistFile playlist in _playlists)
            {
                // A null type skips custom objects; one unreadable media item fails the whole
                // call, and fileList is returned empty.
                if (!playlist.GetAllMedia(null, mediaList))
                {
                    return false;
                }
            }
            foreach (IMedia media in mediaList)
            {
                // Url media have no file, so they add nothing.
                if (media is FileMedia)
                {
                    fileList.Add(((FileMedia)media).Path);
                }
                else if (media is StaticFileMedia)
                {
                    fileList.Add(((StaticFileMedia)media).Path);
                }
            }
            return true;
        }
    }
}
