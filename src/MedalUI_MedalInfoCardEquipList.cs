/*
 * Builds the equip slot cards, one for each kind in MedalData.ListEquipMedalTypes, reusing pooled
 * card objects. Each build restarts the pool counter, titles each card with its kind, and asks
 * MedalUI_MedalInfoCardEquip which medal ID sits in that slot. The card then shows that medal or
 * an empty slot. The loading spinner and input-blocking collider are switched on and off within
 * the same build call. FreeResources frees every card's icon and hides all cards.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Network.Medal;

public class MedalUI_MedalInfoCardEquipList : MonoBehaviour
{
    [SerializeField] private MedalUI_MedalInfoCardEquipItem m_preItem;
    [SerializeField] private UISimpleGrid m_Grid;
    [SerializeField] private UISprite m_LoadingAni;
    [SerializeField] private BoxCollider m_LoadingBlock;
    [SerializeField] private MedalUI_MedalInfoCardEquip m_Control;

    private int m_nUsePos = 0;
    private List<MedalUI_MedalInfoCardEquipItem> m_ListItem = new List<MedalUI_MedalInfoCardEquipItem>();

    /// <summary>
    /// This property is write-only, and either object may be unassigned, in which case it is
    /// skipped.
    /// </summary>
    public bool Loading
    {
        set
        {
            if (m_LoadingAni != null)
            {
                m_LoadingAni.gameObject.SetActive(value);
            }
            if (m_LoadingBlock != null)
            {
                m_LoadingBlock.gameObject.SetActive(value);
            }
        }
    }

    public void RefreshMedalEquipList()
    {
        InitMedalEquipList();
    }

    public void InitMedalEquipList()
    {
        CreateMedalEquipItems();
    }

    public void FreeResources()
    {
        // Starting at position 0 frees and hides the whole pool.
        FreeEmptyItemNode(0);
    }

    public void CreateMedalEquipItems()
    {
        Loading = true;
        // The counter restarts so cards are taken from the start of the pool in slot order.
        m_nUsePos = 0;
        for (int i = 0; i < MedalData.ListEquipMedalTypes.Count; i++)
        {
            byte nKind = MedalData.ListEquipMedalTypes[i];
            MedalUI_MedalInfoCardEquipItem itemEquip = GetEmptyItemNode();
            if (itemEquip != null)
            {
                itemEquip.SetEquipTitle(nKind);
                int nMedalIDOnUsingPos = m_Control.GetMedalIDOnUsingPos(nKind);
                // ID 0 means nothing is equipped. A non-zero ID whose details MedalData lacks
                // gives null, which the card also shows as empty.
                if (nMedalIDOnUsingPos != 0)
                {
                    MedalInfo objMedalMsg = MedalData.GetMedalInfo(nMedalIDOnUsingPos);
                    itemEquip.InitEquipItem(objMedalMsg);
                }
                else
                {
                    itemEquip.InitEquipItem(null);
                }
            }
        }
        Loading = false;
    }

    private MedalUI_MedalInfoCardEquipItem GetEmptyItemNode()
    {
        MedalUI_MedalInfoCardEquipItem returnObj = null;
        // A card is instantiated only when every pooled card has been handed out in this build;
        // otherwise the next pooled card is reused.
        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject objInstance = (GameObject)Instantiate(m_preItem.gameObject);
            if (objInstance != null)
            {
                objInstance.transform.localScale = Vector3.one;
                returnObj = objInstance.GetComponent<MedalUI_MedalInfoCardEquipItem>();
                m_ListItem.Add(returnObj);
                m_Grid.AddItemToGrid(objInstance);
            }
            else
            {
                Debug.LogError("MedalUI_MedalInfoCardEquipList GetEmptyItemNode, Instantiate return null object.");
            }
        }
        else
        {
            returnObj = m_ListItem[m_nUsePos];
        }

        if (returnObj != null)
        {
            returnObj.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("MedalUI_MedalInfoCardEquipList GetEmptyItemNode, returnObj can not be null.");
        }

        // The counter advances even when no card was returned.
        ++m_nUsePos;
        return returnObj;
    }

    public void FreeEmptyItemNode(int nPos)
    {
        // The counter always resets. An nPos at or past the pool size leaves every card as it is.
        m_nUsePos = 0;
        if (nPos >= m_ListItem.Count)
        {
            return;
        }

        for (int i = nPos; i < m_ListItem.Count; ++i)
        {
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }
}
