/*
 * Drives one friend cell in the selection grid. It shows the name, level, check mark and photo,
 * and on click it asks the controller whether to toggle. InitItem reads m_Ctrl, so
 * SetOverlappedItemCtrl needs to have run first for the guide arrow and the check state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Data.Tips;

public class StarShowAnnounceChooseItem : OverlappedItemBase {
    [SerializeField]
    UILabel m_LblName;
    [SerializeField]
    UILabel m_LblLevel;
    [SerializeField]
    GameObject m_GoChecked;
    [SerializeField]
    UIPhoto m_Photo;
    [SerializeField]
    Transform m_TransGuideDock;
    [SerializeField]
    DragablePanelItemShow m_ItemShow;

    StarShowAnnounceChooseCtrl m_Ctrl;
    /// <summary>
    /// Mirrors whether the controller's list holds this friend, and is passed to TryChange as the
    /// current state.
    /// </summary>
    bool m_IsChecked = false;
    FriendInfo m_FriendInfo;

    public override void InitItem(object data)
    {
        m_FriendInfo = data as FriendInfo;
        if (m_FriendInfo != null)
        {
            string name = null;
            // The guide NPC's cell registers its dock as the arrow target for the choose-friend
            // step.
            if (m_FriendInfo == StarShowData.GuideNPC)
            {
                m_Ctrl.ShowGuide(StarShowGuideStep.AnnChooseFriend, m_TransGuideDock);
            }

            uint friendId = m_FriendInfo.m_nRoleID;
            // The main player's own entry takes its name from local role data instead of the
            // friend record.
            if (friendId == CommonLogicData.MainPlayerID)
            {
                name = CommonLogicData.MainPlayer.RoleAttr.RoleName;
            }
            else
            {
                name = m_FriendInfo.m_strRoleName;
            }

            if (m_LblName!=null)
            {
                m_LblName.text = name;
            }

            if (m_LblLevel!=null)
            {
                m_LblLevel.text = SystemTips.GetTipsContent("StarShow_ChooseLevel", null, StarShowData.GetFriendModelLevelById(friendId, m_FriendInfo.IsOnLine));
            }

            if (m_Ctrl!=null)
            {
                SetCheck(m_Ctrl.IsChecked(m_FriendInfo));
            }

            // The coroutine is started by name so that DestroyItem can stop it by the same name.
            StartCoroutine("SetPhoto");
        }
    }

    public override void RefreshItem()
    {
    }

    public override void DestroyItem()
    {
        // The photo load is stopped before the photo is released.
        StopCoroutine("SetPhoto");
        if (m_Photo != null)
        {
            m_Photo.ReleasePhoto();
        }
    }

    public override void SetOverlappedItemCtrl(object obj, UISimpleGrid grid)
    {
        m_Ctrl = obj as StarShowAnnounceChooseCtrl;
        if (m_Ctrl!=null && m_ItemShow!=null)
        {
            // The item show gets the controller's top-left and bottom-right corners.
            m_ItemShow.InitItem(m_Ctrl.TransTL, m_Ctrl.TransBR);
        }
    }

    IEnumerator SetPhoto()
    {
        if (m_FriendInfo!=null && m_Photo!=null)
        {
            if (m_FriendInfo == StarShowData.GuideNPC)
            {
                // The guide NPC uses a fixed texture from the controller instead of a loaded
                // photo.
                m_Photo.SetTex(m_Ctrl.TexGuideNPC);
            }
            else
            {
                uint friendId = m_FriendInfo.m_nRoleID;
                IEnumerator itor = m_Photo.LoadPhoto(friendId, GetSexTypeById(friendId), PhotoType.Small);
                // This steps the LoadPhoto iterator once per frame; values it yields are
                // discarded.
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    Sex_Type GetSexTypeById(uint m_nFriendId)
    {
        // The main player's sex comes from local logic, others' from friend data, with None as the
        // default.
        return m_nFriendId == CommonLogicData.MainPlayerID ? CommonLogic.GetMainPlayerSexType() : FriendData.GetFrindSexType(m_nFriendId, Sex_Type.None);
    }

    void SetCheck(bool check)
    {
        m_IsChecked = check;
        if (m_GoChecked!=null)
        {
            m_GoChecked.SetActive(check);
        }
    }

    void OnClick()
    {
        // The item flips only if the controller accepts; m_IsChecked is still the old state when
        // it is passed.
        if (m_Ctrl != null && m_Ctrl.TryChange(m_FriendInfo, m_IsChecked))
        {
            SetCheck(!m_IsChecked);
            if (m_FriendInfo == StarShowData.GuideNPC)
            {
                // After the flip, a checked NPC finishes the choose-friend step and an unchecked
                // one reverts it.
                if (m_IsChecked)
                {
                    m_Ctrl.FinishGuide(StarShowGuideStep.AnnChooseFriend);
                }
                else
                {
                    m_Ctrl.RevertGuide(StarShowGuideStep.AnnChooseFriend);
                }
            }
        }
    }
}
