/*
 * Exposes three inspector-assigned UI assets through static getters that read the most recently
 * awakened instance, which is kept across scene loads. Each getter returns null while no instance
 * is alive.
 */
using UnityEngine;

public class CommonUI : MonoBehaviour
{
    static CommonUI mInstance = null;

    [SerializeField]
    PlayerTitle m_PlayerTitle;

    [SerializeField]
    ChatBubble m_ChatBubble;

    [SerializeField]
    UIAtlas m_AtlasCommonUIPic;

    void Awake()
    {
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        // Clearing the reference here makes the getters return null instead of reading fields of a
        // destroyed object.
        mInstance = null;
    }

    public static UIAtlas AtlasCommonUIPic
    {
        get
        {
            if (mInstance != null)
            {
                return mInstance.m_AtlasCommonUIPic;
            }
            return null;
        }
    }

    public static PlayerTitle PlayerTitle
    {
        get
        {
            if(mInstance != null)
            {
                return mInstance.m_PlayerTitle;
            }
            return null;
        }
    }

    public static ChatBubble ChatBubble
    {
        get
        {
            if (mInstance != null)
            {
                return mInstance.m_ChatBubble;
            }
            return null;
        }
    }
}
