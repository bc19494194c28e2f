/*
 * Moves the four dancers to fixed stage spots chosen by sex and team, and reports when all have
 * arrived. InitDancerPos must first find a StageScene on the current scene. HeartBeatTeamPos then
 * gives each room position a target spot and a constant velocity. OnUpdate, called with the frame
 * time, steps everyone toward their spots and invokes the stored callback once they are all there.
 * HeartBeatDrumBeat forwards drum presses to the match by message and plays the drum's click
 * effect.
 */
using UnityEngine;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Common;

/// <summary>
/// 保证舞者位置
/// </summary>
public class HeartBeatDancerPos
{
    public delegate void OnFinished();
    private StageScene mStageScene = null;          // 舞台场景
    /// <summary>
    /// Every move lasts this long whatever the distance, because speed is derived from it.
    /// </summary>
    private float mSwitchTime = 0.4f;               // 舞者位置切换时间
    /// <summary>
    /// Spot index per room position, read back in OnUpdate to find each target.
    /// </summary>
    private int[] mStandPos = new int[4];
    /// <summary>
    /// Zero means not moving, and such a dancer counts as arrived.
    /// </summary>
    private Vector3[] mSwitchSpeed = new Vector3[4];// m/s
    private bool mValid = false;
    public OnFinished onFinished;

    public void InitDancerPos()
    {
        // Without a StageScene, mValid stays false and the other methods do nothing.
        if (CSceneBehaviour.Current != null)
        {
            mStageScene = CSceneBehaviour.Current.GetComponent<StageScene>();
        }
        if (mStageScene != null)
        {
            mValid = true;
        }
    }

    /// <summary>
    /// 确保舞者排列规范
    /// </summary>
    public void HeartBeatTeamPos(OnFinished finish)
    {
        if (mValid && mStageScene != null)
        {
            onFinished = finish;
            int index = -1;
            for (int i = 0; i < 4; ++i)
            {
                PlayerBase player = RoomData.GetRoomPlayerByPos(i);
                RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                if (player != null && roomPlayer != null)
                {
                    Vector3 pos = player.cachedTransform.position;
                    // Spots are male left 0, male right 1, female left 2, female right 3. A player
                    // matching none keeps their own position, so their speed is zero.
                    if (roomPlayer.RoleSex == Sex_Type.Male)
                    {
                        if (roomPlayer.HBTeam == HeartBeatTeam.LEFT)
                        {
                            index = 0;
                            pos = mStageScene.GetStandPosition(0);
                        }
                        else if (roomPlayer.HBTeam == HeartBeatTeam.RIGHT)
                        {
                            index = 1;
                            pos = mStageScene.GetStandPosition(1);
                        }
                    }
                    else if (roomPlayer.RoleSex == Sex_Type.Female)
                    {
                        if (roomPlayer.HBTeam == HeartBeatTeam.LEFT)
                        {
                            index = 2;
                            pos = mStageScene.GetStandPosition(2);
                        }
                        else if (roomPlayer.HBTeam == HeartBeatTeam.RIGHT)
                        {
                            index = 3;
                            pos = mStageScene.GetStandPosition(3);
                        }
                    }
                    // Speed is distance over mSwitchTime. A spot 2 m away gives 2 / 0.4 = 5 m/s,
                    // arriving in about 0.4 s.
                    mSwitchSpeed[i] = (pos - player.cachedTransform.position) / mSwitchTime;
                    mStandPos[i] = index;
                }
            }
        }
    }

    /// <summary>
    /// 按速度平滑切换位置
    /// </summary>
    public void OnUpdate(float deltaTime)
    {
        if (mValid)
        {
            int chkCnt = 0;
            for (int i = 0; i < 4; ++i)
            {
                PlayerBase player = RoomData.GetRoomPlayerByPos(i);
                if (player != null && !Mathf.Approximately(mSwitchSpeed[i].magnitude, 0))
                {
                    // Each step adds speed times deltaTime until the remaining distance is no more
                    // than one step. The dancer then snaps to the spot and stops.
                    Vector3 tagPos = mStageScene.GetStandPosition(mStandPos[i]);
                    Vector3 disVec = tagPos - player.cachedTransform.position;
                    Vector3 delVec = mSwitchSpeed[i] * deltaTime;
                    if (disVec.magnitude > delVec.magnitude)
                    {
                        player.cachedTransform.position += delVec;
                    }
                    else
                    {
                        player.cachedTransform.position = tagPos;
                        mSwitchSpeed[i] = Vector3.zero;
                        ++chkCnt;
                    }
                }
                else if (player != null)
                {
                    // A dancer already at rest counts as arrived.
                    ++chkCnt;
                }
            }
            // chkCnt counts the dancers that are at their spots, so the callback fires once
            // all of them have arrived.
            if (chkCnt >= RoomData.DancerCount())
            {
                if (onFinished != null)
                {
                    // The callback is cleared before it runs, so it fires once, and a callback set
                    // from inside it is kept.
                    OnFinished finished = onFinished;
                    onFinished = null;
                    finished();
                }
            }
        }
    }
}

/// <summary>
/// 心跳点击区域
/// </summary>
public class HeartBeatDrumBeat : MonoBehaviour
{
    [SerializeField]
    CHeartBeatMatch m_Match;
    [SerializeField]
    BoxCollider m_collider;
    [SerializeField]
    PlayMakerFSM m_DrumClickEffect;

    #region 设置
    public bool EnableClick
    {
        set
        {
            // The collider gates whether presses on the drum reach OnPress.
            m_collider.enabled = value;
        }
    }
    #endregion

    #region 事件
    public void OnPress(bool bPress)
    {
        // Only the press down is forwarded as a beat; whether it counts depends on the collider
        // being enabled and on the round state.
        if (!bPress) return;
        m_Match.gameObject.SendMessage("OnDrumBeat", null, SendMessageOptions.DontRequireReceiver);
    }
    #endregion

    #region 表现
    public void PlayDrumBeating()
    {
        m_DrumClickEffect.SendEvent("clickeffect");
    }
    #endregion
}
