/*
 * Plays drum-match audio: Ready and Go countdown cues, the show-time cue, a sound for each hit and
 * combo-step sounds. Start adds two AudioSources to this object, one for round cues and one for
 * beat sounds, so no handler can play before Start runs.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class CTaiguSound : MonoBehaviour {
	[SerializeField]private AudioClip m_ReadyClip;
	[SerializeField]private AudioClip m_GoClip;
	[SerializeField]private AudioClip[] m_BeatClip;
	[SerializeField]private AudioClip[] m_ComboClip;
	[SerializeField]private AudioClip m_ShowTime;
	
	private AudioSource mRoundAudio;
	private AudioSource mBeatAudio;
	// Use this for initialization
	void Start () {
		mRoundAudio = gameObject.AddComponent<AudioSource>();
		mBeatAudio = gameObject.AddComponent<AudioSource>();
	}
	
	void OnStartCountDown(TimeLineElement tle)
	{
		MatchCountDown countDown = (MatchCountDown)(byte)tle.GetParamByIndex(0);
		if(countDown == MatchCountDown.Ready)
		{
			mRoundAudio.PlayOneShot(m_ReadyClip);
		}
		else if(countDown == MatchCountDown.Go)
		{
			mRoundAudio.PlayOneShot(m_GoClip);
		}
	}
	
	void OnBeatCombo(int comboCount)
	{
		ContinuousBeatBonus bonus = CTaiguMatch.CalcuTaiguComboStep(comboCount);
		if(bonus > ContinuousBeatBonus.ContinuousBeatBonus_Begin)
		{
			// The first step above Begin maps to slot 0, so Begin+3 gives index 2; m_ComboClip
			// needs a slot for each step.
			int index = bonus-ContinuousBeatBonus.ContinuousBeatBonus_Begin-1;
			if(m_ComboClip[index] != null)
				mBeatAudio.PlayOneShot(m_ComboClip[index]);
		}
	}
	
	void OnBeatResult(BeatResultRank rank)
	{
		// Slot 1 is the miss sound and every other rank uses slot 0.
		if(rank == BeatResultRank.Miss)
			mBeatAudio.PlayOneShot(m_BeatClip[1]);
		else
			mBeatAudio.PlayOneShot(m_BeatClip[0]);
	}
	
	void OnShowTimeBegin(TimeLineElement tle)
	{
		if(m_ShowTime != null)
			mRoundAudio.PlayOneShot(m_ShowTime);
	}
}
