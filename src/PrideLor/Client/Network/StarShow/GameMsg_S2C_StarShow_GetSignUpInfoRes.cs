/*
 * Decodes the server's sign-up reply. Fields are read in this order: the title string, the
 * signed-up flag, rank, score, and then a ushort-counted list of ClothGroupItemInfo records. Each
 * record decodes itself through DoDecode, which advances the shared buffer.
 */
namespace PrideLor.Client.Network.StarShow
{
    using System.Collections.Generic;
    using Common;
    using Item;

    public class GameMsg_S2C_StarShow_GetSignUpInfoRes : GameMsgBase
    {
        public string m_StrTitle;
        public bool m_IsSignUp;
        public uint m_nMyRank;
        public uint m_nMyScore;
        public List<ClothGroupItemInfo> m_ClothList;

        public GameMsg_S2C_StarShow_GetSignUpInfoRes() : base(GameMsgType.MSG_S2C_StarShow_GetSignUpInfoRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The title comes first through GetPerfixString. Rank and score are read as uints only
            // after the bool flag.
            this.m_StrTitle = DataIn.GetPerfixString();
            this.m_IsSignUp = DataIn.GetBool();
            this.m_nMyRank = DataIn.GetUInt();
            this.m_nMyScore = DataIn.GetUInt();
            ClothGroupItemInfo item = null;
            ushort count = DataIn.GetUShort();
            // The list is always created. With a count of 0 it stays empty rather than null.
            this.m_ClothList = new List<ClothGroupItemInfo>();
            for (int i = 0; i < count; i++)
            {
                item = new ClothGroupItemInfo();
                item.DoDecode(DataIn);
                this.m_ClothList.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_GetSignUpInfoRes();
        }
    }
}
