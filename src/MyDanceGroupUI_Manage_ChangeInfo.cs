/*
 * Drives the group-info edit page: badge and badge effect, position titles, introduction and group
 * name. InitChangeInfo places the sections in a grid, loads the current badge icon and effect, and
 * resets every input and change button to disabled. Choices from the badge picker come in through
 * RequestChangeTuanhui, which previews them and enables the save button when badge or effect
 * differs from the stored group info. OnClickChangeLogo then totals the cost and asks for
 * confirmation. Update keeps the counters, buttons and effect visibility in step with the inputs,
 * and every save request goes to the shared controller.
 */
using System;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.GeneEffect;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.DanceGroup;

public class MyDanceGroupUI_Manage_ChangeInfo : MonoBehaviour
{
    [SerializeField]
    MyDanceGroupUI_Control m_Control;

    [SerializeField]
    MyDanceGroupUI_ChangeTuanhui m_ChangeTuanhui;

    [SerializeField]
    UISimpleGrid m_GoGrid = null;

    [SerializeField]
    UIDraggablePanel m_DragPanel;

    [SerializeField]
    GameObject[] m_GoGroup;

    [SerializeField]
    Vector3[] m_Offset;

    [SerializeField]
    UIImageButton m_ChangeLogoBtn;

    [SerializeField]
    UIImageButton m_ChangePosTitleBtn;

    [SerializeField]
    UIImageButton m_ChangeIntroBtn;

    [SerializeField]
    UIImageButton m_ChangeNameBtn;

    [SerializeField]
    UITexture m_GroupLogo;

    [SerializeField]
    GameObject m_LoadingTexture;

    [SerializeField]
    UILabel m_PosTitle;

    [SerializeField]
    UIInput m_NewTitle;

    [SerializeField]
    MyDanceGroupUI_Manage_PosTitleItem[] m_PosTitleItem;

    [SerializeField]
    PlayMakerFSM m_FSM;

    [SerializeField]
    Transform m_Dock;

    [SerializeField]
    UIInput m_GroupIntro;

    [SerializeField]
    UILabel m_IntroCount;

    [SerializeField]
    UIInput m_ChangeName;

    [SerializeField]
    UIDraggablePanel m_PosTitlePanel;


    /// <summary>
    /// The badge id being previewed, set by RequestChangeGroupLogo and RequestChangeTuanhui.
    /// </summary>
    ushort m_NewLogoId;

    /// <summary>
    /// The effect id picked in the badge picker.
    /// </summary>
    ushort m_NewEffectId;

    /// <summary>
    /// The position whose title is being renamed. It starts at Leader and changes through
    /// OnClickPositionItem.
    /// </summary>
    PositionLev m_SelectPos;

    /// <summary>
    /// Set when name input starts. Update calls OnFinishInputName once the name field loses focus,
    /// and that is when the name button is re-evaluated.
    /// </summary>
    bool m_HasInputName;

    #region 帮会logo名称
    /// <summary>
    /// icon名称
    /// </summary>
    string m_strIconName = string.Empty;

    void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    /// <summary>
    /// 加载icon结束回调
    /// </summary>
    /// <param name="strIcon"></param>
    void LoadIconFinish(string strIcon)
    {
        // Callback from the async loader. It fetches the texture by name again and hides the
        // loading indicator whether or not the texture was found.
        var texure = IconLoader.GetTexture(strIcon);
        if (texure != null)
        {
            m_GroupLogo.mainTexture = texure;
        }
        else
        {
            Debug.LogError("MyDanceGroupUI_Manage_ChangeInfo LoadIconFinish,there is no icon: " + strIcon);
        }
        EnableLoadingTexture(false);
    }

    /// <summary>
    /// 加载icon
    /// </summary>
    /// <param name="strIconName"></param>
    void LoadIcon(string strIconName)
    {
        // A request for the same name skips both release and reload, so previewing the same badge
        // again does nothing.
        if (m_strIconName != strIconName)
        {
            //如果加载当前icon已经加载，则释放当前的icon
            ReleaseIcon();

            // The previous icon is released before the name is replaced, because ReleaseIcon works
            // from m_strIconName.
            m_strIconName = strIconName;
            EnableLoadingTexture(true);
            // The loading indicator stays on until LoadIconFinish runs.
            IconLoader.LoadTextureAsync(m_strIconName, LoadIconFinish);
        }
    }

