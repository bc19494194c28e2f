/*
 * Plain data holders for rhythm play: per-ball input state, one touch captured with its time and
 * offset, and the outcome of judging a ball.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class CRhythmBallInfo
{
	public bool m_bValidUp = false;
	public bool m_bValidDrag = false;
	public float m_fCheckOffset = 0f;

	/// <summary>
	/// Starts at -1, which no Unity touch fingerId takes, so it reads as no finger.
	/// </summary>
	public int m_nFingerID = -1;
}


public class CRhythmBeatInfo
{
	public TouchPhase m_Phase;
	public float m_fTime;
	public Vector2 m_posBeat;
	public float m_fBeatOffset;
	public int m_nFingerID = -1;

	public CRhythmBeatInfo( Touch toughInput, float fTime , float fOffset) 
	{
		m_nFingerID = toughInput.fingerId;
		m_posBeat = toughInput.position;
		m_Phase = toughInput.phase;
		m_fTime = fTime;
		m_fBeatOffset = fOffset;
	}

	//released
	public bool IsRealesed()
	{
		return ( m_Phase == TouchPhase.Ended );
	}

	//dragged
	public bool IsDragged()
	{
		return ( m_Phase == TouchPhase.Moved );
	}
}

public class CRhythmOverInfo
{
	public bool m_bKillBall = false;
	public bool m_bBeatValid = false;
	public bool m_bKeyOperator = false;
	public int m_nScore = 0;
	public int m_nBonus = 0;
	public BeatResultRank m_ResultRank = BeatResultRank.Miss;
}
