/*
 * Places the NPC and the main player at stage spots when the player enters, and attaches the
 * scene's dance effects to each dancer. Awake reads the stand positions and effects from the
 * CSceneBehaviour on the same object and sets VSync to the play value. Start then fixes the
 * camera. IEPlayerEnterScene runs the placement, and OnDestroy detaches the effects again.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Network;
using UnityEngine;
using System.Collections;

public class GuideScene : IScenceType 
{
    private int m_DancerCount = 2;  //目前支持的舞者数量
    private int[] m_DancerStagePos = {-1,-1,-1,-1};    //对应舞台位置 [-1代表预设位置,0,npc,1,reborn]
    private CSceneBehaviour m_SceneBehaviour = null;
    private IStandPlayerPosition[] m_StandPlayerPosition = null;
    private PlayMakerFSM[] m_DanceEffects = null;

    private void Awake()
    {
        m_SceneBehaviour = GetComponent<CSceneBehaviour>();

        m_StandPlayerPosition = m_SceneBehaviour.StandPlayerPosition;
        m_DanceEffects = m_SceneBehaviour.DanceEffect;

        // 把VSync设为舞台模式的值
        GameSetting.gameSetting.VSyncCount = CommonDef.GAMESETTING_PLAY_VSYNC;
    }

    private void Start()
    {
        //相机固定在舞台位置
        m_SceneBehaviour.CameraFixed(true);
    }

    /// <summary>
    /// Parents the effect at nIndex to the dancer's camera-facing pivot and zeroes its local offset
    /// so it sits exactly on the pivot; indices outside the array and null entries are ignored.
    /// </summary>
    private void _LocateEffect(PlayerBase dancerPlayer , int nIndex)
    {
        if(nIndex >=0 && nIndex < m_DanceEffects.Length)
        {
            PlayMakerFSM danceEff = m_DanceEffects[nIndex];

            if(null != danceEff)
            {
                danceEff.transform.parent = dancerPlayer.RolePivot.PivotLookCamera;
                danceEff.transform.localPosition = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// 做舞特效上的角色参考点清空
    /// </summary>
    private void _ClearEffect()
    {
        foreach(PlayMakerFSM danceEff in m_DanceEffects)
        {
            if(null != danceEff)
            {
                // Unparenting leaves each effect at the root, so it no longer follows a dancer's
                // pivot.
                danceEff.transform.parent = null;
            }
        }
    }
    
    /// <summary>
    /// 玩家进入GuideScene
    /// </summary>
    /// <param name="bNewStyle">玩家是否需要改变动画状态</param>
    public void PlayerEnterScene(bool bNewStyle)
    {
        // With m_DancerCount at 2 this reads m_StandPlayerPosition[1], whose PlayerPosition[0] and
        // [1] become the NPC and main-player spots; the array needs at least m_DancerCount
        // entries.
        IStandPlayerPosition stage_Pos = m_StandPlayerPosition[m_DancerCount - 1];

        PlayerBase npcPlayer = CommonLogicData.NpcPlayer;

        if (null != npcPlayer)
        {
            m_DancerStagePos[0] = 0;	//npcPlayer在第一个点

            // The NPC takes the world position of spot 0 unchanged, while the main player below
            // gets a modified copy.
            npcPlayer.cachedTransform.position = stage_Pos.PlayerPosition[0].position;
            _LocateEffect(npcPlayer , 0);
            
            npcPlayer.CurrentStyle = PlayerStyleType.Guide;
        }

        PlayerBase mainPlayer = CommonLogicData.MainPlayer;

        if (null != mainPlayer)
        {
            m_DancerStagePos[1] = 1;
			// Vector3 is a struct, so vPos is a copy and changing its z does not move the stage
			// marker itself.
			Vector3 vPos = stage_Pos.PlayerPosition[1].position;
			
            _LocateEffect(mainPlayer , 1);
            //左右舞者需要错开一个z轴的位置
            vPos.z = -1.0f;
            mainPlayer.cachedTransform.position = vPos;

            mainPlayer.CurrentStyle = PlayerStyleType.Guide;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Detaching runs after the base cleanup, so the effects are freed from the dancers' pivots
        // whenever this scene object is destroyed.
        _ClearEffect();
    }

    /// <summary>
    /// 玩家进入场景
    /// </summary>
    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        PlayerEnterScene(bNewStyle);

        yield return null;
    }
}
