/*
 * Holds extra per-song data read from a file stream. The song id is passed in by the caller rather
 * than read from the stream.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Music
{
    public class CMusicEX
    {
        public ushort m_nMusicID;
        public byte m_nStar;

        public CMusicEX() { }

        /// <summary>
        /// Always returns true.
        /// </summary>
        public bool Load(ushort musicID, ref XQFileStream file)
        {
            m_nMusicID = musicID;
            file.ReadByte(ref m_nStar);

            return true;
        }
    }
}
