/*
 * Decodes the server's star show static data message: doDecode reads the scalar settings, then a
 * counted list of cloth positions, then a counted list of help texts, all in the fixed order the
 * sender writes them.
 */
namespace PrideLor.Client.Network.StarShow
{
	using PrideLor.Client.Common;
	using System.Collections.Generic;

	public class GameMsg_S2C_StarShow_SyncStaticData : GameMsgBase
    {
        public uint m_nPassportId = 0;
        public uint m_nFriendCardId = 0;
        public byte m_nTermiPunishmentRate = 0;
        public byte m_nMaxMomentCount = 0;
        public int m_nMinInvitePrivity = 0;
        public ItemCloth_Type[] m_ClothPos;
        /// <summary>
        /// 星势力的规则
        /// </summary>
        public Dictionary<StarShowTabType, string> m_StarShowHelpDic;

        public GameMsg_S2C_StarShow_SyncStaticData()
            : base(GameMsgType.MSG_S2C_StarShow_SyncStaticData)
        {
            
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_nPassportId = DataIn.GetUInt();
            this.m_nFriendCardId = DataIn.GetUInt();
            this.m_nTermiPunishmentRate = DataIn.GetByte();
            this.m_nMaxMomentCount = DataIn.GetByte();
            this.m_nMinInvitePrivity = DataIn.GetInt();

            // The ushort length prefix sizes the array, and each entry is then one byte cast to
            // the cloth type.
            this.m_ClothPos = new ItemCloth_Type[DataIn.GetUShort()];
            for (ushort i = 0; i < this.m_ClothPos.Length; i++)
            {
                this.m_ClothPos[i] = (ItemCloth_Type)DataIn.GetByte();
            }

            //解码星势力规则
            this.m_StarShowHelpDic = new Dictionary<StarShowTabType, string>();
            ushort count = DataIn.GetUShort();
            //count的长度就是StarShowHelpDic中的Key的个数
            string val = null;
            StarShowTabType tabType = StarShowTabType.None;
            // Each string is read even when its key is skipped, so later reads stay aligned in the
            // buffer.
            for (int i = 0; i < count; i++)
            {
                //根据位置找到对应的Key
                val = DataIn.GetPerfixString();
                //策划给的是从1 开始的数，而我们这边的枚举是以0开始的，所以老实按策划给的同意数将枚举赋值
                tabType = (StarShowTabType)(byte)(i + 1);
                if (!this.m_StarShowHelpDic.ContainsKey(tabType))
                    this.m_StarShowHelpDic.Add(tabType,val);
            }
            return true;
        }

        /// <summary>
        /// Parameterless factory returning an empty message for doDecode to fill.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_SyncStaticData();
        }
    }
}
