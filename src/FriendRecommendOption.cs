/*
 * Pops up an action menu (view card, add friend, block) beside a chosen recommended player.
 * ShowOptionList stores the player, enables the buttons and sizes the background at 56 units per
 * button. It then moves the menu vertically to line up with the target, clamped between two corner
 * markers. Each button sends its request for the stored player and hides the menu.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Friend;

public class FriendRecommendOption : MonoBehaviour
{
    [SerializeField]
    private UIGrid m_Grid;
    [SerializeField]
    private UIImageButton m_BtnViewCard;
    [SerializeField]
    private UIImageButton m_BtnAddFriend;
    [SerializeField]
    private UIImageButton m_BtnAddBlack;
    [SerializeField]
    private Transform m_TransformTopLeft;
    [SerializeField]
    private Transform m_TransformBottonRight;
    [SerializeField]
    private Transform m_TransformBackground;
    [SerializeField]
    private Transform m_TransformOptionParent;
    [SerializeField]
    private Camera m_Camera;
    [SerializeField]
    private UISprite m_SpriteArrow;

    private PlayerInfo m_PlayerInfo;

    public void ShowOptionList(Transform targetTran, PlayerInfo playerInfo)
    {
        m_PlayerInfo = playerInfo;
        // Must run before SetOptionPosition, which reads the background height that Show sets.
        SetOptions();

        SetOptionPosition(targetTran);
    }

    public void HideObject()
    {
        gameObject.SetActive(false);
    }

    void SetOptions()
    {
        Show(new FriendRecommendOptionType[] { FriendRecommendOptionType.ViewCard, FriendRecommendOptionType.AddFriend, FriendRecommendOptionType.AddBlack });
    }

    void Show(FriendRecommendOptionType[] options)
    {
        HideAllBtn();

        int tempOptionCount = options.Length;
        for (int i = 0; i < tempOptionCount; i++)
        {
            GetObject(options[i]).SetActive(true);
        }

        // Makes the grid lay out only the buttons that are now active.
        m_Grid.repositionNow = true;

        gameObject.SetActive(true);

        Vector3 tempScale = m_TransformBackground.localScale;
        // Background height grows 56 units per option; three options give 168.
        tempScale.y = options.Length * 56;
        m_TransformBackground.localScale = tempScale;
    }

    void HideAllBtn()
    {
        m_BtnViewCard.gameObject.SetActive(false);
        m_BtnAddFriend.gameObject.SetActive(false);
        m_BtnAddBlack.gameObject.SetActive(false);
    }

    /// <summary>
    /// Maps an option type to its button object; values not listed here return null.
    /// </summary>
    GameObject GetObject(FriendRecommendOptionType option)
    {
        GameObject tempObj = null;
        switch (option)
        {
            case FriendRecommendOptionType.ViewCard:
                tempObj = m_BtnViewCard.gameObject;
                break;
            case FriendRecommendOptionType.AddFriend:
                tempObj = m_BtnAddFriend.gameObject;
                break;
            case FriendRecommendOptionType.AddBlack:
                tempObj = m_BtnAddBlack.gameObject;
                break;
            default:
                break;
        }

        return tempObj;
    }

    /// <summary>
    /// Converts the menu height into screen pixels by comparing the target with a point one
    /// background-height above it. It places the arrow at the target's height, then shifts the menu
    /// centre so that centre ± half the height stays between the top-left and bottom-right markers.
    /// Finally only the option parent's world y is changed.
    /// </summary>
    void SetOptionPosition(Transform targetTran)
    {
        Vector3 tempScale = m_TransformBackground.localScale;

        Vector3 tempTopLeftPos = m_Camera.WorldToScreenPoint(m_TransformTopLeft.position);
        Vector3 tempBottomRightPos = m_Camera.WorldToScreenPoint(m_TransformBottonRight.position);

        Vector3 tempTargetPos = targetTran.localPosition;
        tempTargetPos.y += tempScale.y;
        Vector3 tempTargetPosWorld = targetTran.parent.TransformPoint(tempTargetPos);
        tempTargetPosWorld.z = 0;

        Vector3 tempOriginalTargetPos = targetTran.position;
        tempOriginalTargetPos.z = 0;
        Vector3 tempOriginalTargetPosWorld = m_Camera.WorldToScreenPoint(tempOriginalTargetPos);

        Vector3 tempTargetPosScreen = m_Camera.WorldToScreenPoint(tempTargetPosWorld);
        Vector3 tempDirection = tempTargetPosScreen - tempOriginalTargetPosWorld;

        Vector3 tempArrowPos = m_SpriteArrow.cachedTransform.position;
        // The arrow keeps the target's own height even when the menu is shifted below, so it still
        // points at the player.
        tempArrowPos.y = m_Camera.ScreenToWorldPoint(tempOriginalTargetPosWorld).y;
        m_SpriteArrow.cachedTransform.position = tempArrowPos;

        // For example, target at screen y 700, menu height 200 and top marker at 750: 700 + 100 >
        // 750, so the centre moves to 650.
        if (tempOriginalTargetPosWorld.y + tempDirection.y / 2 > tempTopLeftPos.y)
        {
            tempOriginalTargetPosWorld.y = tempTopLeftPos.y - tempDirection.y / 2;
        }
        else if (tempOriginalTargetPosWorld.y - tempDirection.y / 2 < tempBottomRightPos.y)
        {
            tempOriginalTargetPosWorld.y = tempBottomRightPos.y + tempDirection.y / 2;
        }

        Vector3 tempTargetPos2 = m_Camera.ScreenToWorldPoint(tempOriginalTargetPosWorld);
        Vector3 tempPosition = m_TransformOptionParent.position;
        tempPosition.y = tempTargetPos2.y;
        m_TransformOptionParent.position = tempPosition;
    }

    #region OnClick
    void OnClickViewCardBtn()
    {
        if (m_PlayerInfo != null)
        {
            MainLogic.RequestViewInfocard(m_PlayerInfo.m_nRoleID);
            HideObject();
        }
    }

    void OnClickAddFriendBtn()
    {
        if (m_PlayerInfo != null)
        {
            // The add request carries role ID, name and sex; the block request below carries only
            // ID and name.
            FriendInfo tempInfo = new FriendInfo();
            tempInfo.m_nRoleID = m_PlayerInfo.m_nRoleID;
            tempInfo.m_strRoleName = m_PlayerInfo.m_strName;
            tempInfo.m_nSex = m_PlayerInfo.m_nSex;
            MainLogic.RequestAddFriend(tempInfo, true);
            HideObject();
        }
    }

    void OnClickAddBlackBtn()
    {
        if (m_PlayerInfo != null)
        {
            FriendInfo tempInfo = new FriendInfo();
            tempInfo.m_nRoleID = m_PlayerInfo.m_nRoleID;
            tempInfo.m_strRoleName = m_PlayerInfo.m_strName;
            MainLogic.RequestForbidFriend(tempInfo);
            HideObject();
        }
    }
    #endregion
}
