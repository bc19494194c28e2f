/*
 * Shows up to m_arrHeadIcon.Length role head icons, filled in list order, and hides the unused
 * slots. A click on an icon sends a request for that role's cloth groups and starts waiting for
 * the reply.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Logic.Loading;
using System.Collections.Generic;

public class CatWalkAmuseUI_HeadIconGroup : MonoBehaviour {

    [SerializeField]
    private CatWalkAmuseUI_HeadIconItem[] m_arrHeadIcon = new CatWalkAmuseUI_HeadIconItem[3];

    private void Start()
    {
        for(int i = 0; i < m_arrHeadIcon.Length; i++)
        {
            m_arrHeadIcon[i].gameObject.SetActive(false);
        }
    }

    public void InitHeadIconGroup(List<uint> listRoleID, List<bool> listIsBoy)
    {
        if(null == listRoleID)
        {
            Debug.LogError("CatWalkAmuse_HeadIconGroup InitHeadIconGroup,listRoleID can not be null.");
            return;
        }
        // listIsBoy is paired with listRoleID by index, so both lists must have the same length.
        if(listRoleID.Count != listIsBoy.Count)
        {
            Debug.LogError("CatWalkAmuse_HeadIconGroup InitHeadIconGroup,listRoleID.Count != listIsBoy.Count!Error!");
            return;
        }
        int listCount = listRoleID.Count;

        int nCount = 0;
        for (; nCount < listCount; nCount++)
        {
            // Entries beyond the slot count are logged and dropped. After the break, nCount equals
            // the array length, so the hiding loop below does nothing.
            if(nCount >= m_arrHeadIcon.Length)
            {
                Debug.LogError("CatWalkAmuse_HeadIconGroup InitHeadIconGroup, listRoleID.Count bigger than m_arrHeadIcon.length:  " + listRoleID.Count + "," + m_arrHeadIcon.Length);
                break;
            }
            m_arrHeadIcon[nCount].gameObject.SetActive(true);
            m_arrHeadIcon[nCount].InitHeadIcon(listRoleID[nCount], listIsBoy[nCount]);
        }

        // Continues from the first unused slot. With 3 slots and 1 role, slots 1 and 2 are hidden.
        for(; nCount < m_arrHeadIcon.Length; nCount++)
        {
            m_arrHeadIcon[nCount].gameObject.SetActive(false);
        }
    }

    public void RelaseHeadIconGroup()
    {
        for (int i = 0; i < m_arrHeadIcon.Length; i++)
        {
            m_arrHeadIcon[i].ReleaseHeadIcon();
        }
    }

    public void ClickHeadIcon(uint nRoleID)
    {
        // The waiting state is keyed to the same message type as the request being sent.
        GameMsg_C2S_TShow_RequestRoleClothGroups msg = new GameMsg_C2S_TShow_RequestRoleClothGroups();
        msg.m_nRoleID = nRoleID;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_TShow_RequestRoleClothGroups);
    }
}
