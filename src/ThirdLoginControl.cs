/*
 * Turns login credentials returned by third-party SDKs into a server login request and handles the
 * replies. Start registers network handlers for the login result, the create-role request and the
 * connect status, starts the SDK login, and adds messenger listeners that resend or reopen it.
 * Each OnMessage* callback splits the SDK's delimited string and places its fields in
 * OnMessageHandle's puid, token, username and phone slots. OnMessageHandle, or OnMessageKorea
 * directly, builds a GameMsg_C2S_Login and passes it to _SendLoginMsg, which caches it in
 * m_LoginMsg for OnLoginGame and starts waiting for the reply. A failed result and a failed
 * connect both end in ShowLoginBtn.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Third;
using System.Text.RegularExpressions;

public class ThirdLoginControl : NetMonoBehaviour
{

    /// <summary>
    /// Last login message sent. OnLoginGame resends it, or reopens the SDK login while it is still
    /// null.
    /// </summary>
    private GameMsg_C2S_Login m_LoginMsg;

    void Start()
    {
        // These handlers are registered before the login call below, so replies to the first
        // request already have handlers.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_LoginResult, OnRoleLoginRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequireCreateRole, OnRequireRole);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_Connect, OnConnected);

        GetThirdLoginUI();

        // Both listeners are removed in OnDestroy, so a destroyed instance no longer reacts to
        // these events.
        Messenger.AddListener("Third_LoginGame", OnLoginGame);
        Messenger.AddListener("Show_ThirdLogin", GetThirdLoginUI);
    }

    protected override void OnDestroy()
    {
        // The base cleanup runs before the messenger listeners are removed.
        base.OnDestroy();

        Messenger.RemoveListener("Third_LoginGame", OnLoginGame);
        Messenger.RemoveListener("Show_ThirdLogin", GetThirdLoginUI);
    }

    private void Reconnect()
    {
        // Does the same as the Show_ThirdLogin event: it starts the SDK login again.
        GetThirdLoginUI();
    }

    /// <summary>
    /// 登录腾讯手机游戏平台。
    /// </summary>
    /// <param name="platform"></param>
    private void GetTencentLogin(ThirdData.TencentPlatform platform)
    {
        // Each of the two account kinds sets its own payment string. Any other value leaves the
        // payment string unchanged but still resets the first-time flags below.
        if (platform == ThirdData.TencentPlatform.QQ)
        {
            PPaymentLogic.SetPlatformPaymentStringTencent("qqLogin");
        }
        else if (platform == ThirdData.TencentPlatform.WeChat)
        {
            PPaymentLogic.SetPlatformPaymentStringTencent("wxLogin");
        }
        MainLogic.FirstEnterWorld = true;
        MainLogic.FirstEnterMall = true;
        MainLogic.FirstOpenPersonalBoard = true;
    }

    /// <summary>
    /// 根据第三方选择呼出登录界面。
    /// </summary>
    void GetThirdLoginUI()
    {
        // While s_bTWSwitchPlayer is set, the SDK request is skipped, but the first-time flags are
        // still reset. OnMessageKorea clears this flag once a result arrives.
        if (!ThirdPlatformFlag.s_bTWSwitchPlayer)
        {
            // The SDK result comes back through OnMessageKorea, the only handler this method wires
            // up.
            PCommonLogic.SendLoginMessage(new PCallback<string>(OnMessageKorea));
        }

        MainLogic.FirstEnterWorld = true;
        MainLogic.FirstEnterMall = true;
        MainLogic.FirstOpenPersonalBoard = true;

    }
    /// <summary>
    /// 当第三方平台登录以后，将PlatformType，PUID，Username，Token返回给登录接口
    /// </summary>
    /// <param name="strParam"></param>
    void OnMessageDownjoy(string strParam)
    {
        // The pattern matches a literal ampersand, so "u&t&n&p" gives [u, t, n, p]. The string
        // must hold at least four fields. Unlike the other handlers, the whole string is not
        // checked for empty first; only an empty token stops the login.
        string[] strArray = Regex.Split(strParam, "\\&");
        string strUserId = strArray[0];//第三方UID
        string strToken = strArray[1];
        string strUserName = strArray[2];
        string phoneNumber = strArray[3];

        if (string.IsNullOrEmpty(strToken))
        {
            return;
        }
        // Here the UID goes in the puid slot and the token in the token slot.
        OnMessageHandle(Platform_Type.DownJoy, strUserId, strToken, strUserName, phoneNumber);
    }

    /// <summary>
    /// 发送登录消息给服务器
    /// </summary>
    private void _SendLoginMsg(GameMsgBase msg)
    {
        // Every caller in this class passes a GameMsg_C2S_Login. Any other type makes the as-cast
        // yield null.
        GameMsg_C2S_Login tmp = msg as GameMsg_C2S_Login;
        // Package type and charge version are stamped here because OnMessageKorea builds its
        // message without them. For OnMessageHandle's messages, this rewrites the same values.
        tmp.m_PackageType = (byte)CommonValue.s_PackageType;
        tmp.m_nVID = (byte)CommonValue.ChargeVersion;
        ThirdPlatformFlag.s_PUID = tmp.m_nPUID;
        // Cached so that OnLoginGame can resend the same request without another SDK round trip.
        m_LoginMsg = tmp;
        NetworkMgr.SendMsg(tmp);

        // ShowLoginBtn is the callback handed to the wait on the login reply.
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_Login, ShowLoginBtn);

        // Broadcast as soon as the request is sent, before any server reply.
        Messenger.Broadcast("Third_LoginSuc");
    }

    void OnMessageUCWeb(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string strUserId = string.Empty;
        string strToken = string.Empty;
        // "&@&" holds no regex metacharacters, so it splits on that literal text: "123&@&abc"
        // gives ["123", "abc"]. The UID lands in the token slot and the token in the phone slot.
        // Because OnMessageHandle checks only its token slot, here it is the UID that must be
        // non-empty.
        string[] strArray = Regex.Split(strParam, "&@&");
        strUserId = strArray[0];//第三方UID
        strToken = strArray[1];
        OnMessageHandle(Platform_Type.UCWeb, string.Empty, strUserId, string.Empty, strToken);
    }

    void OnMessageWL91(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Needs four fields. The token goes in the puid slot and the UID in the token slot.
        string[] strArray = Regex.Split(strParam, "&@&");
        string strUserId = string.Empty;
        string strToken = string.Empty;
        string strUserName = string.Empty;
        string phoneNumber = string.Empty;
        strUserId = strArray[0];//第三方UID
        strToken = strArray[1];
        strUserName = strArray[2];
        phoneNumber = strArray[3];
        OnMessageHandle(Platform_Type.WL91, strToken, strUserId, strUserName, phoneNumber);
    }

    void OnMessageMIUI(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // Same layout and slot mapping as the four-field handler above: token to puid, UID to
        // token slot.
        string[] strArray = Regex.Split(strParam, "&@&");

        string strUserId = strArray[0];
        string strToken = strArray[1];
        string strUserName = strArray[2];
        string phoneNumber = strArray[3];
        OnMessageHandle(Platform_Type.MIUI, strToken, strUserId, strUserName, phoneNumber);

    }

    void OnMessageTencent(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // In this layout the third field is the phone number and the fourth is the user name, the
        // reverse of most other handlers.
        string[] strArray = Regex.Split(strParam, "&@&");

        string strUserId = strArray[0];
        string strToken = strArray[1];
        string phoneNumber = strArray[2];
        string strUserName = strArray[3];
        OnMessageHandle(Platform_Type.Tencent, strUserId, strToken, strUserName, phoneNumber);
    }

    void OnMessageQh360(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string strUserId = string.Empty;
        string strToken = string.Empty;
        // Two fields, mapped like the first "&@&" handler: UID in the token slot, token in the
        // phone slot.
        string[] strArray = Regex.Split(strParam, "&@&");
        strUserId = strArray[0];//第三方UID
        strToken = strArray[1];
        OnMessageHandle(Platform_Type.QH360, string.Empty, strUserId, string.Empty, strToken);
    }
    void OnMessageBaiDu(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // Three fields. The first goes in the puid slot, the second in the token slot and the
        // third in the phone slot.
        string[] strArray = Regex.Split(strParam, "&@&");
        string puid = strArray[0];
        string strUserId = strArray[1];
        string strToken = strArray[2];
        OnMessageHandle(Platform_Type.BAIDU, puid, strUserId, string.Empty, strToken);
    }
    void OnMessageKuWo(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Four fields, mapped with the token as puid and the UID in the token slot.
        string[] strArray = Regex.Split(strParam, "&@&");

        string strUserId = strArray[0];
        string strToken = strArray[1];
        string username = strArray[2];
        string phoneNumber = strArray[3];

        OnMessageHandle(Platform_Type.KUWO, strToken, strUserId, username, phoneNumber);
    }

    void OnMessage4399(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Same four-field layout and mapping as the handler above.
        string[] strArray = Regex.Split(strParam, "&@&");
        string strUserId = strArray[0];
        string strToken = strArray[1];
        string username = strArray[2];
        string phoneNumber = strArray[3];
        OnMessageHandle(Platform_Type.I4399, strToken, strUserId, username, phoneNumber);
    }

    void OnMessageKingsoft(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Needs five fields, and index 2 is not read. The value at index 3 goes in the phone slot
        // and the one at index 4 in the username slot.
        string[] strArray = Regex.Split(strParam, "&@&");
        string strUserId = strArray[0];
        string strToken = strArray[1];
        string username = strArray[3];
        string phoneNumber = strArray[4];
        OnMessageHandle(Platform_Type.KINGSOFT, strToken, strUserId, phoneNumber, username);
    }

    void OnMessageYouKu(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Index 1 is not read. The value at index 2 goes in the phone slot and the UID in the
        // token slot.
        string[] strArray = Regex.Split(strParam, "&@&");
        string strUserId = strArray[0];
        string strToken = strArray[2];

        OnMessageHandle(Platform_Type.YOUKU, string.Empty, strUserId, string.Empty, strToken);
    }

    void OnMessageKuPai(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Two fields: UID in the token slot, token in the phone slot.
        string[] strArray = Regex.Split(strParam, "&@&");
        string strUserId = strArray[0];
        string strToken = strArray[1];

        OnMessageHandle(Platform_Type.KUPAI, string.Empty, strUserId, string.Empty, strToken);
    }

    void OnMessagePPHelp(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Split on the literal "&&", with the token first. The UID goes to puid, the user name to
        // the token slot, and the token to the username slot, so an empty user name stops the
        // login.
        string[] strArray = Regex.Split(strParam, "&&");
        string strToken = strArray[0];//Token验证是base64编码
        string strUserId = strArray[1];
        string username = strArray[2];
        OnMessageHandle(Platform_Type.PPHelp, strUserId, username, strToken, string.Empty);
    }

    void OnMessageIIApple(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // "&&" layout with the token first. The UID goes to puid and the token to the token slot.
        string[] strArray = Regex.Split(strParam, "&&");
        string strToken = strArray[0];//Token验证是base64编码
        string strUserId = strArray[1];
        OnMessageHandle(Platform_Type.IIAPPLE, strUserId, strToken, string.Empty, string.Empty);
    }

    void OnMessageTTDT(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Four fields, all moved to different slots: phone to puid, UID to token, token to
        // username, name to phone.
        string[] strArray = Regex.Split(strParam, "&@&");
        string strUserId = strArray[0];
        string strToken = strArray[1];
        string phoneNumber = strArray[2];
        string username = strArray[3];
        OnMessageHandle(Platform_Type.TTDT, phoneNumber, strUserId, strToken, username);
    }

    void OnMessageEfunfun(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Three fields. The token goes to puid, the UID to the token slot and the name to
        // username.
        string[] strArray = Regex.Split(strParam, "&@&");
        string strUserId = strArray[0];
        string strToken = strArray[1];
        string username = strArray[2];
        OnMessageHandle(Platform_Type.Efunfun, strToken, strUserId, username, string.Empty);
    }

    void OnMessageKorea(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Four fields. The third is a bind state kept globally. Clearing s_bTWSwitchPlayer lets
        // the next GetThirdLoginUI call the SDK again.
        string[] strArray = Regex.Split(strParam, "&@&");
        string strUserId = strArray[0];
        string strToken = strArray[1];
        ThirdPlatformFlag.s_strTWUserBindState = strArray[2];
        ThirdPlatformFlag.s_bTWSwitchPlayer = false;

        string phoneNumber = strArray[3];

        // The message is built here rather than through OnMessageHandle. So there is no emptiness
        // check on the token field, s_bSwitchPlayer is left as is, and _SendLoginMsg adds the
        // package type and charge version.
        GameMsg_C2S_Login pPlatformInfo = new GameMsg_C2S_Login();

        pPlatformInfo.m_nPID = (byte)Platform_Type.KOREA;
        pPlatformInfo.m_nPUID = strUserId;

        pPlatformInfo.m_strToken = strToken;
        pPlatformInfo.m_strAccountName = string.Empty;
        pPlatformInfo.m_phoneNumber = phoneNumber;
        // The same fixed-string hash that OnMessageHandle puts in every login message.
        pPlatformInfo.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");

        _SendLoginMsg(pPlatformInfo);

        // ThirdData is filled after the send, in the same order as in OnMessageHandle.
        ThirdData.m_Pid = pPlatformInfo.m_nPID.ToString();
        ThirdData.m_Puid = pPlatformInfo.m_nPUID;
        ThirdData.m_AccountName = pPlatformInfo.m_strAccountName;
    }

    /// <summary>
    /// 当点乐登录以后，将PlatformType，PUID，Username，Token返回给登录接口
    /// </summary>
    /// <param name="strParam"></param>
    void OnMessageDDL(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // Needs five fields. The session goes to the username slot and the name to puid. The user
        // type at index 4 is applied after the login call, even when OnMessageHandle returns
        // early.
        string[] strArray = Regex.Split(strParam, "&@&");

        string strUserId = strArray[0];
        string strSessionId = strArray[1];
        string username = strArray[2];
        string userTP = strArray[4];
        string phoneNumber = string.Empty;
        phoneNumber = strArray[3];

        OnMessageHandle(Platform_Type.DDL, username, strUserId, strSessionId, phoneNumber);
        ThirdData.SetUserType(userTP);
    }

    void OnMessageIOS(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // Four fields. The fourth is a user type, applied after the login call whether or not a
        // message was sent.
        string[] strArray = Regex.Split(strParam, "&@&");

        string strUserId = strArray[0];
        string strToken = strArray[1];
        string username = strArray[2];
        string userTP = strArray[3];

        OnMessageHandle(Platform_Type.IOS, username, strUserId, strToken, string.Empty);
        ThirdData.SetUserType(userTP);
    }

    void OnMessageOPPO(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // The name field goes in the token slot, so an empty name stops the login. The token goes
        // to puid and the UID to username.
        string[] strArray = Regex.Split(strParam, "&@&");

        string strUserId = strArray[0];
        string strToken = strArray[1];
        string username = strArray[2];
        string phoneNumber = strArray[3];

        OnMessageHandle(Platform_Type.OPPO, strToken, username, strUserId, phoneNumber);


    }

    void OnMessageItools(string strParam)
    {
        Debug.Log("C#-OnMessageItools");
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // Split on the literal "__". The third field (userTP) goes in the token slot, so it
        // decides whether a login is sent.
        string[] strArray = Regex.Split(strParam, "__");

        string strUserId = strArray[0];
        string strToken = strArray[1];
        string userTP = strArray[2];

        OnMessageHandle(Platform_Type.ITOOLS, strToken, userTP, strUserId, string.Empty);

    }

    void OnMessageWDJ(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // Four fields: name to puid, UID to the token slot, token to username, phone to phone.
        string[] strArray = Regex.Split(strParam, "&@&");

        string strUserId = strArray[0];
        string strToken = strArray[1];
        string username = strArray[2];
        string phoneNumber = strArray[3];

        OnMessageHandle(Platform_Type.WDJ, username, strUserId, strToken, phoneNumber);
    }
    void OnMessageKuaiyong(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // The whole string is used unsplit as the token slot. All other slots are empty.
        OnMessageHandle(Platform_Type.KUAIYONG, string.Empty, strParam, string.Empty, string.Empty);
    }

    void OnMessageKY7659(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // The whole string is used as the token slot, as in the handler above.
        OnMessageHandle(Platform_Type.KY7659, string.Empty, strParam, string.Empty, string.Empty);
        Debug.Log("strParam received");
    }

    void OnMessageTongBuTui(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // "__" layout. The third field (phone) goes in the token slot and the UID in the username
        // slot.
        string[] strArray = Regex.Split(strParam, "__");

        string strUserId = strArray[0];
        string strToken = strArray[1];
        string phoneNumber = strArray[2];

        OnMessageHandle(Platform_Type.TONGBUTUI, strToken, phoneNumber, strUserId, string.Empty);

    }

    void OnMessageAnZhi(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // The name goes in the token slot and the token in the username slot. The UID goes to
        // puid.
        string[] strArray = Regex.Split(strParam, "&@&");
        string strUserId = strArray[0];
        string strToken = strArray[1];
        string username = strArray[2];
        string phoneNumber = strArray[3];

        OnMessageHandle(Platform_Type.ANZHI, strUserId, username, strToken, phoneNumber);
    }
    void OnMessageLenovo(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Two fields: UID in the token slot, token in the phone slot.
        string[] strArray = Regex.Split(strParam, "&@&");
        string strUserId = strArray[0];
        string strToken = strArray[1];
        OnMessageHandle(Platform_Type.LENOVO, string.Empty, strUserId, string.Empty, strToken);

    }
    void OnMessageAliBaBa(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Same four-field mapping as the handler that puts the UID in puid and the name in the
        // token slot.
        string[] strArray = Regex.Split(strParam, "&@&");
        string strUserId = strArray[0];
        string strToken = strArray[1];
        string username = strArray[2];
        string phoneNumber = strArray[3];
        OnMessageHandle(Platform_Type.ALIBABA, strUserId, username, strToken, phoneNumber);

    }

    void OnMessageYingYongHui(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Same mapping again: UID to puid, name to token slot, token to username.
        string[] strArray = Regex.Split(strParam, "&@&");
        string strUserId = strArray[0];
        string strToken = strArray[1];
        string username = strArray[2];
        string phoneNumber = strArray[3];
        OnMessageHandle(Platform_Type.YINGYONGHUI, strUserId, username, strToken, phoneNumber);

    }
    void OnMessageVivo(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Token to puid, name to the token slot, UID to username.
        string[] strArray = Regex.Split(strParam, "&@&");
        string strUserId = strArray[0];
        string strToken = strArray[1];
        string username = strArray[2];
        string phoneNumber = strArray[3];
        OnMessageHandle(Platform_Type.VIVO, strToken, username, strUserId, phoneNumber);

    }
    void OnMessageXunLei(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // The name comes first in this layout, then the UID and the token. The name lands in the
        // token slot.
        string[] strArray = Regex.Split(strParam, "&@&");
        string strUserId = strArray[1];
        string strToken = strArray[2];
        string username = strArray[0];
        string phoneNumber = strArray[3];
        OnMessageHandle(Platform_Type.XUNLEI, strToken, username, strUserId, phoneNumber);

    }
    void OnMessageSy37(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Same layout and mapping as the handler above.
        string[] strArray = Regex.Split(strParam, "&@&");
        string strUserId = strArray[1];
        string strToken = strArray[2];
        string username = strArray[0];
        string phoneNumber = strArray[3];
        OnMessageHandle(Platform_Type.SY37, strToken, username, strUserId, phoneNumber);

    }
    void OnMessageHuaWei(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Same name-first layout: [name, uid, token, phone].
        string[] strArray = Regex.Split(strParam, "&@&");
        string strUserId = strArray[1];
        string strToken = strArray[2];
        string username = strArray[0];
        string phoneNumber = strArray[3];
        OnMessageHandle(Platform_Type.HUAWEI, strToken, username, strUserId, phoneNumber);

    }
    void OnMessageMMY(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Name to puid, UID to the token slot, token to username.
        string[] strArray = Regex.Split(strParam, "&@&");
        string strUserId = strArray[0];
        string strToken = strArray[1];
        string username = strArray[2];
        string phoneNumber = strArray[3];
        OnMessageHandle(Platform_Type.MUMAYI, username, strUserId, strToken, phoneNumber);

    }
    void OnMessageKuGou(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Layout is [uid, name, session, phone]. The session goes to puid and the UID to the token
        // slot.
        string[] strArray = Regex.Split(strParam, "&@&");
        string strUserId = strArray[0];
        string strSessionId = strArray[2];
        string username = strArray[1];
        string phoneNumber = strArray[3];
        OnMessageHandle(Platform_Type.KUGOU, strSessionId, strUserId, username, phoneNumber);

    }
    void OnMessageAmigo(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Layout is [session, name, userId, phone]. The name goes to puid, the userId to the token
        // slot and the session to username.
        string[] strArray = Regex.Split(strParam, "&@&");
        string userId = strArray[2];
        string username = strArray[1];
        string sessionId = strArray[0];
        string phoneNumber = strArray[3];
        OnMessageHandle(Platform_Type.AMIGO, username, userId, sessionId, phoneNumber);
    }
    void OnMessagePPW(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Layout is [name, uid, token]. The UID goes to the token slot, the name to username and
        // the token to the phone slot.
        string[] strArray = Regex.Split(strParam, "&@&");

        string strUserId = strArray[1];
        string username = strArray[0];
        string strToken = strArray[2];

        OnMessageHandle(Platform_Type.PPW, string.Empty, strUserId, username, strToken);
    }

    void OnMessageAisi(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // The whole string is the UID, placed in the token slot.
        string userId = strParam;
        OnMessageHandle(Platform_Type.AISI, string.Empty, userId, string.Empty, string.Empty);
    }

    void OnMessageYYGame(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // Three fields. The UID goes to puid, the token to the token slot and the phone to phone.
        string[] strArray = Regex.Split(strParam, "&@&");
        string strUserId = strArray[0];
        string strToken = strArray[1];
        string phoneNumber = strArray[2];

        OnMessageHandle(Platform_Type.YYGAME, strUserId, strToken, string.Empty, phoneNumber);
    }

    void OnMessageYOUYOU(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // Layout is [phone, puid, token]. The phone field is sent as puid, and the middle field
        // sits in the token slot.
        string[] strArray = Regex.Split(strParam, "&@&");

        string phoneNumber = strArray[0];
        string puid = strArray[1];
        string ptoken = strArray[2];

        OnMessageHandle(Platform_Type.YOUYOU, phoneNumber, puid, string.Empty, ptoken);
    }

    void OnMessagePPS(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // Layout is [uid, token, phone, name]. The phone lands in the token slot and the name in
        // the phone slot.
        string[] strArray = Regex.Split(strParam, "&@&");

        string strUserId = strArray[0];
        string strToken = strArray[1];
        string phoneNumber = strArray[2];
        string username = strArray[3];

        OnMessageHandle(Platform_Type.PPS, strUserId, phoneNumber, strToken, username);
    }

    void OnMessageDOUDOU(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }

        // Three fields. The name is placed in the phone slot.
        string[] strArray = Regex.Split(strParam, "&@&");

        string strUserId = strArray[0];
        string strToken = strArray[1];
        string username = strArray[2];

        OnMessageHandle(Platform_Type.DOUDOU, strUserId, strToken, string.Empty, username);
    }


    void OnMessageXY(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Split on the literal "&&": the UID goes to puid, the token to the token slot.
        string[] strArray = Regex.Split(strParam, "&&");
        string userId = strArray[0];
        string userToken = strArray[1];

        OnMessageHandle(Platform_Type.XY, userId, userToken, string.Empty, string.Empty);
    }

    void OnMessageDIANXIN(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Two fields: UID in the token slot, token in the phone slot.
        string[] strArray = Regex.Split(strParam, "&@&");
        string userId = strArray[0];
        string userToken = strArray[1];

        OnMessageHandle(Platform_Type.DIANXIN, string.Empty, userId, string.Empty, userToken);
    }
    /// <summary>
    /// 登陆结果返回
    /// </summary>
    private void OnRoleLoginRes(GameMsgBase msg)
    {
        // Only a non-success result is acted on here: it shows the error tip and restores the
        // login button. A success, or a message of another type, does nothing in this method.
        GameMsg_LoginResult data = msg as GameMsg_LoginResult;
        if (data != null)
        {
            if (data.nResult != (byte)LoginResult.Result_Succeed)
            {
                GameExitControl.ShowYesBox(SystemTips.GetTipsContent(data.m_strError), null);
                ShowLoginBtn();
            }
        }
    }

    /// <summary>
    /// 创建角色
    /// </summary>
    private void OnRequireRole(GameMsgBase msg)
    {
        // Runs on the shared MainCoroutine object rather than on this component.
        MainCoroutine.mainCoroutine.StartCoroutine(OnShowCreateRoleUI());
    }

    private System.Collections.IEnumerator OnShowCreateRoleUI()
    {
        // Each step's iterator is driven by hand, one MoveNext per frame, with its yielded values
        // discarded. The steps therefore run strictly in order: show switching screen, load client
        // resources, destroy all UI, show the create-role UI.
        System.Collections.IEnumerator itor = SwitchingControl.ShowSwitching(true, 100);
        while (itor.MoveNext())
        {
            yield return null;
        }

        itor = ClientResourcesMgr.LoadClientResource();
        while (itor.MoveNext())
        {
            yield return null;
        }

        itor = UIMgr.DestoryAllUIAsync();
        while (itor.MoveNext())
        {
            yield return null;
        }

        // The LoginUI object is looked up by name and removed after the UI manager's own teardown.
        GameObject preObject = GameObject.Find("LoginUI");
        if (preObject != null)
        {
            Destroy(preObject);
        }

        itor = UIMgr.ShowUIAsync(UIFlag.ui_createrole, null);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // The last server ID is saved before the switching screen is hidden.
        PlayerSetting.LastServerID = ThirdData.m_LastServerId;

        SwitchingControl.HideSwitching();
    }



    private void OnLoginGame()
    {
        if (m_LoginMsg != null)
        {
            // Resends the cached request and waits for the reply again, as _SendLoginMsg does, but
            // without re-broadcasting Third_LoginSuc.
            ThirdPlatformFlag.s_PUID = m_LoginMsg.m_nPUID;
            NetworkMgr.SendMsg(m_LoginMsg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_Login, ShowLoginBtn);
        }
        else
        {
            GetThirdLoginUI();
        }
    }

    private void OnConnected(GameMsgBase msg)
    {
        // Only a failed connect is handled: it stops the pending wait and restores the login
        // button.
        GAMEMSG_SYSTEM_connect connect = msg as GAMEMSG_SYSTEM_connect;
        if (connect != null)
        {
            if (!connect.m_bSucceed)
            {
                MsgWaitMgr.StopWaiting();
                ShowLoginBtn();
            }
        }
    }

    private void ShowLoginBtn()
    {
        // The login button is shown again by broadcasting Game_LoadResEnd with true.
        Messenger<bool>.Broadcast("Game_LoadResEnd", true);
    }

    void OnMessageHandle(Platform_Type platform, string puid, string token, string username, string phoneNumber)
    {
        // Cleared before the check below, so even a result that is dropped resets this flag.
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        // The check falls on whatever each handler put in this second argument, which in many
        // handlers is the UID, a name or a phone field rather than a token.
        if (string.IsNullOrEmpty(token))
        {
            return;
        }

        GameMsg_C2S_Login pPlatformInfo = new GameMsg_C2S_Login();

        // Package type and charge version are set again by _SendLoginMsg.
        pPlatformInfo.m_PackageType = (byte)CommonValue.s_PackageType;
        pPlatformInfo.m_nVID = (byte)CommonValue.ChargeVersion;

        // The platform enum is narrowed to a byte for the message.
        pPlatformInfo.m_nPID = (byte)platform;
        pPlatformInfo.m_nPUID = puid;

        pPlatformInfo.m_strToken = token;
        pPlatformInfo.m_strAccountName = username;
        // Every platform sends the MD5 hash of the same fixed string as its password field.
        pPlatformInfo.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        pPlatformInfo.m_phoneNumber = phoneNumber;

        _SendLoginMsg(pPlatformInfo);

        // m_Pid stores the numeric byte as decimal text, not the enum name.
        ThirdData.m_Pid = pPlatformInfo.m_nPID.ToString();
        ThirdData.m_Puid = pPlatformInfo.m_nPUID;
        ThirdData.m_AccountName = pPlatformInfo.m_strAccountName;
    }
}
