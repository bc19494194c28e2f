/*
 * Shows one friend in the moment grid: names, level, online or offline text, sex, privity,
 * relationship, receive and has-invited markers, and a photo. InitItem stores the FriendInfo and
 * RefreshItem redraws from it. Each redraw reads live flags from StarShowData by role id and
 * restarts the photo coroutine. Clicking the item asks the controller set in SetOverlappedItemCtrl
 * to open the option popup, and detail and back clicks swap the brief and detail views.
 */
using PrideLor.Client.Data;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StarShowMomentItem : OverlappedItemBase
{
    /// <summary>
    /// 名字
    /// </summary>
    [SerializeField]
    private UILabel[] m_LblNames;


    [SerializeField]
    private UILabel[] m_LblLevel;

    [SerializeField]
    private UILabel m_LblOnline;

    /// <summary>
    /// 性别
    /// </summary>
    [SerializeField]
    private UILabel m_LblSexual;

    /// <summary>
    /// 亲密度
    /// </summary>
    [SerializeField]
    private UILabel m_LblPrivity;

    /// <summary>
    /// 关系
    /// </summary>
    [SerializeField]
    private UILabel m_LblRelationshop;


    [SerializeField]
    private GameObject m_GoBrief;

    [SerializeField]
    private GameObject m_GoDetail;

    [SerializeField]
    private GameObject m_GoReceive;

    [SerializeField]
    private GameObject m_GoHasInvited;

    [SerializeField]
    private UIPhoto m_Photo;

    /// <summary>
    /// Null when the object given to SetOverlappedItemCtrl is not a StarShowMomentCtrl.
    /// </summary>
    private StarShowMomentCtrl m_Ctrl;
    private FriendInfo m_Info;

    public override void InitItem(object data)
    {
        m_Info = data as FriendInfo;
        RefreshInfo();
    }

    public override void RefreshItem()
    {
        RefreshInfo();
    }
    

    /// <summary>
    /// The photo load is stopped before the release so no load step runs afterwards.
    /// </summary>
    public override void DestroyItem()
    {
        StopCoroutine("LoadPhoto");
        if (null != m_Photo)
        {
            m_Photo.ReleasePhoto();
        }
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        m_Ctrl = ctrl as StarShowMomentCtrl;
    }

    private void RefreshInfo()
    {
        if (null != m_Info)
        {
            RefreshFriendBaseInfo(m_Info);
            // Collapsed here and again by ShowDetail(false) in RefreshFriendBaseInfo, so each
            // refresh returns the item to its brief view.
            if (null != m_GoDetail)
            {
                m_GoDetail.SetActive(false);
            }

            bool canReceive = StarShowData.GetStarShowFriendCanReceiveById(m_Info.m_nRoleID);
            bool hasInvited = StarShowData.GetStarShowFriendHasInvitedById(m_Info.m_nRoleID, null);
            // Receive wins: with canReceive true, the has-invited marker hides even if an invite
            // exists; it shows only for canReceive false and hasInvited true.
            if (null != m_GoReceive)
            {
                m_GoReceive.SetActive(canReceive);
            }

            if (m_GoHasInvited)
            {
                m_GoHasInvited.SetActive(!canReceive && hasInvited);
            }

            StarShowFriendInfo starShowInfo = StarShowData.GetStarShowFriendInfoById(m_Info.m_nRoleID);
            RefreshStarShowFriendInfo(starShowInfo);

            // Stopping first keeps one photo load per item; StopCoroutine by name only stops
            // coroutines started by name, hence the string form in both calls.
            StopCoroutine("LoadPhoto");
            StartCoroutine("LoadPhoto");
        }
    }

    /// <summary>
    /// Advances m_Photo.LoadPhoto one step per frame; what the inner iterator yields is not handed
    /// to Unity, so each step waits one frame rather than on its yielded value.
    /// </summary>
    private IEnumerator LoadPhoto()
    {
        if (null != m_Info && null != m_Photo)
        {
            IEnumerator itor = m_Photo.LoadPhoto(m_Info.m_nRoleID, (Sex_Type)m_Info.m_nSex, PhotoType.Small);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }
    private void RefreshFriendBaseInfo(FriendInfo info)
    {
        if (null != info)
        {
            string str = null;
            UILabel label = null;
            if (null != m_LblNames)
            {
                str = info.m_strRoleName;
                // Every name label gets the same text; null entries are skipped, as for the level
                // labels.
                for (int i = 0; i < m_LblNames.Length; i++)
                {
                    label = m_LblNames[i];
                    if (null != label)
                    {
                        label.text = str;
                    }
                }
            }
            if (null != m_LblLevel)
            {
                str = StarShowData.GetFriendModelLevelById(info.m_nRoleID, info.IsOnLine);
                for (int i = 0; i < m_LblLevel.Length; i++)
                {
                    label = m_LblLevel[i];
                    if (null != label)
                    {
                        label.text = str;
                    }
                }
            }

            //Sex Type
            if (null != m_LblSexual)
            {
                // The key ends with the Sex_Type member name for m_nSex, or the number when none
                // matches.
                m_LblSexual.text = SystemTips.GetTipsContent("Sex_Type_" + (Sex_Type)info.m_nSex);
            }

            //owner online state
            if (null != m_LblOnline)
            {
                str = info.IsOnLine ? SystemTips.GetTipsContent("StarShow_MementOnline") : GetOffLineStr(info.m_nOfflineTime);
                m_LblOnline.text = str;
            }
        }

        // Runs even when info is null, so the brief view shows in every case.
        ShowDetail(false);
    }

    private string GetOffLineStr(uint time)
    {
        string str = null;
        // Elapsed seconds since m_nOfflineTime, taken against DateTime.Now. A Day above 7, e.g. 8,
        // gives the max text; above 0 up to 7, e.g. 3, gives "3" plus the day tip; 0 uses
        // GameTime's own string. The offline tip is then prefixed.
        GameTime gameTime = new GameTime(CommonFunc.ConvertDateTimeToSecond(System.DateTime.Now) - time);
        if (null != gameTime)
        {
            if (gameTime.Day > 7)
            {
                str = SystemTips.GetTipsContent("StarShow_OfflineMax");
            }
            else if (gameTime.Day > 0)
            {
                str = gameTime.Day.ToString() + SystemTips.GetTipsContent("All_Day");
            }
            else
            {
                str = gameTime.ToString();
            }
        }
        return SystemTips.GetTipsContent("StarShow_MementOffline") + str;
    }
    private void OnClickDetail()
    {
        ShowDetail(true);
    }

    private void OnClickBack()
    {
        ShowDetail(false);
    }

    private void OnClick()
    {
        m_Ctrl.OnCheckFriend(this.transform, m_Info);
    }

    private void ShowDetail(bool show)
    {
        if (null != m_GoBrief)
        {
            m_GoBrief.SetActive(!show);
        };

        if (null != m_GoDetail)
        {
            m_GoDetail.SetActive(show);
        }
    }

    private void RefreshStarShowFriendInfo(StarShowFriendInfo info)
    {
        // With no star show record, the item shows privity 0 and the normal friend text.
        int nPrivity = 0;
        bool bMement = false;

        if (null != info)
        {
            nPrivity = info.m_nPrivity;
            bMement = info.m_IsMement;
        }

        if (null != m_LblPrivity)
        {
            m_LblPrivity.text = nPrivity.ToString();
        }

        if (null != m_LblRelationshop)
        {
            m_LblRelationshop.text = SystemTips.GetTipsContent(bMement ? "StarShow_MomentFriend" : "StarShow_NormalFriend");
        }
    }
}
