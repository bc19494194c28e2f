/*
 * Decodes one song's board flags from the network and turns them into a single board category.
 */
namespace PrideLor.Client.Network.Music
{
    public class CMusicBoard
    {
        public ushort m_nMusicID;
        bool m_bNew;
        bool m_bHot;

        public CMusicBoard() { }

        #region Properties
        public SongBoard Board
        {
            // New takes priority over hot. A song flagged as both returns New, and a song flagged
            // as neither returns None.
            get
            {
                if (m_bNew)
                {
                    return SongBoard.New;
                }
                if (m_bHot)
                {
                    return SongBoard.Hot;
                }

                return SongBoard.None;
            }
        }
        #endregion

        /// <summary>
        /// Reads the ushort id, then the new flag, then the hot flag.
        /// </summary>
        public void Load(NetReadBuffer DataIn)
        {
            m_nMusicID = DataIn.GetUShort();
            m_bNew = DataIn.GetBool();
            m_bHot = DataIn.GetBool();
        }
    }
}
