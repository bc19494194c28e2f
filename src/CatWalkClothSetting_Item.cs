/*
 * One slot in the outfit-group list. The control calls InitItem with a saved group index and the
 * shared player. The item then reads that group's clothes and score from CatWalkEquipData and
 * renders a snapshot through RenderHeadIconControl, or shows the create button when the group has
 * no clothes. m_isClothView records whether the slot shows a group and decides whether editor mode
 * may show its checkbox. The buttons open the item bag for this group or a new one, or ask the
 * control for a full-screen preview.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic;

public class CatWalkClothSetting_Item : MonoBehaviour
{
    /// <summary>
    /// 编辑模式控制器
    /// </summary>
    [SerializeField]
    private CatWalkClothSetting_Control m_ClothSettingControl;

    /// <summary>
    /// 编辑模式下的CheckBox
    /// </summary>
    [SerializeField]
    private UICheckboxExtern m_CheckBox;

    /// <summary>
    /// 衣服的渲染控制处理
    /// </summary>
    [SerializeField]
    private RenderHeadIconControl m_RenderClothPhoto;

    /// <summary>
    /// 得分的显示区域
    /// </summary>
    [SerializeField]
    private UILabel m_txtScore;

    /// <summary>
    /// 显示衣服的按钮
    /// </summary>
    [SerializeField]
    private GameObject m_BtnDetail;

    /// <summary>
    /// 创建衣服装备组合按钮
    /// </summary>
    [SerializeField]
    private GameObject m_BtnCreateSetting;

    /// <summary>
    /// 在衣服组合中的索引位置
    /// </summary>
    [SerializeField]
    private byte m_nIndexID;

    /// <summary>
    /// 该组合的服装列表
    /// </summary>
    private Dictionary<ItemCloth_Type, CEquipItem> m_dicCloths;

    /// <summary>
    /// 是否为有衣服的预览状态
    /// </summary>
    private bool m_isClothView;

    /// <summary>
    /// 索引ID
    /// </summary>
    public byte IndexID
    {
        get
        {
            return m_nIndexID;
        }
    }

    /// <summary>
    /// 是否被选中
    /// </summary>
    public bool IsBeChoose
    {
        get
        {
            // Reads the checkbox even while it is hidden; EnableEditorMode(true) clears it, so
            // ticks do not carry into the next edit session.
            return m_CheckBox.isChecked;
        }
    }

    void Start()
    {
        m_BtnCreateSetting.SetActive(false);
        m_CheckBox.gameObject.SetActive(false);
        m_txtScore.text = "--";
    }

    /// <summary>
    /// 初始化该组装备
    /// </summary>
    /// <param name="nIndex">Item索引位置</param>
    /// <param name="playerBase">玩家模型</param>
    /// <returns></returns>
    public IEnumerator InitItem(byte nIndex, PlayerBase playerBase)
    {
        // The slot takes clicks only for the owner during the Preparing stage.
        collider.enabled = CommonLogicData.IsMainPlayer(CatWalkEquipData.RoleID)
                    && CatWalkData.TimeStage == CatWalkTimeStage.Preparing;
        m_nIndexID = nIndex;
        // Assume the slot shows a group until the data says it has none.
        m_isClothView = true;
        m_CheckBox.gameObject.SetActive(false);
        m_BtnDetail.SetActive(false);
        m_BtnCreateSetting.SetActive(false);

        // The result is used without a null check, so every index passed in must have grid info.
        CatWalkClothGridInfo gtInfo = CatWalkEquipData.GetClothInfo(nIndex);
        m_dicCloths = gtInfo.m_dicCloth;
        if (m_dicCloths == null)
        {
            m_isClothView = false;
            m_BtnCreateSetting.SetActive(true);
        }
        else if (m_RenderClothPhoto != null)
        {
            // Renders on the shared player, so this must finish before another slot uses it; the
            // control pumps each call to completion.
            IEnumerator itor = m_RenderClothPhoto.InitRenderHeadIcon(m_dicCloths, playerBase);
            while (itor.MoveNext())
            {
                yield return 0;
            }
            // The score appears only after the snapshot is done.
            m_txtScore.text = gtInfo.nScore.ToString();

            m_BtnDetail.SetActive(true);
        }
        else
        {
            m_txtScore.text = "--";
            Debug.LogError("CatWalkClothSetting_Item InitItem, m_RenderClothPhoto can not be null.");
        }
    }

    /// <summary>
    /// 使用添加按钮
    /// </summary>
    /// <param name="isEnable"></param>
    public void EnableAddBtn(bool isEnable)
    {
        // For an add slot, the collider is off so only the create button takes clicks, and
        // m_isClothView false keeps editor mode from showing a checkbox. The control calls this
        // with false before InitItem.
        collider.enabled = !isEnable;
        m_isClothView = !isEnable;
        m_BtnCreateSetting.SetActive(isEnable);
    }

    /// <summary>
    /// 释放该Item显示的换装
    /// </summary>
    public void ReleaseItem()
    {
        // Leaves m_dicCloths and m_nIndexID as they are.
        m_isClothView = false;
        if (m_RenderClothPhoto != null)
        {
            m_RenderClothPhoto.ReleaseRenderHeadIcon();
        }
        else
        {
            Debug.LogError("CatWalkClothSetting_Item ReleaseItem, m_RenderClothPhoto can not be null.");
        }
        m_txtScore.text = "--";
        m_CheckBox.gameObject.SetActive(false);
        m_BtnDetail.SetActive(false);
        m_BtnCreateSetting.SetActive(false);
    }

    /// <summary>
    /// 点击了显示换装的按钮
    /// </summary>
    private void OnClickShowClothSetting()
    {
        // m_dicCloths may be null; the preview then shows the reverted body with no parts loaded.
        m_ClothSettingControl.CallShowFullScreenPreview(m_dicCloths);
    }

    /// <summary>
    /// 点击创建换装组合
    /// </summary>
    private void OnClickCreateClothSetting()
    {
        if (CommonLogicData.IsMainPlayer(CatWalkEquipData.RoleID)
            && CatWalkData.TimeStage == CatWalkTimeStage.Preparing)
        {
            UIItemBagExData gtItemBagExData = new UIItemBagExData();
            gtItemBagExData.m_FromUIFlag = UIFlag.ui_catwalkclothsetting;
            gtItemBagExData.m_InitFlag = UIFlag.ui_catwalkclothsetting;
            // Passes 0xff where OnClickChangeClothSetting passes this slot's group index.
            gtItemBagExData.m_ObjExData = (byte)0xff;
            UIMgr.ShowUISync(UIFlag.ui_itembag, gtItemBagExData, UIFlag.ui_catwalkclothsetting);
        }
    }

    /// <summary>
    /// 更换换装组合
    /// </summary>
    private void OnClickChangeClothSetting()
    {
        if (CommonLogicData.IsMainPlayer(CatWalkEquipData.RoleID)
            && CatWalkData.TimeStage == CatWalkTimeStage.Preparing)
        {
            UIItemBagExData gtItemBagExData = new UIItemBagExData();
            gtItemBagExData.m_FromUIFlag = UIFlag.ui_catwalkclothsetting;
            gtItemBagExData.m_InitFlag = UIFlag.ui_catwalkclothsetting;
            gtItemBagExData.m_ObjExData = m_nIndexID;
            UIMgr.ShowUISync(UIFlag.ui_itembag, gtItemBagExData, UIFlag.ui_catwalkclothsetting);
        }
    }

    /// <summary>
    /// 启用创建换装搭配按钮
    /// </summary>
    /// <param name="isEnable"></param>
    public void EnableCreateSettingBtn(bool isEnable)
    {
        m_BtnCreateSetting.gameObject.SetActive(isEnable);
    }

    /// <summary>
    /// 设置编辑模式
    /// </summary>
    /// <param name="isEnable">是否启用</param>
    public void EnableEditorMode(bool isEnable)
    {
        // Slots without a group never show a checkbox. Entering editor mode unticks the box first,
        // so an old tick is dropped.
        if (!m_isClothView)
        {
            return;
        }
        if (isEnable)
        {
            m_CheckBox.CheckedInstantly = false;
        }
        m_CheckBox.gameObject.SetActive(isEnable);
    }

    /// <summary>
    /// 设置CheckBox勾选状态
    /// </summary>
    /// <param name="isEnable"></param>
    public void EnableHook(bool isEnable)
    {
        m_CheckBox.CheckedInstantly = isEnable;
    }
}
