/*
 * Shows both teams' heart-beat scores and the bar and effect level each has reached. Start
 * rescales the particles and hides the panel. InitHeartBeatMark resets scores and levels and shows
 * the panel. Each SetHeartBeatMark reads both marks from RoomData, enlarges the leader's number
 * and raises a team's bar when its score passes a configured threshold.
 */
using UnityEngine;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.SystemSetting;

public class HeartBeatMark : MonoBehaviour {
    [SerializeField]
    private CSpriteNumber[] m_HeartBeatScore;
    [SerializeField]
    private GameObject[] m_LeftBar;
    [SerializeField]
    private GameObject[] m_RightBar;
    [SerializeField]
    private ParticleSystem[] m_EffectParticle;
    [SerializeField]
    private HeartBeatEffectControl m_EffectControl;
    private int m_LeftMark;
    private int m_RightMark;
    private byte m_LeftLev;
    private byte m_RightLev;
    private float m_NormalScale = 1.0f;
    private float m_LargeScale = 1.2f;
    void Start()
    {
        foreach (ParticleSystem p in m_EffectParticle)
        {
            Vector3 newScale = Vector3.one;
            newScale = PrideLor.Client.Common.CommonFunc.GetRootScale(p.gameObject);
            p.transform.localScale = newScale;
        }
        this.gameObject.SetActive(false);   
    }


    byte GetHeartBeatEffectLev(int hbpoint)
    {
        // Keeps the level of the last configured entry whose threshold the points reach. With
        // thresholds 0, 100 and 300 for levels 1, 2 and 3, 150 points gives 2. If no entry is
        // reached, the level is 0.
        byte lev = 0;
        foreach (HeartBeatEffectInfo info in SystemManager.SysMgr.m_HeartBeatEffectInfo)
        {
            if (hbpoint >= info.m_HBPoint)
            {
                lev = info.m_EffectLev;    
            }
        }
        return lev;
    }

	public void InitHeartBeatMark()
	{
        foreach (CSpriteNumber num in m_HeartBeatScore)
        {
            num.SetScore(0);
            num.SetScale(m_NormalScale);
        }
        m_LeftMark = 0;
        m_RightMark = 0;
        m_LeftLev = 0;
        m_RightLev = 0;
        this.gameObject.SetActive(true);    
	}
    public void SetHeartBeatMark()
    {
        // Team 1 is the left side and team 2 the right. A missing entry keeps the previous mark.
        HeartBeatMarkInfo data1 = RoomData.GetHeartBeatMark(1);
        if (data1 != null)
        {
            m_LeftMark = (int)data1.m_HeartBeatMark;
        }
        HeartBeatMarkInfo data2 = RoomData.GetHeartBeatMark(2);
        if (data2 != null)
        {
            m_RightMark = (int)data2.m_HeartBeatMark;
        }

        // The leader is drawn at 1.2×. On a tie, both stay at normal size.
        float leftScale = (m_LeftMark > m_RightMark) ? m_LargeScale : m_NormalScale;
        float rightScale = (m_RightMark > m_LeftMark) ? m_LargeScale : m_NormalScale;
        m_HeartBeatScore[0].SetScore(m_LeftMark);
        m_HeartBeatScore[0].SetScale(leftScale);
        m_HeartBeatScore[1].SetScore(m_RightMark);
        m_HeartBeatScore[1].SetScale(rightScale);

        byte NewLeftLev = GetHeartBeatEffectLev(m_LeftMark);
        int barStep = NewLeftLev-1;
        // Levels only rise. The bar changes only when the new level exceeds the current one and is
        // at most the bar count, and level n shows bar n-1 alone. Level 0 fails the first test, so
        // index -1 is never read.
        if (NewLeftLev > m_LeftLev && NewLeftLev < m_LeftBar.Length+1 && m_LeftBar[barStep] != null)
        {
            foreach (GameObject g in m_LeftBar)
            {
                g.SetActive(false);
            }
            m_LeftBar[barStep].SetActive(true);
            m_EffectControl.SetHeartEffectLev(1, NewLeftLev);
            m_LeftLev = NewLeftLev;
        }
        //调整跳动效果等级
        byte NewRightLev = GetHeartBeatEffectLev(m_RightMark);
        int barStepRight = NewRightLev - 1;
        if (NewRightLev > m_RightLev && NewRightLev < m_RightBar.Length+1 && m_RightBar[barStepRight] != null)
        {
            foreach (GameObject g in m_RightBar)
            {
                g.SetActive(false);
            }
            m_RightBar[barStepRight].SetActive(true);
            m_EffectControl.SetHeartEffectLev(2, NewRightLev);
            m_RightLev = NewRightLev;
        }
    }
}
