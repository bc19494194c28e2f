/*
 * Basic state of a transform item in the transform UI: it shows the icon, seal icon and name, and
 * marks the item as available, locked or current. Availability depends on whether a cloth effect
 * suit exists for the item's transform id; the current marker comes from comparing that id with
 * the current one. Hide and Release let the owner switch states and free both icons.
 */
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.ThemeCheck;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Player;
using UnityEngine;

/// <summary>
/// 变身界面基本状态
/// </summary>
public class UITransformItemBasicState : UITransformItemState
{
    [SerializeField]
    private UIIcon m_Icon;									        // 头像
    [SerializeField]
    private UIIcon m_SealIcon;									    // 主题变身为可模拟的效果的按钮
    [SerializeField]
    private UILabel m_LabelName;                                    // 名字
    [SerializeField]
    private GameObject m_LockSign;                                  // 锁定标识
    [SerializeField]
    private GameObject m_Normal;                                    // 常规状态
    [SerializeField]
    private UILabel m_LabelNameCondtion;                            // 置灰的名字

    [SerializeField]
    private GameObject m_CurTransform;                              // 当前变身小

    private TransformThemeCheck m_TransformThemeCheck = new TransformThemeCheck();
    public override UITransformItemState.EState State
    {
        get { return UITransformItemState.EState.Basic; }
    }

    public override float AlphaValue
    {
        get
        {
            // Available items draw at full alpha and locked ones at 0.4.
            return m_Normal.activeSelf ? 1f : 0.4f;
        }
    }

    public override void InitUI(TransformUIInfo info)
    {
        gameObject.SetActive(true);
        // A null info only activates the object and leaves the previous contents.
        if(info != null)
        {
            bool bActive = false;
            bool bActive1 = false;

            bActive = m_TransformThemeCheck.GetCurrentClothEffectTransformID() == info.ClothEffectTransformID;
            PlayerClothEffectSuit suit = m_TransformThemeCheck.GetClothEffectSuit(info.ClothEffectTransformID);
            if (suit != null)
            {
                bActive1 = true;
            }

            // The name goes to the normal label when the item is available and to the greyed label
            // otherwise; the other label keeps its previous text.
            if(bActive1)
            {
                m_LabelName.text = info.TransformName;
            }
            else
            {
                m_LabelNameCondtion.text = info.TransformName;
            }

            m_Icon.LoadIcon(info.ItemInfo);               //载入头像
            m_SealIcon.LoadIcon(info.SealItemInfo);        //载入印章
            //设置状态
            m_Normal.SetActive(bActive1);
            m_LockSign.SetActive(!bActive1);
            m_CurTransform.SetActive(bActive);

        }
    }

    public override void Hide()
    {
        gameObject.SetActive(false);
    }

    public override void Release()
    {
        m_Icon.RelaseIcon();
        m_SealIcon.RelaseIcon();
    }
}
