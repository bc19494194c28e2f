/*
 * Runs a confirm/cancel tip box in one of two modes: parameterless callbacks, or callbacks given a
 * stored data object. Each show call clears the old state, unchecks the don't-show-again box, sets
 * the text and callbacks, and resets the drag panel. The close and confirm handlers run the
 * callback for the current mode, then clear and hide the box. Toggling the checkbox tells the
 * check target, by message, whether the tips should still be shown.
 */
using UnityEngine;

public class MagicArray_TipsControl : MonoBehaviour
{
    public delegate void CallBackNoData();
    public delegate void CallBackWithData(object data);

    [SerializeField]
    private UILabel m_LabelTips;
    [SerializeField]
    private UICheckboxExtern m_CheckBox;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;

    public CallBackNoData m_CallBackYes;
    public CallBackNoData m_CallBackNo;

    public CallBackWithData m_CallBackYesData;
    public CallBackWithData m_CallBackNoData;
    public object m_ObjectYesData;
    public object m_ObjectNoData;


    /// <summary>
    /// Chooses which callback pair the click handlers use; after ClearTipBox the other pair is
    /// null.
    /// </summary>
    private bool m_bHasData = false;
    private GameObject m_GoCheckTarget;

    public void ShowTipBoxNoData(string tips, CallBackNoData yesCallBack, CallBackNoData noCallBack, GameObject checkTarget)
    {
        // Clears first so callbacks from an earlier show in the other mode cannot fire.
        ClearTipBox();

        m_GoCheckTarget = checkTarget;
        if (m_CheckBox.isChecked)
        {
            m_CheckBox.CheckedInstantly = false;
        }

        m_bHasData = false;
        m_LabelTips.text = tips;
        m_CallBackYes = yesCallBack;
        m_CallBackNo = noCallBack;

        m_DragPanel.ResetPosition();
    }

    public void ShowTipBoxWithData(string tips,
        CallBackWithData yesCallBack, object yesData, CallBackWithData noCallBack, object noData, GameObject checkTarget)
    {
        ClearTipBox();

        m_GoCheckTarget = checkTarget;
        if (m_CheckBox.isChecked)
        {
            m_CheckBox.CheckedInstantly = false;
        }

        m_bHasData = true;
        m_LabelTips.text = tips;
        m_CallBackYesData = yesCallBack;
        m_CallBackNoData = noCallBack;
        m_ObjectYesData = yesData;
        m_ObjectNoData = noData;
        
        m_DragPanel.ResetPosition();
    }

    public void ClearTipBox()
    {
        m_bHasData = false;
        m_GoCheckTarget = null;
        m_LabelTips.text = string.Empty;
        m_CallBackYes = null;
        m_CallBackNo = null;
        m_CallBackYesData = null;
        m_CallBackNoData = null;
        m_ObjectYesData = null;
        m_ObjectNoData = null;
    }

    /// <summary>
    /// The callback runs before ClearTipBox and the hide, so anything it sets on this box is
    /// cleared and the box ends up inactive.
    /// </summary>
    private void OnClickCloseBtn()
    {
        if (m_bHasData)
        {
            if (m_CallBackNoData != null)
            {
                m_CallBackNoData(m_ObjectNoData);
            }
        }
        else
        {
            if (m_CallBackNo != null)
            {
                m_CallBackNo();
            }
        }

        ClearTipBox();
        gameObject.SetActive(false);
    }
    private void OnClickConfirmBtn()
    {
        if (m_bHasData)
        {
            if (m_CallBackYesData != null)
            {
                m_CallBackYesData(m_ObjectYesData);
            }
        }
        else
        {
            if (m_CallBackYes != null)
            {
                m_CallBackYes();
            }
        }

        ClearTipBox();
        gameObject.SetActive(false);
    }
    private void OnCheckNoTips(bool isCheck)
    {
        if (m_GoCheckTarget != null)
        {
            // The value is inverted, so ticking the box sends false to SetNeedShowTips; a target
            // without that method is ignored because of DontRequireReceiver.
            bool isNo = !isCheck;
            m_GoCheckTarget.SendMessage("SetNeedShowTips", isNo, SendMessageOptions.DontRequireReceiver);
        }
    }
}