    /// <summary>
    /// 释放icon
    /// </summary>
    void ReleaseIcon()
    {
        // An empty name means no icon is held, so a second call, such as from OnDisable after a
        // release, does nothing.
        if (!string.IsNullOrEmpty(m_strIconName))
        {
            // Released with the same callback that was passed to LoadTextureAsync.
            IconLoader.ReleaseTexture(m_strIconName, LoadIconFinish);
            m_strIconName = string.Empty;
        }
    }
    #endregion

    public void InitChangeInfo()
    {
        //初始化每个按钮的位置
        for (int i = 0; i < m_GoGroup.Length; i++)
        {
            // m_Offset is indexed in step with m_GoGroup, so it needs at least as many entries.
            m_GoGrid.AddItemToGrid(m_GoGroup[i], m_Offset[i]);
            // Each section's scale is reset to 1 after it is placed in the grid.
            m_GoGroup[i].transform.localScale = new Vector3(1f, 1f, 1f);
        }

        //重置位置
        m_DragPanel.ResetPosition();

        //根据logo配置加载Icon
        LoadIcon("t_tuan_" + MyDanceGroupData.m_MyGroupInfo.m_nBadge);
        // The badge save starts disabled. RequestChangeGroupLogo or RequestChangeTuanhui enable it
        // when a choice differs.
        m_ChangeLogoBtn.isEnabled = false;

        // Attaches the stored group effect at the logo's position.
        AddTuanhuiEffect();

        // Title editing starts on the leader position.
        m_PosTitle.text = MyDanceGroupData.GetPositionTitle((byte)PositionLev.Leader);
        m_SelectPos = PositionLev.Leader;
        m_NewTitle.text = string.Empty;
        // Null entries are logged and skipped, so the other titles are still filled.
        for (int i = 0, count = m_PosTitleItem.Length; i < count; ++i)
        {
            var item = m_PosTitleItem[i];
            if (item != null)
            {
                item.SetPosTitle();
            }
            else
            {
                Debug.LogError("MyDanceGroupUI_Manage_ChangeInfo InitChangeInfo failed.MyDanceGroupUI_Manage_PosTitleItem can not be null.");
            }
        }
        m_ChangePosTitleBtn.isEnabled = false;
        m_GroupIntro.text = MyDanceGroupData.m_MyGroupInfo.m_strProfile;
        // Uses the same halved count over 100 as the introduction counter in Update.
        m_IntroCount.text = (m_GroupIntro.curCharCount / 2).ToString() + "/" + 100.ToString();
        m_ChangeIntroBtn.isEnabled = false;
        m_ChangeName.text = string.Empty;
        m_ChangeNameBtn.isEnabled = false;
    }

    #region 更换帮会Logo
    /// <summary>
    /// logo
    /// </summary>
    /// <param name="logo"></param>
    public void RequestChangeGroupLogo(ushort logo)
    {
        m_NewLogoId = logo;

        LoadIcon("t_tuan_" + logo);

        // Save is enabled only for a badge that differs from the stored one. Picking the current
        // badge again disables it.
        if (logo != MyDanceGroupData.m_MyGroupInfo.m_nBadge)
        {
            m_ChangeLogoBtn.isEnabled = true;
        }
        else
        {
            m_ChangeLogoBtn.isEnabled = false;
        }
    }

    /// <summary>
    /// One effect element is reused for every preview. AddTuanhuiEffect positions it and
    /// UnloadEffect releases it.
    /// </summary>
    EffectElemTuanhui m_tuanhuiEffectBase = new EffectElemTuanhui();

