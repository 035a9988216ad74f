using System;
using System.Collections.Generic;
using System.Text;
using Nova.MediaItem;
using Nova.Xml;
using Nova.Xml.Files;

namespace Nova.DrataVik.MarsSite
{
    /// <summary>
    /// 从FTP下载播放方案（排期）及其各播放列表中的媒体，做法同PlaylistDownloader2013
    /// </summary>
    public class PlayProgramDownloader2013 : PlaylistDownloader2013
    {
        public PlayProgramDownloader2013(Uri playProgramUri, string playProgramUserName, string playProgramPwd, Uri mediaUri, string mediaUserName, string mediaPwd, Encoding encoding)
            : base(playProgramUri, playProgramUserName, playProgramPwd, mediaUri, mediaUserName, mediaPwd, encoding)
        {
        }

        /// <summary>
        /// The list is a play program; media from all its playlists are gathered into one list, and
        /// any unreadable playlist fails it as ListInvalid.
        /// </summary>
        protected override bool GetMediaList(string listPath, List<IMedia> mediaList)
        {
            bool ok = false;
            // Opened with the File flag, whereas the base class reads a playlist with UTF8.
            PlayProgramXml playProgram = new PlayProgramXml(listPath, XmlFile.XmlFileFlag.File, ref ok);
            if (!ok)
            {
                return false;
            }
            foreach (PagePlaylistFile playlist in playProgram.PlaylistCollection)
            {
                if (!playlist.GetAllMedia(typeof(MediaMd5Code), mediaList))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
