/*
 * Drives the horizontally paged stage map. InitStagePageList builds one page item per page from
 * LanternData, jumps the panel to the page that holds the given stage, and places the
 * current-stage marker. Page changes go through MoveByPage, which clamps the target and springs
 * the panel while a blocking collider is shown. It ends in FinishMove, which updates the arrow
 * buttons and the best-stage marker and runs any pending stage move. After a stage result,
 * ShowStageEffect stores the next stage, FinishShowStar pages to it if needed, and ClickStageItem
 * springs the marker there before ActivateStage is called by name. m_CurPage, m_NextStage,
 * m_AutoStart and m_HasEffect carry state between these steps.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Lantern;

public class LanternZone_StagePageList : MonoBehaviour {
    [SerializeField]
    private LanternZoneUI_Control           m_Control;
    [SerializeField]
    private UIDraggablePanel                m_Panel;
    [SerializeField]
    private UISimpleGrid                    m_Grid;
    [SerializeField]
    private GameObject                      m_Prefab;
    [SerializeField]
    private Transform                       m_CurStagePoint; 
    [SerializeField]
    private Transform                       m_TransformBestStage;
    [SerializeField]
    private ParticleSystem                  m_ParticleClickEffect;
    [SerializeField]
    private UIImageButton                   m_BtnLeft;
    [SerializeField]
    private UIImageButton                   m_BtnRight;
    [SerializeField]
    private BoxCollider                     m_Block;
    /// <summary>
    /// Number of stages per page, passed to LanternData when the page list is built.
    /// </summary>
    [SerializeField]
    private int                             m_MaxPerPage = 6;
    /// <summary>
    /// Index of the page the panel shows or is springing to. MoveByPage sets it before the spring
    /// ends.
    /// </summary>
    private          int                    m_CurPage;
    /// <summary>
    /// Number of pages. MoveByPage clamps targets to the range 0 to m_MaxPage - 1.
    /// </summary>
    private          int                    m_MaxPage;
    private          SpringPanel            m_SpringPanel;
    private          DragpanelItemCache<LanternZone_StagePageItem>      m_ItemCache;
    /// <summary>
    /// Stage the marker moves to after the star effect. ActivateStage resets it to 0.
    /// </summary>
    private          byte                   m_NextStage;
    private          bool                   m_AutoStart;
    /// <summary>
    /// Set when FinishShowStar has to change page first, so that FinishMove continues with
    /// MoveToNextStage once the page spring ends.
    /// </summary>
    private          bool                   m_HasEffect;
    /// <summary>
    /// True while the click particle plays. Update polls this flag and requests stage info once the
    /// effect stops.
    /// </summary>
    private          bool                   m_IsPlayingClickEffect;

	/// <summary>
    /// 初始化关卡页码
    /// </summary>
    public void InitStagePageList(byte curStage, LanternZoneWndParam param)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<LanternZone_StagePageItem>(m_Prefab, m_Grid);
        }
        m_ItemCache.ResetCache();

        // Pages come from LanternData, grouped by m_MaxPerPage. One page item is occupied and
        // filled for each page.
        List<LanternZoneStagePageInfo> pageInfoList = LanternData.GetLanternStagePageList(m_MaxPerPage);
        for (int i = 0; i < pageInfoList.Count; ++i)
        {
            LanternZone_StagePageItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.SetPageInfo(pageInfoList[i], this, param);
            }
        }

        m_CurPage = 0;
        m_MaxPage = pageInfoList.Count;

        // Page that holds curStage. The panel offset is minus that page index times the cell
        // width; for example, page 2 with a cell width of 1000 gives x = -2000.
        int closeStageCurPage = LanternData.GetCurZoneStagePageByIndex(curStage);
        Vector3 position = new Vector3(-m_Grid.CellWidth * closeStageCurPage, 0, 0);
        // The panel is reset before the relative move, so the offset is measured from the first
        // page.
        m_Panel.ResetPosition();
        m_Panel.MoveRelative(position, true);
        // No spring runs here, unlike in MoveByPage. m_CurPage is set directly and FinishMove is
        // called at once, so the arrows and the best-stage marker match the page shown.
        m_CurPage = closeStageCurPage;
        FinishMove();
        SetCurStagePoint(curStage, closeStageCurPage);
    }

    /// <summary>
    /// 释放图片
    /// </summary>
    public void ReleaseBackgrounds()
    {
        // Releases the background of every page. It relies on InitStagePageList having created the
        // cache.
        List<LanternZone_StagePageItem> itemList = m_ItemCache.ItemList;
        for (int i = 0; i < itemList.Count; ++i)
        {
            itemList[i].ReleaseBackground();
        }
    }

    /// <summary>
    /// 开始星星特效
    /// </summary>
    public void ShowStageEffect(byte stars, byte curStage, byte nextStage, bool autoStart)
    {
        m_NextStage = nextStage;
        m_AutoStart = autoStart;
        // Only the current page is searched. If curStage is on another page, no star effect plays,
        // but m_NextStage and m_AutoStart are still stored for FinishShowStar.
        LanternZone_StageItem stageItem = m_ItemCache.ItemList[m_CurPage].GetCurStageItemByIndex(curStage);
        if (stageItem != null)
        {
            stageItem.ShowStar(stars);
        }
    }

    /// <summary>
    /// 结束显示星星特效
    /// </summary>
    public void FinishShowStar()
    {
        // If the next stage is on the page shown, the marker moves at once. Otherwise m_HasEffect
        // defers MoveToNextStage until FinishMove runs after the page spring.
        int curStagePage = LanternData.GetCurZoneStagePageByIndex(m_NextStage);
        if (curStagePage == m_CurPage)
        {
            MoveToNextStage();
        }
        else
        {
            m_HasEffect = true;
            MoveByPage(curStagePage);
        }
    }

    /// <summary>
    /// 自动模拟到下一关点击消息
    /// </summary>
    public void MoveToNextStage()
    {
        // ActivateStage is the method called on this object by name. It is called either when the
        // marker's spring arrives or at once, when the stage is already chosen.
        ClickStageItem(m_NextStage, "ActivateStage");
    }

    /// <summary>
    /// 点击关卡
    /// </summary>
    public void ClickStageItem(byte index, string function)
    {
        // When index is already chosen, the marker stays where it is and the named method is sent
        // immediately. Otherwise the choice is recorded in LanternData, and the marker is moved
        // under the current page and sprung to the stage's position. The spring calls the named
        // method on this object when it finishes.
        if (LanternData.m_ChoosedStage != index)
        {
            LanternData.m_ChoosedStage = index;
            m_CurStagePoint.parent = m_ItemCache.ItemList[m_CurPage].transform;
            m_CurStagePoint.localScale = Vector3.one;
            // The target is looked up on the current page only. A stage that is not on this page
            // yields Vector3.zero.
            Vector3 pos = m_ItemCache.ItemList[m_CurPage].GetCurStagePosByIndex(index);
            SpringPosition springPos = SpringPosition.Begin(m_CurStagePoint.gameObject, pos, 10);
            // ignoreTimeScale keeps the spring moving even when the game's time scale is changed
            // or zero.
            springPos.ignoreTimeScale = true;
            springPos.eventReceiver = this.gameObject;
            springPos.callWhenFinished = function;
        }
        else
        {
            gameObject.SendMessage(function, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// 激活关卡
    /// </summary>
    public void ActivateStage()
    {
        LanternZone_StageItem stageItem = m_ItemCache.ItemList[m_CurPage].GetCurStageItemByIndex(m_NextStage);
        if (stageItem != null)
        {
            stageItem.ActivateStage(m_AutoStart);
        }
        // Cleared after use, so a later call does not reuse the previous stage or auto-start flag.
        m_NextStage = 0;
        m_AutoStart = false;
    }

    /// <summary>
    /// 请求关卡信息
    /// </summary>
    public void RequestStageInfo()
    {
        AfterClickStageItem();
    }

    private void AfterClickStageItem()
    {
        // Starts the click particle. The stage-info request to m_Control is made in Update, only
        // after the particle has finished playing.
        m_ParticleClickEffect.Play();
        m_IsPlayingClickEffect = true;
    }

    private void Update()
    {
        // Polled every frame. Once the particle is no longer playing, the flag is cleared before
        // the request, so m_Control is asked once per click.
        if (m_IsPlayingClickEffect)
        {
            if (!m_ParticleClickEffect.isPlaying)
            {
                m_ParticleClickEffect.Stop();
                m_IsPlayingClickEffect = false;
                m_Control.RequestStageInfo();
            }
        }
    }

    private void SetCurStagePoint(byte curStage, int curPage)
    {
        // A stage index that LanternData does not accept falls back to the first stage of the
        // current zone. This assumes m_CurZoneInfo and its stage list are not empty.
        if (!LanternData.CheckLanternStageByIndex(curStage))
        {
            curStage = LanternData.m_CurZoneInfo.m_StageList[0].m_StageIndex;
        }
        m_CurStagePoint.parent = m_ItemCache.ItemList[curPage].transform;
        m_CurStagePoint.localScale = Vector3.one;
        m_CurStagePoint.localPosition = m_ItemCache.ItemList[curPage].GetCurStagePosByIndex(curStage);
        // Recording the stage as chosen means a later ClickStageItem on the same stage skips the
        // spring and calls its method directly.
        LanternData.m_ChoosedStage = curStage;
    }

    private void SetBestStageEffect(int curPage)
    {
        byte bestStage = LanternData.m_MyBestStage;
        LanternZone_StageItem item = m_ItemCache.ItemList[curPage].GetCurStageItemByIndex(bestStage);
        // The best-stage marker is shown only in main plot mode and only when the best stage lies
        // on the given page. Otherwise it is moved under the panel at the origin and hidden.
        if (item != null && LanternData.m_IsChooseMainPlot)
        {
            m_TransformBestStage.gameObject.SetActive(true);
            m_TransformBestStage.parent = m_ItemCache.ItemList[curPage].transform;
            m_TransformBestStage.localScale = Vector3.one;
            m_TransformBestStage.localPosition = m_ItemCache.ItemList[curPage].GetCurStagePosByIndex(bestStage);
        }
        else
        {
            m_TransformBestStage.parent = m_Panel.transform;
            m_TransformBestStage.localScale = Vector3.one;
            m_TransformBestStage.localPosition = Vector3.zero;
            m_TransformBestStage.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 移动到指定页
    /// </summary>
    private void MoveByPage(int page)
    {
        // Clamps the page to the range 0 to m_MaxPage - 1; for example, with 4 pages a request for
        // page 5 becomes page 3.
        if (page < 0)
        {
            page = 0;
        }
        if (page >= m_MaxPage)
        {
            page = m_MaxPage - 1;
        }
        if (page != m_CurPage)
        {
            // The blocking collider stays active while the panel springs and is hidden again in
            // FinishMove. m_CurPage is updated immediately, before the spring ends.
            m_Block.gameObject.SetActive(true);
            Vector3 position = new Vector3(-m_Grid.CellWidth * page, 0, 0);
            m_SpringPanel = SpringPanel.Begin(m_Panel.gameObject, position, 10);
            m_SpringPanel.onFinished = FinishMove;
            m_CurPage = page;
        }
        else
        {
            // The target is the current page, so no spring runs. FinishMove is called
            // synchronously, and a pending stage move still continues.
            FinishMove();
        }
    }

    private void FinishMove()
    {
        m_Block.gameObject.SetActive(false);
        // The left arrow shows only above page 0 and the right arrow only below the last page; for
        // example, with 3 pages at page 2, only the left arrow is active.
        m_BtnLeft.gameObject.SetActive(0 < m_CurPage);
        m_BtnRight.gameObject.SetActive(m_MaxPage - 1 > m_CurPage);
        // A stage move deferred by FinishShowStar runs here, after the page change has finished.
        if (m_HasEffect)
        {
            m_HasEffect = false;
            MoveToNextStage();
        }
        SetBestStageEffect(m_CurPage);
    }

    /// <summary>
    /// The arrow buttons step one page at a time. MoveByPage clamps the target at either end.
    /// </summary>
    private void OnClickLeftBtn()
    {
        MoveByPage(m_CurPage - 1);
    }

 	private void OnClickRightBtn()
    {
        MoveByPage(m_CurPage + 1);
    }
}
