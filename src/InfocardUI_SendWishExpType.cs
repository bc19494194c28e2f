/*
 * Holds one price option button: the byte slot index it stands for, its label text and a colour
 * that marks whether it is checked.
 */
using UnityEngine;

public class InfocardUI_SendWishExpType : MonoBehaviour
{
	[SerializeField]
	private UILabel m_ExpType = null;
	private byte m_Type = 0;
    public byte Type 
    {
        get { return m_Type;}
        set { m_Type = value;}
    }
    public void SetLabel(string str)
    {
        m_ExpType.text = str;
    }

    public void SetChecked(bool bCheck)
    {
        // Checked options show white; unchecked ones use a fixed light tint.
        if (bCheck)
        {
            m_ExpType.color = Color.white;
        }
        else
        {
            Color color = new Color(105f / 255, 249f / 255, 1f, 1.0f);
            m_ExpType.color = color;
        }
    }
}
