/*
 * Draws one entry in the chat skin grid: its name, a decorated preview built from the skin's horn
 * effect sprite, and its locked, current and chosen markers. The grid hands it a CChatSkinInfo
 * through InitItem and the owning ChatUI_SkinCtrl through SetOverlappedItemCtrl, and RefreshState
 * asks that controller which skin is current and which is chosen. Clicking an unlocked item
 * reports its key back to the controller, which then refreshes the state of every item in the
 * grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data;
using PrideLor.Client.Data.GeneEffect;

public class ChatUI_SkinItem : OverlappedItemBase {
    #region Fields
    [SerializeField] UISprite m_SprSkin;
    [SerializeField] UISprite m_SprSkinTR;
    [SerializeField] UISprite m_SprSkinBL;
    [SerializeField] UISprite m_SprSkinNone;
    [SerializeField] UILabel m_LblName;
    [SerializeField] GameObject m_GoChoosed;
    [SerializeField] GameObject m_GoUnChoosed;
    [SerializeField] GameObject m_GoCur;
    [SerializeField] GameObject m_GoLocked;
    [SerializeField] UIOverlappedContents m_OverlappedContent;

    private List<string> m_Effect;
    private CChatSkinInfo m_SkinInfo;
    private List<UnityEngine.Object> m_EffectInstanceList;
    private ChatUI_SkinCtrl m_Ctrl;
    #endregion

    #region 初始化&刷新&销毁
    public override void InitItem(object data) {
        // Data that is not a CChatSkinInfo leaves m_SkinInfo null, and RefreshItem then changes
        // nothing.
        m_SkinInfo = data as CChatSkinInfo;
        RefreshItem();
    }

    public override void RefreshItem() {
        if (m_SkinInfo != null) {
            RefreshState(m_SkinInfo.Key);
            if (m_LblName != null) {
                m_LblName.text = m_SkinInfo.Name;
            }
            string tc = null;
            // The short key is cast to byte, which keeps only its low 8 bits; for example, key 257
            // looks up type 1.
            ChatHornInfo info = StaticData.EffectInfoMgr.GetChatHornInfoByType((byte)m_SkinInfo.Key);
            if (info != null) {
                tc = info.m_HornContentEffect;
            }            
            // With no effect sprite name, the label gets plain light blue text and only the "none"
            // sprite is shown.
            if(string.IsNullOrEmpty(tc)) {
                if (m_LblName != null) {
                    m_LblName.effectStyle = UILabel.Effect.None;
                    m_LblName.color = new Color32(88, 199, 255, 255);
                }
                if (m_SprSkin != null) {
                    m_SprSkin.gameObject.SetActive(false);
                }
                if (m_SprSkinTR != null) {
                    m_SprSkinTR.gameObject.SetActive(false);
                }
                if (m_SprSkinBL != null) {
                    m_SprSkinBL.gameObject.SetActive(false);
                }
                if (m_SprSkinNone != null) {
                    m_SprSkinNone.gameObject.SetActive(true);
                }
            }
            else {
                // With an effect, the corner sprites use the base name plus a suffix; a base X
                // gives X_2 for the top-right corner and X_1 for the bottom-left corner.
                if (m_LblName != null) {
                    m_LblName.effectStyle = UILabel.Effect.Outline;
                    m_LblName.effectColor = new Color32(0, 5, 217, 255);
                    m_LblName.color = Color.white;
                }
                if (m_SprSkin != null) {
                    m_SprSkin.spriteName = tc;
                    m_SprSkin.gameObject.SetActive(true);
                }
                if (m_SprSkinTR != null) {
                    m_SprSkinTR.spriteName = tc + "_2";
                    m_SprSkinTR.gameObject.SetActive(true);
                    // The scale is set after spriteName so that it is computed for the new sprite.
                    SetSpriteScale(m_SprSkinTR);
                }
                if (m_SprSkinBL != null) {
                    m_SprSkinBL.spriteName = tc + "_1";
                    m_SprSkinBL.gameObject.SetActive(true);
                    SetSpriteScale(m_SprSkinBL);
                }
                if (m_SprSkinNone != null) {
                    m_SprSkinNone.gameObject.SetActive(false);
                }
            }            
        }
    }

    private void SetSpriteScale(UISprite spr) {
        if (spr != null) {
            spr.cachedTransform.localScale = GlobalFunc.SpriteScale(spr.atlas, spr.spriteName);
        }
    }

    private void RefreshState(short id) {
        bool cur = false;
        bool choose = false;
        // Without a controller the item draws as neither current nor chosen, while the lock marker
        // still comes from ChatData.
        if (m_Ctrl != null) {
            cur = m_Ctrl.IsCur(id);
            choose = m_Ctrl.IsChoose(id);
        }
        if(m_GoLocked != null) {
            m_GoLocked.SetActive(ChatData.IsLockSkin(id));
        }
        if (m_GoCur != null) {
            m_GoCur.SetActive(cur);
        }
        if (m_GoChoosed != null) {
            m_GoChoosed.SetActive(choose);
        }
        if (m_GoUnChoosed != null) {
            m_GoUnChoosed.SetActive(!choose);
        }
    }

    public override void DestroyItem() {
        m_Effect = null;
    }
    #endregion

    #region 重载函数
    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid) {
        // Any controller other than a ChatUI_SkinCtrl leaves m_Ctrl null.
        m_Ctrl = ctrl as ChatUI_SkinCtrl;
    }

    public override void SetOverlappedContent(UIOverlappedGrid grid) {
        // The grid is also passed on to the nested overlapped content.
        base.SetOverlappedContent(grid);
        if (m_OverlappedContent != null) {
            m_OverlappedContent.Grid = grid;
        }
    }
    #endregion

    #region UI响应函数
    void OnClick() {
        if (m_SkinInfo == null) {
            Debug.LogError("ChatUI_SkinItem.OnClick m_SkinInfo can not be null");
            return;
        }

        // A locked skin cannot be chosen. The tip key depends on the unlock type, so type 2 reads
        // "Chat_Lock_2", and UnlockTips is passed along with it.
        if(ChatData.IsLockSkin(m_SkinInfo.Key)) {
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Chat_Lock_" + m_SkinInfo.UnlockType, m_SkinInfo.UnlockTips));
            return;
        }

        m_Ctrl.OnChooseSkin(m_SkinInfo.Key);
    }
    #endregion
}
