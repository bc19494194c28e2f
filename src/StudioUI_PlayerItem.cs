/*
 * Drives one slot of the studio player list. ShowPlayerItem fills the name and state labels and
 * keeps the player and the shared options popup for later clicks. The local player's own slot is
 * disabled. A click opens the popup with a list of operations that depends on whether the local
 * player is host and whether the studio has started.
 */
using UnityEngine;

using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Data.Tips;
using System;
using PrideLor.Client.Common;

public class StudioUI_PlayerItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_NameLabel;
    [SerializeField]
    private UIImageButton m_ItemImageBtn;
    [SerializeField]
    private UILabel m_StateLabel;

    private StudioUI_PlayerOptions mOptionList;
    private StudioPlayerInfo mCurPlayerInfo;

    public void ShowPlayerItem(bool isShow, StudioPlayerInfo info, StudioUI_PlayerOptions optionList)
    {
        gameObject.SetActive(isShow);
        if (isShow)
        {
            if (info != null)
            {
                m_NameLabel.text = info.m_strRoleName;
                // A state of 0 shows nothing; any other state shows the prepared text.
                m_StateLabel.text = info.m_State == 0 ? string.Empty : SystemTips.GetTipsContent("Studio_Prepare");
                mCurPlayerInfo = info;
                mOptionList = optionList;
                // The local player's own slot cannot be clicked, so no one can open options on
                // themselves.
                if (info.Equals(StudioData.m_Me))
                {
                    EnablePlayerItem(false);
                }
                else
                {
                    EnablePlayerItem(isShow);
                }
                // Set after the state text, so the host label replaces any prepared text.
                if (info.m_bHost)
                {
                    m_StateLabel.text = SystemTips.GetTipsContent("Studio_Host");
                }
            }
        }
        else
        {
            // Clearing the references makes later clicks on a hidden slot do nothing, because
            // OnItemClickEvent checks mOptionList.
            m_NameLabel.text = string.Empty;
            mCurPlayerInfo = null;
            mOptionList = null;
        }
    }

    public void EnablePlayerItem(bool isShow)
    {
        m_ItemImageBtn.isEnabled = isShow;
    }

    public StudioPlayerInfo GetPlayerInfo()
    {
        return mCurPlayerInfo;
    }

    void OnItemClickEvent()
    {
        if (mOptionList != null&&StudioData.m_Me!=null)
        {
            if (StudioData.m_Me.m_bHost)
            {
                // The host can kick players only before the studio begins; after that the host can
                // only scan, like every other player.
                if (StudioData.m_StudioBegin)
                {
                    mOptionList.ShowOption(mCurPlayerInfo, transform, new System.Collections.Generic.List<StudioOperateType>() { StudioOperateType.Scan });
                }
                else
                {
                    mOptionList.ShowOption(mCurPlayerInfo, transform, new System.Collections.Generic.List<StudioOperateType>() { StudioOperateType.Scan,StudioOperateType.KickedOut });
                }
            }
            else
            {
                mOptionList.ShowOption(mCurPlayerInfo, transform, new System.Collections.Generic.List<StudioOperateType>() { StudioOperateType.Scan});
            }
        }
    }
}
