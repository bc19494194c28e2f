/*
 * Base for option buttons: ShowItem always activates the item and stores a click handler, with the
 * active flag only enabling or disabling the button; a click reports the subclass's OptionType
 * byte to that handler.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using UnityEngine;

public abstract class GlobOptionItemBase : MonoBehaviour
{
    [SerializeField]
    private UIImageButton m_ImageButton;

    private Callback<byte> m_OnClickHandler;

    public void ShowItem(bool active, Callback<byte> onClickHandler)
    {
        m_OnClickHandler = onClickHandler; 
        gameObject.SetActive(true);
        if (m_ImageButton != null)
        {
            m_ImageButton.isEnabled = active;
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    protected void OnClick()
    {
        if (m_OnClickHandler != null)
        {
            m_OnClickHandler(OptionType);
        }
    }

    public abstract byte OptionType
    {
        get;
    }
}
