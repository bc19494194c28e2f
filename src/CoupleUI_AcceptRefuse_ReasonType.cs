using UnityEngine;

/// <summary>
/// Marks a reason checkbox as either a preset label or the free-text option.
/// </summary>
public class CoupleUI_AcceptRefuse_ReasonType : MonoBehaviour
{
	[SerializeField]
    bool m_Other = false;
    [SerializeField]
    UILabel m_Reason;

    public bool Other
    {
        get { return m_Other; }
    }

    public string Reason
    {
        get { return m_Reason.text; }
    }
}
