using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Music;

namespace PrideLor.Client.Logic.MediaPlayer
{
    /// <summary>
    /// The background music list of the world's music player, sent by the server after login, the
    /// place in it, and whether the player wants music playing.
    /// </summary>
    public class MediaPlayerData
    {
        private static List<CMusicInfo> s_MusicList = new List<CMusicInfo>();
        private static int s_CurIndex = -1;

        /// <summary>
        /// Whether music should play; the player's pause turns it off, play turns it back on.
        /// </summary>
        public static bool PlayMusic = true;

        /// <summary>
        /// Buffer layout: ushort song count, then that many ushort song ids. Songs missing from the
        /// static song table are skipped.
        /// </summary>
        public static void SerializeMedia(NetReadBuffer buffer)
        {
            DestroyMediaData();
            if (buffer == null)
            {
                return;
            }
            ushort count = buffer.GetUShort();
            for (ushort i = 0; i < count && !buffer.ReadError; ++i)
            {
                ushort musicId = buffer.GetUShort();
                CMusicInfo info = CMusicInfoManager.MusicDataMgr.GetMusicByID(musicId);
                if (info != null && !buffer.ReadError)
                {
                    s_MusicList.Add(info);
                }
            }
        }

        public static void DestroyMediaData()
        {
            s_MusicList.Clear();
            s_CurIndex = -1;
        }

        /// <summary>
        /// The next song, going round to the first after the last; null when the list is empty.
        /// </summary>
        public static CMusicInfo Next()
        {
            if (s_MusicList.Count == 0)
            {
                return null;
            }
            s_CurIndex = (s_CurIndex + 1) % s_MusicList.Count;
            return s_MusicList[s_CurIndex];
        }

        /// <summary>
        /// The previous song, going round to the last before the first; null when the list is empty.
        /// </summary>
        public static CMusicInfo Previous()
        {
            if (s_MusicList.Count == 0)
            {
                return null;
            }
            s_CurIndex = s_CurIndex <= 0 ? s_MusicList.Count - 1 : s_CurIndex - 1;
            return s_MusicList[s_CurIndex];
        }
    }
}
