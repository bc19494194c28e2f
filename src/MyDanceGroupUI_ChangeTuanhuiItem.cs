/*
 * Drives one row of the badge or effect list. The grid calls OnCellCreate once with attach data
 * holding the control and the drag panel, then OnCellAdd, then OnCellShow with each row's info.
 * SetInfo loads the icon asynchronously and sets the lock, current-choice and checkbox states from
 * the group data and the control's pending ids. OnDisable releases the loaded icon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.DanceGroup;

public class MyDanceGroupUI_ChangeTuanhuiItem : MonoBehaviour
{
    [SerializeField]
    private UITexture m_LogoIcon; //Icon
    [SerializeField]
    private GameObject m_LoadingTexture; //Loading 状态图片
    [SerializeField]
    private UISprite m_LockSprite; //Locked 状态图片
    [SerializeField]
    private UISprite m_choosenSprite; //已选中 状态图片
    [SerializeField]
    private UILabel m_ConLabel; //消耗 描述
    [SerializeField]
    private UISprite m_ConSprite; //消耗 图片
    [SerializeField]
    private UICheckboxExtern m_Checkbox; //单选框
    [SerializeField]
    private UIButtonMessage m_Button; //按钮
    [SerializeField]
    private UIDragPanelContents m_DragContent; //拖动面板容器
    [SerializeField]
    private Texture2D m_defaultTex; //团徽默认图片


    /// <summary>
    /// Set to true when the shown emblem is locked, and cleared when the shown emblem is
    /// unlocked.
    /// </summary>
    [HideInInspector]
    public bool m_bLock = false; //锁定按钮
    /// <summary>
    /// Set in OnCellCreate. SetInfo reads the pending ids through it, so OnCellCreate must run
    /// before OnCellShow.
    /// </summary>
    private MyDanceGroupUI_ChangeTuanhui m_control;
    /// <summary>
    /// Holds the info whose sprite was loaded, so ReleaseTuanhuiIcon can release the same key. Null
    /// means no icon is held.
    /// </summary>
    CTuanhuiInfoBase m_tuanhuiBaseInfo = null; //团徽信息

    /// <summary>
    /// The control compares this id with the group's current and pending ids when the row is
    /// clicked.
    /// </summary>
    public ushort m_nId = 0;
    public UICheckboxExtern CheckBox
    {
        get { return m_Checkbox; }
    }
    public CTuanhuiInfoBase TuanhuiBaseInfo
    {
        get { return m_tuanhuiBaseInfo; }
    }
   

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    //下载Icon回调
    private void DownLoadIconFinish(String strIcon)
    {
        Texture iconTex = IconLoader.GetTexture(strIcon);
        if (iconTex != null)
        {
            m_LogoIcon.mainTexture = iconTex;
        }
        else
        {
            UnityEngine.Debug.LogError("MyDanceGroupUI_ChangeTuanhuiItem DownLoadIconFinish,there is no icon: " + strIcon);
        }
        EnableLoadingTexture(false);
    }

    private void SetIcon(string strIconSp, ushort nId)
    {
        EnableLoadingTexture(true); //显示装载图片 
        IconLoader.LoadTextureAsync(strIconSp, DownLoadIconFinish);
        // The id is stored right after the async load starts, so it is already set when SetInfo
        // compares it.
        m_nId = nId;
    }

    //由框架调用
    private void OnCellCreate(List<System.Object> attachData)
    {
        // The radio root is the row's parent, so all rows in the grid behave as one single-choice
        // group.
        m_Checkbox.radioButtonRoot = this.gameObject.transform.parent; //设置单选框的父容器
        // The indexes follow the order of the AttachData calls in
        // MyDanceGroupUI_ChangeTuanhuiList.Awake: the control first, then the panel.
        m_control = (MyDanceGroupUI_ChangeTuanhui)attachData[0];
        // Clicks are sent to the panel's GameObject.
        m_Button.target = m_control.gameObject;
        UIDraggablePanel dragPanel = (UIDraggablePanel)attachData[1];
        m_DragContent.draggablePanel = dragPanel;
    }

    //由框架调用
    private void OnCellAdd()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    //由框架调用
    private void OnCellShow(System.Object refreshData)
    {
        // Null data is skipped, so the row keeps what it showed before.
        CTuanhuiInfoBase dungenInfo = (CTuanhuiInfoBase)refreshData;
        if (dungenInfo != null)
        {
            SetInfo(dungenInfo);
        }
    }

    //关闭时清空
    private void ReleaseTuanhuiIcon()
    {
        if (m_tuanhuiBaseInfo != null)
        {
            IconLoader.ReleaseTexture(m_tuanhuiBaseInfo.m_spriteName, DownLoadIconFinish);
            m_LogoIcon.mainTexture = m_defaultTex;
        }
        
    }

    private void OnDisable()
    {
        ReleaseTuanhuiIcon();
        // The info is cleared after release, so the next SetInfo does not release the same key
        // again.
        m_tuanhuiBaseInfo = null;
    }

    //设置团徽信息
    private void SetInfo(CTuanhuiInfoBase baseInfo)
    {
        // Rows are reused for other items, so the old icon is released and the check cleared
        // before the new data is drawn.
        ReleaseTuanhuiIcon();
        m_Checkbox.CheckedInstantly = false;
        m_Checkbox.checkSprite[0].gameObject.SetActive(false);
        // Type 1 is a badge and 2 is an effect, matching the control's tab codes.
        if (baseInfo.m_nType == 1)
        {
            m_tuanhuiBaseInfo = baseInfo;
            CTuanhuiBadgeInfo badgeInfo = (CTuanhuiBadgeInfo)m_tuanhuiBaseInfo;
            SetIcon(badgeInfo.m_spriteName, baseInfo.m_nId);   
            
            // A locked badge shows the lock and a label with its unlock level.
            if (MyDanceGroupData.m_MyGroupInfo.m_nLevel >= badgeInfo.m_nUnlockLevel) //已经解锁
            {
                m_LockSprite.gameObject.SetActive(false);
                m_ConLabel.gameObject.SetActive(false);
                m_ConSprite.gameObject.SetActive(false);
                m_bLock = false;
            }
            else //未解锁
            {
                m_LockSprite.gameObject.SetActive(true);
                m_ConLabel.gameObject.SetActive(true);
                m_ConSprite.gameObject.SetActive(false);
                m_ConLabel.text = SystemTips.GetTipsContent("DanceGroup_TuanhuiBadgeUnlock", new string[] { string.Empty, badgeInfo.m_nUnlockLevel.ToString() });
                m_bLock = true;
            }
            if (m_nId == MyDanceGroupData.m_MyGroupInfo.m_nBadge)
            {
                m_choosenSprite.gameObject.SetActive(true);
            }
            else
            {
                m_choosenSprite.gameObject.SetActive(false);
            }
            
            
            // The check returns only for a pending choice that differs from the current one, the
            // same rule OnChooseTuanhui uses.
            if (m_nId == m_control.m_newBadgeId && m_nId != MyDanceGroupData.m_MyGroupInfo.m_nBadge)
            {
                m_Checkbox.CheckedInstantly = true;
                m_Checkbox.checkSprite[0].gameObject.SetActive(true);
            }
        }
        else if (baseInfo.m_nType == 2)
        {
            //更换特效
            m_tuanhuiBaseInfo = (CTuanhuiEffectInfo)baseInfo;
            SetIcon(m_tuanhuiBaseInfo.m_spriteName, baseInfo.m_nId);
            m_ConLabel.gameObject.SetActive(false);
            if (m_nId == MyDanceGroupData.m_MyGroupInfo.m_nEffect)
            {
                m_choosenSprite.gameObject.SetActive(true);
            }
            else
            {
                m_choosenSprite.gameObject.SetActive(false);
            }

            if (MyDanceGroupData.m_effectLockStateList.ContainsKey(baseInfo.m_nId)) //是否含有此ID
            {
                if (MyDanceGroupData.m_effectLockStateList[baseInfo.m_nId])
                {
                    m_LockSprite.gameObject.SetActive(true);
                }
                else
                {
                    m_LockSprite.gameObject.SetActive(false);
                }
            }

            // Same rule for effects: the row is checked when it is the pending effect and not the
            // current one.
            if (m_nId == m_control.m_newEffectId && m_nId != MyDanceGroupData.m_MyGroupInfo.m_nEffect)
            {
                m_Checkbox.CheckedInstantly = true;
                m_Checkbox.checkSprite[0].gameObject.SetActive(true);
            }
        }
    }

}
