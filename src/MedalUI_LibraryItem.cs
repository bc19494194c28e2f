/*
 * Fills one library entry from a MedalInfo: its name, its description as the condition text, a
 * lifetime label chosen by state, and the medal icon.
 */
using UnityEngine;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Data.Tips;

public class MedalUI_LibraryItem : MonoBehaviour
{
    [SerializeField] private MedalGlodIcon m_medalIcon;
    [SerializeField] private UILabel m_txtName;
    [SerializeField] private UILabel m_txtCondition;
    [SerializeField] private UILabel m_txtTime;

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    public void InitLibraryItem(MedalInfo medalInfo)
    {
        m_txtName.text = medalInfo.m_strName;
        m_txtCondition.text = medalInfo.m_strDescribe;
        // State 0 uses the current-version text and state 1 the forever text. Any other state
        // leaves whatever text the reused label already had.
        switch (medalInfo.m_nState)
        {
            case 0:
                m_txtTime.text = SystemTips.GetTipsContent("Medal_LifeTimeCurVersion");
                 break;
            case 1:
                m_txtTime.text = SystemTips.GetTipsContent("Medal_LifeTimeForever");
                 break;
        }

        m_medalIcon.InitIcon(medalInfo);
    }

    public void FreeResources()
    {
        // Only the icon is freed here; hiding the item is left to the owning unit.
        m_medalIcon.FreeResources();
    }
}
