/*
 * One row of the blessing ranking: SetRankInfo fills its labels from a rank record and keeps the
 * shared option list, a click opens that list beside this row, and SetMarkSprite lights the
 * selection sprite only on the row whose rank id matches.
 */
using PrideLor.Client.Network.Wedding;
using UnityEngine;

public class WeddingHallUI_RankingItem : MonoBehaviour {
    [SerializeField]
    private UILabel         m_RankId;
    [SerializeField]
    private UILabel         m_GroomName;
    [SerializeField]
    private UILabel         m_BrideName;
    [SerializeField]
    private UILabel         m_BlessingValue;
    [SerializeField]
    private UISprite        m_SelectedSprite;

    private WeddingHallUI_RankingOptionList   m_OptionList;  
    private BlessingRankItemInfo                m_rankItemInfo;
    private bool                                m_IsSelected;


    /// <summary>
    /// Setting this also shows or hides the selection sprite, so code should go through the
    /// property rather than the field.
    /// </summary>
    public bool IsSelected {
        get { return m_IsSelected; }
        set {
            m_IsSelected = value;
            if (m_SelectedSprite != null) {
                m_SelectedSprite.gameObject.SetActive(m_IsSelected);
            }
        }
    }

    void Start() {
        GlobalFunc.SetFont(gameObject); 
    }

    public void SetRankInfo(BlessingRankItemInfo m_rankItemInfo, WeddingHallUI_RankingOptionList m_OptionList) {
        this.m_rankItemInfo     = m_rankItemInfo;     
        this.m_OptionList           = m_OptionList;           
  
        // D3 pads to three digits, e.g. rank 7 shows as 007.
        m_RankId.text               = m_rankItemInfo.m_nRankId.ToString("D3");
        m_GroomName.text            = m_rankItemInfo.m_strGroomName;
        m_BrideName.text            = m_rankItemInfo.m_strBrideName;
        m_BlessingValue.text        = m_rankItemInfo.m_nBlessingValue.ToString();

        IsSelected = false;
    }

    private bool IsSelectCurrent(uint rankID) {
        return m_rankItemInfo.m_nRankId == rankID;
    }

    public void SetMarkSprite(uint rankID) {
        IsSelected = IsSelectCurrent(rankID);
    }

    private void OnClickShowOption() {
        if (m_OptionList != null) {
            m_OptionList.ShowOptions(transform, m_rankItemInfo);
            // Runs after ShowOptions so that CurrentSelID already holds this row's rank when the
            // control's UpdateItemMark runs.
            m_OptionList.UpdateUnitItem();
        }
    }

    public void ClearItem() {
        m_OptionList                    = null;
        m_rankItemInfo                  = null;
    }
}
