/*
 * Drives the lantern section panel in one of two modes. In main-plot mode it shows zone
 * checkboxes, gated by activation and the player's fashion value, plus left/right buttons that
 * move the scene camera between directions 1 and 3. In the other mode it shows a paged list of
 * zone entries, with a picture list on the first page. Paging and camera moves both raise a
 * blocking object and start a fade or camera tween on the current LanternScene. A callback then
 * rebuilds the list or the buttons and drops the block. RequestItem slices
 * LanternData.m_InstanceZoneList into one page, and InitList then sets the page buttons and ends
 * the fade.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

public class LanternSection : MonoBehaviour
{
    [SerializeField]
    private LanternControl m_Control;
    [SerializeField]
    private LanternSectionList m_SectionList;
    [SerializeField]
    private UIImageButton m_BtnPageDown;
    [SerializeField]
    private UIImageButton m_BtnPageUp;
    [SerializeField]
    private UIImageButton m_BtnLeft;
    [SerializeField]
    private UIImageButton m_BtnRight;
    [SerializeField]
    private GameObject m_GoBlocking;
    [SerializeField]
    private GameObject m_GoChoseZone;
    [SerializeField]
    private UILabel m_LabelMyFashionValue;
    [SerializeField]
    private UICheckboxExtern m_CheckZone_1;
    [SerializeField]
    private UICheckboxExtern m_CheckZone_2;
    [SerializeField]
    private UICheckboxExtern m_CheckZone_3;
    [SerializeField]
    private UICheckboxExtern m_CheckZone_4;
    [SerializeField]
    private UIImageButton m_BtnCloseZone_2;
    [SerializeField]
    private UIImageButton m_BtnCloseZone_3;
    [SerializeField]
    private UIImageButton m_BtnCloseZone_4;
    [SerializeField]
    private UILabel m_LabelZone_2;
    [SerializeField]
    private UILabel m_LabelZone_3;
    [SerializeField]
    private UILabel m_LabelZone_4;
    [SerializeField]
    private UILabel m_LabelFashionValue_2;
    [SerializeField]
    private UILabel m_LabelFashionValue_3;
    [SerializeField]
    private UILabel m_LabelFashionValue_4;
    [SerializeField]
    private GameObject m_GoFashionValue_2;
    [SerializeField]
    private GameObject m_GoFashionValue_3;
    [SerializeField]
    private GameObject m_GoFashionValue_4;

    /// <summary>
    /// Selects zone-checkbox mode over paged-list mode until InitSectionList runs again.
    /// </summary>
    private bool m_bIsMainPlot;
    private int m_nCurPage;
    /// <summary>
    /// Page size stored by the two-argument RequestItem so the one-argument paging calls can reuse
    /// it.
    /// </summary>
    private int m_nPerPageCount;
    /// <summary>
    /// While true, the zone checkbox callbacks send no request.
    /// </summary>
    private bool m_bIgnore = true;
    private LanternPictureList m_PictureList;
    /// <summary>
    /// Camera direction index; the left/right handlers clamp it to 1..3, and 0 skips the guide
    /// refresh in CheckLeftRightBtn.
    /// </summary>
    private int m_nCurCameraDir;

    /// <summary>
    /// Sets the mode and camera direction, then shows either the zone chooser or the paged list. In
    /// list mode the picture list is filled before the first page is requested.
    /// </summary>
    public void InitSectionList(bool isMainPlot, LanternPictureList picList,int cameraDir)
    {
        m_bIsMainPlot = isMainPlot;
        m_nCurCameraDir = cameraDir;
        if (m_bIsMainPlot)
        {
            m_GoChoseZone.SetActive(true);
            m_BtnPageDown.gameObject.SetActive(false);
            m_BtnPageUp.gameObject.SetActive(false);
            CheckLeftRightBtn();
            // Suppress zone requests while CheckZoneBtn re-checks the stored zone; CheckZoneBtn
            // clears the flag when it finishes.
            m_bIgnore = true;
            CheckZoneBtn();          
        }
        else
        {
            m_GoChoseZone.SetActive(false);       
            m_BtnLeft.gameObject.SetActive(false);
            m_BtnRight.gameObject.SetActive(false);

            m_PictureList = picList;
            if (m_PictureList != null)
            {
                m_PictureList.gameObject.SetActive(true);

                List<LanternPictureInfo> totlePicName = null;
                if (m_bIsMainPlot)
                {
                    if (LanternData.m_ListMainStagePicName.Count > 0)
                    {
                        totlePicName = LanternData.m_ListMainStagePicName;
                    }
                    else
                    {
                        totlePicName = LanternData.m_ListTotlePicName;
                    }
                }
                else
                {
                    // Prefer the themed-stage picture names, and fall back to the full list when
                    // none are loaded.
                    if (LanternData.m_ListThemedStagePicName.Count > 0)
                    {
                        totlePicName = LanternData.m_ListThemedStagePicName;
                    }
                    else
                    {
                        totlePicName = LanternData.m_ListTotlePicName;
                    }
                }
                m_PictureList.InitPictureList(totlePicName);
            }
            BuildSectionList();
        }    
    }

    public void ClearSectionList()
    {
        m_SectionList.ClearAllItem();
    }

    /// <summary>
    /// Requests the starting page, sized by the section list's SectionCount: in main-plot mode the
    /// page holding LanternData.m_ChoosedZone, otherwise page 0.
    /// </summary>
    private void BuildSectionList()
    {
        if (m_bIsMainPlot)
        {
            int page = LanternData.GetInstanceZonePage(LanternData.m_ChoosedZone, m_SectionList.SectionCount);
            RequestItem(page, m_SectionList.SectionCount);
        }
        else
        {
            RequestItem(0, m_SectionList.SectionCount);
        }
    }

    /// <summary>
    /// Both page buttons fade out the same scene elements. The page only changes in DoPageUp or
    /// DoPageDown, once the fade reports it has finished.
    /// </summary>
    void OnClickPageDownBtn()
    {
        List<LanternTweenAlphaType> typeList = new List<LanternTweenAlphaType>(){ LanternTweenAlphaType.LanternControl, 
                                                                                  LanternTweenAlphaType.Back, 
                                                                                  LanternTweenAlphaType.Star, 
                                                                                  LanternTweenAlphaType.CurrentZone };
        DoFadeOut(typeList, false);
    }

    void OnClickPageUpBtn()
    {
        List<LanternTweenAlphaType> typeList = new List<LanternTweenAlphaType>(){ LanternTweenAlphaType.LanternControl, 
                                                                                  LanternTweenAlphaType.Back, 
                                                                                  LanternTweenAlphaType.Star, 
                                                                                  LanternTweenAlphaType.CurrentZone };
        DoFadeOut(typeList, true);
    }

    void OnClickLeftBtn()
    {
        if (m_Control != null)
        {
            m_Control.HideGuide();
        }

        // Block input until FinishMoveCamera runs after the camera tween. The clamp means a press
        // at the edge re-targets direction 1 again.
        m_GoBlocking.SetActive(true);
        m_nCurCameraDir--;
        if (m_nCurCameraDir < 1)
        {
            m_nCurCameraDir = 1;
        }
        if (CSceneBehaviour.Current != null)
        {
            LanternScene curScene = CSceneBehaviour.Current.GetComponent<LanternScene>();
            if (curScene != null)
            {
                curScene.MoveCamerToStage(m_nCurCameraDir, new LanternScene.OnFinished(FinishMoveCamera));
            }
        }
    }

    void OnClickRightBtn()
    {
        if (m_Control != null)
        {
            m_Control.HideGuide();
        }

        // Same flow as the left button, clamped at direction 3.
        m_GoBlocking.SetActive(true);
        m_nCurCameraDir++;
        if (m_nCurCameraDir > 3)
        {
            m_nCurCameraDir = 3;
        }
        if (CSceneBehaviour.Current != null)
        {
            LanternScene curScene = CSceneBehaviour.Current.GetComponent<LanternScene>();
            if (curScene != null)
            {
                curScene.MoveCamerToStage(m_nCurCameraDir, new LanternScene.OnFinished(FinishMoveCamera));
            }
        }
    }

    public void SetCurCameraDir(int curDir)
    {
		m_nCurCameraDir = curDir;
    }

    /// <summary>
    /// Shows only the buttons that lead to another direction: 1 hides left, 3 hides right, and any
    /// other value, 0 included, shows both.
    /// </summary>
    public void CheckLeftRightBtn()
    {
        if(m_nCurCameraDir != 0 && m_Control != null)
            m_Control.RefreshGuide(m_nCurCameraDir);

        if (m_nCurCameraDir == 1)
        {
            m_BtnLeft.gameObject.SetActive(false);
			m_BtnRight.gameObject.SetActive(true);
        }
		else if (m_nCurCameraDir == 3)
        {
            m_BtnLeft.gameObject.SetActive(true);
			m_BtnRight.gameObject.SetActive(false);
        }
		else 
		{
            m_BtnLeft.gameObject.SetActive(true);
        	m_BtnRight.gameObject.SetActive(true);
		}
    }

    /// <summary>
    /// Camera tween callback: update the arrows for the new direction, then release the input
    /// block.
    /// </summary>
    private void FinishMoveCamera()
    {
        CheckLeftRightBtn();
        m_GoBlocking.SetActive(false);
    }

    /// <summary>
    /// Checkbox callbacks also fire on uncheck. Only a check made outside the m_bIgnore window asks
    /// the control for that zone.
    /// </summary>
    private void OnChooseZone_1(bool isCheck)
    {
        if(isCheck && !m_bIgnore)
            m_Control.RequestZoneInfo(1);        
    }

    private void OnChooseZone_2(bool isCheck)
    {
        if (isCheck && !m_bIgnore)
            m_Control.RequestZoneInfo(2);        
    }

    private void OnChooseZone_3(bool isCheck)
    {      
        if (isCheck && !m_bIgnore)
            m_Control.RequestZoneInfo(3);        
    }

    private void OnChooseZone_4(bool isCheck)
    {
        if (isCheck && !m_bIgnore)
            m_Control.RequestZoneInfo(4);        
    }

    /// <summary>
    /// Zone 1 gets no gate here. Zones 2 to 4 each need their brief info, and a missing one hides
    /// both its checkbox and its locked button. A zone is selectable only when it is activated and
    /// the player's fashion value, cast to int, is at least the zone's requirement. For example,
    /// 120 against 150 shows the locked button and the label 150.
    /// </summary>
    private void CheckZoneBtn()
    {
        bool hasFashion = false;
        int myFashion = 0;
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleAttr != null)
        {
            myFashion = (int)player.RoleAttr.FashionValue;
            m_LabelMyFashionValue.text = player.RoleAttr.FashionValue.ToString();
        }
        LanternInstanceZoneBriefInfo info = LanternData.GetZoneBriefInfoByIndex(2);
        if (info != null)
        {
            hasFashion = (myFashion >= info.m_ZoneFashionValue) ? true : false;
            SetZoneFashionValue(hasFashion, info.m_ZoneFashionValue, m_LabelZone_2.gameObject, m_GoFashionValue_2, m_LabelFashionValue_2);
            SetZoneBtn(info.m_HasActivated, hasFashion, m_CheckZone_2.gameObject, m_BtnCloseZone_2.gameObject);
        }
        else
        {
            m_CheckZone_2.gameObject.SetActive(false);
            m_BtnCloseZone_2.gameObject.SetActive(false);
        }
        info = LanternData.GetZoneBriefInfoByIndex(3);
        if (info != null)
        {
            hasFashion = (myFashion >= info.m_ZoneFashionValue) ? true : false;
            SetZoneFashionValue(hasFashion, info.m_ZoneFashionValue, m_LabelZone_3.gameObject, m_GoFashionValue_3, m_LabelFashionValue_3);
            SetZoneBtn(info.m_HasActivated, hasFashion, m_CheckZone_3.gameObject, m_BtnCloseZone_3.gameObject);
        }
        else
        {
            m_CheckZone_3.gameObject.SetActive(false);
            m_BtnCloseZone_3.gameObject.SetActive(false);
        }
        info = LanternData.GetZoneBriefInfoByIndex(4);
        if (info != null)
        {
            hasFashion = (myFashion >= info.m_ZoneFashionValue) ? true : false;
            SetZoneFashionValue(hasFashion, info.m_ZoneFashionValue, m_LabelZone_4.gameObject, m_GoFashionValue_4, m_LabelFashionValue_4);
            SetZoneBtn(info.m_HasActivated, hasFashion, m_CheckZone_4.gameObject, m_BtnCloseZone_4.gameObject); 
        }
        else
        {
            m_CheckZone_4.gameObject.SetActive(false);
            m_BtnCloseZone_4.gameObject.SetActive(false);
        }
        // Re-check the stored zone instantly; with m_bIgnore still set this sends no request. A
        // value outside 1..4 leaves every checkbox as it was.
        if (LanternData.m_ChoosedZone == 1)
        {
            m_CheckZone_1.CheckedInstantly = true;
        }
        else if (LanternData.m_ChoosedZone == 2)
        {
            m_CheckZone_2.CheckedInstantly = true;
        }
        else if (LanternData.m_ChoosedZone == 3)
        {
            m_CheckZone_3.CheckedInstantly = true;
        }
        else if (LanternData.m_ChoosedZone == 4)
        {
            m_CheckZone_4.CheckedInstantly = true;
        }

        m_bIgnore = false;
    }

    /// <summary>
    /// Shows the checkbox when the zone is open to the player, and the locked button otherwise.
    /// </summary>
    private void SetZoneBtn(bool hasActived, bool hasFashion, GameObject openBtn, GameObject closeBtn)
    {
        if (hasActived && hasFashion)
        {
            openBtn.SetActive(true);
            closeBtn.SetActive(false);
            
        }
        else
        {
            openBtn.SetActive(false);
            closeBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the zone name once the requirement is met, and the required value in its place
    /// otherwise.
    /// </summary>
    private void SetZoneFashionValue(bool hasFashion, int zoneFashion, GameObject zoneName, GameObject fashionValue, UILabel label)
    {
        if (hasFashion)
        {
            zoneName.SetActive(true);
            fashionValue.SetActive(false);
        }
        else
        {
            zoneName.SetActive(false);
            fashionValue.SetActive(true);
            label.text = zoneFashion.ToString();
        }
    }

    /// <summary>
    /// Fade-out callbacks: move one page and release the input block raised in DoFadeOut.
    /// </summary>
    private void DoPageUp()
    {
        RequestItem(--m_nCurPage);
        m_GoBlocking.SetActive(false);
    }

    private void DoPageDown()
    {
        RequestItem(++m_nCurPage);
        m_GoBlocking.SetActive(false);
    }

    /// <summary>
    /// Raises the input block, then fades out the listed elements with the named tween; the
    /// matching Do* callback changes the page.
    /// </summary>
    private void DoFadeOut(List<LanternTweenAlphaType> typeList, bool pageUp)
    {
        m_GoBlocking.SetActive(true);
        if (CSceneBehaviour.Current != null)
        {
            LanternScene curScene = CSceneBehaviour.Current.GetComponent<LanternScene>();
            if (curScene != null)
            {
                if (pageUp)
                {
                    curScene.DoTweenAlphaFadeOut(typeList, "PreviousPage", new LanternScene.OnFinished(DoPageUp));
                }
                else
                {
                    curScene.DoTweenAlphaFadeOut(typeList, "NextPage", new LanternScene.OnFinished(DoPageDown));
                }
            }
        }
    }

    /// <summary>
    /// Reuses the page size stored by the last two-argument call.
    /// </summary>
    private void RequestItem(int page)
    {
        RequestItem(page, m_nPerPageCount);
    }

    /// <summary>
    /// Page 0 holds half a page, and later pages hold a full page offset back by half. With 8 per
    /// page, page 0 takes indices 0..3, page 1 takes 4..11 and page 2 takes 12..19. Copying stops
    /// at the end of the list or at the first null entry.
    /// </summary>
    private void RequestItem(int page, int perPageCount)
    {
        m_nCurPage = page;
        m_nPerPageCount = perPageCount;

        List<LanternInstanceZoneBriefInfo> briefInfoList = LanternData.m_InstanceZoneList;
        List<LanternInstanceZoneBriefInfo> infoList = new List<LanternInstanceZoneBriefInfo>();

        int curPageMaxAddCount = 0;
        int curIndex = 0;

        // Get Section Info
        if (page == 0)
        {
            curPageMaxAddCount = m_nPerPageCount / 2;
            curIndex = 0;
        }
        else
        {
            curPageMaxAddCount = m_nPerPageCount;
            curIndex = page * curPageMaxAddCount - m_nPerPageCount / 2;
        }
        for(; curIndex < page * curPageMaxAddCount + m_nPerPageCount/2; curIndex++)
        {
            if (curIndex >= 0 && curIndex < briefInfoList.Count && briefInfoList[curIndex] != null)
            {	
                infoList.Add(briefInfoList[curIndex]);
            }
            else
            {
                break;            
            }
        }

        StopAllCoroutines();
        InitList(page, briefInfoList.Count, infoList);
    }

    /// <summary>
    /// Fills the grid, sets the page buttons and picture list, then completes the scene fade.
    /// </summary>
    private void InitList(int page, int totle, List<LanternInstanceZoneBriefInfo> infoList)
    {
        m_SectionList.InitItems(page, totle, infoList, m_bIsMainPlot);

        // The last page index assumes a first page of 4 and later pages of 8. For example, 13
        // zones leave 9 after the first page, so maxPage is 2, and page 2 starts at index 12. With
        // 4 or fewer zones maxPage is 0, and both page buttons stay hidden.
        int showTotle = totle - 4;
        if (showTotle < 0)
        {
            showTotle = 0;
        }
        int maxPage = showTotle % 8 == 0 ? (showTotle / 8) : (showTotle / 8 + 1);
        m_BtnPageUp.gameObject.SetActive(true);
        m_BtnPageDown.gameObject.SetActive(true);
        // The picture list appears only on page 0 and is reinitialised each time that page is
        // shown.
        if (page == 0)
        {
            m_BtnPageUp.gameObject.SetActive(false);
            if (m_PictureList != null)
            {
                m_PictureList.gameObject.SetActive(true);
                m_PictureList.ReinitPictureList();
            }
        }
        else
        {
            if (m_PictureList != null)
            {
                m_PictureList.gameObject.SetActive(false);
            }
        }
        
        if (page == maxPage)
        {
            m_BtnPageDown.gameObject.SetActive(false);
        }
        // Completes the fade on the current scene now that the page has been rebuilt.
        if (CSceneBehaviour.Current != null)
        {
            LanternScene curScene = CSceneBehaviour.Current.GetComponent<LanternScene>();
            if (curScene != null)
            {
                curScene.FinishTweenAlphaFadeOut();
            }
        }
    }
}
