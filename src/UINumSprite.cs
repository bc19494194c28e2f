/*
 * Shows an integer as one sprite per digit, naming each sprite prefix plus digit plus suffix and
 * filling from the rightmost slot; Start only warns about empty slots.
 */
using UnityEngine;
using System.Collections;

public class UINumSprite : MonoBehaviour
{

    [SerializeField]
    private string m_strPrefix;
    [SerializeField]
    private string m_strSuffix;

    [SerializeField]
    private UISprite[] m_ArraySprite;

    void Start()
    {
        for (int index = 0; index < m_ArraySprite.Length; ++index)
        {
            if (m_ArraySprite[index] == null)
            {
                Debug.LogWarning("UINumSprite SetNumValue,NullException ,Check ArrayList has no Empty. In Obj :" + this.gameObject.name + " ,Index:" + index);
            }
        }
    }

    public void SetNumValue(int nValue)
    {
        // The value is zero-padded to the slot count, so 7 with 3 slots sets the digits 0, 0 and
        // 7. Digits beyond the slot count on the left are dropped, and null slots are skipped.
        string strValue = nValue.ToString("D" + m_ArraySprite.Length.ToString());

        int nIndexOfArraySprite = m_ArraySprite.Length - 1;

        string strCompareValue = null;
        for (int index = strValue.Length - 1; index >= 0; --index)
        {
            strCompareValue = strValue[index].ToString();

            if (nIndexOfArraySprite >= 0 && m_ArraySprite[nIndexOfArraySprite] != null)
            {
                m_ArraySprite[nIndexOfArraySprite].spriteName = m_strPrefix + strCompareValue + m_strSuffix;
            }

            nIndexOfArraySprite--;
        }
    }
}
