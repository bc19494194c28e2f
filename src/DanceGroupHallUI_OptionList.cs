/*
 * Runs a pop-up menu with a positive and a negative button that appears beside a clicked row.
 * ShowOptionList sets which button is visible and whether the buttons are enabled for the given
 * menu type. SetOptionPosition then moves the menu vertically to the clicked transform, clamps it
 * between the top-left and bottom-right markers, and activates it. A click on a button hides the
 * menu and sends the method named in that button's DanceGroupHallUI_OptionItem to its receiver.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.DanceGroup;
using UnityEngine;

public class DanceGroupHallUI_OptionList : MonoBehaviour
{
    [SerializeField]
    private UIImageButton m_PositiveBtn;
    [SerializeField]
    private UIImageButton m_NegativeBtn;
    [SerializeField]
    private UILabel m_PositiveLabel;
    [SerializeField]
    private UILabel m_NegativeLabel;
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
    private Color32 m_BtnColor = Color.white;


    /// <summary>
    /// data must match type: a DanceGroupInfo for the hall, a DanceGroupMember for member
    /// management, and nothing for applications. With null data or any other type the buttons keep
    /// their last state, but the menu is still positioned and shown.
    /// </summary>
    public void ShowOptionList(Transform targetTran, OptionListType type, object data = null)
    {
        if (type == OptionListType.DanceGroupHall)
        {
            PrideLor.Client.Network.DanceGroup.DanceGroupInfo info = (PrideLor.Client.Network.DanceGroup.DanceGroupInfo)data;
            if (info != null)
            {
                SetDanceGroupHallOption(info.m_bHaveRequest);
            }
        }
        else if (type == OptionListType.ManageDanceGroupMember)
        {
            PrideLor.Client.Network.DanceGroup.DanceGroupMember mem = (PrideLor.Client.Network.DanceGroup.DanceGroupMember)data;
            if (mem != null)
            {
                SetManageMemberOption(mem.m_nPosition);
            }
        }
        else if (type == OptionListType.ManageApplication)
        {
            SetManageApplycationOption();
        }
        SetOptionPosition(targetTran);
    }

    public void HideObject()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Turns half the background height (from its localScale, added in the target's parent space)
    /// into a screen offset dif, then keeps the click point at least dif.y/2 inside the markers.
    /// Example: top marker at screen y 600, click at 590 and dif.y 40 gives 590 + 20 &gt; 600, so y
    /// becomes 580. Only the option parent's y changes; its x and z are kept.
    /// </summary>
    private void SetOptionPosition(Transform targetTran)
    {
        Vector3 backGroundSize = m_BackgroundTran.localScale;
        Vector3 topLeftScreen = m_Camera.WorldToScreenPoint(m_TopLeftTran.position);
        Vector3 bottomRight = m_Camera.WorldToScreenPoint(m_BottonRightTran.position);

        Vector3 clickLocalPosition = targetTran.localPosition;
        clickLocalPosition.y += backGroundSize.y / 2;
        Vector3 clickWordPosition = targetTran.parent.TransformPoint(clickLocalPosition);
        // z is zeroed on both points so that both are projected from the same depth.
        clickWordPosition.z = 0f;
        Vector3 clickdWordPositionBackUp = targetTran.position;
        clickdWordPositionBackUp.z = 0f;
        Vector3 clickScreenPosition = m_Camera.WorldToScreenPoint(clickdWordPositionBackUp);
        Vector3 dif = m_Camera.WorldToScreenPoint(clickWordPosition) - clickScreenPosition;
        if (clickScreenPosition.y + dif.y / 2 > topLeftScreen.y)
        {
            clickScreenPosition.y = topLeftScreen.y - dif.y / 2;
        }
        else if (clickScreenPosition.y - dif.y / 2 < bottomRight.y)
        {
            clickScreenPosition.y = bottomRight.y + dif.y / 2;
        }
        Vector3 clickNewPosition = m_Camera.ScreenToWorldPoint(clickScreenPosition);
        Vector3 optionParentPosition = m_OptionParentTran.position;
        optionParentPosition.y = clickNewPosition.y;
        m_OptionParentTran.position = optionParentPosition;
        gameObject.SetActive(true);
    }

    private void SetDanceGroupHallOption(bool haveApply)
    {
        // A player already in a group gets the positive button shown but disabled, with white
        // labels.
        if (MyDanceGroupData.HasDanceGroup)
        {
            m_PositiveBtn.isEnabled = false;
            m_NegativeBtn.isEnabled = false;
            m_PositiveBtn.gameObject.SetActive(true);
            m_NegativeBtn.gameObject.SetActive(false);
            m_PositiveLabel.color = Color.white;
            m_NegativeLabel.color = Color.white;
        }
        else
        {
            // Otherwise the negative button replaces the positive one while a request to this
            // group is pending.
            if (haveApply)
            {
                m_PositiveBtn.gameObject.SetActive(false);
                m_NegativeBtn.gameObject.SetActive(true);
            }
            else
            {
                m_PositiveBtn.gameObject.SetActive(true);
                m_NegativeBtn.gameObject.SetActive(false);
            }
            m_PositiveBtn.isEnabled = true;
            m_NegativeBtn.isEnabled = true;
            m_PositiveLabel.color = m_BtnColor;
            m_NegativeLabel.color = m_BtnColor;
        }
    }

    private void SetManageMemberOption(byte position)
    {
        // A higher position value outranks a lower one; members at or above the player's own rank
        // cannot be managed.
        if (position >= MyDanceGroupData.m_MyPosition)
        {
            m_PositiveBtn.isEnabled = false;
            m_NegativeBtn.isEnabled = false;
            m_PositiveLabel.color = Color.white;
            m_NegativeLabel.color = Color.white;
        }
        else
        {
            m_PositiveBtn.isEnabled = true;
            m_NegativeBtn.isEnabled = true;
            m_PositiveLabel.color = m_BtnColor;
            m_NegativeLabel.color = m_BtnColor;
        }
    }

    /// <summary>
    /// Both buttons are enabled only for a player holding Auth_Application.
    /// </summary>
    private void SetManageApplycationOption()
    {
        if (MyDanceGroupData.HasPower(AuthorityType.Auth_Application))
        {
            m_PositiveBtn.isEnabled = true;
            m_NegativeBtn.isEnabled = true;
            m_PositiveLabel.color = m_BtnColor;
            m_NegativeLabel.color = m_BtnColor;
        }
        else
        {
            m_PositiveBtn.isEnabled = false;
            m_NegativeBtn.isEnabled = false;
            m_PositiveLabel.color = Color.white;
            m_NegativeLabel.color = Color.white;
        }
    }


    private void OnClickOptionBtn(GameObject go)
    {
        if (go != null)
        {
            // The menu is hidden before the dispatch, so a receiver that reopens it is not hidden
            // again afterwards.
            HideObject();
            DanceGroupHallUI_OptionItem item = go.GetComponent<DanceGroupHallUI_OptionItem>();
            if (item != null)
            {
                // DontRequireReceiver turns a missing method on the receiver into a silent no-op.
                item.EventReciver.SendMessage(item.FuntionName, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
