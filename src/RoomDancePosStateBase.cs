/*
 * Abstract base for components that open or close a room dance position. Subclasses implement
 * Init, SetPosState and ClosePos, and share PlayAnimation, which plays an Animation's default clip
 * forward or backward.
 */
using PrideLor.Client.Common;
using UnityEngine;

public abstract class RoomDancePosStateBase : MonoBehaviour
{
    public abstract void Init();

    public abstract void SetPosState(RoomPosState state, bool showAni);

    // 隐藏动画
    public abstract void ClosePos();

    /// <summary>
    /// 根据bool播放一个正向或反向的动画
    /// </summary>
    /// <param name="ani"></param>
    /// <param name="isReverse"></param>
    protected void PlayAnimation(Animation ani, bool isReverse, bool showAni)
    {
        if (ani !=null)
        {
            // With showAni false the time starts at the clip's far end, so the pose jumps there
            // instead of animating. Example: forward with showAni false starts at the clip length
            // and finishes at once.
            AnimationState aniState = ani[ani.clip.name];

            if (isReverse == false)
            {
                aniState.speed = 1;
                if (showAni)
                {
                    aniState.time = 0;
                }
                else
                {
                    aniState.time = ani.clip.length;
                }
            }
            else
            {
                // Reverse runs at speed -1, from the clip's end back toward time 0 when showAni is
                // true.
                aniState.speed = -1;
                if (showAni)
                {
                    aniState.time = ani.clip.length;
                }
                else
                {
                    aniState.time = 0;
                }
            }
            ani.Play();
        }
    }
}
