/*
 * Incoming snapshot of the player's pet-wide settings: pet count, grid limits, unlock and rename
 * costs, a skill rule text, two feed-item ID lists and an optional carried pet. doDecode reads
 * them in one fixed sequence. A ushort count before each ID list tells how many uints follow, and
 * a final bool decides whether a PetBaseInfo block comes last.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_SyncPetCommonInfo : GameMsgBase
    {
        //InComing
        public int m_nMyPetCount = 0;                                               // 玩家拥有的宠物数量
        public int m_nPetGridCount = 0;                                             // 玩家拥有可用宠物栏位数量
        public int m_nPetGridMaxCount = 0;                                          // 玩家拥有宠物栏位的最大数量
        public int m_nPetGridMaxUnlockCount = 0;                                    // 玩家一次性可以解锁宠物栏位的最大数量
        public byte m_nPetGridUnlockMoneyType = 0;                                  // 玩家解锁宠物栏位需要货币类型
        public uint m_nPetGridUnlockMoneyCount = 0;                                 // 玩家解锁宠物栏位需要货币数量
        public byte m_nPetChangeNameMoneyType = 0;                                  // 玩家修改宠物名称需要货币类型
        public uint m_nPetCHangeNameMoneyCount = 0;                                 // 玩家修改宠物名称需要货币数量

        public string m_strPetSkillRule = string.Empty;

        public PetBaseInfo m_PetInfoCurrentCarry = null;                            // 玩家当前携带宠物有效

        public List<uint> m_ListFeedExpID = new List<uint>();                       // 提升宠物经验喂食道具ID
        public List<uint> m_ListFeedEnduranceID = new List<uint>();                 // 提升宠物疲劳值喂食道具ID

        public GameMsg_S2C_SyncPetCommonInfo()
            : base(GameMsgType.MSG_S2C_SyncPetCommonInfo)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMyPetCount = DataIn.GetInt();
            m_nPetGridCount = DataIn.GetInt();
            m_nPetGridMaxCount = DataIn.GetInt();

            m_nPetGridMaxUnlockCount = DataIn.GetInt();
            m_nPetGridUnlockMoneyType = DataIn.GetByte();
            m_nPetGridUnlockMoneyCount = DataIn.GetUInt();
            m_nPetChangeNameMoneyType = DataIn.GetByte();
            m_nPetCHangeNameMoneyCount = DataIn.GetUInt();
            m_strPetSkillRule = DataIn.GetPerfixString();

            // The first run, counted by petEnduranceItemCount, fills m_ListFeedExpID; for example,
            // a count of 2 followed by two uints adds both IDs to that list.
            ushort petEnduranceItemCount = DataIn.GetUShort();
            for (int i = 0; i < petEnduranceItemCount; i++)
            {
                uint itemid = DataIn.GetUInt();
                m_ListFeedExpID.Add(itemid);
            }

            // The second run fills m_ListFeedEnduranceID; both lists are appended to, not cleared,
            // so a reused instance would accumulate IDs.
            ushort petExpItemCount = DataIn.GetUShort();
            for (int i = 0; i < petExpItemCount; i++)
            {
                uint itemid = DataIn.GetUInt();
                m_ListFeedEnduranceID.Add(itemid);
            }

            // When the flag is false, no pet fields follow and m_PetInfoCurrentCarry stays null,
            // so readers must check it before use.
            bool bPlayerCarrySomePet = DataIn.GetBool();
            if (bPlayerCarrySomePet)
            {
                m_PetInfoCurrentCarry = new PetBaseInfo();
                m_PetInfoCurrentCarry.DoDecode(DataIn);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncPetCommonInfo();
        }
    }
}
