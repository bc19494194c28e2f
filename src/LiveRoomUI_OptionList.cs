/*
 * Shows a popup of per-player actions (view card, vote, kick) in the live room. ShowOptionList
 * stores the target player, SetOptions chooses the buttons from the viewer's room role and the
 * target's role, and Show activates them and sizes the background to fit. The first overload also
 * moves the popup vertically beside a target transform, clamped between two bound transforms; the
 * second only lines up the arrow. Clicking a button acts on the stored player and hides the popup.
 */
using UnityEngine;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;

public class LiveRoomUI_OptionList : MonoBehaviour 
{
    [SerializeField]
    private LiveRoomUI_Ctrl m_Control;
    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private UIImageButton mViewBtn;
    [SerializeField]
    private UIImageButton mVoteBtn;
    [SerializeField]
    private UIImageButton mKickBtn;
    [SerializeField]
    private Transform m_TopLeftTran;
    [SerializeField]
    private Transform m_BottonRightTran;
    [SerializeField]
    private Transform m_BackgroundTran;
    [SerializeField]
    private Transform m_OptionParentTran;
    [SerializeField]
    private Camera m_Camera;
    [SerializeField]
    private UISprite m_Arrow;

    private RoomPlayer m_PlayerInfo;
    
    public void OnHideObject()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets the popup to a fixed local position before SetOptionPosition moves it vertically.
    /// Options are set first because positioning reads the background height that Show just wrote.
    /// </summary>
    public void ShowOptionList(Transform targetTran, RoomPlayer targetPlayer, RoomPlayer meInfo, RoleRoomType selfRoomType)
    {
        m_PlayerInfo = targetPlayer;
        transform.localPosition = new Vector3(290, -180, 0);
        
        SetOptions(targetPlayer, meInfo, selfRoomType);
        SetOptionPosition(targetTran);
    }

    public void ShowOptionList(RoomPlayer targetPlayer, RoomPlayer meInfo, RoleRoomType selfRoomType)
    {
        m_PlayerInfo = targetPlayer;

        SetOptions(targetPlayer, meInfo, selfRoomType);

        // Puts the arrow's local y half the background height below the option parent's local y,
        // keeping its x.
        Vector3 targetPoint = m_Arrow.transform.localPosition;
        targetPoint.y = m_OptionParentTran.localPosition.y;
        targetPoint.y -= m_BackgroundTran.localScale.y / 2;
        m_Arrow.transform.localPosition = targetPoint;
    }

    /// <summary>
    /// A null target leaves the popup as it was, though m_PlayerInfo has already been replaced.
    /// </summary>
    private void SetOptions(RoomPlayer targetPlayer, RoomPlayer meInfo, RoleRoomType selfRoomType)
    {
        if (targetPlayer == null)
        {
            Debug.Log("Set Options Error: targetPlayer is null");
            return;
        }

        // An operator sees view and kick only when the target is not an operator and, if the room
        // has a main operator, only when the viewer is that main operator. A null meInfo skips the
        // main-operator check.
        if (selfRoomType == RoleRoomType.Operator)
        {
            bool bShow = true;

            if (RoomData.HasMainOperator() && meInfo != null)
            {
                bShow &= RoomData.IsMainOperator(meInfo.RoleID);
            }

            bShow &= !(targetPlayer.RoleType == RoleRoomType.Operator);

            if (bShow)
            {
                Show(new LiveRoomOption[]
                {
                    LiveRoomOption.ViewCard,
                    LiveRoomOption.Kick,
                });
            }
            else
            {
                // Passes one element left at the enum's default value, so the background is sized
                // for a single row.
                Show(new LiveRoomOption[1]);
            }
        }
        else if (selfRoomType == RoleRoomType.Dancer)
        {
            Show(new LiveRoomOption[1]);
        }
        else if( selfRoomType == RoleRoomType.Audience )
        {
            // Audience members get view and vote only on dancers, and only while RoomData.OpenVote
            // is true.
            if( RoomData.OpenVote && targetPlayer.RoleType == RoleRoomType.Dancer )
            {
                Show( new LiveRoomOption[]
                {
                    LiveRoomOption.ViewCard ,
                    LiveRoomOption.Vote ,
                } );
            }
            else
            {
                Show( new LiveRoomOption[ 1 ] );
            }
        }
    }

