/*
 * Shows one entry in the horn-type list. SetHornTypeItem sets the item icon, puts the checkbox in
 * a radio group rooted at the list's transform, and checks it when its type matches the
 * controller's current type. When the user checks it, OnCheckHornType passes its type to the
 * controller.
 */
using UnityEngine;
using PrideLor.Client.Common;
using System;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Network;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Data.Tips;

public class ChatUI_HornTypeItem : MonoBehaviour
{
    [SerializeField]
    private GlobUI_GoodsItem m_ItemIcon;
    [SerializeField]
    private UICheckboxExtern m_CheckBox;

    private ChatUI_HornTypeList m_HornTypeList;
    public ChatHornInfo m_HornInfo;

    public void SetHornTypeItem(ChatHornInfo info, ChatUI_HornTypeList hornTypeList)
    {
        // Null info only logs, leaving the entry as it was.
        if (info == null)
        {
            Debug.Log("Chat Set Horn Type Item Error: info is null");
            return;
        }
        m_HornTypeList = hornTypeList;
        // The icon is set only for an item ID above 0.
        if (info.m_HornItemID > 0)
        {
            m_ItemIcon.InitGlobItem(info.m_HornItemID);
        }

        m_CheckBox.radioButtonRoot = hornTypeList.transform;
        if (m_HornTypeList != null && m_HornTypeList.HornTypeCtrl != null && info.m_HornType == hornTypeList.HornTypeCtrl.CurrentType)
        {
            m_CheckBox.CheckedInstantly = true;
        }
        else
        {
            // A started radio button ignores unchecking, so the root is left out while it is cleared.
            m_CheckBox.radioButtonRoot = null;
            m_CheckBox.CheckedInstantly = false;
            m_CheckBox.radioButtonRoot = hornTypeList.transform;
        }
     
        m_HornInfo = info;
    }

    void OnCheckHornType(bool isCheck)
    {
        // Acts only on a check, with every reference present and a type that differs from the
        // current one, so checking the current type again changes nothing.
        if (isCheck && m_HornTypeList != null && m_HornTypeList.HornTypeCtrl != null && m_HornInfo != null && m_HornInfo.m_HornType != m_HornTypeList.HornTypeCtrl.CurrentType)
        {
            m_HornTypeList.HornTypeCtrl.SetCurrentType(m_HornInfo.m_HornType);
        }
    }
}
