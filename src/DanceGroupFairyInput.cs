/*
 * A popup that shows a title, a content text and a preset input text, and then hands the entered
 * text to a confirm callback that fires at most once per ShowInput.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.DanceGroup;


public class DanceGroupFairyInput : MonoBehaviour {
    #region variables

    [SerializeField]
    UILabel m_LblTitle;
    [SerializeField]
    UILabel m_LblContent;
    [SerializeField]
    UIInput m_Input;

    Callback<string> m_ConfirmCB;

    #endregion

    #region properties


    #endregion

    #region override


    #endregion

    #region implement methods
    public void ShowInput(string title, string content, string input, Callback<string> confirmCB)
    {
        gameObject.SetActive(true);
        m_LblTitle.text = title;
        m_LblContent.text = content;
        m_Input.label.text = input;

        // The callback is replaced on each ShowInput, so only the latest caller is notified.
        m_ConfirmCB = confirmCB;
    }

    void OnClickConfirm()
    {
        if (m_ConfirmCB != null)
        {
            m_ConfirmCB(m_Input.label.text);
            // Clearing the callback makes later confirm clicks do nothing until ShowInput is
            // called again. Confirm does not hide the popup.
            m_ConfirmCB = null;
        }
    }

    void OnClickClose()
    {
        // Closing only hides the popup and leaves any stored callback in place.
        gameObject.SetActive(false);
    }

    #endregion

    #region helper methods

    #endregion

    #region helper class
    #endregion
}
