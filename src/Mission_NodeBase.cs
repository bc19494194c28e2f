/*
 * Serves as the base for mission row and kind tab nodes. SetName fills and shows the shared name
 * label, and Reset(true) blanks its text.
 */
using UnityEngine;

public class Mission_NodeBase : MonoBehaviour 
{
	public UILabel		m_txtName;

	public void SetName(string strTxt)
	{
		if (m_txtName == null)
        {
            Debug.LogError("[Error] Txt Name Obj == NULL");
			return;
        }
		
		m_txtName.text = strTxt;
		m_txtName.gameObject.SetActive(true);
	}
	
	public virtual void Reset(bool isClear)
	{
		if ( isClear && m_txtName != null )
			m_txtName.text = string.Empty;
	}
}
