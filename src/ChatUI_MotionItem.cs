/*
 * Shows one emoticon in the paged emoticon grid and reports clicks to ChatUI_MotionCtrl. The
 * sprite is looked up in the atlas of the emoticon's group: action groups use the action sprite
 * name and all other groups use the normal one. The sprite is then scaled with
 * GlobalFunc.SpriteScale. The grid hands in the controller and scroll support through the override
 * methods.
 */
using UnityEngine;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Loader;
using static PrideLor.Client.Data.StaticData;

/// <summary>
/// 聊天界面的表情列表项
/// </summary>
public class ChatUI_MotionItem : OverlappedItemBase
{
    [SerializeField]
    private UISprite sprite;

    /// <summary>
    /// 拖动，点击通知代理
    /// </summary>
    [SerializeField]
    private UIOverlappedContents m_OverlappedContent;

    /// <summary>
    /// 表情的控制器
    /// </summary>
    private ChatUI_MotionCtrl m_MotionCtrl;
    /// <summary>
    /// 表情数据
    /// </summary>
    private CChatEmoticonInfo m_Info;

    #region override
    public override void InitItem(object data)
    {
        m_Info = data as CChatEmoticonInfo;
        RefreshItem();
    }

    public override void RefreshItem()
    {
        // If the group or its atlas cannot be found, an error is logged and the sprite keeps its
        // previous state. Only an item with no data hides its sprite.
        if (m_Info != null)
        {
            CChatEmoticonGroupInfo groupInfo = ChatDataMgr.GetGroupInfoById(m_Info.GroupId);
            if (groupInfo != null)
            {
                UIAtlas atlas = (UIAtlas)UIAtlasLoader.GetUIAtlas(groupInfo.Atlas);
                if (atlas != null)
                {
                    if (groupInfo.EmoticonType == ChatEmoticonType.Action)
                    {
                        SetSprite(m_Info.ActionSpriteName, atlas);
                    }
                    else
                    {
                        SetSprite(m_Info.SpriteName, atlas);
                    }
                }
                else
                {
                    Debug.LogError("Atlas: " + groupInfo.Atlas + " not exist");
                }
            }
            else
            {
                Debug.LogError("ChatUI_MotionItem.RefreshItem group can not find");
            }
        }
        else
        {
            SetSprite(null, null);
        }
    }

    public override void DestroyItem()
    {
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        m_MotionCtrl = ctrl as ChatUI_MotionCtrl;
    }

    /// <summary>
    /// 增加滚动条支持
    /// </summary>
    /// <param name="grid"></param>
    public override void SetOverlappedContent(UIOverlappedGrid grid)
    {
        // The base call runs first. Then this item's UIOverlappedContents is pointed at the same
        // grid, so drags and clicks on it reach the grid.
        base.SetOverlappedContent(grid);
        if (m_OverlappedContent != null)
        {
            m_OverlappedContent.Grid = grid;
        }
    }
    #endregion

    #region ButtonEvent
    /// <summary>
    /// 选择表情的时候
    /// </summary>
    private void OnClick()
    {
        // A click with no data is ignored silently, while a missing controller is logged.
        if (m_MotionCtrl != null)
        {
            if (m_Info != null)
            {
                m_MotionCtrl.OnChooseMotion(m_Info.Key);
            }
        }
        else
        {
            Debug.LogError("ChatUI_MotionItem.OnClick m_MotionCtrl can not be null");
        }
    }
    #endregion

    /// <summary>
    /// An empty name or a missing atlas hides the sprite object instead of assigning it. Otherwise
    /// the name and atlas are set before scaling, because SpriteScale reads both from the sprite.
    /// </summary>
    private void SetSprite(string spriteName, UIAtlas atlas)
    {
        if (sprite != null)
        {
            if (string.IsNullOrEmpty(spriteName) || atlas == null)
            {
                sprite.gameObject.SetActive(false);
            }
            else
            {
                sprite.gameObject.SetActive(true);
                sprite.spriteName = spriteName;
                sprite.atlas = atlas;
                Vector3 scale = GlobalFunc.SpriteScale(sprite.atlas, sprite.spriteName);
                sprite.gameObject.transform.localScale = scale;
            }
        }
    }
}
