/*
 * Lets the player pick a new badge or effect for the dance group, preview it with its resource
 * cost, and confirm the change. ShowTuanhuiInfo with bDefault set to true seeds the selected and
 * pending ids from the group's current ones, draws the preview and builds the list through
 * m_tuanhuiIcon. The tab checkboxes call it again with false, which only switches m_nType and
 * rebuilds the list. A clicked row reaches OnChooseTuanhui, which updates m_newBadgeId or
 * m_newEffectId and calls ShowPreviewSP to reload the icon and sum the costs. OnConfirmBtn gates
 * on the unlock level and the effect lock, copies the pending ids into the selected ones, closes
 * the panel and asks m_Control to send the change.
 */
using System;
using UnityEngine;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;

public class MyDanceGroupUI_ChangeTuanhui:MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Control m_mainControl; //主控制器
    [SerializeField]
    private MyDanceGroupUI_Manage_ChangeInfo m_Control; //管理舞团UI
    [SerializeField]
    private MyDanceGroupUI_Manage_ChangeTuanhui m_tuanhuiIcon; //团徽列表
    [SerializeField]
    private UITexture m_previewBadgeSprite;//预览图标
    [SerializeField]
    private GameObject m_LoadingTexture; //Loading 状态图片
    [SerializeField]
    private Texture2D m_defaultTex; //团徽默认图片
    [SerializeField]
    private UILabel m_previewNameLabel; //舞团名
    [SerializeField]
    private UILabel m_consumeLabelLow; //消耗资源描述1（初始）
    [SerializeField]
    private UILabel m_consumeLabelMid; //消耗资源描述2（替换板）
    [SerializeField]
    private UILabel m_consumeLabelHig; //消耗资源描述（替换特效）
    [SerializeField]
    private UICheckboxExtern m_badgeBtn;//团徽按钮
    [SerializeField]
    private UICheckboxExtern m_effectBtn; //特效按钮

    /// <summary>
    /// Zero means not yet seeded, and ShowTuanhuiInfo with bDefault replaces it with the group's
    /// current badge. It takes m_newBadgeId only when OnConfirmBtn passes the level check.
    /// </summary>
    public ushort m_selectBadgeId = 0; //上次选择的团徽ID
    public ushort m_selectEffectId = 0; //上次选择的特效ID
    /// <summary>
    /// Rows read this through their control reference to restore their checkbox when redrawn. It
    /// also forms the icon key "t_tuan_" + id that ShowPreviewSP loads and OnClickCloseBtn
    /// releases.
    /// </summary>
    public ushort m_newBadgeId = 0; //选择团徽ID（该值服务器还没返回）
    public ushort m_newEffectId = 0; //选择特效ID（该值服务器还没返回）

    /// <summary>
    /// Created in Start. SetEffectPosition, AddEffectPartSync and UnloadEffectSync all work on this
    /// one instance, so any of them called before Start gets null.
    /// </summary>
    private EffectElemTuanhui m_effectBase = null; //玩家特效池
    
    /// <summary>
    /// 1 is the badge tab and 2 is the effect tab, as in TuanhuiAreaType. It decides which pending
    /// id OnChooseTuanhui edits and whether ShowPreviewSP reloads the icon.
    /// </summary>
    private ushort m_nType = 1;
    //具体消费类型
    private enum eSelectType:byte
    {
        SelectType_None = 0, //没有选中
        SelectType_Lock ,//等级锁定
        SelectType_UseConsume, //一次性消费
        SelectType_PerDayConsume //每天消费
    }

    /// <summary>
    /// The two tabs as the control names them; the values are those of m_nType.
    /// </summary>
    public enum TuanhuiAreaType : ushort
    {
        BadgePart = 1,
        EffectPart = 2
    }

    //Unity 方法，初始化
    void Start()
    {
        m_effectBase = new EffectElemTuanhui();
    }

    //设置特效位置
    private void SetEffectPosition(eTuanhuiItemType eType)
    {
        if (m_effectBase == null)
        {
            UnityEngine.Debug.LogError("MyDanceGroup change tuan hui SetEffectPosition error, effectBase can not be null.");
            return;
        }
        // Anchors the effect to the preview texture's transform, then places it 0.1 toward
        // negative z from that position.
        m_effectBase.tf = m_previewBadgeSprite.cachedTransform;
        m_effectBase.Pos = m_effectBase.tf.position + new Vector3(0f, 0f, -0.1f);
    }
    
    //设置空图片
    private void SetDefaultIcon()
    {
        m_previewBadgeSprite.mainTexture = m_defaultTex; //设置默认图片
    }

    private void OnClickCloseBtn()
    {
        // The default texture goes back first, so the preview no longer shows the texture about to
        // be released.
        SetDefaultIcon();
        // The key must match the one ShowPreviewSP loaded for the same pending id.
        IconLoader.ReleaseTexture("t_tuan_" + m_newBadgeId.ToString(), LoadIconFinish);
        
        gameObject.SetActive(false);

        m_mainControl.UnloadEffectSync(m_effectBase);
        m_Control.AddTuanhuiEffect();
    }

    //点击团徽按钮
    private void OnClickBadgeBtn(bool bActive)
    {
        // The checkbox also fires with false when it is unchecked, so only the newly checked tab
        // acts. Passing false keeps the seeded ids.
        if (bActive)
        {
            ShowTuanhuiInfo(1, false);
        }
    }

    //点击特效按钮
    private void OnClickEffectBtn(bool bActive)
    {
        if (bActive)
        {
            ShowTuanhuiInfo(2, false);
        }
    }

    //选择团徽
    private void OnChooseTuanhui(GameObject go)
    {
        MyDanceGroupUI_ChangeTuanhuiItem item = go.GetComponent<MyDanceGroupUI_ChangeTuanhuiItem>();
        // The check is cleared first and set again only when a new selectable id is picked, so a
        // second click on the same row toggles it off.
        item.CheckBox.CheckedInstantly = false;
        item.CheckBox.checkSprite[0].gameObject.SetActive(false);
        if (m_nType == 1) //说明选择了团徽
        {
            // Example: the current badge is 3 and the pending badge is 3. A click on 5 sets the
            // pending id to 5 and checks the row. Clicking 5 again takes the else branch, which
            // reverts the pending id to 3 and unchecks the row.
            if (item != null && m_newBadgeId != item.m_nId && item.m_nId != MyDanceGroupData.m_MyGroupInfo.m_nBadge) //点击了新的可选团徽
            {
                item.CheckBox.CheckedInstantly = true;
                item.CheckBox.checkSprite[0].gameObject.SetActive(true);
                m_newBadgeId = item.m_nId;
                // The cast assumes the badge tab's rows carry CTuanhuiBadgeInfo.
                CTuanhuiBadgeInfo badgeInfo = (CTuanhuiBadgeInfo)item.TuanhuiBaseInfo;
                // Both branches show the preview, and the locked branch also shows a tip.
                // OnConfirmBtn is what blocks a locked choice.
                if (MyDanceGroupData.m_MyGroupInfo.m_nLevel >= badgeInfo.m_nUnlockLevel) //等级达到，可解锁
                {
                    ShowPreviewSP(eSelectType.SelectType_UseConsume);
                }
                else //等级未达到
                {
                    ShowPreviewSP(eSelectType.SelectType_UseConsume);
                    String showText = SystemTips.GetTipsContent("DanceGroup_TanhuiBadgeBadgeLockDes");
                    TipsBoxMgr.ShowOKTipsBox(showText);
                }
            }
            else
            {
                item.CheckBox.CheckedInstantly = false;
                item.CheckBox.checkSprite[0].gameObject.SetActive(false);
				m_newBadgeId = MyDanceGroupData.m_MyGroupInfo.m_nBadge;
				ShowPreviewSP (eSelectType.SelectType_UseConsume);
            }
        }
        else if(m_nType == 2) //说明选择了特效
        {
            if (item != null && m_newEffectId != item.m_nId && item.m_nId != MyDanceGroupData.m_MyGroupInfo.m_nEffect)
            {
                item.CheckBox.CheckedInstantly = true;
                item.CheckBox.checkSprite[0].gameObject.SetActive(true);
                m_newEffectId = item.m_nId;            
                ShowPreviewSP(eSelectType.SelectType_UseConsume);
                // The preview effect is swapped at once, before any lock prompt.
                m_mainControl.AddEffectPartSync(m_effectBase, m_newEffectId, true);

                // Ids missing from m_effectLockStateList count as unlocked. Choosing yes passes
                // m_newEffectId to m_Control.OnUnlockTuanhuiEffect.
                if (MyDanceGroupData.m_effectLockStateList.ContainsKey(m_newEffectId) && MyDanceGroupData.m_effectLockStateList[m_newEffectId])
                {
                    CTuanhuiEffectInfo effectInfo = EffectInfoMgr.GetTuanhuiEffectInfoById(m_newEffectId);
                    // The array starts with an empty entry, so nParam1, nParam2 and nParam3 land
                    // at positions 1 to 3.
                    String showText = SystemTips.GetTipsContent("DanceGroup_TanhuiEffectLockDes", new string[] { string.Empty, effectInfo.nParam1.ToString(), effectInfo.nParam2.ToString(), effectInfo.nParam3.ToString() });
                    TipsBoxMgr.ShowYesNoTipsBox(showText, SystemTips.GetTipsContent("DanceGroup_TanhuiEffectLockYes"), m_Control.OnUnlockTuanhuiEffect, m_newEffectId, null, null);
                }
            }
            else
            {
                item.CheckBox.CheckedInstantly = false;
				item.CheckBox.checkSprite[0].gameObject.SetActive(false);
				// Reverting also puts the group's current effect back into the preview.
				m_newEffectId = MyDanceGroupData.m_MyGroupInfo.m_nEffect;
				ShowPreviewSP (eSelectType.SelectType_UseConsume);
				m_mainControl.AddEffectPartSync (m_effectBase, m_newEffectId, true);
            }
        }
    }

    //点击确认按钮
    private void OnConfirmBtn()
    {
        // There are two gates, run in order. If the badge check fails, the effect check is skipped
        // and neither selected id changes. If the badge check passes but the effect is locked,
        // m_selectBadgeId has already taken the pending badge.
        bool bRequest = true;

        // A pending emblem id that is not in the table has no unlock level to check.
        CTuanhuiBadgeInfo badgeBase = EffectInfoMgr.GetTuanhuiBadgeInfoById(m_newBadgeId);
        if (badgeBase != null && badgeBase.m_nUnlockLevel > MyDanceGroupData.m_MyGroupInfo.m_nLevel) //说明等级不够
        {
            String showText = SystemTips.GetTipsContent("DanceGroup_TanhuiBadgeBadgeLockDes_1");
            TipsBoxMgr.ShowOKTipsBox(showText);
            bRequest = false;
        }
        else
        {
            m_selectBadgeId = m_newBadgeId;
        }

        if (bRequest)
        {
            if (MyDanceGroupData.m_effectLockStateList.ContainsKey(m_newEffectId) && MyDanceGroupData.m_effectLockStateList[m_newEffectId])
            {
                String showText = SystemTips.GetTipsContent("DanceGroup_TanhuiEffectLockDes_1");
                TipsBoxMgr.ShowOKTipsBox(showText);
                bRequest = false;
            }
            else
            {
                m_selectEffectId = m_newEffectId;
            }
        }
        
        if (bRequest)
        {
            // The panel is closed, releasing the preview texture and effect, before the request
            // goes out.
            this.OnClickCloseBtn();
            m_Control.RequestChangeTuanhui();
        }
    }

    //显示装载Icon等待
    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    //装载Icon完成
    private void LoadIconFinish(String strIcon)
    {
        // The async loader has finished at this point, so the texture is fetched by the same key
        // that was loaded.
        Texture iconTex = IconLoader.GetTexture(strIcon);
        if (iconTex != null)
        {
            m_previewBadgeSprite.mainTexture = iconTex;
            // The preview is rescaled to the scale that CommonFunc.GetTextureScale gives for this
            // texture.
            Vector3 texcale = CommonFunc.GetTextureScale(iconTex);
            
            m_previewBadgeSprite.cachedTransform.localScale = texcale;
        }
        else
        {
            UnityEngine.Debug.LogError("MyDanceGroupUI_ChangeTuanhui LoadIconFinish,there is no Icon: " + strIcon);
        }
        // The loading image is hidden whether or not a texture was found.
        EnableLoadingTexture(false);
    }

    //显示预览SP
    private void ShowPreviewSP(eSelectType eType)
    {
        // Each tier sums the badge's and the effect's nParam4, nParam5 or nParam6.
        int nTotalBaseSP = 0;
        int nTotalMiddleSP = 0;
        int nTotalHighSP = 0;

        //设置图标
        if (m_nType == 1)
        {
            // The loading image and default texture show until LoadIconFinish swaps in the real
            // icon. On the effect tab the icon is not reloaded.
            EnableLoadingTexture(true);
            SetDefaultIcon(); //设置默认图片
            IconLoader.LoadTextureAsync("t_tuan_" + m_newBadgeId.ToString(), LoadIconFinish);
        }
        //计算SP消费资源
        //团徽的消费
        if (EffectInfoMgr.GetTuanhuiBadgeInfoList().ContainsKey(m_newBadgeId) && m_newBadgeId != MyDanceGroupData.m_MyGroupInfo.m_nBadge)
        {
            CTuanhuiBadgeInfo badgeInfo = EffectInfoMgr.GetTuanhuiBadgeInfoById(m_newBadgeId);
            if (badgeInfo != null)
            {
                nTotalBaseSP += badgeInfo.nParam4;
                nTotalMiddleSP += badgeInfo.nParam5;
                nTotalHighSP += badgeInfo.nParam6;
            }
        }
        //特效的消费
        if (EffectInfoMgr.GetTuanhuiEffectInfoList().ContainsKey(m_newEffectId) && m_newEffectId != MyDanceGroupData.m_MyGroupInfo.m_nEffect)
        {
            CTuanhuiEffectInfo effectInfo = EffectInfoMgr.GetTuanhuiEffectInfoById(m_newEffectId);
            if (effectInfo != null)
            {
                nTotalBaseSP += effectInfo.nParam4;
                nTotalMiddleSP += effectInfo.nParam5;
                nTotalHighSP += effectInfo.nParam6;
            }
        }
       
        //显示文字
        m_consumeLabelLow.text = SystemTips.GetTipsContent("DanceGroup_TuanhuiConsumeResLow", new string[] { string.Empty, nTotalBaseSP.ToString() });
        // Each total goes in position 1 of its tip's argument array.
        m_consumeLabelMid.text = SystemTips.GetTipsContent("DanceGroup_TuanhuiConsumeResMid", new string[] { string.Empty, nTotalMiddleSP.ToString() });
        m_consumeLabelHig.text = SystemTips.GetTipsContent("DanceGroup_TuanhuiConsumeResHig", new string[] { string.Empty, nTotalHighSP.ToString() });
       
    }



    public void ShowTuanhuiInfo(TuanhuiAreaType type, bool bDefault)
    {
        // The enum values equal the m_nType codes, so a plain cast is enough.
        ShowTuanhuiInfo((ushort)type, bDefault);
    }

    /// <summary>
    /// With bDefault, the panel resets fully: the old effect is unloaded, the badge tab is checked,
    /// the ids are seeded and the preview is drawn. In either case m_nType is set and the list is
    /// rebuilt.
    /// </summary>
    public void ShowTuanhuiInfo(ushort nType, bool bDefault)
    {
        if (bDefault)
        {
            m_Control.UnloadEffect(); //卸载旧的特效
            //显示按钮状态
            if (!m_badgeBtn.isChecked)
            {
                m_badgeBtn.CheckedInstantly = true;
                m_effectBtn.CheckedInstantly = false;
            }
            //主要是针对第一次进入时没有选择过团徽或者特效时的特殊处理
            if (m_selectBadgeId == 0)
            {
                m_selectBadgeId = MyDanceGroupData.m_MyGroupInfo.m_nBadge;
                m_newBadgeId = m_selectBadgeId;
            }
            if (m_selectEffectId == 0)
            {
                m_selectEffectId = MyDanceGroupData.m_MyGroupInfo.m_nEffect;
                m_newEffectId = m_selectEffectId;
            }

            m_previewNameLabel.text = MyDanceGroupData.m_MyGroupInfo.m_strGroupName;
            ShowPreviewSP(eSelectType.SelectType_UseConsume);
            // The position is set before AddEffectPartSync, so the effect appears at the preview.
            SetEffectPosition(eTuanhuiItemType.ETuanhuiItem_Badge);
            m_mainControl.AddEffectPartSync(m_effectBase, m_selectEffectId, true);

        }

        m_nType = nType;
        // A value other than 1 or 2 sets m_nType but rebuilds no list.
        if (m_nType == 1)
        {
            m_tuanhuiIcon.InitChangeBadgeInfo();
        }
        else if (m_nType == 2)
        {
            m_tuanhuiIcon.InitChangeEffectInfo();
        }  
    }

    //检查选择团徽解锁状态
    public bool CheckBadgeLockState()
    {
        // Returns the level check when the selected badge is in the table. Otherwise it returns
        // true only if the selected effect is in the table and the pending effect id is not
        // flagged locked. If neither id is in the table, it returns false.
        CTuanhuiBadgeInfo badgeInfo = EffectInfoMgr.GetTuanhuiBadgeInfoById(m_selectBadgeId);

        if (badgeInfo != null)
        {
            //检查团等级
            if (MyDanceGroupData.m_MyGroupInfo.m_nLevel < badgeInfo.m_nUnlockLevel)
            {
                return false; //返回未解锁
            }
            else
            {
                return true;
            }
        }
        else
        {
            CTuanhuiEffectInfo effectInfo = EffectInfoMgr.GetTuanhuiEffectInfoById(m_selectEffectId);
            if (effectInfo != null)
            {
                //检查特效
                if (MyDanceGroupData.m_effectLockStateList.ContainsKey(m_newEffectId) && MyDanceGroupData.m_effectLockStateList[m_newEffectId])
                {
                    return false; //返回未解锁
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
