// Stand-in for the game server's handbook: the costumes' collect, like and dislike counts, each role's own marks, its
// collection, and the likes of the cloth effect suits.
using System;
using System.Collections.Generic;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Handbook;

namespace GameServer
{
    /// <summary>
    /// Each role marks a costume (an equipment of the item table) as collected, liked or disliked,
    /// and a cloth effect suit as liked or disliked; a costume's counts are the roles that marked
    /// it. A role's collection lists its collected costumes in the order it collected them.
    /// </summary>
    public class HandbookAnswers
    {
        public const byte Like = 1;
        public const byte Dislike = 2;
        public const byte Collect = 3;
        public const byte Succeeded = 1;
        public const byte NoCostume = 2;

        public class RoleMarks
        {
            public List<uint> m_Collected = new List<uint>();
            public HashSet<uint> m_Liked = new HashSet<uint>();
            public HashSet<uint> m_Disliked = new HashSet<uint>();
            public HashSet<uint> m_LikedSuits = new HashSet<uint>();
            public HashSet<uint> m_DislikedSuits = new HashSet<uint>();
        }

        private readonly GameServer m_Server;
        private readonly ItemAnswers m_Items;
        private readonly Dictionary<uint, RoleMarks> m_Roles = new Dictionary<uint, RoleMarks>();

        public HandbookAnswers(GameServer server, ItemAnswers items)
        {
            m_Server = server;
            m_Items = items;
        }

        public static HandbookAnswers Attach(GameServer server, ItemAnswers items)
        {
            HandbookAnswers handbook = new HandbookAnswers(server, items);
            server.Register(GameMsgType.MSG_C2S_RequestHandbookCostumeInfo, handbook.OnCostumeInfo);
            server.Register(GameMsgType.MSG_C2S_RequestMyCollectHandbook, handbook.OnMyCollect);
            server.Register(GameMsgType.MSG_C2S_RequestCostumePersonalInfo, handbook.OnCostumePersonalInfo);
            server.Register(GameMsgType.MSG_C2S_RequestSetCostumeState, handbook.OnSetCostumeState);
            server.Register(GameMsgType.MSG_C2S_RequestClothEffectPersonalInfo, handbook.OnClothEffectPersonalInfo);
            server.Register(GameMsgType.MSG_C2S_RequestSetClothEffectState, handbook.OnSetClothEffectState);
            return handbook;
        }