    /// <summary>
    /// 添加团徽的特效
    /// </summary>
    public void AddTuanhuiEffect()
    {
        m_tuanhuiEffectBase.tf = m_GroupLogo.transform;
        // Places the effect 0.1 closer on z than the logo's world position. For example, a logo at
        // (0, 0, 5) puts the effect at (0, 0, 4.9).
        m_tuanhuiEffectBase.Pos = m_tuanhuiEffectBase.tf.position + (new Vector3(0, 0, -0.1f));
        m_Control.AddEffectPartSync(m_tuanhuiEffectBase, MyDanceGroupData.m_MyGroupInfo.m_nEffect, true);
    }

    /// <summary>
    /// 通过和团徽界面的数据交互，来修改界面显示
    /// </summary>
    public void RequestChangeTuanhui()
    {
        //修改团徽
        m_NewLogoId = m_ChangeTuanhui.m_selectBadgeId;
        // Disabled first, so it ends enabled only if the badge or the effect differs from the
        // stored values.
        m_ChangeLogoBtn.isEnabled = false;
        LoadIcon("t_tuan_" + m_NewLogoId);
        if (m_NewLogoId != MyDanceGroupData.m_MyGroupInfo.m_nBadge)
        {
            m_ChangeLogoBtn.isEnabled = true;
        }


        //修改团徽特效
        m_NewEffectId = m_ChangeTuanhui.m_selectEffectId;
        // The effect preview is replaced only when the chosen effect differs from the stored one.
        if (m_NewEffectId != MyDanceGroupData.m_MyGroupInfo.m_nEffect)
        {
            m_Control.AddEffectPartSync(m_tuanhuiEffectBase, m_NewEffectId, true);
            m_ChangeLogoBtn.isEnabled = true;
        }
    }

    void OnClickLogo()
    {
        // Opens the badge picker and asks the controller to fill it.
        m_ChangeTuanhui.gameObject.SetActive(true);
        m_Control.RequestSelectDanceGroupTuanhui(1);
    }

    void OnClickChangeLogo()
    {
        // Nothing happens when neither the badge nor the effect differs from the stored group
        // info.
        if (m_ChangeTuanhui.m_selectBadgeId != MyDanceGroupData.m_MyGroupInfo.m_nBadge
            || m_ChangeTuanhui.m_selectEffectId != MyDanceGroupData.m_MyGroupInfo.m_nEffect)
        {
            //判断是否能开真正修改
            if (m_ChangeTuanhui.CheckBadgeLockState())
            {
                // Three cost totals, each summed from nParam4, nParam5 and nParam6 of whichever of
                // badge and effect changed. For example, a changed badge with nParam4 = 100 and a
                // changed effect with nParam4 = 50 give paramSum = 150.
                int paramSum = 0;
                int paramFun = 0;
                int paramRean = 0;

                //如果选择的团徽的等级，不是原本团徽的等级则添加money
                CTuanhuiBadgeInfo badgeInfo = EffectInfoMgr.GetTuanhuiBadgeInfoById(m_ChangeTuanhui.m_selectBadgeId);
                // A missing badge entry or an unchanged badge adds nothing.
                if (badgeInfo != null && m_ChangeTuanhui.m_selectBadgeId != MyDanceGroupData.m_MyGroupInfo.m_nBadge)
                {
                    paramSum = badgeInfo.nParam4;
                    paramFun = badgeInfo.nParam5;
                    paramRean = badgeInfo.nParam6;
                }

                //如果选择的团徽特效的等级，不是原本团徽特效的等级则添加money
                CTuanhuiEffectInfo effectInfo = EffectInfoMgr.GetTuanhuiEffectInfoById(m_ChangeTuanhui.m_selectEffectId);
                if (effectInfo != null && m_ChangeTuanhui.m_selectEffectId != MyDanceGroupData.m_MyGroupInfo.m_nEffect)
                {
                    paramSum += effectInfo.nParam4;
                    paramFun += effectInfo.nParam5;
                    paramRean += effectInfo.nParam6;
                }

                // The three totals fill the confirmation text. Accepting calls the controller's
                // save request directly.
                string content = SystemTips.GetTipsContent("DanceGroup_TuanhuiChangeBadgeOrEffect", string.Empty, paramSum.ToString(), paramFun.ToString(), paramRean.ToString());
                TipsBoxMgr.ShowYesNoTipsBox(content, SystemTips.GetTipsContent("All_OkYes"), m_Control.RequestSaveDanceGroupTuanhui);
            }
            else
            {
                // Shown when CheckBadgeLockState refuses the chosen badge or effect.
                string content = SystemTips.GetTipsContent("DanceGroup_TuanhuiChangeBadgeOrEffectError");
                TipsBoxMgr.ShowOKTipsBox(content);
            }
        }
    }
    #endregion

