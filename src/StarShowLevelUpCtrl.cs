/*
 * Shows one star-show model level at a time and sends the level-up request. m_ShowLevel is the
 * level on view: Show(level) opens the panel there, the arrow handlers step it between MinLevel
 * and MaxLevel, and each step redraws privilege dimming, level info, conditions, progress and
 * rewards. Start must have run first, because it builds the condition and privilege lookups. A
 * success response opens the reward window for the new level and plays the level-up effect once
 * that window hides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Data.Item;

public class StarShowLevelUpCtrl : NetMonoBehaviour {
    [SerializeField]
    private GameObject m_GoRewardPrefab;
    [SerializeField]
    private GameObject m_BtnLeft;
    [SerializeField]
    private GameObject m_BtnRight;
    [SerializeField]
    private GameObject m_GoLevelUp;
    [SerializeField]
    private UIImageButton m_BtnLevelUp;

    [SerializeField]
    private StarShowLevelUpCondition[] m_ConditionArr;
    [SerializeField]
    private UILabel m_LblLevel;
    [SerializeField]
    private UILabel m_LblHonour;
    [SerializeField]
    private UILabel m_LblPose;
    [SerializeField]
    private UILabel m_LblGetRate;
    [SerializeField]
    private GameObject[] m_GoAnnounceStar;
    [SerializeField]
    private UIPivotGrid m_AnnounceStarGrid;
    [SerializeField]
    private UISprite m_Star;
    [SerializeField]
    private Transform m_TransPrivilegeRoot;
    [SerializeField]
    private UIDraggablePanel m_RewardPanel;
    [SerializeField]
    private UISimpleGrid m_RewardGrid;
    [SerializeField]
    private GlobAniEffectCtrl m_AniLevelUpEffect;

    /// <summary>
    /// Pool of reward widgets in the reward grid, created on the first reward refresh and reset on
    /// later ones.
    /// </summary>
    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;
    /// <summary>
    /// Condition rows keyed by their condition type, built once in Start.
    /// </summary>
    private Dictionary<StarShowConditionType, StarShowLevelUpCondition> m_ConditionDic;
    /// <summary>
    /// Level currently on view, which may differ from the model's own level.
    /// </summary>
    private byte m_ShowLevel;
    /// <summary>
    /// Every UIWidget under the privilege root, inactive ones included, dimmed together.
    /// </summary>
    private UIWidget[] m_PrivilegeWidgetArr;


    void Start() {
        BuildLevelUpDic();
        BuildPrivilegeWidgetArr();

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ModelUpgradeRes, OnModelUpgradeRes);
    }

    void OnModelUpgradeRes(GameMsgBase Msg) {
        var msg = Msg as GameMsg_S2C_StarShow_LevelUpRes;
        if (msg != null) {
            if (msg.m_nResult == StarShowLevelUpRes.Success) {
                RewardWndParam param = new RewardWndParam();
                param.m_type = RewardWndType.StarShowLevelUpSuc;

                // Rewards are looked up by the new level from the message and by the player's sex;
                // bind money and gold are added as amounts.
                CStarShowLevelUpInfo levelUpInfo = StaticData.StarShowDataMgr.GetLevelUpInfoByLevel(msg.m_nCurLevel);
                if (levelUpInfo != null) {
                    CRewardInfo rewardInfo = levelUpInfo.GetReward(CommonLogic.GetMainPlayerSexType());
                    if (rewardInfo != null) {
                        param.SetReward<CItemReward>(rewardInfo.m_ListRewardItems);
                        param.AddMoney(Money_Type.MBbind, (uint)rewardInfo.m_nBindMoney);
                        param.AddMoney(Money_Type.GoldCoin, (uint)rewardInfo.m_nMoney);
                    }
                }

                // The level-up effect waits until the reward window is hidden.
                param.m_OnHideReward = ShowLevelUpEffect;

                UIMgr.ShowUISync(UIFlag.ui_reward, param);

                // After success, hide the level-up button and show m_GoLevelUp instead.
                RefreshLevelUpButton(false);
            }
        }
    }

    public void Show(byte level) {
        m_ShowLevel = level;
        // Activate before drawing, then hide the effect so it starts hidden each time the panel
        // opens.
        this.gameObject.SetActive(true);
        Show();

        if (m_AniLevelUpEffect != null) {
            m_AniLevelUpEffect.HideEffect();
        }
    }

    public void Show() {
        // Until Start has built the privilege widgets, this whole block, including the button
        // refresh, is skipped.
        if (m_PrivilegeWidgetArr != null) {
            // A level above the model's current one is still ahead, so its privileges are dimmed
            // to 0.5 and the level-up button is shown; at or below the current level, privileges
            // are full and m_GoLevelUp shows.
            bool canLevelUp = m_ShowLevel > StarShowData.CurModelLevel;
            float alpha = canLevelUp ? 0.5f : 1f;

            UIWidget widget = null;
            for (int i = 0; i < m_PrivilegeWidgetArr.Length; i++) {
                widget = m_PrivilegeWidgetArr[i];
                if (widget != null) {
                    widget.alpha = alpha;
                }
            }

            RefreshLevelUpButton(canLevelUp);
        }

        var dataMgr = StaticData.StarShowDataMgr;
        if (dataMgr != null) {
            if (m_BtnLeft != null) {
                // The arrows hide at the ends of the level range.
                m_BtnLeft.SetActive((m_ShowLevel > dataMgr.MinLevel));
            }

            if (m_BtnRight != null) {
                m_BtnRight.SetActive((m_ShowLevel < dataMgr.MaxLevel));
            }

            this.RefreshLevelInfo(dataMgr.GetLevelInfoByLevel(m_ShowLevel));
            this.RefreshLevelUpInfo(dataMgr.GetLevelUpInfoByLevel(m_ShowLevel));
        }
    }

    private void RefreshLevelUpButton(bool canLevelUp) {
        if (m_BtnLevelUp != null) {
            m_BtnLevelUp.gameObject.SetActive(canLevelUp);
        }

        if (m_GoLevelUp != null) {
            m_GoLevelUp.SetActive(!canLevelUp);
        }
    }

    private void RefreshLevelInfo(CStarShowLevelInfo info) {
        if (info != null) {
            m_LblLevel.text = info.Level.ToString();
            if (m_LblHonour != null) {
                m_LblHonour.text = info.Honour;
            }

            if (m_LblPose != null) {
                m_LblPose.text = info.UnLockPose + SystemTips.GetTipsContent("ItemBag_Unit");
            }

            byte index = 0;
            GameObject goStar = null;
            // index counts only non-null stars, so a null slot uses up no position: with
            // AnnounceLevel 3 and five stars, the first three present stars show and the rest
            // hide.
            for (byte i = 0; i < m_GoAnnounceStar.Length; i++) {
                goStar = m_GoAnnounceStar[i];
                if (goStar != null) {
                    goStar.SetActive(index < info.AnnounceLevel);
                    index++;
                }
            }

            if (m_AnnounceStarGrid != null) {
                // Lay the grid out again after the visibility changes.
                m_AnnounceStarGrid.Reposition();
            }

            if (m_LblGetRate != null) {
                m_LblGetRate.text = info.RareRate + SystemTips.GetTipsContent("All_PercentSign");
            }
        }
    }

    private void RefreshLevelUpInfo(CStarShowLevelUpInfo levelUpInfo) {
        if (levelUpInfo != null) {
            RefreshCondition(levelUpInfo.ConditionDic);
            RefreshReward(levelUpInfo.GetReward(CommonLogic.GetMainPlayerSexType()));
        }
    }

    private void RefreshCondition(Dictionary<StarShowConditionType, int> conditionDic) {
        byte finishCount = 0;
        byte allCount = 0;
        int needValue = 0;
        uint curValue = 0;
        bool isFinish = false;
        StarShowLevelUpCondition cond = null;

        // Walks every condition type from Fashion up to but not including Max. Types absent from
        // the table leave their rows untouched, and a required value of zero or less hides the row
        // and is not counted.
        for (StarShowConditionType type = StarShowConditionType.Fashion; type < StarShowConditionType.Max; type++) {
            if (conditionDic != null && conditionDic.ContainsKey(type)) {
                needValue = conditionDic[type];
                cond = GetConditionItemByType(type);
                if (needValue > 0) {
                    curValue = StarShowData.GetValueByCondition(type);
                    isFinish = curValue >= needValue;
                    if (isFinish) {
                        finishCount++;
                    }
                    if (cond != null) {
                        // Row text is current over required, for example 3/5, which counts as
                        // unfinished.
                        cond.Show(curValue + "/" + needValue, isFinish);
                    }

                    allCount++;
                }
                else {
                    if (cond != null) {
                        cond.Hide();
                    }
                }
            }
        }

        RefreshProgress(finishCount, allCount);
    }

    public StarShowLevelUpCondition GetConditionItemByType(StarShowConditionType type) {
        return (m_ConditionDic != null && m_ConditionDic.ContainsKey(type)) ? m_ConditionDic[type] : null;
    }

    private void RefreshProgress(byte finish, byte all) {
        // With no counted conditions the star is full; otherwise none of three met gives 0, two of
        // three gives about 0.67, and all three give 1.
        float rate = 1f;
        if (all > 0) {
            rate = 1f * finish / all;
        }

        if (m_Star != null) {
            m_Star.fillAmount = rate;
        }

        // Level-up is enabled only when the viewed level equals StarShowData.ModelUpLevel and
        // every counted condition is met.
        m_BtnLevelUp.isEnabled = m_ShowLevel == StarShowData.ModelUpLevel && rate >= 1f;
    }

    private void RefreshReward(CRewardInfo rewardInfo) {
        if (rewardInfo != null) {
            if (m_ItemCache == null) {
                m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_GoRewardPrefab, m_RewardGrid, Vector3.zero, m_RewardPanel);
            }
            else {
                m_ItemCache.ResetCache();
            }

            // Widgets are taken in order: listed items first, then bind money, then gold, each
            // money entry only when above zero.
            var rewardItemList = rewardInfo.m_ListRewardItems;

            CItemReward itemReward = null;
            GlobUI_GoodsItem item = null;
            if (rewardItemList != null) {
                for (int i = 0; i < rewardItemList.Count; i++) {
                    itemReward = rewardItemList[i];
                    if (itemReward != null) {
                        item = m_ItemCache.OccupyItem();
                        if (item != null) {
                            item.InitGlobItem(itemReward.ItemId, itemReward.Count, itemReward.Matune);
                        }
                    }
                }
            }

            if (rewardInfo.m_nBindMoney > 0) {
                item = m_ItemCache.OccupyItem();
                if (item != null) {
                    item.InitMbindcoin(rewardInfo.m_nBindMoney);
                }
            }

            if (rewardInfo.m_nMoney > 0) {
                item = m_ItemCache.OccupyItem();
                if (item != null) {
                    item.InitMoney(rewardInfo.m_nMoney);
                }
            }

            if (m_RewardPanel != null) {
                // Scroll the reward panel back to its start after the contents change.
                m_RewardPanel.ResetPosition();
            }
        }
    }

    private void Hide() {
        this.gameObject.SetActive(false);
    }

    private void BuildLevelUpDic() {
        if (m_ConditionArr != null) {
            m_ConditionDic = new Dictionary<StarShowConditionType, StarShowLevelUpCondition>();

            StarShowLevelUpCondition cond = null;
            StarShowConditionType type = StarShowConditionType.None;

            for (int i = 0; i < m_ConditionArr.Length; i++) {
                cond = m_ConditionArr[i];
                if (cond != null) {
                    type = cond.ConditionType;
                    // When two rows share a type, the first in array order wins.
                    if (!m_ConditionDic.ContainsKey(type)) {
                        m_ConditionDic.Add(type, cond);
                    }
                }
            }
        }
    }

    private void BuildPrivilegeWidgetArr() {
        if (m_TransPrivilegeRoot != null) {
            // The true argument includes inactive children.
            m_PrivilegeWidgetArr = m_TransPrivilegeRoot.GetComponentsInChildren<UIWidget>(true);
        }
    }

    private void ShowLevelUpEffect() {
        if (m_AniLevelUpEffect != null) {
            m_AniLevelUpEffect.ShowEffect();
        }
    }

    void OnClickPrev() {
        var dataMgr = StaticData.StarShowDataMgr;
        if (dataMgr != null) {
            // Step down only while above MinLevel; OnClickNext mirrors this with MaxLevel.
            if (m_ShowLevel > dataMgr.MinLevel) {
                m_ShowLevel--;
                Show();
            }
        }
    }

    void OnClickNext() {
        var dataMgr = StaticData.StarShowDataMgr;
        if (dataMgr != null) {
            if (m_ShowLevel < dataMgr.MaxLevel) {
                m_ShowLevel++;
                Show();
            }
        }
    }

    void OnClickLevelUp() {
        // Requests an upgrade to the viewed level, not to the model's current level.
        StarShowData.SendLevelUpMsg(m_ShowLevel);
    }

    void OnClickBack() {
        Hide();
    }
}
