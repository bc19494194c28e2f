/*
 * Builds and animates a grid of 48 tempo items in rows of 8, in one of two set-ups chosen at init:
 * infinite mode, or mask mode, where each row masks one more beat than the row above. Play starts
 * a timer in Update that marks items clicked one per interval. After each full row it either
 * scrolls the grid up a row with a tween or, in mask mode after the sixth row, stops. ResetAllItem
 * returns items, grid position, counters and animations to the start, and ReleaseMode drops the
 * items. InitModeInfinite or InitModeMask must run before the other calls, since they fill the
 * item list.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network.SystemSetting;

//////////////////////////////////////////////////////////////////////////
/// 引导界面接口
//////////////////////////////////////////////////////////////////////////
public class GuideCatWalkUI_Mode : MonoBehaviour
{
    [SerializeField,SetProperty("光标位置动画")]
    private TweenPosition m_tweenCursor;
    [SerializeField,SetProperty("上一个节拍")]
    private CatWalkTempoItem m_preItem;
    [SerializeField,SetProperty("界面发光动画")]
    private TweenAlpha m_tweenScreenLight;
    [SerializeField,SetProperty("节拍条")]
    private UISimpleGrid m_simpleGrid;
    [SerializeField,SetProperty("节拍条位移")]
    private TweenPosition m_tweenGrid;
    [SerializeField,SetProperty("节拍移动行间距")]
    private float m_nLineSpace;
    [SerializeField,SetProperty("节拍间隔时间")]
    private float m_nClickTimeSpace;

    private List<CatWalkTempoItem> m_listItem = new List<CatWalkTempoItem>();
    private byte[] m_arrTempo = {1,2,1,1,2,1,2,2};
    private bool m_isMask;
    private bool m_isInfinite;
    private bool m_isPlaying;
    private float m_nCurTime;
    private int m_nCurItemIndex;
    private int m_nCurLineIndex;
    private byte[] m_arrMaskIndex = { 5, 3, 6, 7, 2, 0 };
    private Vector3 m_v3GridDefault = Vector3.zero;

    public void InitModeInfinite()
    {
        InitMode(false, true);
    }

    public void InitModeMask()
    {
        InitMode(true, false);
    }

    private void InitMode(bool isMask, bool isInfinite)
    {
        // 屏幕光圈动画根据屏幕大小动态缩放
        m_tweenScreenLight.transform.localScale = new Vector3(Screen.width, Screen.height, 1);

        // The grid's starting position is kept so ResetAllItem can return to it.
        m_v3GridDefault = m_tweenGrid.transform.localPosition;
        m_isMask = isMask;
        m_isInfinite = isInfinite;
        int nCount = 48;
        CreateAllItem(nCount);
    }

    // 创建所有item
    private void CreateAllItem(int nCount)
    {
        int nLine = 0;
        int i = 0;
        int nTempoIndex = 0;
        for (; i < nCount; ++i)
        {
            GameObject newObj = Instantiate(m_preItem.gameObject) as GameObject;
            if (newObj != null)
            {
                newObj.name = i.ToString();
                CatWalkTempoItem gtItem = newObj.GetComponent<CatWalkTempoItem>();
                if (gtItem != null)
                {
                    // Every 8 items the row position wraps to 0 and the line count goes up, so 48
                    // items give rows 0 to 5.
                    if (nTempoIndex >= m_arrTempo.Length)
                    {
                        nTempoIndex = 0;
                        ++nLine;
                    }
                    TempoItemType tempoType = (TempoItemType)m_arrTempo[nTempoIndex];
                    bool isShowMask = false;
                    if (m_isMask)
                    {
                        // Row n masks the positions listed in m_arrMaskIndex[0..n], so each row
                        // adds one masked position; e.g. row 2 (items 16 to 23) masks positions 5,
                        // 3 and 6, that is items 21, 19 and 22. The row reaches at most 5, the
                        // last index of m_arrMaskIndex, while the count stays at 48.
                        for (int j = nLine; j >= 0; --j)
                        {
                            if (nTempoIndex == m_arrMaskIndex[j])
                            {
                                isShowMask = true;
                                break;
                            }
                        }
                    }
                    gtItem.InitItem(tempoType, isShowMask);
                    m_simpleGrid.AddItemToGrid(newObj);
                    m_listItem.Add(gtItem);
                }
                else
                {
                    Debug.LogError("GuideCatWalkUI_Mode CreateAllItem, gtItem can not be null.");
                }
            }
            else
            {
                Debug.LogError("GuideCatWalkUI_Mode CreateAllItem, newObj can not be null.");
            }
            // Advances even when creation fails, so later items keep their row positions.
            ++nTempoIndex;
        }
    }

    // 重置所有item
    public void ResetAllItem()
    {
        for (int i = 0; i < m_listItem.Count; ++i)
        {
            m_listItem[i].Reset();
        }

        m_nCurTime = 0f;

        Vector3 v3NewPos = m_v3GridDefault;
        if (m_isInfinite)
        {
            // In infinite mode the grid is offset by the first listed item's height so that item
            // sits at the grid's default height; this reads m_listItem[0], so the list must not be
            // empty.
            v3NewPos.y += (0f - m_listItem[0].transform.localPosition.y);
            m_tweenGrid.transform.localPosition = v3NewPos;
        }

        m_tweenGrid.transform.localPosition = v3NewPos;
        m_nCurTime = 0f;
        m_nCurItemIndex = 0;
        m_nCurLineIndex = 0;
        m_tweenCursor.Reset();
        StopScreenLight();
    }

    // 移动到下一行
    private void PlayJumpNextLine()
    {
        Vector3 v3Pos = m_tweenGrid.transform.localPosition;
        m_tweenGrid.from = v3Pos;
        // Scrolls the grid up by one row spacing from wherever it currently is.
        m_tweenGrid.to = v3Pos + Vector3.up * m_nLineSpace;
        m_tweenGrid.Reset();
        m_tweenGrid.Play(true);

        ++m_nCurLineIndex;
        m_tweenCursor.Reset();
        m_tweenCursor.Play(true);
        // Resets the first 16 items in list order; the list must hold at least 16.
        List<CatWalkTempoItem> listLineItem = m_listItem.GetRange(0, 16);
        for (int i = 0; i < listLineItem.Count; ++i)
        {
            listLineItem[i].Reset();
        }
    }

    /// 移动到下一行的时候，节拍条上移一行，因此需要将最上一行移动到最下一行,即将节拍条队列的前8个节拍添加到最后8个节拍之后
    private void JumpNextLineFinish()
    {
        // Only infinite mode recycles rows, and only once at least two line jumps have happened.
        if (m_isInfinite && m_nCurLineIndex >= 2)
        {
            List<CatWalkTempoItem> listLineItem = m_listItem.GetRange(0, 8);
            for (int i = 0; i < listLineItem.Count; ++i)
            {
                listLineItem[i].Reset();
                m_simpleGrid.AddItemToGrid(listLineItem[i].gameObject);
                listLineItem[i].transform.localScale = Vector3.one;
                m_listItem.Remove(listLineItem[i]);
            }

            m_listItem.AddRange(listLineItem);
            // Keeps the index on the same item after the front 8 move to the back, e.g. index 24
            // becomes 16.
            m_nCurItemIndex -= 8;
        }
    }

    // 开始引导
    public void Play()
    {
        m_isPlaying = true;
        PlayCursor(false);
        PlayScreenLight();
    }

    // 结束引导
    public void Stop()
    {
        m_isPlaying = false;
        StopCursor();
        StopScreenLight();
    }

    // 播放光标动画
    public void PlayCursor(bool isLoop)
    {
        m_tweenCursor.enabled = true;
        m_tweenCursor.style = isLoop ? UITweener.Style.Loop : UITweener.Style.Once;
        m_tweenCursor.Reset();
        m_tweenCursor.Play(true);
    }

    // 停止光标动画
    public void StopCursor()
    {
        m_tweenCursor.enabled = false;
    }

    // 播放屏幕闪光
    public void PlayScreenLight()
    {
        m_tweenScreenLight.enabled = true;
        m_tweenScreenLight.Reset();
        m_tweenScreenLight.Play(true);
    }

    // 停止屏幕闪光
    public void StopScreenLight()
    {
        m_tweenScreenLight.Reset();
        m_tweenScreenLight.enabled = false;
    }

    // 更新
    void Update()
    {
        if (!m_isPlaying)
        {
            return;
        }

        if (m_nCurItemIndex >= m_listItem.Count)
        {
            m_isPlaying = false;
            return;
        }

        // At most one item is clicked per frame; subtracting the interval keeps the leftover time,
        // so a long frame delays later clicks instead of losing them.
        if (m_nCurTime > m_nClickTimeSpace)
        {
            m_listItem[m_nCurItemIndex].SetItemState(TempoClickState.Click);
            ++m_nCurItemIndex;
            m_nCurTime -= m_nClickTimeSpace;
            // True after items 8, 16, 24 and so on. In mask mode the line index reaches 5 after
            // five jumps, so the 48th item stops playback instead of jumping.
            if ((m_nCurItemIndex > 7) && (m_nCurItemIndex % 8 == 0))
            {
                if (!m_isInfinite && m_nCurLineIndex == 5)  // 面具模式只有6行
                {
                    Stop();
                }
                else
                {
                    PlayJumpNextLine();
                }
            }
        }

        m_nCurTime += Time.deltaTime;
    }

    // 释放引用
    public void ReleaseMode()
    {
        for (int i = 0; i < m_listItem.Count; ++i)
        {
            // Destroys the CatWalkTempoItem components held in the list, then has the grid destroy
            // its items.
            Destroy(m_listItem[i]);
        }

        m_simpleGrid.DestoryItems();
    }
}
