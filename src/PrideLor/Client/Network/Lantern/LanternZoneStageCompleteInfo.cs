/*
 * Full info for one stage, decoded in order: stage and song details, a counted list of target
 * id-and-text pairs, the skip item id and amount, then counted lists of RewardItemElem and
 * LanternPieceRewardInfo. DoDecode does not read m_Money.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    public class LanternZoneStageCompleteInfo
    {
        public byte m_StageIndex;
        public bool m_IsBossStage;
        public string m_SongName = string.Empty;
        public byte m_StarGained;
        public short m_CrystalNeed;
        public byte m_SceneID;
        public ushort m_SongID;
        public byte m_SongMode;
        public byte m_SongLevel;
        public uint m_SkipItemID;
        public ushort m_SkipItemNeed;
        public int m_Money;

        public List<ushort> m_TargetIdList = new List<ushort>();
        public List<string> m_TargetInfo = new List<string>();
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
        public List<LanternPieceRewardInfo> m_PieceRewardList = new List<LanternPieceRewardInfo>();

        public LanternZoneStageCompleteInfo() { }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_StageIndex = DataIn.GetByte();
            m_IsBossStage = DataIn.GetBool();
            m_StarGained = DataIn.GetByte();
            m_CrystalNeed = DataIn.GetShort();
            m_SceneID = DataIn.GetByte();
            m_SongID = DataIn.GetUShort();
            // In the stream the song name comes after the song id, not where its field is
            // declared.
            m_SongName = DataIn.GetPerfixString();
            m_SongMode = DataIn.GetByte();
            m_SongLevel = DataIn.GetByte();

            // Each target is an id followed at once by its text, so the two lists grow together
            // and index i in one matches index i in the other. For example, a count of 2 reads id,
            // text, id, text.
            ushort TargetCount = DataIn.GetUShort();
            for (int i = 0; i < TargetCount; ++i)
            {
                ushort TargetID = DataIn.GetUShort();
                m_TargetIdList.Add(TargetID);

                string TargetInfo = DataIn.GetPerfixString();
                m_TargetInfo.Add(TargetInfo);
            }

            // These two values lie between the targets and the rewards in the stream, so they must
            // be read at this point.
            m_SkipItemID = DataIn.GetUInt();
            m_SkipItemNeed = DataIn.GetUShort();

            ushort RewardCount = DataIn.GetUShort();
            for (int i = 0; i < RewardCount; ++i)
            {
                RewardItemElem Elem = new RewardItemElem();
                Elem.doDecode(DataIn);
                m_RewardList.Add(Elem);
            }

            // The same count variable is reused for the piece rewards; a count of zero leaves that
            // list empty.
            RewardCount = DataIn.GetUShort();
            for (int i = 0; i < RewardCount; ++i)
            {
                LanternPieceRewardInfo Elem = new LanternPieceRewardInfo();
                Elem.DoDecode(DataIn);
                m_PieceRewardList.Add(Elem);
            }
        }
    }
}
