/*
 * One selectable blessing phrase: it shows the text, keeps the phrase index that
 * FestivalUI_BlessWord reads, points its button messages at that owner and places its checkbox
 * under the given radio root.
 */
using UnityEngine;
using PrideLor.Client.Network.Activity;

public class FestivalUI_BlessWordItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_BlessWord;
    [SerializeField]
    private UIButtonMessage m_Button;
    [SerializeField]
    private UICheckboxExtern m_CheckBox;

    public byte m_WordIndex;

    public UICheckboxExtern WordCheckBox
    {
        get { return m_CheckBox; }
    }

    public void SetWordItem(FestivalBlessWord info, FestivalUI_BlessWord control, Transform trans)
    {
        if (info == null)
        {
            Debug.Log("Set Bless Word Item Error: info is null");
            // A null info leaves the earlier index, text and wiring as they were.
            return;
        }

        m_WordIndex = info.m_WordIndex;
        m_BlessWord.text = info.m_WordContent;

        // Button messages go to the owner's GameObject, where OnChooseBlessWord reads m_WordIndex
        // from the clicked item.
        m_Button.target = control.gameObject;
        // Every item is given the same grid transform as its radio root, so the checkboxes act as
        // one group.
        m_CheckBox.radioButtonRoot = trans;
    }
}
