/// <summary>
/// Switches a clothing attribute panel between an empty state and an attribute state. The attribute
/// state shows the panel, picks a tips message from the effect flag and the fitted stone, and
/// computes the attribute value scaled by the stone's effect level. It then moves the layout
/// objects to their new scales and positions, while the empty state restores scale one and the
/// original positions. The serialized lists are parallel by index, and an index missing from a list
/// leaves that property alone.
/// </summary>
public class ClothAttribute_ViewCtrl : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_GoAttrInfo;
    [UnityEngine.SerializeField]
    private ClothAttribute_TagItem m_tagItem;
    [UnityEngine.SerializeField]
    private ClothAttribute_ChooseItem m_chooseItem;
    [UnityEngine.SerializeField]
    private UILabel m_LabelTips;
    [UnityEngine.SerializeField]
    private System.Collections.Generic.List<UnityEngine.GameObject> m_listGameObject = new System.Collections.Generic.List<UnityEngine.GameObject>();
    [UnityEngine.SerializeField]
    private System.Collections.Generic.List<UnityEngine.Vector3> m_listNewScale = new System.Collections.Generic.List<UnityEngine.Vector3>();
    [UnityEngine.SerializeField]
    private System.Collections.Generic.List<UnityEngine.Vector3> m_listOrgPosition = new System.Collections.Generic.List<UnityEngine.Vector3>();
    [UnityEngine.SerializeField]
    private System.Collections.Generic.List<UnityEngine.Vector3> m_listNewPosition = new System.Collections.Generic.List<UnityEngine.Vector3>();
    /// <summary>
    /// True only after StoneAttrView or ClothAttrView, and false after SetNoneAttrView.
    /// </summary>
    private bool m_bHasAttrInfo;

    public ClothAttribute_ViewCtrl()
    {
    }

    #region Property
    public bool HasAttrInfo
    {
        get
        {
            return m_bHasAttrInfo;
        }
    }
    #endregion

    #region  Public API
    /// <summary>
    /// Resets to scale one rather than to a stored scale, and restores a position only where
    /// m_listOrgPosition has an entry for that index.
    /// </summary>
    public void SetNoneAttrView()
    {
        m_bHasAttrInfo = false;
        m_GoAttrInfo.SetActive(false);
        for (int listIdx = 0; listIdx < m_listGameObject.Count; listIdx++)
        {
            UnityEngine.GameObject go = m_listGameObject[listIdx];
            if (go != null)
            {
                go.transform.localScale = UnityEngine.Vector3.one;
                if (listIdx < m_listOrgPosition.Count)
                {
                    go.transform.localPosition = m_listOrgPosition[listIdx];
                }
            }
        }
    }

    public void SetStoneAttrView(uint stoneID)
    {
        bool sameChoose = PrideLor.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.CheckHasEffectStone(stoneID);
        sameChoose = false;
        if (sameChoose)
        {
            StoneAttrView(stoneID);
        }
        else
        {
            SetNoneAttrView();
        }
    }

    /// <summary>
    /// Enters the attribute state only when the handbook has an entry for clothID, otherwise falls
    /// back to the empty state.
    /// </summary>
    public void SetClothAttrView(uint clothID, uint stoneID, bool isOldEffect)
    {
        PrideLor.Client.Data.Handbook.CHandbookInfo cloth = PrideLor.Client.Data.StaticData.HandbookInfoMgr.GetHandBookInfo(clothID);
        if (cloth != null)
        {
            ClothAttrView(clothID, stoneID, isOldEffect);
        }
        else
        {
            SetNoneAttrView();
        }
    }
    #endregion

    #region  Private API
    /// <summary>
    /// The stone view hides the attribute tag and shows only a fixed tips message before applying
    /// the new layout.
    /// </summary>
    private void StoneAttrView(uint stoneID)
    {
        m_bHasAttrInfo = true;
        m_GoAttrInfo.SetActive(true);
        m_LabelTips.gameObject.SetActive(true);
        m_LabelTips.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ClothAttribute_StoneActive");

        if (m_tagItem != null)
        {
            m_tagItem.gameObject.SetActive(false);
        }

        ResetPosition();
    }

    private void ClothAttrView(uint clothID, uint stoneID, bool isOldEffect)
    {
        m_bHasAttrInfo = true;
        m_GoAttrInfo.SetActive(true);
        bool actived = false;

        #region Check Cloth Last Clothing
        // The tag counts as activated for an old effect or for any nonzero stone; only a new
        // effect with stoneID 0 shows it inactive.
        if (isOldEffect)
        {
            actived = true;
            m_LabelTips.gameObject.SetActive(false);
        }
        else
        {
            m_LabelTips.gameObject.SetActive(true);
            if (stoneID == 0)
            {
                actived = false;
                m_LabelTips.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ClothAttribute_NotActive");
            }
            else
            {
                actived = true;
                // With a stone fitted, the tips name it when the item data has an entry, and fall
                // back to a generic activated text otherwise.
                PrideLor.Client.Data.Item.CItemInfo itemInfo = PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(stoneID);
                if (itemInfo != null)
                {
                    m_LabelTips.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ClothAttribute_Actived_Name", new string[] { "", itemInfo.m_strName });
                }
                else
                {
                    m_LabelTips.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ClothAttribute_Actived");
                }
            }
        }
        #endregion

        m_chooseItem.gameObject.SetActive(false);
        // The tag is shown only when both the tag widget and the computed info exist; otherwise it
        // keeps its previous visibility.
        PrideLor.Client.Common.ClothAttributeInfo calculateInfo = CalculateClothAttr(clothID, stoneID);
        if ((m_tagItem != null) && (calculateInfo != null))
        {
            m_tagItem.gameObject.SetActive(true);
            m_tagItem.InitAttributeTag(calculateInfo.m_nAttrID, calculateInfo.m_nAttrValue, true, false, actived);
        }

        ResetPosition();
    }

    /// <summary>
    /// Builds the displayed attribute from the result of CopyClothAttributeInfo, so the scaling
    /// below works on that result and not on handbookInfo.m_clothAttr directly. Returns null when
    /// the cloth has no handbook entry.
    /// </summary>
    private PrideLor.Client.Common.ClothAttributeInfo CalculateClothAttr(uint clothID, uint stoneID)
    {
        PrideLor.Client.Common.ClothAttributeInfo calculateInfo = null;
        PrideLor.Client.Data.Handbook.CHandbookInfo handbookInfo = PrideLor.Client.Data.StaticData.HandbookInfoMgr.GetHandBookInfo(clothID);
        if (handbookInfo != null)
        {
            calculateInfo = PrideLor.Client.Common.ClothAttributeInfo.CopyClothAttributeInfo(handbookInfo.m_clothAttr);
        }

        if ((stoneID != 0) && (calculateInfo != null))
        {
            ushort stoneLevel = PrideLor.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetStoneEffectLevelByStoneID(stoneID);
            uint levelScore = PrideLor.Client.Data.StaticData.HandbookInfoMgr.GetEffectLevelScore(stoneLevel);
            // The level score acts as a percentage with integer truncation: a value of 200 at
            // score 150 gives 200*150/100 = 300, and 7 at 33 gives 231/100 = 2. The product is
            // taken in uint before dividing.
            calculateInfo.m_nAttrValue = (calculateInfo.m_nAttrValue * levelScore) / 100;
        }

        return calculateInfo;
    }

    /// <summary>
    /// Applies the target layout, skipping null entries and any index missing from the scale or
    /// position lists.
    /// </summary>
    private void ResetPosition()
    {
        for (int listIdx = 0; listIdx < m_listGameObject.Count; listIdx++)
        {
            UnityEngine.GameObject go = m_listGameObject[listIdx];
            if (go != null)
            {
                if (listIdx < m_listNewScale.Count)
                {
                    go.transform.localScale = m_listNewScale[listIdx];
                }
                if (listIdx < m_listNewPosition.Count)
                {
                    go.transform.localPosition = m_listNewPosition[listIdx];
                }
            }
        }
    }
    #endregion
}
