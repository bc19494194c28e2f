/*
 * Runs the search dialog shared by the group-buying, limited-edition and auction panels.
 * InitSearch clears the input and records which panel opened it. Confirm sends non-empty text to
 * that panel's RequestSearchItem, and close clears the input and hides the dialog.
 */
using UnityEngine;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Data.Tips;


public class MallSpecialUI_Search : MonoBehaviour {

    [SerializeField]
    private MallSpecialUI_GroupBuying m_GroupBuying;
    [SerializeField]
    private MallSpecialUI_LimitedEdition m_LimitedEdition;
    [SerializeField]
    private MallSpecialUI_Auction m_Auction;
    [SerializeField]
    private UIInput m_InputName;

    private MallSpecialSearchType m_SearchType = MallSpecialSearchType.None;

    public void InitSearch(MallSpecialSearchType type)
    {
        m_InputName.text = string.Empty;
        m_SearchType = type;
    }

    private void OnClickCloseBtn()
    { 
        m_InputName.text = string.Empty;
        m_SearchType = MallSpecialSearchType.None;
        // Only close hides the dialog; confirm leaves it open.
        gameObject.SetActive(false);
    }

    private void OnClickConfirmBtn()
    {
        // Empty text sends nothing; with the type still None, non-empty text reaches no panel
        // either.
        if (!string.IsNullOrEmpty(m_InputName.text))
        {
            if(m_SearchType == MallSpecialSearchType.GroupBuying)
            {
                m_GroupBuying.RequestSearchItem(m_InputName.text);
            }
            else if(m_SearchType == MallSpecialSearchType.LimitedEdition)
            {
                m_LimitedEdition.RequestSearchItem(m_InputName.text);
            }
            else if(m_SearchType == MallSpecialSearchType.Auction)
            {
                m_Auction.RequestSearchItem(m_InputName.text);
            }
        }
    }
}
