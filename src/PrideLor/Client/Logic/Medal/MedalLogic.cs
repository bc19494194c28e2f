/*
 * Connects the medal server messages to MedalData: RegistNetMessage adds one handler per message
 * type on the NetObserver, and each handler casts the message to its expected type, does nothing
 * when the cast gives null, and writes the content into the shared static state. Replies that
 * carry an error code change state only on their success value. Three handlers broadcast
 * Medal_UpdateMedalTips, with no listener required, after setting state, so listeners read the new
 * values.
 */
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Medal;

namespace PrideLor.Client.Logic.Medal
{
    /// <summary>
    /// Routes the medal replies into MedalData before the screens that listen to the same replies
    /// redraw from it.
    /// </summary>
    public class MedalLogic : BaseLogic
    {
        public MedalLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static MedalLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new MedalLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDALINFO, OnGetMedalInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDAL_CONDITIONINFO, OnGetConditionInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDAL_HANDBOOK, OnGetHandBook);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDAL_EXCHANGE_INFO, OnGetExchangeInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDAL_SHOW, OnSetMedalShow);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDAL_EXCHANGE, OnMedalExchange);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDAL, OnGetConditionReward);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDAL_ACT_INFO, OnActivityInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDAL_INIT, OnMedalInit);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCompleteMedal, OnGetCompleteMedal);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMedalScore, OnGetMedalScore);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDALSCORE_DESCRIBE, OnGetScoreDescribe);
        }

        private void OnGetMedalInfo(GameMsgBase msg)
        {
            // A message of another type casts to null and is ignored; the same guard appears in
            // every handler below.
            GameMsg_S2C_GetMedalInfo m = msg as GameMsg_S2C_GetMedalInfo;
            if (m != null)
            {
                MedalData.AddMedalInfos(m.m_listMedalInfo);
            }
        }

        private void OnGetConditionInfo(GameMsgBase msg)
        {
            GameMSg_S2C_GetMedalConditionInfo m = msg as GameMSg_S2C_GetMedalConditionInfo;
            if (m != null)
            {
                // Replacing the goals also recomputes IsShowTips inside MedalData, but no tip
                // broadcast follows here.
                MedalData.SetGettingMedal(m.m_listConditionInfo);
            }
        }

        private void OnGetHandBook(GameMsgBase msg)
        {
            GameMsg_S2C_MedalHandBook m = msg as GameMsg_S2C_MedalHandBook;
            if (m != null)
            {
                MedalData.SetLibrary(m.m_listLibraryInfo);
            }
        }

        private void OnGetExchangeInfo(GameMsgBase msg)
        {
            GameMsg_S2C_MedalExchangeInfo m = msg as GameMsg_S2C_MedalExchangeInfo;
            if (m != null)
            {
                MedalData.SetExchangeIDs(m.m_listIDs);
            }
        }

        private void OnSetMedalShow(GameMsgBase msg)
        {
            GameMSg_S2C_SetMedalShow m = msg as GameMSg_S2C_SetMedalShow;
            // A failed show request leaves the stored shown list untouched.
            if (m != null && m.m_nErrorCode == (byte)eSetMedalShowRes.eSetMedalShowSuccess)
            {
                MedalData.SetMedalOnShow(m.m_listIDs);
            }
        }

        private void OnMedalExchange(GameMsgBase msg)
        {
            GameMsg_S2C_Medal_Exchange m = msg as GameMsg_S2C_Medal_Exchange;
            if (m != null && m.m_nErrorCode == (byte)eMedalExchangeRes.eMedalExchangeSuccess)
            {
                // A successful exchange wears the medal at once, but only when its details are
                // already cached; otherwise the worn slots stay as they were.
                MedalData.UseMedal(m.m_nID);
            }
        }

        private void OnGetConditionReward(GameMsgBase msg)
        {
            GameMsg_S2C_Medal_GetConditionReward m = msg as GameMsg_S2C_Medal_GetConditionReward;
            if (m != null && m.m_nErrorCode == (byte)eMedalGetConditionReward.eMedalGetConditionRewardSuccess)
            {
                // State is updated before the broadcast so listeners redraw from the claimed goal
                // and the recomputed tip flag.
                MedalData.SetConditionGot(m.m_nConditionID);
                Messenger.Broadcast("Medal_UpdateMedalTips", MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }

        private void OnActivityInfo(GameMsgBase msg)
        {
            GameMsg_S2C_Medal_ActivityInfo m = msg as GameMsg_S2C_Medal_ActivityInfo;
            if (m != null)
            {
                // Replaces the worn slots and shown list as init does, but leaves the tip flag
                // alone and broadcasts nothing.
                MedalData.SetUsingMedals(m.m_listActiveMedals, m.m_listShowIDs);
            }
        }

        private void OnMedalInit(GameMsgBase msg)
        {
            GameMsg_S2C_Medal_Init m = msg as GameMsg_S2C_Medal_Init;
            if (m != null)
            {
                MedalData.SetUsingMedals(m.m_listActiveMedals, m.m_listShowIDs);
                // The server's flag is taken as is, overriding any value HasFinishMedal computed
                // earlier.
                MedalData.IsShowTips = m.m_bHasFinished;
                Messenger.Broadcast("Medal_UpdateMedalTips", MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }

        private void OnGetCompleteMedal(GameMsgBase msg)
        {
            // The message body is not read; any message of this type turns the tip on.
            MedalData.IsShowTips = true;
            Messenger.Broadcast("Medal_UpdateMedalTips", MessengerMode.DONT_REQUIRE_LISTENER);
        }

        private void OnGetMedalScore(GameMsgBase msg)
        {
            GameMsg_S2C_GetMedalScore m = msg as GameMsg_S2C_GetMedalScore;
            if (m != null)
            {
                MedalData.MedalScore = m.m_nScore;
                // The flag is set separately so screens can tell a received score of 0 from no
                // reply yet.
                MedalData.HasGetScore = true;
            }
        }

        private void OnGetScoreDescribe(GameMsgBase msg)
        {
            GameMsg_S2C_MedalScoreDescribe m = msg as GameMsg_S2C_MedalScoreDescribe;
            if (m != null)
            {
                MedalData.ScoreDescribe = m.m_strDescribe;
                // Marks the description as received even when the text is empty.
                MedalData.HasGetDescribe = true;
            }
        }
    }
}
