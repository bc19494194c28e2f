/*
 * Shows one hot-list row with its place, role name and hot count; UpdateData fills the labels from
 * a LiveRoomHotInfo and ClearData blanks them.
 */
using UnityEngine;
using PrideLor.Client.Network.Lantern;

public class LiveRoomDancerHotItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelPlace;
    [SerializeField]
    private UILabel m_LabelRoleName;
    [SerializeField]
    private UILabel m_LabelHotCount;

	// Use this for initialization
    void Start()
    {
        // Applies GlobalFunc.SetFont to this row's object when it starts.
        GlobalFunc.SetFont(gameObject);
	}

    public void UpdateData(LiveRoomHotInfo info)
    {
        // A null entry is logged, and the labels keep whatever they showed before.
        if (info == null)
        {
            Debug.Log("Update Data Error: info is null");
            return;
        }

        m_LabelPlace.text = info.m_Place.ToString();
        m_LabelRoleName.text = info.m_RoleName;
        m_LabelHotCount.text = info.m_Hot.ToString();
    }

    public void ClearData()
    {
        m_LabelPlace.text = string.Empty;
        m_LabelRoleName.text = string.Empty;
        m_LabelHotCount.text = string.Empty;
    }
}
