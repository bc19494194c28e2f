/*
 * Drives the star show's agent panel. When shown with an agent-info response, it fills in the
 * player name, passport count, level, honour, finish counts and favor bar, and it registers itself
 * as the scene's greet handler so greet text pops up at a screen point. Start subscribes to the
 * send-gift and model-upgrade responses. A successful gift adds favor and turns each full
 * c_FavorMax into passports, while a successful upgrade redraws the level from StarShowData.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.StarShow;

public class StarShowAgentCtrl : StarShowTableBase, IStarShowGreetHandle {
    /// <summary>
    /// Favor needed for one passport; it is also the maximum of the favor bar.
    /// </summary>
    private const byte c_FavorMax = 50;

    [SerializeField]
    private UIProgressWithText m_ProgressFavorable;
    [SerializeField]
    private UILabel m_LblName;
    [SerializeField]
    private UILabel m_LblHonour;
    [SerializeField]
    private UILabel m_LblLevel;
    [SerializeField]
    private UILabel m_LblPassport;
    [SerializeField]
    private GameObject[] m_GoFinishArr;
    [SerializeField]
    private UILabel[] m_LblFinishArr;
    [SerializeField]
    private StarShowLevelUpCtrl m_LevelUpCtrl;
    [SerializeField]
    private StarShowPresentCtrl m_PresentCtrl;
    [SerializeField]
    private GlobAniEffectCtrl m_AniPresentEffect;
    [SerializeField]
    private GameObject m_GoGreet;
    [SerializeField]
    private UIMultiLable m_LblGreet;
    [SerializeField]
    private Camera m_UICamera;
    [SerializeField]
    private StarShowGuideMgr m_StarShowGuideMgr;

    /// <summary>
    /// Favor carried between gifts, seeded from the agent-info response in OnShow and reduced below
    /// c_FavorMax after each successful gift.
    /// </summary>
    private uint m_Favor;

    void Start() {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SendGiftRes, this.OnSendGiftRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ModelUpgradeRes, this.OnModelUpgradeRes);

        // Start the greet bubble at almost zero scale so it stays invisible until OnGreet grows
        // it; z stays 1.
        if (m_GoGreet != null) {
            m_GoGreet.transform.localScale = new Vector3(0.0001f, 0.0001f, 1f);
        }
    }

    public void OnGreet(string str, Vector3 screenPos) {
        if (m_GoGreet != null) {
            if (m_LblGreet != null) {
                m_LblGreet.Text = str;
            }
            // Stop any running scale tween, such as a shrink from OnHideGreet, so it does not
            // fight the new grow tween.
            iTween.Stop(m_GoGreet, "scale");

            Vector3 pos = m_GoGreet.transform.position;
            if (m_UICamera != null) {
                // Convert the screen point to world space through the UI camera, but keep the
                // bubble's own z so its depth does not change; without a camera the bubble stays
                // where it was.
                pos = m_UICamera.ScreenToWorldPoint(screenPos);
                pos.z = m_GoGreet.transform.position.z;
            }
            m_GoGreet.transform.position = pos;

            iTween.ScaleTo(m_GoGreet, iTween.Hash("scale", Vector3.one, "time", 0.5f));
        }
    }

    public void OnHideGreet() {
        if (m_GoGreet != null) {
            iTween.Stop(m_GoGreet, "scale");
            // Shrink back over half a second to the same near-zero scale that Start sets.
            iTween.ScaleTo(m_GoGreet, iTween.Hash("scale", new Vector3(0.0001f, 0.0001f, 1f),
                                                                 "time", 0.5f));
        }
    }

    public override void OnShow(object data) {
        // Register as the greet handler of the current StarShowScene so its greet calls reach
        // OnGreet and OnHideGreet.
        SceneBehaviourBase script = CommonLogicData.CurrentSceneBehaviour;
        if (script != null) {
            StarShowScene showScript = script.GetComponent<StarShowScene>();
            if (showScript != null) {
                showScript.GreetHandle = this;
            }
        }

        var msg = data as GameMsg_S2C_StarShow_GetAgentInfoRes;
        if (msg != null) {
            if (m_AniPresentEffect != null) {
                m_AniPresentEffect.HideEffect();
            }

            RefreshBaseInfo(msg.m_FinAnnounceArr);
            RefreshFavour(msg.m_nFavor);

            m_Favor = msg.m_nFavor;
        }
        else {
            // Any other data, including null, leaves the panel as it was and only logs.
            Debug.LogError("StarShowAgentCtrl.OnShow msg can not be null");
        }
    }

    public override void OnHide() {
        base.OnHide();

        if (m_AniPresentEffect != null) {
            m_AniPresentEffect.HideEffect();
        }
    }

    void OnSendGiftRes(GameMsgBase Msg) {
        var msg = Msg as GameMsg_S2C_StarShow_SendGiftRes;
        if (msg != null) {
            StarShowGiftRes result = msg.m_Res;
            if (result == StarShowGiftRes.Success) {
                m_Favor += msg.m_nAddFavor;
                // Every full c_FavorMax of favor becomes passports and the rest is kept: with 40
                // held and 25 added, m_Favor is 65, p is 65 / 50 = 1, the toast shows 1 and 15
                // remains.
                uint p = m_Favor / c_FavorMax;
                if (p > 0) {
                    DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(
                                    SystemTips.GetTipsContent("StarShow_Present_Passport", null, p.ToString()));
                }
                m_Favor -= p * c_FavorMax;

                if (m_ProgressFavorable != null) {
                    // The bar is given only the amount added, not the wrapped m_Favor value.
                    m_ProgressFavorable.AddProgress(msg.m_nAddFavor);
                }

                if (m_AniPresentEffect != null) {
                    m_AniPresentEffect.ShowEffect();
                }

                if (msg.m_NeedShowTips) {
                    DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(
                                    SystemTips.GetTipsContent("StarShow_Present"));
                }

                if (m_LblPassport != null) {
                    // Re-read the passport count from StarShowData rather than adding p to the
                    // label.
                    m_LblPassport.text = StarShowData.GetPassportCount().ToString();
                }
            }
            else {
                // The failure tip key is built by appending the result enum's name to
                // StarShow_PresentFail_.
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_PresentFail_" + result), null);
            }
        }
    }

    private void RefreshBaseInfo(int[] finishArr) {
        byte level = StarShowData.CurModelLevel;

        GameObject go = null;
        if (m_LblName != null) {
            m_LblName.text = CommonLogic.GetMainPlayerName();
        }

        if (m_LblPassport != null) {
            m_LblPassport.text = StarShowData.GetPassportCount().ToString();
        }

        RefreshLevel(level);
        UILabel lbl = null;
        if (m_GoFinishArr != null) {
            // Slots beyond the response's finish array are deactivated. Slots within it only get
            // their label text, and only when the label array also reaches that index.
            for (int i = 0; i < m_GoFinishArr.Length; i++) {
                go = m_GoFinishArr[i];
                if (go == null) {
                    continue;
                }

                if (i < finishArr.Length) {
                    if (i < m_LblFinishArr.Length) {
                        lbl = m_LblFinishArr[i];
                        if (lbl != null) {
                            lbl.text = finishArr[i].ToString();
                        }
                    }
                }
                else {
                    go.SetActive(false);
                }
            }
        }
    }

    private void RefreshLevel(byte level) {
        if (m_LblLevel != null) {
            m_LblLevel.text = level.ToString();
        }

        if (m_LblHonour != null) {
            m_LblHonour.text = StarShowData.GetHonourByLevel(level);
        }
    }

    private void RefreshFavour(byte favor) {
        if (m_ProgressFavorable != null) {
            m_ProgressFavorable.InitProgress(favor, c_FavorMax);
        }
    }

    private void OnClickPresent() {
        if (m_PresentCtrl != null) {
            m_PresentCtrl.Show();
        }

        if (m_StarShowGuideMgr != null) {
            // Opening the gift panel completes the GiftOpen guide step.
            m_StarShowGuideMgr.FinishiGuide(StarShowGuideStep.GiftOpen);
        }
    }

    private void OnClickLevelUp() {
        if (m_LevelUpCtrl != null) {
            // The level-up panel opens at StarShowData.ModelUpLevel rather than at the current
            // level.
            m_LevelUpCtrl.Show(StarShowData.ModelUpLevel);
        }
    }

    private void OnModelUpgradeRes(GameMsgBase Msg) {
        var msg = Msg as GameMsg_S2C_StarShow_LevelUpRes;
        if (msg != null && msg.m_nResult == StarShowLevelUpRes.Success) {
            // The level comes from StarShowData.CurModelLevel, not from the message;
            // StarShowLevelUpCtrl also handles this message type.
            RefreshLevel(StarShowData.CurModelLevel);
        }
    }
}