        private RoleMarks Of(Session session)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null)
            {
                return null;
            }
            RoleMarks marks;
            if (!m_Roles.TryGetValue(session.m_Account.m_Role.m_nRoleID, out marks))
            {
                marks = new RoleMarks();
                m_Roles[session.m_Account.m_Role.m_nRoleID] = marks;
            }
            return marks;
        }

        private int Count(Func<RoleMarks, bool> marked)
        {
            int count = 0;
            foreach (RoleMarks marks in m_Roles.Values)
            {
                count += marked(marks) ? 1 : 0;
            }
            return count;
        }

        private static bool Mark(HashSet<uint> set, uint id, bool state)
        {
            return state ? set.Add(id) : set.Remove(id);
        }

        /// <summary>
        /// The counts of every costume some role marked.
        /// </summary>
        private void OnCostumeInfo(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_RequestHandbookCostumeInfo>(session, body) == null || Of(session) == null)
            {
                return;
            }
            GameMsg_S2C_RequestHandbookCostumeInfo res = new GameMsg_S2C_RequestHandbookCostumeInfo();
            HashSet<uint> costumes = new HashSet<uint>();
            foreach (RoleMarks marks in m_Roles.Values)
            {
                costumes.UnionWith(marks.m_Collected);
                costumes.UnionWith(marks.m_Liked);
                costumes.UnionWith(marks.m_Disliked);
            }
            foreach (uint id in costumes)
            {
                res.mListCostumeAmount.Add(new HandbookCostumeAmount()
                {
                    mItemType = id,
                    mCollectAmount = Count(m => m.m_Collected.Contains(id)),
                    mLikeAmount = Count(m => m.m_Liked.Contains(id)),
                    mDislikeAmount = Count(m => m.m_Disliked.Contains(id)),
                });
            }
            session.Send(res);
        }

        private void OnMyCollect(Session session, GameMsgType msgType, byte[] body)
        {
            RoleMarks marks = Of(session);
            if (m_Server.Read<GameMsg_C2S_RequestMyCollectHandbook>(session, body) != null && marks != null)
            {
                GameMsg_S2C_RequestMyCollectHandbook res = new GameMsg_S2C_RequestMyCollectHandbook();
                res.mListCollectHandbook.AddRange(marks.m_Collected);
                session.Send(res);
            }
        }

        private void OnCostumePersonalInfo(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_RequestCostumePersonalInfo req = m_Server.Read<GameMsg_C2S_RequestCostumePersonalInfo>(session, body);
            RoleMarks marks = Of(session);
            if (req != null && marks != null)
            {
                session.Send(new GameMsg_S2C_RequestCostumePersonalInfo()
                {
                    mHandbookId = req.mHandbookId,
                    mCollect = marks.m_Collected.Contains(req.mHandbookId),
                    mLike = marks.m_Liked.Contains(req.mHandbookId),
                    mDislike = marks.m_Disliked.Contains(req.mHandbookId),
                });
            }
        }

        /// <summary>
        /// A mark set or cleared; a costume that is no equipment of the item table has none.
        /// </summary>
        private void OnSetCostumeState(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_RequestSetCostumeState req = m_Server.Read<GameMsg_C2S_RequestSetCostumeState>(session, body);
            RoleMarks marks = Of(session);
            if (req == null || marks == null)
            {
                return;
            }
            CItemInfo info = m_Items.GetInfo(req.mHandbookId);
            if (info == null || !info.IsEquip())
            {
                session.Send(new GameMsg_S2C_RequestSetCostumeState() { mErrorCode = NoCostume });
                return;
            }
            if (req.mType == Like)
            {
                Mark(marks.m_Liked, req.mHandbookId, req.mState);
            }
            else if (req.mType == Dislike)
            {
                Mark(marks.m_Disliked, req.mHandbookId, req.mState);
            }
            else if (req.mType == Collect)
            {
                marks.m_Collected.Remove(req.mHandbookId);
                if (req.mState)
                {
                    marks.m_Collected.Add(req.mHandbookId);
                }
            }
            session.Send(new GameMsg_S2C_RequestSetCostumeState() { mErrorCode = Succeeded });
        }

        private void OnClothEffectPersonalInfo(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_RequestClothEffectPersonalInfo req = m_Server.Read<GameMsg_C2S_RequestClothEffectPersonalInfo>(session, body);
            RoleMarks marks = Of(session);
            if (req != null && marks != null)
            {
                uint suit = req.mClothEffectSuitId;
                session.Send(new GameMsg_S2C_RequestClothEffectPersonalInfo()
                {
                    mClothEffectSuitId = suit,
                    mLikeAmount = (uint)Count(m => m.m_LikedSuits.Contains(suit)),
                    mDislikeAmount = (uint)Count(m => m.m_DislikedSuits.Contains(suit)),
                    mLike = marks.m_LikedSuits.Contains(suit),
                    mDislike = marks.m_DislikedSuits.Contains(suit),
                });
            }
        }

        private void OnSetClothEffectState(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_RequestSetClothEffectState req = m_Server.Read<GameMsg_C2S_RequestSetClothEffectState>(session, body);
            RoleMarks marks = Of(session);
            if (req == null || marks == null)
            {
                return;
            }
            Mark(req.mType == Like ? marks.m_LikedSuits : marks.m_DislikedSuits, req.mClothEffectSuitId, req.mState);
            session.Send(new GameMsg_S2C_RequestSetClothEffectState() { mErrorCode = Succeeded });
        }
    }
}
