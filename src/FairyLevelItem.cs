/*
 * Shows one contest level as a row of digit renderers and drives a shared clip whose normalized
 * time is the progress inside that level. m_Scene supplies the play time, the digit UV offsets and
 * widths, and the maximum and current level. It also receives FinishAni when forward playback
 * reaches the clip's end. Events at the clip's first and last frames step the level back when
 * playback runs backward past the start, and stop playback at the end. Digit renderers come from a
 * pool: RefreshLevel returns them all through ResetCache and then occupies one per digit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 仙女大赛级别
/// 该脚本挂载在Animation类型的Gameobject上
/// 仙女大赛的Scene中配置是2D版的级别，不包括动画
/// </summary>
public class FairyLevelItem : MonoBehaviour
{
    [SerializeField]
    Transform m_TransParent;
    [SerializeField]
    Renderer m_RendererNumber;
    [SerializeField]
    FairyOperation m_Scene;
    [SerializeField]
    GameObject m_GoEffect;
    [SerializeField]
    Animation m_AniEffect;

    /// <summary>
    /// Pool of digit renderers; entries below m_UseCount are in use, and the rest wait hidden under
    /// m_TransParent.
    /// </summary>
    List<Renderer> m_RendererCache = null;
    AnimationState m_CurAniState = null;
    AnimationState m_EffectAniState = null;

    int m_UseCount = 0;
    int m_CurLevelId = 0;
    /// <summary>
    /// Speed at which one pass of the clip lasts m_Scene.AniPlayTime seconds.
    /// </summary>
    float m_NormalSpeed = 0;
    public int CurLevelId
    {
        get
        {
            return m_CurLevelId;
        }

        // Assigning redraws the digits and effect through RefreshLevel.
        set
        {
            m_CurLevelId = value;
            RefreshLevel();
        }
    }

    void Awake()
    {
        //先初始化animation和事件
        AnimationClip clip = animation.clip;
        if (null != clip)
        {
            m_CurAniState = animation[clip.name];
            if (null != m_CurAniState && null != m_Scene)
            {
                // Example: a 2-second clip with AniPlayTime 4 gives speed 0.5, so one pass takes 4
                // seconds.
                m_NormalSpeed = m_CurAniState.length / m_Scene.AniPlayTime;
                m_CurAniState.speed = m_NormalSpeed;
				AnimationEvent aniEvent = new AnimationEvent();
                aniEvent.functionName = "OnFirstFrame";
                aniEvent.messageOptions = SendMessageOptions.RequireReceiver;
                aniEvent.time = 0;
                // Events at the start and end of the clip drive level changes. RequireReceiver
                // means this object must handle OnFirstFrame and OnLastFrame. The clip is shared by
                // the level items, so each event is added once.
                if (!System.Array.Exists(clip.events, e => e.functionName == "OnFirstFrame"))
                {
                    clip.AddEvent(aniEvent);
                }
				
                aniEvent = new AnimationEvent();
                aniEvent.functionName = "OnLastFrame";
                aniEvent.messageOptions = SendMessageOptions.RequireReceiver;
                aniEvent.time = m_CurAniState.length;
                if (!System.Array.Exists(clip.events, e => e.functionName == "OnLastFrame"))
                {
                    clip.AddEvent(aniEvent);
                }
            }
            else
            {
                Debug.LogError("FairyLevelItem.Awake m_CurAniState or m_Scene can note be null,gameobject name:" + name);
            }
        }
        //获取爆炸动画
        if (null != m_AniEffect)
        {
            AnimationClip effectClip = m_AniEffect.clip;
            if (null != effectClip)
            {
                // Kept so RefreshLevel and RefreshEffect can set the effect's time and direction
                // before playing it.
                m_EffectAniState = m_AniEffect[effectClip.name];
            }
        }
    }

    /// <summary>
    /// 借助后端动画
    /// </summary>
    /// <param name="moveNext">级别上升</param>
    /// <param name="movePrev">级别下降</param>
    /// <param name="persent">级别内进度，0-1</param>
    public void SetProgress(bool moveNext, bool movePrev, float persent)
    {
        if (null != m_CurAniState)
        {
            // Freezes the clip and poses it: a level rise poses the new level at its start, a drop
            // poses the previous level at its end, otherwise the given 0-1 fraction; Play applies
            // the pose while speed stays 0.
            m_CurAniState.speed = 0;
            if (moveNext)
            {
                m_CurLevelId += 1;
                RefreshLevel();
                persent = 0;
            }
            else if (movePrev)
            {
                m_CurLevelId -= 1;
                RefreshLevel();
                persent = 1;
            }
            m_CurAniState.normalizedTime = persent;
            animation.Play();
        }
        else
        {
            Debug.LogError("FairyLevelItem.SetProgress m_CurAniState can note be null,go name:" + name);
        }
    }

    /// <summary>
    /// 获取当前级别进度 0-1
    /// </summary>
    /// <returns></returns>
    public float GetProgress()
    {
        // Reads the clip's normalized time directly; 0 is returned when the state is missing.
        float ret = 0;
        if (null != m_CurAniState)
        {
            ret = m_CurAniState.normalizedTime;
        }
        else
        {
            Debug.LogError("FairyLevelItem.GetProgress m_CurAniState can not be null");
        }
        return ret;
    }

    /// <summary>
    /// 播放当前级别剩余动画
    /// </summary>
    public void PlayRemainAni(float from, float speedScale)
    {
        if (null != m_CurAniState)
        {
            if (from == 0)
            {//进度为0时,等级数+1
                ++CurLevelId;
            }
            // speedScale multiplies the normal speed, e.g. 2 plays the remainder twice as fast; a
            // negative value plays backward toward OnFirstFrame.
            m_CurAniState.speed = m_NormalSpeed * speedScale;
            m_CurAniState.normalizedTime = from;
            animation.Play();
        }
        else
        {
            Debug.LogError("FairyLevelItem.PlayRemainAni m_CurAniState can not be null");
        }
    }

    /// <summary>
    /// 爆炸动画
    /// </summary>
    public void RefreshEffect()
    {
        if (null != m_GoEffect)
        {
            // Items that show the scene's current level activate the effect and run it at
            // normalized speed -1; other items play it forward only while it is still visible.
            if (m_CurLevelId != m_Scene.CurLevelId)
            {//之前级别
                if (m_GoEffect.activeSelf && null != m_AniEffect && null != m_EffectAniState)
                {//播放关闭动画
                    m_EffectAniState.normalizedSpeed = 1;                   
                    m_AniEffect.Play();                                 
                }               
            }
            else
            {//当前已完成级别              
                if (!m_GoEffect.activeSelf)
                {
                    m_GoEffect.SetActive(true);
                }               
                if (null != m_AniEffect && null != m_EffectAniState)
                {//播放开启动画                    
                    m_EffectAniState.normalizedSpeed = -1;                   
                    m_AniEffect.Play();
                }                
            }
        }
    }
	
    //动画epv,控制级数变化
    void OnFirstFrame(AnimationEvent aniEvent)
    {
        if (null != m_CurAniState)
        {
            // Only backward playback that reaches the start changes level: the item drops one
            // level, redraws, and resumes from the clip's end at forward speed.
            if (m_CurAniState.speed < 0)
            {
                --m_CurLevelId;
                RefreshLevel();
                m_CurAniState.speed = m_NormalSpeed;
                m_CurAniState.normalizedTime = 1;
            }
        }
        else
        {
            Debug.LogError("FairyLevelItem.OnFirstFrame m_CurAniState can not be null");
        }
    }
	
    void OnLastFrame(AnimationEvent aniEvent)
    {
        if (null != m_CurAniState)
        {
            // Forward playback that reaches the end is pinned at 1 and stopped before FinishAni
            // receives this item.
            if (m_CurAniState.speed > 0)
            {
                m_CurAniState.normalizedTime = 1;
                m_CurAniState.speed = 0;
                if (null != m_Scene)
                {
                    m_Scene.FinishAni(this);
                }
                else
                {
                    Debug.LogError("FairyLevelItem.OnLastFrame m_Scene can not be null");
                }
            }
        }
        else
        {
            Debug.LogError("FairyLevelItem.OnLastFrame m_CurAniState can not be null");
        }
    }

    /// <summary>
    /// 级别数
    /// </summary>
    void RefreshLevel()
    {
        // Every pooled digit is hidden first, so a level of 0 or below, a level above MaxLevelId,
        // or missing digit data leaves the row empty.
        ResetCache();
        if (m_CurLevelId > 0)
        {
            if (null != m_Scene)
            {               
                if (m_CurLevelId <= m_Scene.MaxLevelId)
                {
                    if(null != m_GoEffect)
                    {
                        // The effect is shown only on the item whose level equals the scene's
                        // current level; it is rewound to time 0 and played reversed.
                        m_GoEffect.SetActive(m_CurLevelId == m_Scene.CurLevelId);//设置特效
                        if (null != m_AniEffect)
                        {//播放级别数变化的爆炸动画
                            m_EffectAniState.normalizedTime = 0;
                            m_EffectAniState.normalizedSpeed = -1;//指定爆炸动画反向播放
                            m_AniEffect.Play();
                        }
                    }
                    
                    Vector2[] uvOffsetArr = m_Scene.NumUVOffsets;
                    float[] numWidth = m_Scene.NumWidths;
                    // One UV offset and one width are needed for each decimal digit 0-9.
                    if (null == uvOffsetArr || uvOffsetArr.Length < 10)
                    {
                        Debug.LogError("FairyLevelItem.SetValue uvOffsetArr.Length must be larger than 9");
                        return;
                    }
                    if (null == numWidth || numWidth.Length < 10)
                    {
                        Debug.LogError("FairyLevelItem.SetValue numWidth.Length must be larger than 9");
                        return;
                    }
                    //设置转盘
                    int curNum = 0;
                    float posX = 0;
                    Renderer rend = null;
                    List<Renderer> rendererList = new List<Renderer>();
                    List<float> posList = new List<float>();
                    int curLevelId = m_CurLevelId;
                    while (true)
                    {
                        // Digits are read least significant first and inserted at the front, so
                        // the lists end in reading order while posX gathers minus half the total
                        // width.
                        curNum = curLevelId % 10;
                        if (curNum < numWidth.Length && curNum < uvOffsetArr.Length)
                        {
                            rend = Occupy();
                            if (null != rend)
                            {
                                // Each digit selects its glyph by shifting the main texture offset
                                // on its own renderer's material.
                                rend.material.SetTextureOffset("_MainTex", uvOffsetArr[curNum]);                               
                                rendererList.Insert(0, rend);
                                posList.Insert(0, numWidth[curNum]);
                                posX -= numWidth[curNum] / 2;
                            }
                            else
                            {
                                Debug.LogError("FairyLevelItem.SetValue Occupy Fail");
                            }
                        }
                        curLevelId = curLevelId / 10;
                        if (curLevelId <= 0)
                        {
                            break;
                        }
                    }
                    // Lays the digits out left to right, each centered in its width. Example:
                    // level 12 with widths 20 for 1 and 30 for 2 starts at -25, puts 1 at -15 and
                    // 2 at 10, and the row spans -25 to 25.
                    for (int i = 0; i < rendererList.Count && i < posList.Count; ++i)
                    {
                        posX += posList[i] / 2;
                        rend = rendererList[i];
                        if (null != rend)
                        {
                            rend.transform.localPosition = posX * Vector3.right;
                        }
                        posX += posList[i] / 2;
                    }
                }
            }
            else
            {
                Debug.LogError("FairyLevelItem.SetLevel. m_Scene can not be null");
            }
        }
        else
        {
            Debug.LogWarning("FairyLevelItem.SetLevel. m_CurLevelId must larger than 0, m_CurLevelId:" + m_CurLevelId);
        }
    }

    void OnClick()
    {
        // Reports this item's level to the scene's click callback when one is set.
        if (null != m_Scene && null != m_Scene.OnClickLevel)
        {
            m_Scene.OnClickLevel(m_CurLevelId);
        }
    }

    /// <summary>
    /// 从缓存获取Renderer
    /// </summary>
    /// <returns></returns>
    Renderer Occupy()
    {
        Renderer rend = null;
        if (null == m_RendererCache)
        {
            m_RendererCache = new List<Renderer>();
        }
        // Pooled renderers below m_UseCount are handed out in order; past the pool end, a copy of
        // m_RendererNumber is made and added.
        if (m_UseCount < m_RendererCache.Count)
        {//使用缓存
            rend = m_RendererCache[m_UseCount];
            rend.gameObject.SetActive(true);
            ++m_UseCount;
        }
        else
        {//新实例化
            GameObject newObj = Instantiate(m_RendererNumber.gameObject) as GameObject;
            if (null != newObj)
            {
                rend = newObj.renderer;
                if (null != rend)
                {
                    ResetRender(rend, true);
                    m_RendererCache.Add(rend);
                    ++m_UseCount;
                }
                else
                {
                    // A copy without a renderer is destroyed and null is returned, which
                    // RefreshLevel logs as an occupy failure.
                    Destroy(newObj);
                }
            }
            else
            {
                Debug.LogError("FairyLevelItem.Occupy. Instantiate m_RendererNumber fail");
            }
        }
        return rend;
    }

    /// <summary>
    /// 重置缓存
    /// </summary>
    void ResetCache()
    {
        // Hides each renderer in use and resets m_UseCount; the objects stay in the pool for
        // Occupy to reuse.
        for (int i = 0; i < m_UseCount; ++i)
        {
            ResetRender(m_RendererCache[i], false);
        }
        m_UseCount = 0;
    }

    /// <summary>
    /// 重置renderer
    /// </summary>
    /// <param name="rend"></param>
    /// <param name="needShow"></param>
    void ResetRender(Renderer rend, bool needShow)
    {
        if (null != rend)
        {
            // Reparents under m_TransParent with an identity local transform and the parent's
            // layer, so digits are culled by cameras the same way as their parent.
            rend.transform.parent = m_TransParent;
            rend.transform.localPosition = Vector3.zero;
            rend.transform.localRotation = Quaternion.identity;
            rend.transform.localScale = Vector3.one;
            rend.gameObject.layer = m_TransParent.gameObject.layer;
            rend.gameObject.SetActive(needShow);
        }
    }
}