    #region 修改职位名称
    /// <summary>
    /// 修改职位名称
    /// </summary>
    /// <param name="go"></param>
    void OnClickPositionItem(GameObject go)
    {
        if (go != null)
        {
            var control = go.GetComponent<MyDanceGroupUI_Manage_PosTitleItem>();
            if (control != null)
            {
                m_SelectPos = control.Position;
                m_PosTitle.text = MyDanceGroupData.GetPositionTitle((byte)m_SelectPos);
                // Raises the FSM's OnClick event after the selection is stored. This is the same
                // event OnClickBlocking raises.
                m_FSM.Fsm.Event("OnClick");
            }
        }
    }

    void OnClickChangePosTitle()
    {
        // An empty title is ignored without a message.
        if (!string.IsNullOrEmpty(m_NewTitle.text))
        {
            bool isCanChange = true;
            // Checks the titles of positions 0 to 4, including the position being renamed, so
            // resubmitting its current title is refused too.
            for (int i = 0; i < 5; ++i)
            {
                if (m_NewTitle.text.CompareTo(MyDanceGroupData.GetPositionTitle((byte)i)) == 0)
                {
                    isCanChange = false;
                    break;
                }
            }
            if (isCanChange)
            {
                m_Control.RequestChangePosTitle((byte)m_SelectPos, m_NewTitle.text);
            }
            else
            {
                //设置组内的职位名称不能相同
                string content = SystemTips.GetTipsContent("DanceGroup_SamePosTitle");
                TipsBoxMgr.ShowOKTipsBox(content);
            }
        }
    }
    #endregion

    #region 更改帮会简介
    void OnClickChangeIntro()
    {
        m_Control.RequestChangeIntro(m_GroupIntro.text);
    }
    #endregion

    #region Unity方法
    void Update()
    {
        // The counter and button are updated only while the introduction field has focus.
        if (m_GroupIntro.selected)
        {
            m_IntroCount.text = (m_GroupIntro.curCharCount / 2).ToString() + "/" + 100.ToString();
            if (m_GroupIntro.text.CompareTo(MyDanceGroupData.m_MyGroupInfo.m_strProfile) != 0)
            {
                m_ChangeIntroBtn.isEnabled = true;
            }
            else
            {
                m_ChangeIntroBtn.isEnabled = false;
            }
        }

        // The title button follows whether the new-title field is empty. Its state is written only
        // when that changes.
        if (m_ChangePosTitleBtn.isEnabled)
        {
            if (string.IsNullOrEmpty(m_NewTitle.text))
            {
                m_ChangePosTitleBtn.isEnabled = false;
            }
        }
        else
        {
            if (!string.IsNullOrEmpty(m_NewTitle.text))
            {
                m_ChangePosTitleBtn.isEnabled = true;
            }
        }

        // Name validation runs on the first Update after the field loses focus following
        // OnStartInputName.
        if (m_HasInputName && !m_ChangeName.selected)
        {
            OnFinishInputName();
        }

        if (m_tuanhuiEffectBase != null && m_tuanhuiEffectBase.EffectMain != null)
        {
            // Checked every frame, so the badge effect is hidden or shown as the panel scrolls
            // past a world y of 51.5.
            if (m_DragPanel.gameObject.transform.position.y > 51.5f)
            {
                m_tuanhuiEffectBase.EffectMain.gameObject.SetActive(false);
            }
            else
            {
                m_tuanhuiEffectBase.EffectMain.gameObject.SetActive(true);
            }
        }
    }
    #endregion

