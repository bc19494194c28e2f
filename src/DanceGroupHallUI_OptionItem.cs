/*
 * Holds, for one option button, the object and the method name that
 * DanceGroupHallUI_OptionList.OnClickOptionBtn calls through SendMessage when the button is
 * clicked.
 */
using UnityEngine;

public class DanceGroupHallUI_OptionItem : MonoBehaviour
{
    [SerializeField]
    private GameObject m_EventReciver;
    [SerializeField]
    private string m_FuntionName;

    public GameObject EventReciver
    {
        get
        {
            return m_EventReciver;
        }
    }

    public string FuntionName
    {
        get
        {
            return m_FuntionName;
        }
    }
}
