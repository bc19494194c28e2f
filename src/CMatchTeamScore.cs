/*
 * Shows one score counter per team, only in team dance mode, and draws the leading team's counter
 * larger.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;

public class CMatchTeamScore : MonoBehaviour {

    [SerializeField]
    private CSpriteNumber[] m_TeamScore;

    private float m_NormalScale = 0.75f;
    private float m_LargeScale = 0.95f;

    private RoomTeamColor mLeaderTeam = RoomTeamColor.NULLTEAM;
    
	void Start () 
    {
        // The whole panel hides itself when the room is not in team mode.
        bool bIsShow = RoomData.DanceMode == RoomDanceMode.TEAM ? true : false;
        gameObject.SetActive(bIsShow);
	}

    public void SetTeamScore(RoomTeamColor teamColor, int score, bool isTop)
    {
        // Counters are stored by team value minus 1, so team value 1 uses slot 0.
        int index = (int)teamColor - 1;
        // Scales change only when a different team takes the lead. Repeated isTop calls for the
        // current leader just update the score.
        if( isTop == true && mLeaderTeam != teamColor)
        {
            int teamIndex = 0;
            // The first leader has no previous counter to shrink back to normal size.
            if (mLeaderTeam != RoomTeamColor.NULLTEAM)
            {
                teamIndex = (int)mLeaderTeam - 1;
                m_TeamScore[teamIndex].SetScale(m_NormalScale);
            }

            teamIndex = index;
            m_TeamScore[teamIndex].SetScale(m_LargeScale);
            mLeaderTeam = teamColor;
        }

        m_TeamScore[index].SetScore(score);
    }


}
