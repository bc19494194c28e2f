using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Common.Messengers;

/// <summary>
/// The start of MainLogic: it lives in the start scene from the first frame, registers every
/// message handler of the game on its observer, and runs the step from the login screen to the
/// account window.
/// </summary>
public partial class MainLogic : NetMonoBehaviour
{
    // Set each time an account window opens; the world, mall and personal board read them to
    // show their first-visit hints once per login, and clear them.
    public static bool FirstEnterWorld = false;
    public static bool FirstEnterMall = false;
    public static bool FirstOpenPersonalBoard = false;

    // Set by the create-role screen when the role is made in this session, so that entering the
    // world after CreateRoleSuc can report the new role once.
    public static bool UnCreateRoleFlag = false;

    // The "playerInfo" packet of CreateRoleSuc, kept from _SyncExtraData until the main player is
    // created in _EnterTheWorld.
    private NetReadBuffer m_NetReadBuffer = null;

    // The data that _EnterTheWorld waits for after CreateRoleSuc.
    private bool hasRecBlackData = false;
    private bool hasRecMallData = false;
    private bool hasRecMyDanceGroupData = false;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        MsgFactoryBuilder.BuilderFactory();
        _RegNetMsg();
        PrideLor.Client.Logic.CommonLogicData.UnityLogic = new UnityLogic();
    }

    /// <summary>
    /// Run by the login screen after the start click (the connection is already being opened):
    /// sets the photo folder, loads the tables the account windows read, then opens the account
    /// window of the platform.
    /// </summary>
    public static IEnumerator PrepareLogin()
    {
        // Role photos are kept in the image folder.
        PrideLor.Client.Loader.PhotoLoader.InitPhotoLoader(CommonValue.ImageDir, CommonValue.ImageWWWDir);
        IEnumerator itor = ClientResourcesMgr.LoadRequiredResource();
        while (itor.MoveNext())
        {
            yield return null;
        }

        if (PCommonLogic.PlatformID == Platform_Type.Internal)
        {
            itor = UIMgr.ShowUIAsync(UIFlag.ui_ownlogin);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            Messenger.Broadcast("Show_ThirdLogin");
        }
    }

    /// <summary>
    /// After a disconnect was confirmed: back to a fresh login screen on a new connection.
    /// </summary>
    private void ReconnectLogin()
    {
        hasRecBlackData = false;
        hasRecMallData = false;
        hasRecMyDanceGroupData = false;
        NetworkMgr.ReConnectNet();
        MainCoroutine.mainCoroutine.StartCoroutine(PrepareLogin());
    }

    /// <summary>
    /// Entering a room (also by following a friend) leaves the friend list behind: it is closed
    /// when it is open.
    /// </summary>
    private void FriendFollowQuitCheck()
    {
        if (UIMgr.IsUIShowing(UIFlag.ui_friend))
        {
            UIMgr.HideUI(UIFlag.ui_friend);
        }
    }

    /// <summary>
    /// The world window, opened after the visitor reward tip is confirmed on entering the world.
    /// </summary>
    private void ShowUIWorld()
    {
        UIMgr.SetMainUI(UIFlag.ui_world);
        UIMgr.ShowUISync(UIFlag.ui_world);
    }

    private void OnGetBlackList(GameMsgBase msg)
    {
        GameMsg_S2C_BlackList recMsg = msg as GameMsg_S2C_BlackList;
        if (recMsg != null)
        {
            FriendData.m_BlackList = recMsg.m_BlackList;
            hasRecBlackData = true;
        }
    }

    private void OnGetMyDanceGroupInfo(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupInfo recMsg = msg as GameMsg_S2C_DanceGroupInfo;
        if (recMsg != null)
        {
            if (recMsg.m_HasDanceGroup)
            {
                MyDanceGroupData.UpdateGroupAllInfo(recMsg.m_MyGroupInfo);
                List<DanceGroupMember> members = recMsg.m_DanceGroupMemberList;
                for (int i = 0; i < members.Count; ++i)
                {
                    MyDanceGroupData.UpdateMemberInfo(members[i]);
                }
                List<ApplyMemberInfo> applies = recMsg.m_ApplyMemberList;
                for (int i = 0; i < applies.Count; ++i)
                {
                    MyDanceGroupData.UpdateApplyInfo(applies[i]);
                }
            }
            hasRecMyDanceGroupData = true;
        }
    }
}
