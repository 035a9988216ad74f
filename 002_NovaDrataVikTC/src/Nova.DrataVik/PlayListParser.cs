using System.Collections.Generic;
using Nova.MediaItem;
using Nova.Xml;
using Nova.Xml.Files;

namespace Nova.DrataVik
{
    /// <summary>
    /// 播放列表文件的读取：列出其中的媒体文件
    /// </summary>
    public class PlayListParser
    {
        private readonly PagePlaylistFile _playlist;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="path">播放列表文件</param>
        /// <param name="success">文件读取成功时为true</param>
        public PlayListParser(string path, out bool success)
        {
            success = false;
            // success starts false and is passed by ref to PagePlaylistFile.
            _playlist = new PagePlaylistFile(path, XmlFile.XmlFileFlag.UTF8, ref success);
        }

        /// <summary>
        /// 获取各页各窗口中文件媒体的路径
        /// </summary>
        /// <returns>false：有媒体无法读取</returns>
        public bool GetAllMediaList(out List<string> mediaList)
        {
            mediaList = new List<string>();
            List<IMedia> medias = new List<IMedia>();
            // On failure mediaList is returned empty, not null.
            if (!_playlist.GetAllMedia(null, medias))
            {
                return false;
            }
            // Only file and static-file media carry a local path, so URL and text media are
            // skipped. The same path is kept once per occurrence.
            foreach (IMedia media in medias)
            {
                if (media is FileMedia)
                {
                    mediaList.Add(((FileMedia)media).Path);
                }
                else if (media is StaticFileMedia)
                {
                    mediaList.Add(((StaticFileMedia)media).Path);
                }
            }
            return true;
        }
    }
}
