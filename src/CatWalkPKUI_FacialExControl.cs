/*
 * Shows emote sprites over the left or right cat-walk player, one at a time per role. Clicks on an
 * emote button enqueue the emote ID under the main player's role ID, and PlayFacialAni starts the
 * next queued ID for a role unless that role already has a sprite showing. Sprites come from a
 * pool of inactive objects or are cloned from a prefab. When a sprite's alpha tween finishes,
 * OnTweenAlphaFinish returns it to the pool and plays that role's next queued emote.
 * m_CatWalkScene supplies the players and the world camera and must be found in Start before
 * anything can play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.CatWalk;

	public class CatWalkPKUI_FacialExControl : MonoBehaviour
{
    [SerializeField] private UISprite m_prePicFacialEx = null;
    [SerializeField] private Camera m_UICamera = null;
    /// <summary>
    /// Pending emote IDs per role ID, played in first-in-first-out order.
    /// </summary>
    private Dictionary<uint, Queue<byte>> m_dicRoleFacial = new Dictionary<uint, Queue<byte>>();
    /// <summary>
    /// Role IDs that have an emote on screen, with their sprite; a role stays here until its tween
    /// finishes, which blocks further plays for it.
    /// </summary>
    private Dictionary<uint, UISprite> m_dicShowing = new Dictionary<uint, UISprite>();
    /// <summary>
    /// Inactive sprite objects kept for reuse instead of being destroyed.
    /// </summary>
    private Queue<GameObject> m_queueFree = new Queue<GameObject>();
    CatWalkScene m_CatWalkScene = null;

    #region Unity标准接口
    private void Start()
    {
        // If either lookup fails, m_CatWalkScene stays null and PlayFacialAni returns early, so
        // queued emotes are kept but never shown.
        if (CSceneBehaviour.Current != null)
        {
            CatWalkScene gtCatWalkScene = CSceneBehaviour.Current.gameObject.GetComponent<CatWalkScene>();
            if (gtCatWalkScene != null)
            {
                m_CatWalkScene = gtCatWalkScene;
            }
            else
            {
                Debug.LogError("CatWalkPKUI_FacialExControl Start,gtCatWalkScene can not be null.");
            }
        }
        else
        {
            Debug.LogError("CatWalkPKUI_FacialExControl Start,CSceneBehaviour.Current can not be null.");
        }
    }
    #endregion

    #region 表情动画结束
    private void OnTweenAlphaFinish(UITweener uiTween)
    {
        // Relies on PlayFacialAni having named the sprite object with the decimal role ID; any
        // other name makes the conversion throw.
        uint roleID = System.Convert.ToUInt32(uiTween.gameObject.name);
        // This must come before PlayFacialAni, whose showing check would otherwise stop the role's
        // next emote from starting.
        m_dicShowing.Remove(roleID);
        FreeFacial(uiTween.gameObject);
        PlayFacialAni(roleID);
    }
    #endregion

    #region 表情ID
    public void ClickFacialEx(byte nID)
    {
        if (!m_dicRoleFacial.ContainsKey(CommonLogicData.MainPlayerID))
        {
            m_dicRoleFacial.Add(CommonLogicData.MainPlayerID, new Queue<byte>());
        }
        // Emotes queue up behind one that is still playing, e.g. two quick clicks show one emote
        // after the other.
        m_dicRoleFacial[CommonLogicData.MainPlayerID].Enqueue(nID);
        PlayFacialAni(CommonLogicData.MainPlayerID);
    }
    #endregion

    #region 协议和播放
    private void OnMsgShowFacialEx(GameMsgBase msg)
    {
        if (m_CatWalkScene == null)
        {
            UnityEngine.Debug.LogError("CatWalkPKUI_FacialExControl OnMsgShowFacialEx,m_CatWalkScene can not be null.");
            return;
        }

        uint nRoleID = 0;
        if (!m_dicRoleFacial.ContainsKey(nRoleID))
        {
            m_dicRoleFacial.Add(nRoleID, new Queue<byte>());
        }
        byte facialID = 0;
        m_dicRoleFacial[nRoleID].Enqueue(facialID);
        PlayFacialAni(nRoleID);
    }

    private void PlayFacialAni(uint nRoleID)
    {
        if (m_CatWalkScene == null)
        {
            Debug.Log("CatWalkPKUI_FacialExControl PlayFacial,m_CatWalkScene can not be null.");
            return;
        }

        // Leaving now also keeps the Add at the end of this method from throwing on a duplicate
        // key.
        if (m_dicShowing.ContainsKey(nRoleID))
        {
            return;
        }
        
        if (m_dicRoleFacial.ContainsKey(nRoleID) && m_dicRoleFacial[nRoleID].Count > 0)
        {
            // The ID is dequeued before the player lookup, so a role that is neither the left nor
            // the right player loses the ID and an error is logged.
            byte nID = m_dicRoleFacial[nRoleID].Dequeue();

            PlayerBase Player = null;
            if ( nRoleID == CatWalkBattleData.LeftPlayerID )
            {
                Player = m_CatWalkScene.LeftPlayer;
            }
            else if( nRoleID == CatWalkBattleData.RightPlayerID)
            {
                Player = m_CatWalkScene.RightPlayer;
            }

            if (Player != null)
            {
                UISprite gtSprite = GetEmptyFacial();
                if (gtSprite != null)
                {
                    // Two-digit sprite names, e.g. ID 3 gives "titai_bq_03" and ID 12 gives
                    // "titai_bq_12".
                    gtSprite.spriteName = "titai_bq_" + nID.ToString("00");
                    gtSprite.MakePixelPerfect();
                    // OnTweenAlphaFinish reads the role ID back from this name.
                    gtSprite.name = nRoleID.ToString();
                    // The player's world position is projected to the screen by the scene camera,
                    // then back into the UI camera's world space. The sprite keeps its own z so
                    // its depth in the UI does not change.
                    Vector3 gp = m_CatWalkScene.MainCamera.WorldToScreenPoint(Player.cachedTransform.position);
                    Vector3 ui = m_UICamera.ScreenToWorldPoint(gp);
                    ui.z = gtSprite.cachedTransform.position.z;
                    gtSprite.cachedTransform.position = ui;   // 设置坐标

                    TweenAlpha tween = gtSprite.GetComponent<TweenAlpha>();
                    if (tween != null)
                    {
                        // Reset rewinds a reused sprite's tween before it is played again.
                        tween.Reset();
                        tween.Play(true);
                    }
                    else
                    {
                        Debug.LogWarning("CatWalkPKUI_FacialExControl PlayFacial, TweenAlpha is null.");
                    }
                    gtSprite.gameObject.SetActive(true);
                    m_dicShowing.Add(nRoleID, gtSprite);
                }
                else
                {
                    Debug.LogError("CatWalkPKUI_FacialExControl PlayFacial, gtSprite can not be null.");
                }            
            }
            else
            {
                Debug.LogError("CatWalkPKUI_FacialExControl PlayFacial, PlayerBase can not be null.");
            }
        }
    }
    #endregion
    #region 其它

    private UISprite GetEmptyFacial()
    {
        GameObject objFacial = null;
        if (m_queueFree.Count == 0)
        {
            // New clones are parented under this object and have their tween's finish callback
            // wired here by method name. Pooled objects keep this wiring from when they were
            // created.
            objFacial = GameObject.Instantiate(m_prePicFacialEx.gameObject) as GameObject;
            if (objFacial != null)
            {
                objFacial.transform.parent = this.transform;
                TweenAlpha gtTween = objFacial.GetComponent<TweenAlpha>();
                gtTween.eventReceiver = this.gameObject;
                gtTween.callWhenFinished = "OnTweenAlphaFinish";
            }
        }
        else
        {
            objFacial = m_queueFree.Dequeue();
        }

        UISprite gtSprite = objFacial.GetComponent<UISprite>();
        gtSprite.MakePixelPerfect();
        return gtSprite;
    }

    private void FreeFacial(GameObject objSprite)
    {
        // The object keeps its role-ID name; the next PlayFacialAni that uses it overwrites the
        // name.
        objSprite.SetActive(false);
        m_queueFree.Enqueue(objSprite);
    }

    /// <summary>
    /// Destroys both the sprites on screen and the pooled ones, and clears the showing map, so a
    /// later play clones fresh objects from the prefab.
    /// </summary>
    private void ReleaseAllFacialEx()
    {
        foreach (KeyValuePair<uint, UISprite> pair in m_dicShowing)
        {
            if (pair.Value != null)
            {
                UnityEngine.Object.DestroyObject(pair.Value.gameObject);
            }
        }
        m_dicShowing.Clear();

        while (true)
        {
            if (m_queueFree.Count == 0)
            {
                return;
            }

            GameObject objSprite = m_queueFree.Dequeue();
            if (objSprite != null)
            {
               UnityEngine.Object.DestroyObject(objSprite);
            }
        }
    }
    #endregion
}
