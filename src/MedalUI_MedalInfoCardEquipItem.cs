/*
 * One equip slot card. Its title comes from the slot kind, and it shows the equipped medal's name
 * and icon, or blanks both when no medal is given.
 */
using UnityEngine;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Data.Tips;

public class MedalUI_MedalInfoCardEquipItem : MonoBehaviour
{
    [SerializeField] private MedalGlodIcon m_medalIcon;
    [SerializeField] private UILabel m_txtName;
    [SerializeField] private UILabel m_txtType;
    private MedalInfo m_curMedalInfo;

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    public void InitEquipItem(MedalInfo medalInfo)
    {
        m_curMedalInfo = medalInfo;
        // A null medal makes the icon free its resources, so an empty slot shows no effect.
        m_medalIcon.InitIcon(m_curMedalInfo);
        if (medalInfo != null)
        {
            m_txtName.text = medalInfo.m_strName;
        }
        else
        {
            m_txtName.text = string.Empty;
        }
    }

    public void SetEquipTitle(byte nType)
    {
        if (m_txtType == null)
        {
            Debug.LogError("Medal_MedalEquipItem SetEquipTitle,m_txtType can not be null.");
            return;
        }
        // This uses the same "Medal_Kind" plus byte key as the library tabs; for example, kind 3
        // reads "Medal_Kind3".
        m_txtType.text = SystemTips.GetTipsContent("Medal_Kind" + nType);
    }

    public void FreeResources()
    {
        m_medalIcon.FreeResources();
    }
}
