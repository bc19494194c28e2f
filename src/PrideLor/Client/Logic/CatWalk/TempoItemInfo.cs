/*
 * Represents one timed input cue in the catwalk tempo mode, driven by a shared clock value.
 * OnUpdate moves it from Waitting to Running at its begin time and to Finish at its end time.
 * ClickItem records one press while it is Running. Each change is reported, with the cue's index,
 * to the CatWalkStageTempoModeManage passed to InitTempoItemInfo, and Reset returns the cue to
 * Waitting for reuse.
 */
using UnityEngine;
using PrideLor.Client.Logic.CatWalk;

namespace PrideLor.Client.Logic.CatWalk
{
    public class TempoItemInfo
    {
        private int m_nIndex;
        private float m_nBeginTime;
        private float m_nEndTime;
        private TempoItemType m_eType;
        private bool m_isMask = false;

        private TempItemState m_eTempoState = TempItemState.Waitting;
        private TempoClickState m_eClickState = TempoClickState.None;
        private CatWalkStageTempoModeManage m_CatWalkStageInfo;
        #region property
        public TempoItemType ItemType
        {
            get { return m_eType; }
        }
        public TempItemState ItemState
        {
            get { return m_eTempoState; }
        }
        public TempoClickState ClickState
        {
            get { return m_eClickState; }
        }

        public bool IsMask
        {
            get { return m_isMask; }
        }
        #endregion

        #region public function
        public void InitTempoItemInfo(int nIndex, float nBeginTime, float nEndTime, TempoItemType tit, CatWalkStageTempoModeManage si)
        {
            m_nIndex = nIndex;
            m_nBeginTime = nBeginTime;
            m_nEndTime = nEndTime;
            m_eType = tit;
            m_CatWalkStageInfo = si;
            Reset();
        }
        public void Reset()
        {
            m_eTempoState = TempItemState.Waitting;
            m_eClickState = TempoClickState.None;
        }
        public void SetIsMask(bool isMask)
        {
            m_isMask = isMask;
        }
        /// <summary>
        /// Only the first press in the Running window counts: a matching type scores Click and any
        /// other type scores Miss. Later presses, or presses outside the window, are ignored and
        /// not reported.
        /// </summary>
        public void ClickItem(TempoItemType clickType)
        {
            if (m_eTempoState == TempItemState.Running && m_eClickState == TempoClickState.None)
            {
                if (clickType == m_eType)
                {
                    m_eClickState = TempoClickState.Click;
                }
                else
                {
                    m_eClickState = TempoClickState.Miss;
                }
                m_CatWalkStageInfo.CallBack_Click(m_nIndex);
            }
        }
        /// <summary>
        /// Takes one state step per call. If the clock jumps past both begin and end, the cue
        /// starts on this call and finishes on the next. An unpressed cue ends as Miss, and Finish
        /// stays until Reset.
        /// </summary>
        public void OnUpdate(float nTimeCount)
        {
            switch(m_eTempoState)
            {
                case TempItemState.Waitting:
                    if (nTimeCount >= m_nBeginTime)
                    {
                        m_eTempoState = TempItemState.Running;
                        m_CatWalkStageInfo.CallBack_Begin(m_nIndex);
                    }
                    break;
                case TempItemState.Running:
                    if (nTimeCount >= m_nEndTime)
                    {
                        m_eTempoState = TempItemState.Finish;
                        if (m_eClickState == TempoClickState.None)
                        {
                            m_eClickState = TempoClickState.Miss;
                        }

                        m_CatWalkStageInfo.CallBack_End(m_nIndex, m_eClickState);
                    }
                    break;
                default:
                    return;
            }
        }

        #endregion
    }
}
