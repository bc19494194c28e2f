/*
 * Shows one row of a ranking list. InitDatas stores the owning control and the row's data, asks
 * the control whether this rank is selected, and draws the rank. It then copies DisplayedDatas
 * into the child labels of m_DataLabels by position. Clicking the row passes it back to the
 * control through ShowPlayers. ClearItemDatas drops the data and the control so the row can be
 * reused.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Ranking;
using UnityEngine;
using PrideLor.Client.Logic;

public class RankingDetailItem : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private Transform m_DataLabels;

    // Rank for 1~3 players
    [SerializeField]
    private UISprite m_RankSprite;

    // Rank for other players
    [SerializeField]
    private UILabel m_RankLabel;

    [SerializeField]
    private UISprite m_SelectedSprite;

    private ushort m_nMyRank;
    private UIRankingDetailControl m_DetailControl;
    private CRankingDataInfo m_CurDataInfo;
    private bool m_IsSelected = false;

    #endregion

    #region Properties

    public CRankingDataInfo CurDataInfo
    {
        get { return m_CurDataInfo; }
    }

    /// <summary>
    /// The setter also shows or hides the highlight sprite to match.
    /// </summary>
    public bool IsSelected
    {
        get { return m_IsSelected; }
        set
        {
            m_IsSelected = value;
            if (m_SelectedSprite != null)
            {
                m_SelectedSprite.gameObject.SetActive(m_IsSelected);
            }
        }
    }

    #endregion

    #region Public Methods

    public void InitDatas(CRankingDataInfo data, UIRankingDetailControl control)
    {
        m_DetailControl = control;
        m_CurDataInfo = data;

        // When m_DataLabels is missing, the control and data are still stored, but the selection,
        // rank and labels are left unchanged.
        if (data != null)
        {
            if (m_DataLabels != null)
            {
                m_nMyRank = data.Rank;
                IsSelected = control.IsSelectRank(m_nMyRank);
                ShowRank();
                List<string> typedValues = data.DisplayedDatas;
                if (typedValues != null)
                {
                    // Fills only as many labels as both the child count and the value count allow.
                    // For example, 4 labels and 6 values fill 4, and extra labels keep their old
                    // text.
                    int nLen = m_DataLabels.childCount < typedValues.Count ? m_DataLabels.childCount : typedValues.Count;
                    Transform curTransform = null;
                    UILabel curLabel = null;
                    for (int i = 0; i < nLen; i++)
                    {
                        curTransform = m_DataLabels.GetChild(i);
                        curLabel = curTransform.GetComponent<UILabel>();
                        if (curLabel != null)
                        {
                            curLabel.text = typedValues[i];
                        }
                    }
                }
                else
                {
                    Debug.LogError("There is no datas for RankingDetailItem.");
                }
            }
            else
            {
                Debug.LogWarning("m_DataLabels is null, you may lost the reference in RankingDetailItem.");
            }
        }
        else
        {
            Debug.LogError("Function InitDatas's parameter is null.");
        }
    }

    /// <summary>
    /// After this call a click only logs an error, until InitDatas is called again.
    /// </summary>
    public void ClearItemDatas()
    {
        m_nMyRank = 0;
        m_CurDataInfo = null;
        m_DetailControl = null;
    }

    public void OnClickRankingDetail()
    {
        if (m_DetailControl != null)
        {
            m_DetailControl.ShowPlayers(this);
        }
        else
        {
            Debug.LogError("There is no active UIRankingDetailControl object.");
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Ranks 1 to 3 use a sprite named "pf_" plus the rank. Higher ranks show "NO." plus the number
    /// in the label instead. Rank 0 also takes the sprite path, as "pf_0".
    /// </summary>
    private void ShowRank()
    {
        if (m_nMyRank > 3)
        {
            m_RankLabel.text = "NO." + m_nMyRank.ToString();
            m_RankSprite.gameObject.SetActive(false);
            m_RankLabel.gameObject.SetActive(true);
        }
        else
        {
            m_RankSprite.spriteName = "pf_" + m_nMyRank.ToString();
            m_RankSprite.MakePixelPerfect();

            m_RankLabel.gameObject.SetActive(false);
            m_RankSprite.gameObject.SetActive(true);
        }
    }

    private void Start()
    {
    	GlobalFunc.SetFont(gameObject);
    }
    #endregion
}
