/*
 * Shows one free-gift slot. SetFreeGift stores the gift index, which the window reads back through
 * FreeGiftType on click, and sets the button from the gift state.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Activity;

public class FestivalUI_FreeGiftType : MonoBehaviour
{
    [SerializeField]
    UIImageButton m_GetBtn;

    [SerializeField]
    UILabel m_GetWord;

    byte m_Type;

    public byte FreeGiftType
    {
        get
        {
            return m_Type;
        }
    }

    public void SetFreeGift(FestivalFreeGift gift)
    {
        m_Type = gift.m_Index;
        SetBtn(gift.m_State);
    }

    void SetBtn(byte state)
    {
        // State 0 enables the button with the get-reward text. Any other value disables it and
        // shows the already-got text.
        if (state == 0)
        {
            m_GetBtn.isEnabled = true;
            m_GetWord.text = SystemTips.GetTipsContent("ChargeReward_GetReward");
        }
        else
        {
            m_GetBtn.isEnabled = false;
            m_GetWord.text = SystemTips.GetTipsContent("ChargeReward_AlreadyGet");
        }
    }
}
