using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Logic.CatWalk
{
    /// <summary>
    /// The catwalk tempo mode: LineCount lines of ItemCount prompts, one prompt per beat. Prompt k
    /// runs from beat k to beat k + 1 of the timer; a click of the right side while it runs counts.
    /// The cursor that the screen moves covers one item spacing per beat (Speed).
    /// </summary>
    public class CatWalkStageTempoModeManage : InstanceBase<CatWalkStageTempoModeManage>
    {
        private const int ITEM_COUNT = 8;
        private const int LINE_COUNT = 3;

        private List<TempoItemInfo> m_listItem = new List<TempoItemInfo>();
        private float m_fUnitTime = 0.5f;
        private float m_fSpeed = 0f;
        private float m_fTimeCount = 0f;
        private bool m_bPlaying = false;

        public Action<int> CallBackBegin = null;
        public Action<int> CallBackClick = null;
        public Action CallBackGroupEnd = null;

        public int ItemCount
        {
            get { return ITEM_COUNT; }
        }

        public int LineCount
        {
            get { return LINE_COUNT; }
        }

        /// <summary>Seconds per beat.</summary>
        public float UnitTime
        {
            get { return m_fUnitTime; }
        }

        /// <summary>Cursor units per second.</summary>
        public float Speed
        {
            get { return m_fSpeed; }
        }

        /// <summary>
        /// Builds the prompts for <paramref name="nBeatsPerMinute"/> and the screen's item spacing.
        /// </summary>
        public void InitCatWalkStageInfo(int nBeatsPerMinute, float nItemSpace)
        {
            if (nBeatsPerMinute > 0)
            {
                m_fUnitTime = 60f / nBeatsPerMinute;
            }
            m_fSpeed = nItemSpace / m_fUnitTime;
            m_listItem.Clear();
            int count = ITEM_COUNT * LINE_COUNT;
            for (int i = 0; i < count; i++)
            {
                TempoItemInfo info = new TempoItemInfo();
                info.InitTempoItemInfo(i, i * m_fUnitTime, (i + 1) * m_fUnitTime, RandomType(), this);
                m_listItem.Add(info);
            }
            m_fTimeCount = 0f;
            m_bPlaying = false;
        }

        /// <summary>
        /// New sides for the next round; the timer stops until PlayTimer.
        /// </summary>
        public void ResetToNextTime()
        {
            for (int i = 0; i < m_listItem.Count; i++)
            {
                m_listItem[i].InitTempoItemInfo(i, i * m_fUnitTime, (i + 1) * m_fUnitTime, RandomType(), this);
            }
            m_fTimeCount = 0f;
            m_bPlaying = false;
        }

        public void PlayTimer()
        {
            m_fTimeCount = 0f;
            m_bPlaying = true;
        }

        public TempoItemInfo GetTempoItemInfo(int nIndex)
        {
            if (nIndex >= 0 && nIndex < m_listItem.Count)
            {
                return m_listItem[nIndex];
            }
            return null;
        }

        public void OnUpdate()
        {
            if (!m_bPlaying)
            {
                return;
            }
            m_fTimeCount += Time.deltaTime;
            for (int i = 0; i < m_listItem.Count; i++)
            {
                m_listItem[i].OnUpdate(m_fTimeCount);
            }
            if (m_listItem.Count == 0 || m_listItem[m_listItem.Count - 1].ItemState == TempItemState.Finish)
            {
                m_bPlaying = false;
            }
        }

        /// <summary>
        /// The click goes to the prompt that is running.
        /// </summary>
        public void ClickItem(TempoItemType clickType)
        {
            for (int i = 0; i < m_listItem.Count; i++)
            {
                if (m_listItem[i].ItemState == TempItemState.Running)
                {
                    m_listItem[i].ClickItem(clickType);
                    return;
                }
            }
        }

        public void CallBack_Begin(int nIndex)
        {
            if (CallBackBegin != null)
            {
                CallBackBegin(nIndex);
            }
        }

        /// <summary>
        /// A click is reported at once.
        /// </summary>
        public void CallBack_Click(int nIndex)
        {
            if (CallBackClick != null)
            {
                CallBackClick(nIndex);
            }
        }

        /// <summary>
        /// A prompt that ends unclicked is reported as its miss; the last prompt of a line ends the line.
        /// </summary>
        public void CallBack_End(int nIndex, TempoClickState clickState)
        {
            if (clickState != TempoClickState.Click && CallBackClick != null)
            {
                CallBackClick(nIndex);
            }
            if ((nIndex + 1) % ITEM_COUNT == 0 && CallBackGroupEnd != null)
            {
                CallBackGroupEnd();
            }
        }

        public void ReleaseCatWalkStageInfo()
        {
            m_listItem.Clear();
            m_fTimeCount = 0f;
            m_bPlaying = false;
            CallBackBegin = null;
            CallBackClick = null;
            CallBackGroupEnd = null;
        }

        private static TempoItemType RandomType()
        {
            return UnityEngine.Random.Range(0, 2) == 0 ? TempoItemType.left : TempoItemType.right;
        }
    }
}
