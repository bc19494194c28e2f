/*
 * Reads one song stage entry from a file stream: the id, then the mode and level bytes. It then
 * passes the same stream to its nested extra-info record, which reads the star byte.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Music
{
    public class CMusicStage
    {
        public ushort m_nMusicID;
        public byte m_nModeID;	// u8 EMusicMode
        public byte m_nLevel;		// u8 EMusicLevel	难度等级

        public CMusicEX m_InfoEX = new CMusicEX();

        public CMusicStage() { }

        public bool Load(ref XQFileStream file)
        {
            file.ReadUShort(ref m_nMusicID);
            file.ReadByte(ref m_nModeID);
            file.ReadByte(ref m_nLevel);

            // The extra record's result becomes this method's result.
            return m_InfoEX.Load(m_nMusicID, ref file);
        }
    }
}
