/*
 * Runs the equip page. It holds a map from equip kind to the medal ID equipped there, computes the
 * page count from the number of owned medals, and has its list build one card per equip kind. A
 * medal info reply from the server rebuilds that list.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Medal;

public class MedalUI_MedalInfoCardEquip : NetMonoBehaviour
{
    [SerializeField] private MedalUI_MedalInfoCardEquipList m_medalEquipList;
    [SerializeField] private int m_nItemCount;

    private int m_nMaxPage;
    private bool m_isHookModel = false;
    /// <summary>
    /// Maps an equip kind to the medal ID in that slot. It is replaced through the setter and is
    /// not filled in this class.
    /// </summary>
    private Dictionary<int, int> m_dicEquipMedal = new Dictionary<int, int>();
    public Dictionary<int, int> DicEquipMedal
    {
        get { return m_dicEquipMedal; }
        set { m_dicEquipMedal = value; }
    }

    public int MaxPage
    {
        get { return m_nMaxPage; }
    }

    public int ItemCount
    {
        get { return m_nItemCount; }
    }

    public bool IsHookModel
    {
        get { return m_isHookModel; }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDALINFO, OnMsg_GetMedalInfo);
    }

    void OnMsg_GetMedalInfo(GameMsgBase msg)
    {
        m_medalEquipList.RefreshMedalEquipList();
    }

    public void ShowMedalUsingPage()
    {
        InitEquipList();
    }

    public void InitEquipList()
    {
        // This is a ceiling division, and ItemCount must be positive. For example, 7 owned medals
        // at 4 per page gives (7+3)/4 = 2 pages.
        m_nMaxPage = (MedalData.AlreadyHasCount + ItemCount - 1) / ItemCount;
        m_isHookModel = false;
        m_medalEquipList.InitMedalEquipList();
    }

    public int GetMedalIDOnUsingPos(byte nKind)
    {
        // A kind with no entry yields 0, which the list shows as an empty slot.
        if (m_dicEquipMedal.ContainsKey(nKind))
        {
            return m_dicEquipMedal[nKind];
        }
        else
        {
            return 0;
        }
    }

    public void ClearAllEquipResources()
    {
        m_medalEquipList.FreeResources();
    }
}
