/*
 * Decodes the server's fresher-quest list. An open flag and an error string come first. Only when
 * the flag is set does the body go on with the current quest ID, a list of quest progress records
 * with nested targets, and a list of CFresherQuestDoc entries. In that case both lists are cleared
 * before filling, so decoding again replaces their contents.
 */
using System.Collections.Generic;
using PrideLor.Client.Data.Quest;
namespace PrideLor.Client.Network.Quest
{
    /// <summary>
    /// 服务器发送新手任务列表。
    /// </summary>
    public class GameMsg_S2C_SendFresherQuest : GameMsgBase
    {
        /// <summary>
        /// 是否开放。
        /// </summary>
        public bool m_bIsOpen = false;
        public string m_strError = string.Empty;
        public List<QuestInfo> m_questList = new List<QuestInfo>();
        public ushort m_bCurrentQuestID = 0;
        public List<CFresherQuestDoc> mListQuestDoc = new List<CFresherQuestDoc>();

        public GameMsg_S2C_SendFresherQuest()
            : base((ushort)GameMsgType.MSG_S2C_SendFresherQuest)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A null buffer skips all reads, and the message still reports success with its field
            // values unchanged.
            if (DataIn != null)
            {
                m_bIsOpen = DataIn.GetBool();
                m_strError = DataIn.GetPerfixString();
                // When closed, nothing after the error string is read, leaving the current quest
                // ID and both lists as they were.
                if (m_bIsOpen)
                {
                    m_bCurrentQuestID = DataIn.GetUShort();
                    if (m_questList != null)
                    {
                        m_questList.Clear();
                    }

                    ushort questCount = DataIn.GetUShort();
                    for (int i = 0; i < questCount; i++)
                    {
                        QuestInfo questInfo = new QuestInfo();
                        if (questInfo != null)
                        {
                            questInfo.m_nQuestID = DataIn.GetUShort();
                            questInfo.m_nState = DataIn.GetByte();
                            questInfo.m_nTargetCount = DataIn.GetByte();
                            // The target count is a single byte, so a quest carries at most 255
                            // targets; each target is a type byte followed by item, required count
                            // and completed count.
                            for (int nIndexTarget = 0; nIndexTarget < questInfo.m_nTargetCount; nIndexTarget++)
                            {
                                byte nType = 0;
                                nType = DataIn.GetByte();
                                uint nItem = 0;
                                nItem = DataIn.GetUInt();
                                uint nRequireCount = 0;
                                nRequireCount = DataIn.GetUInt();
                                uint nCompleteCount = 0;
                                nCompleteCount = DataIn.GetUInt();
                                // Clamps progress to the requirement: required 5 with completed 7
                                // is stored as 5 of 5, so the stored progress never exceeds the
                                // target.
                                if (nCompleteCount > nRequireCount)
                                {
                                    nCompleteCount = nRequireCount;
                                }
                                QuestTargetSend target = new QuestTargetSend();
                                if (target != null)
                                {
                                    target.m_ntype = nType;
                                    target.m_nItem = nItem;
                                    target.m_nRequireCount = nRequireCount;
                                    target.m_nCompleteCount = nCompleteCount;
                                    questInfo.m_listTarget.Add(target);
                                }
                                // A prefixed progress string follows every target record and each
                                // one overwrites the field, so the field ends up holding the
                                // string after the last target; with zero targets none is read.
                                questInfo.m_strJsonProgress = DataIn.GetPerfixString();
                            }
                            m_questList.Add(questInfo);
                        }
                    }

                    // The doc count reuses the same variable once the quest list has been fully
                    // consumed.
                    questCount = DataIn.GetUShort();
                    mListQuestDoc.Clear();
                    for (int i = 0; i < questCount; i++)
                    {
                        CFresherQuestDoc questDoc = new CFresherQuestDoc();
                        questDoc.doDecode(DataIn);
                        mListQuestDoc.Add(questDoc);
                    }
                }
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendFresherQuest();
        }
    }

}
