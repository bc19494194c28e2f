// Stand-in for the game server's quests: the quest table sent to the client, each role's quest list, quest states and rewards.
using System;
using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Quest;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Quest;

namespace GameServer
{
    /// <summary>
    /// The quests of StaticData/questnew.bytes (the table the client's QuestNewDataLoader reads), sent
    /// to a role entering the world, then its quest list. A quest is done when the role has the level
    /// its level goal names (roles here stay at level 1, see GameServer.WriteRoleAttr); its reward is
    /// the table's money, paid into the role's gold once; a quest whose reward is taken leaves the list.
    /// </summary>
    public class QuestAnswers
    {
        public const ushort RoleLevel = 1;
        public const byte RewardRefused = 1;

        private readonly GameServer m_Server;
        private readonly ItemAnswers m_Items;
        private readonly Dictionary<uint, HashSet<ushort>> m_Taken = new Dictionary<uint, HashSet<ushort>>();
        private byte[] m_TableBytes;
        private List<CQuestDocNew> m_Quests;

        /// <summary>
        /// The folder holding StaticData/questnew.bytes; by default the working folder's StreamingAssets.
        /// </summary>
        public string DataFolder = Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets");

        public QuestAnswers(GameServer server, ItemAnswers items)
        {
            m_Server = server;
            m_Items = items;
        }

        public static QuestAnswers Attach(GameServer server, ItemAnswers items)
        {
            QuestAnswers a = new QuestAnswers(server, items);
            server.RoleEntered.Add(a.SendQuests);
            server.Register(GameMsgType.MSG_C2S_GetQuestList, a.OnGetQuestList);
            server.Register(GameMsgType.MSG_C2S_GetQuestState, a.OnGetQuestState);
            server.Register(GameMsgType.MSG_C2S_GetQuestReward, a.OnGetQuestReward);
            return a;
        }

        /// <summary>
        /// The table's quests, read as QuestMan.LoadQuest reads them.
        /// </summary>
        private List<CQuestDocNew> Quests
        {
            get
            {
                if (m_Quests == null)
                {
                    m_Quests = new List<CQuestDocNew>();
                    string path = Path.Combine(Path.Combine(DataFolder, "StaticData"), "questnew.bytes");
                    m_TableBytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
                    XQFileStream file = new XQFileStream();
                    file.Open(m_TableBytes);
                    new QuestHeader().LoadHeader(file);
                    ushort count = file.ReadUShort();
                    for (int i = 0; i < count && !file.IsFailed; i++)
                    {
                        CQuestDocNew doc = new CQuestDocNew();
                        doc.Load(file);
                        m_Quests.Add(doc);
                    }
                }
                return m_Quests;
            }
        }

        private CQuestDocNew GetQuest(ushort id)
        {
            return Quests.Find(doc => doc.BaseInfo.ID == id);
        }

        private HashSet<ushort> TakenOf(Session session)
        {
            uint roleID = session.m_Account.m_Role.m_nRoleID;
            HashSet<ushort> taken;
            if (!m_Taken.TryGetValue(roleID, out taken))
            {
                taken = new HashSet<ushort>();
                m_Taken[roleID] = taken;
            }
            return taken;
        }

        private static ushort LevelNeeded(CQuestDocNew doc)
        {
            IQuestComplete level = doc.GetComplete(Quest_Complete_Type.Quest_Complete_Level);
            return level != null ? (ushort)level.Value : (ushort)0;
        }

        private QuestState StateOf(Session session, CQuestDocNew doc)
        {
            if (TakenOf(session).Contains(doc.BaseInfo.ID))
            {
                return QuestState.FINISHED;
            }
            return RoleLevel >= LevelNeeded(doc) ? QuestState.QuestState_Claimable : QuestState.QuestState_Active;
        }

        /// <summary>
        /// The table in one pack, then the list (nothing without a table).
        /// </summary>
        private void SendQuests(Session session, Account account)
        {
            if (Quests.Count == 0)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SendQuestNewStaticBinData, w =>
            {
                w.PutBool(true);
                w.PutUInt((uint)m_TableBytes.Length);
                foreach (byte b in m_TableBytes)
                {
                    w.PutByte(b);
                }
            }));
            SendQuestList(session);
        }

        /// <summary>
        /// The quests not finished, each with its level goal as its one target.
        /// </summary>
        private void SendQuestList(Session session)
        {
            List<CQuestDocNew> open = Quests.FindAll(doc => StateOf(session, doc) != QuestState.FINISHED);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetQuestListResult, w =>
            {
                w.PutUShort((ushort)open.Count);
                foreach (CQuestDocNew doc in open)
                {
                    ushort level = LevelNeeded(doc);
                    w.PutUShort(doc.BaseInfo.ID);
                    w.PutByte((byte)StateOf(session, doc));
                    w.PutByte(1);
                    w.PutByte((byte)Quest_Complete_Type.Quest_Complete_Level);
                    w.PutUInt(0);
                    w.PutUInt(level);
                    w.PutUInt(Math.Min(RoleLevel, level));
                    w.PutString(string.Empty);
                }
            }));
        }

        private void OnGetQuestList(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_GetQuestList>(session, body) == null || session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            SendQuestList(session);
        }

        /// <summary>
        /// A count, then quest ids: each known one answered with its state.
        /// </summary>
        private void OnGetQuestState(Session session, GameMsgType msgType, byte[] body)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            NetReadBuffer r = new NetReadBuffer(body);
            ushort count = r.GetUShort();
            List<CQuestDocNew> asked = new List<CQuestDocNew>();
            for (int i = 0; i < count && !r.ReadError; i++)
            {
                CQuestDocNew doc = GetQuest(r.GetUShort());
                if (doc != null)
                {
                    asked.Add(doc);
                }
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetQuestStateRes, w =>
            {
                w.PutUShort((ushort)asked.Count);
                foreach (CQuestDocNew doc in asked)
                {
                    w.PutUShort(doc.BaseInfo.ID);
                    w.PutUShort((ushort)StateOf(session, doc));
                }
            }));
        }

        /// <summary>
        /// The quest id and the chosen item: a done quest's money is paid once, anything else refused.
        /// </summary>
        private void OnGetQuestReward(Session session, GameMsgType msgType, byte[] body)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            NetReadBuffer r = new NetReadBuffer(body);
            ushort questID = r.GetUShort();
            CQuestDocNew doc = GetQuest(questID);
            bool done = doc != null && StateOf(session, doc) == QuestState.QuestState_Claimable;
            if (done)
            {
                TakenOf(session).Add(questID);
                IQuestReward money = doc.GetReward(Quest_Reward_Type.Quest_Reward_Money);
                if (money != null)
                {
                    m_Items.Mall.Pay(session, -(int)(uint)money.Value);
                }
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetQuestRewardResult, w =>
            {
                w.PutUShort(questID);
                w.PutByte(done ? (byte)0 : RewardRefused);
                w.PutString(string.Empty);
            }));
        }
    }
}
