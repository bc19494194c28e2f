/*
 * Runs the account login window. Awake loads a remembered account and password from a file under
 * CommonValue.ConfDir when PlayerSetting.RemeberPwd is set, and OnShowWnd puts them into the
 * inputs. The login button checks the inputs, keeps them as temporary values, sends a
 * GameMsg_C2S_Login with the hashed password and waits for the result. A successful create-account
 * or login reply then writes the temporary values to the file, or deletes the file when
 * remembering is off. A create-role request swaps the whole UI for the create-role window in a
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Data.Tips;

public class OwnLoginControl : UIWnd
{
    // ref
    [SerializeField]
    private OwnLogin_Reg m_RegisterUI = null;

    [SerializeField]
    private UIInput m_InputAccount = null;
    [SerializeField]
    private UIInput m_InputPwd = null;
    [SerializeField]
    private UICheckboxExtern m_RadioRemember = null;

    // 其他
    [SerializeField]
    private GameObject m_ForgetPwd;
    [SerializeField]
    private GameObject m_SinaLoginBtn;

    // 记住密码
    private bool m_bRememberPwd = false;
    /// <summary>
    /// Together with m_strPwd, holds the loaded or last-submitted values that _RemeberRealAcc
    /// writes to the file.
    /// </summary>
    private string m_strAccount = string.Empty;
    private string m_strPwd = string.Empty;
    private string m_strAccFilePath = string.Empty;

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_ownlogin;
        }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_Connect, OnConnectRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_CreateAccountResult, OnCreateAccountRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_LoginResult, OnRoleLoginRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequireCreateRole, OnRequireRole);
    }

    protected override void Awake()
    {
        base.Awake();
        // The path must be set here before _InitAcc reads from it.
        m_strAccFilePath = CommonValue.ConfDir + "AccountSetting";
        _InitAcc();
    }

    public override void OnShowWnd(WndData wndData)
    {
        // 其他
        m_ForgetPwd.SetActive(false);
        m_SinaLoginBtn.SetActive(false);

        // 注册界面隐藏
        m_RegisterUI.gameObject.SetActive(false);

        // 记住密码
        m_InputAccount.text = m_strAccount;
        m_InputPwd.text = m_strPwd;
        // Matching the checkbox to m_bRememberPwd keeps the blind toggle in OnRemeberClick in step
        // with what is displayed.
        m_RadioRemember.CheckedInstantly = m_bRememberPwd;

        // These flags are reset on every showing of the login window.
        MainLogic.FirstEnterWorld = true;
        MainLogic.FirstEnterMall = true;
        MainLogic.FirstOpenPersonalBoard = true;
        
        base.OnShowWnd(wndData);
    }

    // 创角时需要保存账号密码
    public void RemeberTempAcc(string strAccount, string strPwd)
    {
        // Values stay in memory only; they reach the file in _RemeberRealAcc once the server
        // reports success.
        m_strAccount = strAccount;
        m_strPwd = strPwd;
    }

    // UI update
    void OnRegBtnClick()
    {
        // 打开注册界面
        m_RegisterUI.PrepareReg();
    }

    void OnLoginBtnClick()
    {
        // Checks run in order (empty account, empty password, Chinese in the password), and the
        // first failure shows its tip.
        if (m_InputAccount.text.Length > 0)
        {
            if (m_InputPwd.text.Length > 0)
            {
                if (!CommonFunc.HasChinese(m_InputPwd.text))
                {
                    // Stored before sending so the result handler has them to persist.
                    RemeberTempAcc(m_InputAccount.text, m_InputPwd.text);

                    // 发消息
                    NetworkMgr.SendMsg(new GameMsg_C2S_Login()
                    {
                        m_nPID = 1,
                        m_nPUID = string.Empty,
                        m_strToken = string.Empty,
                        m_PackageType = (byte)CommonValue.s_PackageType,
                        m_nVID = (byte)CommonValue.ChargeVersion,
                        m_strAccountName = m_InputAccount.text,
                        m_arPwd = XQMD5.getMd5Hash(m_InputPwd.text)
                    });

                    // Waits on the login result type until a reply or a failed connect stops it.
                    MsgWaitMgr.StartWaiting(GameMsgType.MSG_ACCOUNT_LoginResult);
                }
                else
                {
                    string strContent = SystemTips.GetTipsContent("Login_RegChinesePwd");
                    TipsBoxMgr.ShowOKTipsBox(strContent);
                }
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Login_MainEmptyPwd"));
            }
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Login_MainEmptyAcc"));
        }
    }

    void OnRemeberClick()
    {
        // Flips the flag without reading the checkbox, relying on OnShowWnd having synced their
        // starting states.
        m_bRememberPwd = !m_bRememberPwd;
    }

    // Access-Res
    void OnConnectRes(GameMsgBase msg)
    {
        var connectMsg = msg as GAMEMSG_SYSTEM_connect;
        if (null != connectMsg)
        {
            // Only a failed connect is handled, by stopping the wait; a successful connect is
            // ignored here.
            if (!connectMsg.m_bSucceed)
            {
                MsgWaitMgr.StopWaiting();
            }
        }
    }

    void OnCreateAccountRes(GameMsgBase msg)
    {
        var createActMsg = msg as GameMsg_S2C_CreateAccountRes;
        if (null != createActMsg)
        {
            // Account creation reports success as 1, while the login result uses 0.
            if (1 != createActMsg.m_nRes)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(createActMsg.m_strError));
            }
            else
            {
                _RemeberRealAcc();
            }
        }
    }

    void OnRoleLoginRes(GameMsgBase msg)
    {
        var loginMsg = msg as GameMsg_LoginResult;
        if (null != loginMsg)
        {
            // Any value other than 0 shows the server's error string, used as a tips key.
            if (0 != loginMsg.nResult)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(loginMsg.m_strError));
            }
            else
            {
                _RemeberRealAcc();
            }
        }
    }

    void OnRequireRole(GameMsgBase msg)
    {
        // Runs on MainCoroutine, so it keeps going even when DestoryAllUIAsync removes this
        // window.
        MainCoroutine.mainCoroutine.StartCoroutine(OnShowCreateRoleUI());
    }

    IEnumerator OnShowCreateRoleUI()
    {
        // 防遮罩
        var switchItor = SwitchingControl.ShowSwitching(true, 100);
        while (switchItor.MoveNext())
        {
            yield return null;
        }

        var enItor = ClientResourcesMgr.LoadClientResource();
        while (enItor.MoveNext())
        {
            yield return null;
        }

        // 清空当前的Active非常驻UI
        enItor = UIMgr.DestoryAllUIAsync();
        while (enItor.MoveNext())
        {
            yield return null;
        }

        // 创角界面
        enItor = UIMgr.ShowUIAsync(UIFlag.ui_createrole, null, UIID);
        while (enItor.MoveNext())
        {
            yield return null;
        }

        // 服务器信息保存
        PlayerSetting.LastServerID = ThirdData.m_LastServerId;

        SwitchingControl.HideSwitching();
    }

    // private
    private void _InitAcc()
    {
        if (PlayerSetting.RemeberPwd)
        {
            m_bRememberPwd = true;
            if (File.Exists(m_strAccFilePath))
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(m_strAccFilePath, CommonFunc.GetCharsetEncoding()))
                {
                    string line = sr.ReadLine();
                    string line2 = sr.ReadLine();
                    // A file with fewer than two lines leaves the account and password empty.
                    if (line != null && line2 != null)
                    {
                        m_strAccount = XQConvert.Decrypt(line);
                        m_strPwd = XQConvert.Decrypt(line2);
                    }
                    sr.Close();
                }
            }
        }
        else
        {
            m_bRememberPwd = false;
            m_strAccount = string.Empty;
            m_strPwd = string.Empty;
        }
    }

    void _RemeberRealAcc()
    {
        // 记住账号与密码
        PlayerSetting.RemeberPwd = m_bRememberPwd;
        if (PlayerSetting.RemeberPwd)
        {
            // Empty values skip the write, leaving any earlier file in place.
            if (m_strAccount.Length > 0 && m_strPwd.Length > 0)
            {
                string strAcc = XQConvert.Encrypt(m_strAccount);
                string strPwd = XQConvert.Encrypt(m_strPwd);

                // Passing false overwrites the file, so it only ever holds the latest account and
                // password lines.
                using (StreamWriter sw = new StreamWriter(m_strAccFilePath, false, CommonFunc.GetCharsetEncoding()))
                {
                    sw.WriteLine(strAcc);
                    sw.WriteLine(strPwd);
                    sw.Close();
                }
            }
        }
        else
        {
            m_strAccount = string.Empty;
            m_strPwd = string.Empty;
            // File.Delete raises no error when the file does not exist.
            File.Delete(m_strAccFilePath);
        }
    }

    // 其他
    void OnSinaBtnClick()
    {
        
    }
    void OnForgetPwdBtnClick()
    {
        
    }
}
