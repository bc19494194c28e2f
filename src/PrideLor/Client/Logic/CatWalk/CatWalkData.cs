/*
 * Tracks the catwalk event's timetable on the client: season, period, title, sign-up values, the
 * current stage and a countdown to the next stage. InitCatWalkInfo and UpdateCatWalkStage take
 * server seconds, convert them to DateTime ticks and record stage start times for
 * GetStageTimeTick. UpdateCatWalk runs the countdown against local time. Twenty seconds before the
 * next stage it broadcasts a wait message once, and at 0 it requests fresh stage info and stops
 * until the next stage update restarts it. The enemy name and cloth counts come from their server
 * replies, and ReleaseCatWalkData returns every field to its start value.
 */
using System;

using UnityEngine;

using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.CatWalk
{
    public class CatWalkData
    {
        private static long m_nNextStageTimeTicks = 0;
        private static long m_nClientTimeTicks = 0;
        private static long m_nServerTimeTicks = 0;

        private static bool m_isFighting = true;
        private static CatWalkTimeStage m_CatWalkTimeStage = CatWalkTimeStage.None;
        private static uint m_nSignUpResA = 0;
        private static uint m_nSignUpResB = 0;
        private static uint m_nSignUpResC = 0;

        private static string m_strTitle = null;
        private static short m_nSeason = 0;
        private static byte m_nPeriod = 0;

        private static byte m_nClothAttr = 0;

        private static bool m_hasSignUp = false;
        private static bool m_hasEnemy = false;
        private static string m_strEnemyName = string.Empty;
        private static short m_nOurEquipCount = 0;
        private static short m_nEnemyEquipCount = 0;
        /// <summary>
        /// Holds the known start ticks for each stage. The current stage's start is set from server
        /// time only the first time that stage is seen, while the next stage's start is overwritten
        /// on every update.
        /// </summary>
        private static System.Collections.Generic.Dictionary<CatWalkTimeStage, long> m_StageTimeTicks = new System.Collections.Generic.Dictionary<CatWalkTimeStage, long>();

        /// <summary>
        /// Countdown state: m_nStageTime is the seconds from server time to the next stage at the
        /// last update, and m_nRunTime is the seconds still left, recomputed by UpdateCatWalk.
        /// </summary>
        private static float m_nRunTime = 0.0f;
        private static float m_nStageTime = 0.0f;
        private static bool m_isRunCountDown = false;
        private static bool m_isNeedWaitMsg = false;

        public static bool HasSignUp
        {
            get { return m_hasSignUp; }
            set { m_hasSignUp = value; }
        }
        /// <summary>
        /// Reads the same flag as HasSignUp, but has no setter.
        /// </summary>
        public static bool IsAlreadySignUp
        {
            get { return m_hasSignUp; }
        }

        /// <summary>
        /// The enemy team, from the enemy-name reply (GameMsg_S2C_TShow_RequestEnemyName).
        /// </summary>
        public static bool HasEnemy
        {
            get { return m_hasEnemy; }
        }
        public static string StrEnemyName
        {
            get { return m_strEnemyName; }
        }

        /// <summary>
        /// Both teams' cloth counts, from the cloth-count reply (GameMsg_S2C_TShow_RequestClothCountRes).
        /// </summary>
        public static short OurEquipCount
        {
            get { return m_nOurEquipCount; }
        }
        public static short EnemyEquipCount
        {
            get { return m_nEnemyEquipCount; }
        }

        /// <summary>
        /// A null message is ignored. A non-success result clears the enemy and its name rather
        /// than keeping the old ones.
        /// </summary>
        public static void SetEnemyName(GameMsg_S2C_TShow_RequestEnemyName msg)
        {
            if (msg != null)
            {
                m_hasEnemy = msg.m_eResult == ETShowRequestEnemyNameRes.ETShowRequestEnemyNameRes_Success;
                m_strEnemyName = m_hasEnemy ? msg.m_strEnemyName : string.Empty;
            }
        }

        /// <summary>
        /// Only a successful reply changes the counts. A failure or a null message keeps the
        /// previous values.
        /// </summary>
        public static void SetEquipCount(GameMsg_S2C_TShow_RequestClothCountRes msg)
        {
            if (msg != null && msg.m_nResult == ETShowRequestClothCountRes.ETShowRequestClothCountRes_Success)
            {
                m_nOurEquipCount = msg.m_nOurCount;
                m_nEnemyEquipCount = msg.m_nEnemyCount;
            }
        }

        /// <summary>
        /// The start of a stage as DateTime ticks, known once a stage update named it as the next
        /// stage; 0 when not known.
        /// </summary>
        public static long GetStageTimeTick(CatWalkTimeStage stage)
        {
            long ticks;
            if (m_StageTimeTicks.TryGetValue(stage, out ticks))
            {
                return ticks;
            }
            return 0;
        }

        public static bool IsFighting
        {
            get { return m_isFighting; }
            set 
            {
                m_isFighting = value;
            }
        }
        public static long ClientTimeTicks
        {
            get { return m_nClientTimeTicks; }
        }
        public static long ServerTimeTicks
        {
            get { return m_nServerTimeTicks; }
        }    
        public static uint SignUpResA
        {
            get { return m_nSignUpResA; }
        }
        public static uint SignUpResB
        {
            get { return m_nSignUpResB; }
        }
        public static uint SignUpResC
        {
            get { return m_nSignUpResC; }
        }
        public static CatWalkTimeStage TimeStage
        {
            get { return m_CatWalkTimeStage; }
            set { m_CatWalkTimeStage = value; }
        }
        public static short Season
        {
            get { return m_nSeason; }
        }
        public static byte Period
        {
            get { return m_nPeriod; }
        }
        public static string StrTitle
        {
            get { return m_strTitle; }
        }
        public static byte ClothType
        {
            get { return m_nClothAttr; }
        }
        /// <summary>
        /// Returns local time one second ahead. Because it is stored as the client stamp, the
        /// countdown ends one second after the gap the server reported.
        /// </summary>
        public static long LocalTime
        {
            get { return DateTime.Now.Ticks + new TimeSpan(0, 0, 1).Ticks; }
        }
        public static long NextStageTimeTicks
        {
            get { return m_nNextStageTimeTicks; }
        }

        /// <summary>
        /// Values with no case fall through to None. The server's fighting stage becomes one of two
        /// client stages: PKing when the flag is set, BackstagePhoto otherwise.
        /// </summary>
        public static CatWalkTimeStage ChangeServerStageToClientStage(ETShowStage eStage, bool isFighting)
        {
            switch (eStage)
            {
                case ETShowStage.ETShowStage_None:
                    return CatWalkTimeStage.None;
                case ETShowStage.ETShowStage_SigningUp:
                    return CatWalkTimeStage.SigningUp;
                case ETShowStage.ETShowStage_Preparing:
                    return CatWalkTimeStage.BackstageNormal;
                case ETShowStage.ETShowStage_WaitingStart:
                    return CatWalkTimeStage.BackstageLock;
                case ETShowStage.ETShowStage_Fighting:
                    if (isFighting)
                    {
                        return CatWalkTimeStage.PKing;
                    }
                    else
                    {
                        return CatWalkTimeStage.BackstagePhoto;
                    }
                case ETShowStage.ETShowStage_End:
                    return CatWalkTimeStage.End;

            }
            return CatWalkTimeStage.None;
        }

        /// <summary>
        /// Stores the event's settings, then runs UpdateCatWalkStage, so the stage, ticks and
        /// countdown are all set in one call.
        /// </summary>
        public static void InitCatWalkInfo(uint nNextTimePos, uint nServerTime, short nSeasonID, byte nPeriod,
                                                            CatWalkTimeStage eStage, string strTitle, byte nClothAttrType, uint nSignUpResA, uint nSignUpResB, uint nSignUpResC, bool isAlreadySignUp)
        {
            m_nSeason = nSeasonID;
            m_nPeriod = nPeriod;
            m_nClothAttr = nClothAttrType;
            m_strTitle = strTitle;
            m_nSignUpResA = nSignUpResA;
            m_nSignUpResB = nSignUpResB;
            m_nSignUpResC = nSignUpResC;
            m_hasSignUp = isAlreadySignUp;
            UpdateCatWalkStage(eStage, nNextTimePos, nServerTime);
        }
        /// <summary>
        /// Records the stage and both clocks. Server seconds go through
        /// CommonFunc.ConvertSecondToDateTime, while the client stamp comes from LocalTime. Elapsed
        /// time is later measured on the local clock alone, so an offset between client and server
        /// clocks does not shift the countdown.
        /// </summary>
        public static void UpdateCatWalkStage(CatWalkTimeStage nState, uint nTimePos, uint nServerTime)
        {
            m_CatWalkTimeStage = nState;
            m_nNextStageTimeTicks = CommonFunc.ConvertSecondToDateTime(nTimePos).Ticks;
            m_nClientTimeTicks = LocalTime;
            m_nServerTimeTicks = CommonFunc.ConvertSecondToDateTime(nServerTime).Ticks;
            if (nState != CatWalkTimeStage.None && !m_StageTimeTicks.ContainsKey(nState))
            {
                m_StageTimeTicks[nState] = m_nServerTimeTicks;
            }
            // Relies on the stage enum's declared order: only stages before End get a next-stage
            // entry, set from the next time position.
            if (nState < CatWalkTimeStage.End)
            {
                m_StageTimeTicks[NextStage(nState)] = m_nNextStageTimeTicks;
            }
            BeginTimeCountDown();
        }

        public static void ReleaseCatWalkData()
        {
            m_nNextStageTimeTicks = 0;
            m_nClientTimeTicks = 0;
            m_nServerTimeTicks = 0;
            m_CatWalkTimeStage = CatWalkTimeStage.None;
            m_nSignUpResA = 0;
            m_nSignUpResB = 0;
            m_nSignUpResC = 0;
            m_strTitle = null;
            m_nSeason = 0;
            m_nPeriod = 0;
            m_nClothAttr = 0;
            m_hasSignUp = false;
            m_hasEnemy = false;
            m_strEnemyName = string.Empty;
            m_nOurEquipCount = 0;
            m_nEnemyEquipCount = 0;
            m_StageTimeTicks.Clear();
            m_isFighting = true;
            m_nRunTime = 0.0f;
            m_nStageTime = 0.0f;
            m_isRunCountDown = false;
            m_isNeedWaitMsg = false;
        }
        /// <summary>
        /// The timetable row after a stage; the photo backstage runs alongside the fight, so both
        /// are followed by End.
        /// </summary>
        private static CatWalkTimeStage NextStage(CatWalkTimeStage stage)
        {
            if (stage == CatWalkTimeStage.Fighting || stage == CatWalkTimeStage.BackstagePhoto)
            {
                return CatWalkTimeStage.End;
            }
            // Any other stage steps to the next enum value, so the enum values must stay
            // consecutive in timetable order.
            return (CatWalkTimeStage)((byte)stage + 1);
        }

        /// <summary>
        /// None stops the countdown. Any other stage restarts it with the gap from server time to
        /// the next stage and turns the one-time wait broadcast back on.
        /// </summary>
        private static void BeginTimeCountDown()
        {
            if (m_CatWalkTimeStage == CatWalkTimeStage.None)
            {
                m_isRunCountDown = false;
            }
            else
            {
                m_isRunCountDown = true;
                m_nRunTime = 0;
                m_nStageTime = (float)new TimeSpan(m_nNextStageTimeTicks - m_nServerTimeTicks).TotalSeconds;
                m_isNeedWaitMsg = true;
            }
        }
        /// <summary>
        /// Example: the next stage is 30 s after server time and the client stamp is local now + 1
        /// s. Twelve seconds later, 11 s have elapsed and m_nRunTime is 19, which is at most 20, so
        /// the wait message is broadcast once. At 31 s it reaches 0, stage info is requested and
        /// the countdown stops.
        /// </summary>
        public static void UpdateCatWalk()
        {
            if (!m_isRunCountDown)
            {
                return;
            }
            m_nRunTime = m_nStageTime - (float)new TimeSpan(DateTime.Now.Ticks - m_nClientTimeTicks).TotalSeconds;
            if (m_isNeedWaitMsg && m_nRunTime <= 20)
            {
                Messenger.Broadcast("CATWALK_WAIT_TIMESTAGE", MessengerMode.DONT_REQUIRE_LISTENER);
                m_isNeedWaitMsg = false;
            }
            if (m_nRunTime <= 0)
            {
                // The request goes out only once, because clearing m_isRunCountDown below stops
                // further sends until UpdateCatWalkStage or InitCatWalkInfo restarts the
                // countdown.
                GameMsg_C2S_TShow_GetStageInfo msg = new GameMsg_C2S_TShow_GetStageInfo();
                NetworkMgr.SendMsg(msg);

                MsgWaitMgr.StartWaiting(GameMsgType.S2C_CatWalk_GetStageInfo_Resonpose);

                m_isRunCountDown = false;
            }
        }
    }
}
