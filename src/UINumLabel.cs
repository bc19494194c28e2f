/*
 * Shows an integer as one digit per label, zero-padded to the label count and filled from the
 * rightmost label. SetNumValue(-1) puts a dash in every label instead, and Start only warns about
 * empty label slots.
 */
using UnityEngine;
using System.Collections;

public class UINumLabel : MonoBehaviour {

    [SerializeField]
    private UILabel[] m_ArrayLabel;
    
    void Start()
    {
        for (int index = 0; index < m_ArrayLabel.Length; ++index)
        {
            if (m_ArrayLabel[index] == null)
            {
                Debug.LogWarning("UINumLabel SetNumValue,NullException ,Check ArrayList has no Empty. In Obj :" + this.gameObject.name + " ,Index:" + index);
            }
        }
    }

	public void SetNumValue(int nValue)
    {
        if (nValue == -1)
        {
            for (int index = 0; index < m_ArrayLabel.Length; ++index)
            {
                m_ArrayLabel[index].text = "-";
            }
        }
        else
        {
            // With 3 labels, 42 becomes "042". Extra leading digits are dropped, so 1234 shows
            // 234. A negative value other than -1, such as -5, formats as "-005", and only its
            // last three characters reach the labels.
            string strValue = nValue.ToString("D" + m_ArrayLabel.Length.ToString());

            int nIndexOfArrayLabel = m_ArrayLabel.Length - 1;

            string strCompareValue = null;
            for (int index = strValue.Length - 1; index >= 0; --index)
            {
                strCompareValue = strValue[index].ToString();
                if (nIndexOfArrayLabel >= 0 && m_ArrayLabel[nIndexOfArrayLabel] != null)
                {
                    m_ArrayLabel[nIndexOfArrayLabel].text = strCompareValue;
                }
                nIndexOfArrayLabel--;
            }
        }
    }
}
