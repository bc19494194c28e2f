/*
 * Handles the registration panel: PrepareReg shows it with empty inputs, and the back button hides
 * it. The next button checks the inputs in a fixed order and shows the tip for the first failure.
 * When every check passes, it gives the account and password to OwnLoginControl through
 * RemeberTempAcc, sends a GameMsg_C2S_CreateAccount with the hashed password, and waits for a
 * create-account result or a create-role request.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;

public class OwnLogin_Reg : MonoBehaviour
{
    // ref
    [SerializeField]
    private OwnLoginControl m_MainControl = null;

    [SerializeField]
    private UIInput m_InputAccount = null;
    [SerializeField]
    private UIInput m_InputPwd = null;
    [SerializeField]
    private UIInput m_InputConfirm = null;

    // UI update
    void OnBackBtnClick()
    {
        gameObject.SetActive(false);
    }

    void OnNextBtnClick()
    {
        // Every failing branch overwrites this and success returns early, so the starting key is
        // never shown.
        string strWarning = "Login_Begin";
        if (m_InputAccount.text.Length > 0)
        {
            if (m_InputPwd.text.Length > 0)
            {
                if (m_InputConfirm.text.Length > 0)
                {
                    // Password and confirmation must match exactly before any check on their
                    // content.
                    if (m_InputPwd.text == m_InputConfirm.text)
                    {
                        // Only the account is tested for Chinese; the password must instead be
                        // letters and digits, and it reuses the Login_RegChinesePwd tip when it is
                        // not.
                        if (!CommonFunc.HasChinese(m_InputAccount.text))
                        {
                            if (CommonFunc.IsAlphabetOrNumStr(m_InputPwd.text))
                            {
                                // Minimum length 6: "abc12" fails and "abc123" passes.
                                if (m_InputPwd.text.Length >= 6)
                                {
                                    // Handed to the login control so it can write them once the
                                    // server reports a successful creation.
                                    m_MainControl.RemeberTempAcc(m_InputAccount.text, m_InputPwd.text);

                                    // 发消息
                                    NetworkMgr.SendMsg(new GameMsg_C2S_CreateAccount()
                                    {
                                        m_PackageType = (byte)CommonValue.s_PackageType,
                                        m_nVID = (byte)CommonValue.ChargeVersion,
                                        m_strAccount = m_InputAccount.text,
                                        m_arPwd = XQMD5.getMd5Hash(m_InputPwd.text)
                                    });
                                    // The wait is given both message types, so it can end on
                                    // either a create-account result or a create-role request.
                                    MsgWaitMgr.StartWaiting(GameMsgType.MSG_ACCOUNT_CreateAccountResult, GameMsgType.MSG_S2C_RequireCreateRole);
                                    // Returning here skips the tip box at the end.
                                    return;
                                }
                                else
                                {
                                    strWarning = "Login_RegLessPwd";
                                }
                            }
                            else
                            {
                                strWarning = "Login_RegChinesePwd";
                            }
                        }
                        else
                        {
                            strWarning = "Login_RegChineseAcc";
                        }
                    }
                    else
                    {
                        strWarning = "Login_RegDiffPwd";
                    }
                }
                else
                {
                    strWarning = "Login_RegEmptyConfirm";
                }
            }
            else
            {
                strWarning = "Login_RegEmptyPwd";
            }
        }
        else
        {
            strWarning = "Login_RegEmptyAcc";
        }

        string strContent = SystemTips.GetTipsContent(strWarning);
        TipsBoxMgr.ShowOKTipsBox(strContent);
    }

    // Invoke-Function
    public void PrepareReg()
    {
        gameObject.SetActive(true);

        // All three inputs are cleared on each open, so earlier entries are not shown again.
        m_InputAccount.text = string.Empty;
        m_InputPwd.text = string.Empty;
        m_InputConfirm.text = string.Empty;
    }
}
