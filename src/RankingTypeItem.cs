/*
 * One row of the ranking type list. InitItem copies the type's id, readiness, title sprite, column
 * names and ActiveOpen flag, then shows one or two data labels, or a loading tip when the ranking
 * is not ready. Clicking the row packs those values into a RankingParam for the detail control;
 * when the ranking is not ready it shows a no-data tip box instead. Disabling the row hides all
 * its data objects, so labels from one type do not carry over to the next.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Ranking;
using UnityEngine;

public class RankingTypeItem : MonoBehaviour
{
    [SerializeField]
    UISprite m_TitleSprite;
    [SerializeField]
    GameObject[] m_DataObj;
    [SerializeField]
    UILabel[] m_DataLabels;

    /// <summary>
    /// Detail control passed in by InitItem; a click on a ready row does nothing while this is
    /// null.
    /// </summary>
    private UIRankingDetailControl m_DetailCtrl = null;

    private byte m_nTypeId;
    private bool m_bRankingReady;
    private List<string> m_ColTitleNames;
    private bool m_ActiveOpen;

    public void InitItem(CRankingTypeInfo item, UIRankingDetailControl detailCtrl)
    {
        m_DetailCtrl = detailCtrl;
        if (item != null)
        {
            m_nTypeId = item.TypeId;
            m_bRankingReady = item.IsRankingReady;
            m_TitleSprite.spriteName = item.TitleSprite;
            m_TitleSprite.MakePixelPerfect();
            m_ColTitleNames = item.DetailColNames;
            m_ActiveOpen = item.ActiveOpen;

            if (item.IsRankingReady)
            {
                // The second label is filled only when DisplayedData2 is nonempty; otherwise only
                // the first data object is activated.
                if (string.IsNullOrEmpty(item.DisplayedData2))
                {
                    InitDataLabel(0, item.DisplayedData1);
                }
                else
                {
                    InitDataLabel(0, item.DisplayedData1);
                    InitDataLabel(1, item.DisplayedData2);
                }
            }
            else
            {
                InitDataLabel(0, SystemTips.GetTipsContent("Ranking_Loading"));
            }
        }
        else
        {
            Debug.LogError("Function InitItem's parameter is null");
        }
    } 

    void InitDataLabel(int childIndex, string data)
    {
        // An index past either array is ignored, so a row with only one label object drops a
        // second value.
        if (m_DataLabels != null && m_DataObj != null && m_DataLabels.Length > childIndex && m_DataObj.Length > childIndex)
        {
            UILabel dataLabel = m_DataLabels[childIndex];
            if (dataLabel != null)
            {
                dataLabel.text = data;
            }

            GameObject dataObj = m_DataObj[childIndex];
            if (dataObj != null)
            {
                dataObj.SetActive(true);
            }
        }
    }

    void ClearRankingItem()
    {
        if (m_DataObj != null)
        {
            int count = m_DataObj.Length;
            for (int i = 0; i < count; i++)
            {
                m_DataObj[i].gameObject.SetActive(false);
            }
        }
    }

    void OnClickRankingType()
    {
        if (m_bRankingReady)
        {
            if (m_DetailCtrl != null)
            {
                // m_strTitle takes the title sprite name set in InitItem, not display text.
                RankingParam param = new RankingParam
                {
                    m_nTypeId = this.m_nTypeId,
                    m_strTitle = m_TitleSprite.spriteName,
                    m_ColTitleNames = this.m_ColTitleNames,
                    m_activeOpen = this.m_ActiveOpen
                };

                m_DetailCtrl.InitRankingDetail(param);
            }
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Ranking_NoData"), null);
        }
    }

    /// <summary>
    /// InitDataLabel only ever activates objects, so this reset is what hides a second label left
    /// over from the previous type.
    /// </summary>
    void OnDisable()
    {
        ClearRankingItem();
    }
}
