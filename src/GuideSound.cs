/*
 * Plays tutorial sound effects from two AudioSources added in Start, one for the ball-hit clip and
 * one for the beat-result clips.
 */
using UnityEngine;

public class GuideSound : MonoBehaviour
{
    [SerializeField]
    private AudioClip m_HitClip;
    [SerializeField]
    private AudioClip[] m_BeatClip;

    private AudioSource mRoundAudio;
    private AudioSource mBeatAudio;

    void Start()
    {
        mRoundAudio = this.gameObject.AddComponent<AudioSource>();
        mBeatAudio = this.gameObject.AddComponent<AudioSource>();
    }

    public void OnBallHit()
    {
        mRoundAudio.PlayOneShot(m_HitClip);
    }

    void OnBeatResult(PrideLor.Client.Common.BeatResultRank rank)
    {
        // A rank value of 1 maps to m_BeatClip[0]; ranks past the array's end play nothing.
        int index = (byte)rank - 1;
        if (index < m_BeatClip.Length)
        {
            mBeatAudio.PlayOneShot(m_BeatClip[index]);
        }
    }
}