    /// <summary>
    /// Every call hides all buttons first, so only the listed options stay visible; repositionNow
    /// asks the grid to lay them out again.
    /// </summary>
    private void Show(LiveRoomOption[] options)
    {
        gameObject.SetActive(true);

        HideAllBtn();

        int length = options.Length;
        for (int i = 0; i < length; i++)
        {
            GameObject go = GetObject(options[i]);
            go.SetActive(true);
        }

        grid.repositionNow = true;

        Vector3 targetPoint = m_BackgroundTran.localScale;
        // Height is 50 per option plus 16: two options give 116, and one gives 66.
        targetPoint.y = options.Length * 50 + 16;
        m_BackgroundTran.localScale = targetPoint;
    }

    void HideAllBtn()
    {
        mViewBtn.gameObject.SetActive(false);
        mVoteBtn.gameObject.SetActive(false);
        mKickBtn.gameObject.SetActive(false);
    }

    GameObject GetObject(LiveRoomOption option)
    {
        GameObject obj = null;
        switch (option)
        {
            case LiveRoomOption.ViewCard:
                obj = mViewBtn.gameObject;
                break;
            case LiveRoomOption.Vote:
                obj = mVoteBtn.gameObject;
                break;
            case LiveRoomOption.Kick:
                obj = mKickBtn.gameObject;
                break;
        }
        return obj;
    }

    /// <summary>
    /// Works in screen space. The top-left and bottom-right transforms give the vertical bounds,
    /// and the popup's screen height is measured from the target to a point one background height
    /// above it.
    /// </summary>
    private void SetOptionPosition(Transform targetTran)
    {
        // 获取屏幕坐标系中两个点的值
        Vector3 height = m_BackgroundTran.localScale;
        Vector3 endPoint = m_Camera.WorldToScreenPoint(m_TopLeftTran.position);
        Vector3 startPoint = m_Camera.WorldToScreenPoint(m_BottonRightTran.position);

        // 获取背景屏幕坐标系中的距离
        Vector3 targetPoint = targetTran.localPosition;
        targetPoint.y += height.y;

        // 把对象位置转化为屏幕坐标系中的值
        Vector3 tempPos = targetTran.position;
        tempPos.z = 0;
        Vector3 targetTranPoint = m_Camera.WorldToScreenPoint(tempPos);

        Vector3 arrorPoint = m_Arrow.transform.position;

        // The arrow keeps its x and z and takes the target's world y.
        arrorPoint.y = m_Camera.ScreenToWorldPoint(targetTranPoint).y;
        m_Arrow.transform.position = arrorPoint;

        // 把对象本地坐标换成世界坐标 再转换成屏幕坐标
        Vector3 backPoint = targetTran.parent.TransformPoint(targetPoint);
        backPoint.z = 0;
        backPoint = m_Camera.WorldToScreenPoint(backPoint);
        // 获取真实的值
        Vector3 realPoint = backPoint - targetTranPoint;

        // 靠中心点 算出偏移
        if (targetTranPoint.y + realPoint.y / 2 > endPoint.y)
        {
            // Top bound exceeded: with the target at screen y 700, popup height 200 and top bound
            // 750, 700 + 100 > 750, so the centre moves to 650. The else branch does the same
            // against the bottom bound.
            targetTranPoint.y = endPoint.y - realPoint.y / 2;
        }
        else
        {
            if (targetTranPoint.y - realPoint.y / 2 < startPoint.y)
            {
                targetTranPoint.y = startPoint.y + realPoint.y / 2;
            }
        }

        Vector3 resultPoint = m_Camera.ScreenToWorldPoint(targetTranPoint);
        tempPos = m_OptionParentTran.position;
        tempPos.y = resultPoint.y;
        m_OptionParentTran.position = tempPos;

        // 把Grid偏移到 目标的左上角
        resultPoint = m_OptionParentTran.localPosition;
        // The parent is now centred on the target's height, so raising it by half the background
        // height aligns the grid's top there.
        resultPoint.y += height.y / 2;
        m_OptionParentTran.localPosition = resultPoint;
    }

    // 点击查看Icon
    private void OnClickViewCardBtn()
    {
        // m_PlayerInfo is the player passed to the last ShowOptionList; each action hides the
        // popup afterwards.
        MainLogic.RequestViewInfocard(m_PlayerInfo.RoleID);
        OnHideObject();
    }

    // 点击投票Icon
    private void OnClickVoteBtn()
    {
        // 点击投票ICON
        if (m_Control != null)
        {
            m_Control.OnVotePlayer(m_PlayerInfo);
        }
        OnHideObject();
    }

    // 点击踢人Icon
    private void OnClickKickBtn()
    {
        // 点击踢人ICON
        if (m_Control != null)
        {
            m_Control.OnKickoutPlayer(m_PlayerInfo);
        }
        OnHideObject();
    }
}
