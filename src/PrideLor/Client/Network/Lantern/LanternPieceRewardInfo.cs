/*
 * One piece reward: uint index and count, then the name and icon strings, read in that order by
 * DoDecode.
 */
using System;
namespace PrideLor.Client.Network.Lantern
{
    public class LanternPieceRewardInfo
    {
        public uint m_PieceIndex;
        public uint m_PieceCount;
        /// <summary>
        /// Both strings start empty, so they are not null before decoding.
        /// </summary>
        public string m_strPieceName = String.Empty;
        public string m_strPieceIconName = String.Empty;       

        public LanternPieceRewardInfo() { }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_PieceIndex = DataIn.GetUInt();
            m_PieceCount = DataIn.GetUInt();
            m_strPieceName = DataIn.GetPerfixString();
            m_strPieceIconName = DataIn.GetPerfixString();
        }
    }
}
