/*
 * Drives the login screen: it loads version tips and required resources behind a progress overlay,
 * shows a splash poster, reads the server list from a JSON string, then picks and saves a server.
 * The start click goes either into a one-time preparation coroutine or into message broadcasts for
 * third-party login. Nested loaders run by calling MoveNext on their enumerators and yielding
 * null, so each inner step costs one frame and Unity does not wait on whatever the inner step
 * yields. Start registers three message listeners and sets m_AddMessageListener, which OnDestroy
 * checks before removing them. m_ThirdLoginSuc, m_FirstShowThird and m_NextClickTime together
 * decide what each start click does.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Configs;
using PrideLor.Client.Common.Json;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Setting;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Network;

using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class LoginUI_Control : MonoBehaviour
{
	[SerializeField]
	private UITexture m_Poster;
    [SerializeField]
    private GameObject m_ClickTips;
    [SerializeField]
    private BoxCollider m_Collider;
    [SerializeField]
    private Camera m_LoginCamera;
    [SerializeField]
    private UILabel m_LabelServerName;
    [SerializeField]
    private UILabel m_LabelVersion;

    [SerializeField]
    private ServerInfoCtrl m_ServerInfoCtrl;
    [SerializeField]
    private UIImageButton m_BtnChooseServer;

    [SerializeField]
    private GameObject m_TencentBtns;
    [SerializeField]
    private BoxCollider[] m_TencentCollider;

    [SerializeField]
    private GameObject m_Loading;

    [SerializeField]
    private GameObject m_CheckSprite;
    [SerializeField]
    private GameObject m_MainLoginUI;
    /// <summary>
    /// Key of the extra texture used as the poster; the same key loads it in PreparePoster and
    /// releases it in ReleaseTexture.
    /// </summary>
    private string m_strPoster = "splash";
    //服务器信息
    private CParserServerInfo m_ServerInfo = null;
    /// <summary>
    /// Selected server; set from the last-used or first listed server in InitServerInfo and
    /// replaced by SetCurServer.
    /// </summary>
    private CParserServerInfo.ServerInfo m_CurServer = null;

    /// <summary>
    /// Set true by the Third_LoginSuc message; while true, the start click broadcasts
    /// Third_LoginGame instead of opening third-party login. Choosing a different account platform
    /// resets it.
    /// </summary>
    private bool m_ThirdLoginSuc = false;
    
	private void Awake()
	{
		// The object is renamed at runtime, so its name is LoginUI whatever the prefab was called.
		gameObject.name = "LoginUI";
        m_Loading.SetActive(false);
        HideUseAgreement();
    }

	private IEnumerator Start() 
	{
        // The main login UI stays hidden until the version tip has loaded.
        m_MainLoginUI.SetActive(false);
		IEnumerator itor = ClientResourcesMgr.LoadVersionTip();
		while (itor.MoveNext())
		{
			yield return null;
		}
        m_MainLoginUI.SetActive(true);

        // Runs the switching overlay up to 40 percent before the remaining setup.
        itor = SwitchingControl.ShowSwitching(true, 40);
        //0-40%
        while (itor.MoveNext())
        {
            yield return null;
        }

        // Camera depth decides draw order, and a higher depth draws on top; the internal platform
        // gets 98, other platforms 80.
        if (PCommonLogic.PlatformID == Platform_Type.Internal)
        {
            m_LoginCamera.depth = 98;
        }
        else
        {
            m_LoginCamera.depth = 80;
        }
		GlobalFunc.SetFont(gameObject);
        // Listeners are added only after the overlay step, so messages sent before this point are
        // not handled here; the flag set below tells OnDestroy they must be removed.
        Messenger<bool>.AddListener("Game_LoadResEnd", OnShowLoginBtn);
        Messenger.AddListener("Third_LoginSuc", OnLoginEnd);
        Messenger.AddListener("StartLoadStage", ReleaseTexture);
        m_AddMessageListener = true;
        m_BtnChooseServer.gameObject.SetActive(false);

        UpdateCheckState();
        //加载ui背景图
        itor = StartReady();
        while (itor.MoveNext())
        {
            yield return null;
        }

        SwitchingControl.HideSwitching();
	}

    /// <summary>
    /// Handler for Third_LoginSuc: marks third-party login as done and hides the start prompt until
    /// something shows it again.
    /// </summary>
    private void OnLoginEnd()
    {
        m_ThirdLoginSuc = true;
        OnShowLoginBtn(false);
    }

    //显示登陆按钮
    private void OnShowLoginBtn(bool show)
    {
        // Shows or hides the click prompt and enables the start collider to match; the platform
        // button group and the choose-server button are hidden in both cases.
        m_ClickTips.SetActive(show);
        //腾讯屏蔽注释
        m_TencentBtns.SetActive(false);
        SetBtnCollider(show);
        if (m_ServerInfo != null)
        {
            m_BtnChooseServer.gameObject.SetActive(false);
        }

    }
    

    //点击问号
    private void OnHelpClickEvent()
    {
        // Calls getShowChooseOptions on the current Android activity through JNI; the using blocks
        // dispose both Java handles. This only works in an Android player.
        using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj.Call("getShowChooseOptions");
            }
        }
    }

    //准备工作
    private IEnumerator StartReady()
    {
        // The start prompt stays off while resources, agreement text and poster load; server info
        // is read only after it is turned back on.
        OnShowLoginBtn(false);
        IEnumerator itor = ClientResourcesMgr.LoadRequiredResource();
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = LoadAgreementData();
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = PreparePoster();
        while (itor.MoveNext())
        {
			yield return null;
		}
		OnShowLoginBtn(true);
		
        InitServerInfo();

        // If the agreement has not been accepted yet, it is shown once loading is done.
        if (!PValueLogic.AcceptArgeement)
        {
            ShowUserAgreement();
        }
    }

    //加载流程图
    private IEnumerator PreparePoster()
    {
        m_Poster.gameObject.SetActive(false);
        // Waits frame by frame until the version configuration is ready before loading the poster;
        // the loop has no timeout.
        while (!WWWDownLoaderConfig.IsVersionConfigInfoReady)
        {
            yield return null;
        }

        IEnumerator itor = ExtraLoader.LoadExtraTextureSync(m_strPoster);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // If the texture did not load, the poster stays hidden rather than showing an empty
        // widget.
        Texture gtTex = ExtraLoader.GetExtraTexture(m_strPoster);
        if (gtTex != null)
        {
            m_Poster.mainTexture = gtTex;
            m_Poster.gameObject.SetActive(true);
        }
    }


    //点击开始
    private void OnClickStart()
    {
        StartLogin();
    }

    /// <summary>
    /// Earliest Time.time at which a repeated start click may broadcast Show_ThirdLogin on the
    /// throttled platform.
    /// </summary>
    private float m_NextClickTime = 0;

    //开始登录
    private void StartLogin()
    {
        // A server whose m_ServerState is 1 blocks login: its description is shown in a yes box
        // and nothing else runs.
        if (m_CurServer != null)
        {
            if (m_CurServer.m_ServerState == 1)
            {
                GameExitControl.ShowYesBox(m_CurServer.m_ServerDes, null);
                return;
            }
        }

        //先尝试一下断线重连
        NetworkMgr.ReConnectNet();

        // Three paths: the first click without third-party login runs MainLogic.PrepareLogin,
        // later clicks ask for the third-party login view, and after a successful login the click
        // enters the game.
        if (!m_ThirdLoginSuc)
        {
            if (m_FirstShowThird)
            {
				if (PCommonLogic.PlatformID == Platform_Type.Internal) {
					OnShowLoginBtn(false);
				}

                // Started on MainCoroutine rather than this component because LoginUI may
                // deactivate this GameObject, and in Unity that stops coroutines running on it.
                MainCoroutine.mainCoroutine.StartCoroutine(LoginUI());
                m_FirstShowThird = false;
                // Example: a first click at Time.time 10 with m_ForbidTime 1 sets the next allowed
                // click to 11.
                m_NextClickTime = Time.time + m_ForbidTime;
            }
            else
            {
                // On this platform type, repeat clicks are throttled to one broadcast per
                // m_ForbidTime seconds; other platforms broadcast on every click.
                if (PCommonLogic.PlatformID == Platform_Type.YOUKU)
                {
                    if (m_NextClickTime < Time.time)
                    {
                        Messenger.Broadcast("Show_ThirdLogin");
                        m_NextClickTime = Time.time + m_ForbidTime;
                    }
                }
                else
                {
                    Messenger.Broadcast("Show_ThirdLogin");
                }
            }
        }
        else
        {
            Messenger.Broadcast("Third_LoginGame");
			OnShowLoginBtn(false);
        }
    }

    //开始选择功能界面
    private IEnumerator LoginUI()
    {
        // Disables the start collider during preparation; on the internal platform the loading
        // object is shown and the login UI hidden instead.
        SetBtnCollider(false);
        if (PCommonLogic.PlatformID == Platform_Type.Internal)
        {
            m_Loading.SetActive(true);
            gameObject.SetActive(false);
        }
        
        IEnumerator itor = MainLogic.PrepareLogin();
        while (itor.MoveNext())
        {
            yield return null;
        }
        // Outside the internal platform the login UI stays visible, so the collider comes back on
        // to allow another attempt.
        if(PCommonLogic.PlatformID != Platform_Type.Internal){
            //验证不成功的情况下保持这样
            SetBtnCollider(true);
        }
    }

    private void SetBtnCollider(bool active)
    {
        // Only the main collider follows the argument; every collider in the extra collider array
        // is disabled whatever is passed.
        m_Collider.enabled = active;
        //腾讯屏蔽注释
        for (int i = 0; i < m_TencentCollider.Length; i++)
        {
            m_TencentCollider[i].enabled = false;
        }
    }
    /// <summary>
    /// Set only when Start reaches listener registration; if the object is destroyed earlier,
    /// OnDestroy skips the removals.
    /// </summary>
    private bool m_AddMessageListener = false;
    private void OnDestroy()
	{
        // Agreement content is released on every destroy, whether or not Start finished.
        AgreementMgr.ReleaseContent();
        if (m_AddMessageListener)
        {
            Messenger.RemoveListener("StartLoadStage", ReleaseTexture);
            Messenger<bool>.RemoveListener("Game_LoadResEnd", OnShowLoginBtn);
            Messenger.RemoveListener("Third_LoginSuc", OnLoginEnd);
        }
	}
	//释放内存
	private void ReleaseTexture()
	{
		// The widget's reference is cleared before the texture is released by key.
		if (m_Poster != null)
		{
			m_Poster.mainTexture = null;
		}
        ExtraLoader.ReleaseExtraTexture(m_strPoster);
    }

    //初始化服务器信息
    private void InitServerInfo()
    {
        // GetJson leaves m_ServerInfo null when the string is empty or does not parse to a JSON
        // object, and then nothing below runs.
        GetJson();
        if (m_ServerInfo != null)
        {
            // Rewrites Servers.ini before the default server is chosen.
            CheckServerIni();
            //显示版本号
            SetVersion(m_ServerInfo.Version);

            //获取默认服务器信息
            m_CurServer = GetDefaultServer();
            if (m_CurServer != null)
            {
                SetCurServer(m_CurServer.m_ServerId);
            }
        }
        
    }

    //显示版本号
    private void SetVersion(string version)
    {
        // The version string fills the GameVersion tip template.
        m_LabelVersion.text = SystemTips.GetTipsContent("GameVersion", string.Empty, version);
    }

    //显示当前服务器名字
    private void ShowCurrentServerName(string serverName)
    {
        m_LabelServerName.text = serverName;
    }

    //设置当前服务器
    public void SetCurServer(int id)
    {
        // Ignored until server info has parsed; otherwise the chosen server's name is shown and
        // its addresses saved at once.
        if (m_ServerInfo != null)
        {
            m_BtnChooseServer.gameObject.SetActive(false);
            m_CurServer = m_ServerInfo.GetServerInfoById(id);
            ShowCurrentServerName(m_CurServer.m_ServerName);
            SaveServer();
        }
    }

    //保存服务器信息
    private void SaveServer()
    {
        // Copies the chosen server's address and port, plus the upload and download endpoints from
        // the server list, into ServerSetting, and records the server id and name in ThirdData.
        if (m_ServerInfo != null)
        {
            if (m_CurServer != null)
            {
                ServerSetting.ServerIP = m_CurServer.m_ServerIp;
                ServerSetting.ServerPort = m_CurServer.m_ServerPort;
            }
            ServerSetting.UploadIP = m_ServerInfo.UploadIPInfo.m_IP;
            ServerSetting.UploadPort = m_ServerInfo.UploadIPInfo.m_Port;
            ServerSetting.DownloadIP = m_ServerInfo.DownloadIPInfo.m_IP;
            ServerSetting.DownloadPort = m_ServerInfo.DownloadIPInfo.m_Port;
            ThirdData.m_LastServerId = m_CurServer.m_ServerId;
            ThirdData.m_ServerName = m_CurServer.m_ServerName;
        }
    }

    //创建IP文件
    private void CheckServerIni()
    {
        // The file is deleted and rewritten on every call with Server, Upload and Download
        // sections; WriteLine of sw.NewLine writes two line breaks, leaving a blank line between
        // sections.
        string path = CommonValue.ConfDir + "Servers.ini";
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        using (StreamWriter sw = new StreamWriter(path, false, CommonFunc.GetCharsetEncoding()))
        {
            sw.WriteLine("[Server]");
            sw.WriteLine("ServerIp=203.0.113.10");
            sw.WriteLine("ServerPort=7750");
            sw.WriteLine(sw.NewLine);
            sw.WriteLine("[Upload]");
            sw.WriteLine("UploadIp=upload.example");
            sw.WriteLine("UploadPort=8887");
            sw.WriteLine(sw.NewLine);
            sw.WriteLine("[Download]");
            sw.WriteLine("DownloadIp=download.example");
            sw.WriteLine("DownloadPort=8887");
            sw.Close();
        }
        
    }

    //最后一次登录的服务器
    private CParserServerInfo.ServerInfo GetDefaultServer()
    {
        CParserServerInfo.ServerInfo info = null;
        int lastServerId = PlayerSetting.LastServerID;
        if (m_ServerInfo != null)
        {
            // Falls back to the first listed server when no server was used before (id 0) or the
            // saved id is no longer listed. Example: LastServerID 0 and a list with ids 5 and 7
            // gives server 5; an empty list leaves the id unchanged.
            if (lastServerId == 0 || m_ServerInfo.GetServerInfoById(lastServerId) == null)
            {
                //没有
                List<CParserServerInfo.ServerInfo> list = m_ServerInfo.GetServerList();
                if (list.Count > 0)
                {
                    //默认第一个
                    lastServerId = list[0].m_ServerId;
                }
            }
        }

        info = m_ServerInfo.GetServerInfoById(lastServerId);

        return info;
    }
    

    //获取服务器返回json
    private void GetJson()
    {
        // A null or empty string leaves m_ServerInfo as it was.
        string json = PLoginLogic.GetServerInfo();
        if (!string.IsNullOrEmpty(json))
        {
            JsonNode_Object jnoServerInfo = Json.Parse(json) as JsonNode_Object;
            if (jnoServerInfo != null)
            {
                m_ServerInfo = new CParserServerInfo();
                m_ServerInfo.Parse(jnoServerInfo);
            }
        }
    }

    //获取最后一次登录服务器名字
    private string GetLastServerName()
    {
        int lastServerId = PlayerSetting.LastServerID;
        string name = string.Empty;
        // Returns an empty string when there is no saved id, no parsed server info, or the saved
        // id is not in the list.
        if (lastServerId != 0)
        {
            if (m_ServerInfo != null)
            {
                CParserServerInfo.ServerInfo info = m_ServerInfo.GetServerInfoById(lastServerId);
                if (info != null)
                {
                    name = info.m_ServerName;
                }
            }
        }
        return name;
    }

    //点击选择服务器
    private void OnClickChooseServer()
    {
        // Opens the server list with the last-used server's name and the current id; nothing
        // happens before a current server exists.
        if (m_ServerInfoCtrl != null)
        {
            if (m_CurServer != null)
            {
                m_ServerInfoCtrl.Show(true, m_ServerInfo.GetServerList(), GetLastServerName(), m_CurServer.m_ServerId);
                m_BtnChooseServer.gameObject.SetActive(false);
            }
        }
    }

    //优酷登录选择QQ
    private void OnClickLoginQQ()
    {
        // Picking a different platform clears m_ThirdLoginSuc, so StartLogin runs third-party
        // login again instead of broadcasting Third_LoginGame.
        if (ThirdData.m_SelectedTencentPlatform != ThirdData.TencentPlatform.QQ)
        {
            m_ThirdLoginSuc = false;
        }
        ThirdData.m_SelectedTencentPlatform = ThirdData.TencentPlatform.QQ;
        StartLogin();
    }
    //优酷登录选择微信
    private void OnClickLoginWeChat()
    {
        // Same reset rule as OnClickLoginQQ, for the other platform value.
        if (ThirdData.m_SelectedTencentPlatform != ThirdData.TencentPlatform.WeChat)
        {
            m_ThirdLoginSuc = false;
        }
        ThirdData.m_SelectedTencentPlatform = ThirdData.TencentPlatform.WeChat;
        StartLogin();
    }

    /// <summary>
    /// 点击用户协议
    /// </summary>
    void OnClickUserAgreement()
    {
        ShowUserAgreement();
    }

    /// <summary>
    /// Read by OnClickConfirm to continue into login after acceptance.
    /// </summary>
    bool m_isWaitUserAgreementLogin = false;

    /// <summary>
    /// 点击确定
    /// </summary>
    void OnClickConfirm()
    {
        // Acceptance is stored once and the check sprite updated; confirming again changes
        // nothing.
        if (PValueLogic.AcceptArgeement == false)
        {
            PValueLogic.AcceptArgeement = true;
            UpdateCheckState();
        }
        if (m_isWaitUserAgreementLogin)
        {
            StartLogin();
        }
        HideUseAgreement();
    }

    /// <summary>
    /// 点击拒绝按钮
    /// </summary>
    void OnClickRefuse()
    {
        HideUseAgreement();
    }

    //用户协议设置
    private void ShowUserAgreement()
    {
    }

    private void HideUseAgreement()
    {
    }

    private void UpdateCheckState()
    {
        // The check sprite mirrors the stored acceptance flag.
        if (PValueLogic.AcceptArgeement)
        {
            m_CheckSprite.SetActive(true);
        }
        else
        {
            m_CheckSprite.SetActive(false);
        }
    }

    IEnumerator LoadAgreementData()
    {
        // Passes the static-data directory paths and the agreement name to the loader.
        IEnumerator itor = new UserAgreementLoder().Load(CommonValue.StaDataDir, CommonValue.StaDataWWWDir,
            CommonValue.InStaDataDir, CommonValue.InStaDataWWWDir, CommonValue.NetStaDataDir, CommonDef.s_USERAGREEMENT);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }


    /// <summary>
    /// True until the first start click without third-party login; that click runs PrepareLogin and
    /// clears it.
    /// </summary>
    private bool m_FirstShowThird = true;
    /// <summary>
    /// Seconds between allowed repeat clicks for the throttle in StartLogin.
    /// </summary>
    private float m_ForbidTime = 1f;

}
