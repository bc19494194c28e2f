/*
 * Plays a flip-book animation on a UISprite by cycling through each atlas sprite whose name starts
 * with m_Prefix, at m_FPS frames per second. Start builds the sorted frame list once and turns
 * playback on, and Update then advances frames from accumulated time.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimationEx : MonoBehaviour
{
    [SerializeField]
    private UISprite m_SprAni;
    [SerializeField]
    private string m_Prefix;
    [SerializeField]
    private int m_FPS = 1;
    [SerializeField]
    private bool m_Loop = true;
    [SerializeField]
    private bool m_RandomStart;

    private List<string> m_AniNameList;
    private float mDelta = 0f;
    private bool m_Active = false;
    private int m_Index = 0;

    void Start()
    {
        m_Active = true;
        RebuildSpriteList();
    }

    void Update()
    {
        if (m_Active && m_FPS > 0 && m_SprAni != null && m_AniNameList != null)
        {
            // At most one frame advances per Update and the surplus carries over: at 10 FPS the
            // step is 0.1, so an accumulated 0.12 shows the next frame and keeps 0.02.
            mDelta += Time.deltaTime;
            float mInc = 1f / m_FPS;

            if (mInc < mDelta)
            {
                mDelta = (mInc > 0f) ? mDelta - mInc : 0f;

                // Wrapping shows frame 0 again; without m_Loop, playback then stops on it.
                if (++m_Index >= m_AniNameList.Count)
                {
                    m_Index = 0;
                    m_Active = m_Loop;
                }

                m_SprAni.spriteName = m_AniNameList[m_Index];
                m_SprAni.MakePixelPerfect();
            }
        }
    }

    private void RebuildSpriteList()
    {
        // If any of these is missing, the list stays null and Update never animates.
        if (m_SprAni != null && m_SprAni.atlas != null && !string.IsNullOrEmpty(m_Prefix))
        {
            if (m_AniNameList == null)
            {
                m_AniNameList = new List<string>();
            }

            m_AniNameList.Clear();

            List<UIAtlas.Sprite> spriteList = m_SprAni.atlas.spriteList;

            UIAtlas.Sprite uiSprite;
            for (int i = 0, max = spriteList.Count; i < max; ++i)
            {
                uiSprite = spriteList[i];
                if (uiSprite.name.StartsWith(m_Prefix))
                {
                    m_AniNameList.Add(uiSprite.name);
                }
            }

            // Names sort as strings, so unpadded numbers put 10 before 2; Random.Range excludes
            // the count, so the start index stays in range.
            m_AniNameList.Sort();
            if (m_RandomStart)
            {
                m_Index = Random.Range(0, m_AniNameList.Count);
            }
        }
    }
}