    /// <summary>
    /// UI界面上的UIBlock
    /// </summary>
    void OnClickBlocking()
    {
        m_FSM.Fsm.Event("OnClick");
    }

    /// <summary>
    /// 调整职位 Table 的位置
    /// </summary>
    void CheckPosition()
    {
        // Both points are converted into the scroll panel's local space so they can be compared in
        // the same units.
        Vector3 tablePos = m_DragPanel.cachedTransform.InverseTransformPoint(m_PosTitle.cachedTransform.position);
        Vector3 dockPos = m_DragPanel.cachedTransform.InverseTransformPoint(m_Dock.position);
        //如果Table底部低于 dock 185 个像素，则重新定位 table
        if (tablePos.y - dockPos.y < 185)
        {
            // Only the y gap is used. For example, a gap of 150 gives a move of (0, 35, 0).
            Vector3 constraint = tablePos - dockPos;
            constraint.x = 0;
            constraint.y = 185 - (tablePos.y - dockPos.y);
            constraint.z = 0;
            Vector3 move = constraint;

            // Stops any running spring before the instant relative move.
            m_DragPanel.DisableSpring();
            m_DragPanel.MoveRelative(move, true);
        }
    }

    #region 修改团队名字
    void OnClickChangeName()
    {
        m_Control.RequestChangeGroupName(m_ChangeName.text);
    }

    void OnStartInputName()
    {
        m_HasInputName = true;
    }

    void OnFinishInputName()
    {
        // The flag is cleared first so Update does not call this again every frame.
        m_HasInputName = false;
        // Enabled only for a non-empty name that differs from the current group name.
        if (!string.IsNullOrEmpty(m_ChangeName.text) &&
            !MyDanceGroupData.m_MyGroupInfo.m_strGroupName.Equals(m_ChangeName.text))
        {
            m_ChangeNameBtn.isEnabled = true;
        }
        else
        {
            m_ChangeNameBtn.isEnabled = false;
        }
    }
    #endregion

    /// <summary>
    /// 解锁团徽或者团徽特效
    /// </summary>
    public void OnUnlockTuanhuiEffect(object obj)
    {
        // The argument must be a boxed ushort. Unboxing any other type throws.
        ushort info = (ushort)obj;
        m_Control.RequestUnlockDanceGroupTuanhui(info);
    }

    //释放界面上的特效
    public void UnloadEffect()
    {
        m_Control.UnloadEffectSync(m_tuanhuiEffectBase);
    }

    /// <summary>
    /// 改变界面上团徽的按钮状态
    /// </summary>
    /// <param name="nErrorCode"></param>
    public void ChangeLogoBtnState(ushort nErrorCode)
    {
        // EDanceGroupBadgeResult_Success is success and code 5 shows the save error; other codes
        // change nothing.
        if (nErrorCode == (byte)EDanceGroupBadgeResult.EDanceGroupBadgeResult_Success)
        {
            // The save button is disabled only on success, so after an error the same choice can
            // be saved again.
            m_ChangeLogoBtn.isEnabled = false;

            //保存团徽，提示保存成功
            string sucessContent = SystemTips.GetTipsContent("DanceGroup_TuanhuiChangeSaveSucess");
            TipsBoxMgr.ShowOKTipsBox(sucessContent);
        }
        else if (nErrorCode == 5)
        {
            //提示保存失败
            string failContent = SystemTips.GetTipsContent("DanceGroup_TuanhuiChangeSaveError");
            TipsBoxMgr.ShowOKTipsBox(failContent);
        }
    }

    void OnDisable()
    {
        // Releases the badge texture when the panel is disabled. Because the name is cleared, the
        // next LoadIcon loads it again.
        ReleaseIcon();
    }
    /// <summary>
    /// 刷新PosTitlePanel，方便重新设置text显示
    /// </summary>
    void RefreshPosTitlePanel()
    {
        if(m_PosTitlePanel != null)
        {
            // Resets the title list's scroll position, and does nothing when no panel is assigned.
            m_PosTitlePanel.ResetPosition();
        }
    }
}
