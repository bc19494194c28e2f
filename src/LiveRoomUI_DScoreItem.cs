/*
 * Displays one score row: place, role name, perfect and good counts, the m_Special value in the
 * combo label, and the mark as the score. UpdateScore fills the labels and ClearScore blanks all
 * six.
 */
using UnityEngine;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.Room;

public class LiveRoomUI_DScoreItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelRank;
    [SerializeField]
    private UILabel m_LabelRoleName;
    [SerializeField]
    private UILabel m_LabelPerfectCount;
    [SerializeField]
    private UILabel m_LabelGoodCount;
    [SerializeField]
    private UILabel m_LabelComboCount;
    [SerializeField]
    private UILabel m_LabelScore;

	// Use this for initialization
    void Start()
    {
        // Applies GlobalFunc.SetFont to this row's object when it starts.
        GlobalFunc.SetFont(gameObject);
	}
	
    public void UpdateScore(LiveRoomScoreInfo roomInfo)
    {
        // A null entry is logged, and every label keeps its previous text.
        if (roomInfo == null)
        {
            Debug.Log("Update Score Error: roomInfo is null");
            return;
        }

        m_LabelRank.text = roomInfo.m_Place.ToString();
        m_LabelRoleName.text = roomInfo.m_RoleName;
        m_LabelPerfectCount.text = roomInfo.m_PerfectCount.ToString();
        m_LabelGoodCount.text = roomInfo.m_GoodCount.ToString();
        // The combo label shows the info's m_Special field.
        m_LabelComboCount.text = roomInfo.m_Special.ToString();
        m_LabelScore.text = roomInfo.m_Mark.ToString();
    }

    public void ClearScore()
    {
        m_LabelRank.text = string.Empty;
        m_LabelRoleName.text = string.Empty;
        m_LabelPerfectCount.text = string.Empty;
        m_LabelGoodCount.text = string.Empty;
        m_LabelComboCount.text = string.Empty;
        m_LabelScore.text = string.Empty;
    }
}
