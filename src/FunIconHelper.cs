/*
 * Maps each unlockable game feature to a sprite name, through one shared instance that is created
 * on first access. Init fills the table, and lookups made before Init return empty strings.
 * GetFunIconSpriteName logs a message and returns an empty string for any feature that has no
 * entry, and that includes NONE and MAX.
 */
using System.Collections.Generic;
using UnityEngine;

public class FunIconHelper 
{

    public enum UnlockGameFun : byte
    {
        NONE = 0
        , ACTIVITY
        , WELFARE
        , MAGIC_ARRAY
        , VIP
        , STAR_SHOW
        , MAGIC_BOOK
        , AMUSEMENT_HALL
        , MALL
        , DANCE_GROUP_HALL
        , MAX
    }

    private Dictionary<UnlockGameFun, string> m_DicKey2Atlas = new Dictionary<UnlockGameFun, string>();
    /// <summary>
    /// Created lazily by Instance and kept for the rest of the program's life.
    /// </summary>
    private static FunIconHelper m_this = null;
    public static FunIconHelper Instance
    {
        get
        {
            if (m_this == null)
            {
                m_this = new FunIconHelper();
            }
            return m_this;
        }
    }

    /// <summary>
    /// Entries are assigned by index, so calling Init again overwrites the same keys instead of
    /// throwing on duplicates.
    /// </summary>
    public void Init()
    {
        m_DicKey2Atlas[UnlockGameFun.ACTIVITY] = "sjdt_lianwuhuodong01";
        m_DicKey2Atlas[UnlockGameFun.WELFARE] = "sjdt_fuli01";
        m_DicKey2Atlas[UnlockGameFun.MAGIC_ARRAY] = "sjdt_xinyunmofa01";
        m_DicKey2Atlas[UnlockGameFun.VIP] = "sjdt_vip";
        m_DicKey2Atlas[UnlockGameFun.STAR_SHOW] = "sjdt_mingxingxiuchang01";
        m_DicKey2Atlas[UnlockGameFun.MAGIC_BOOK] = "guangchang";
        m_DicKey2Atlas[UnlockGameFun.AMUSEMENT_HALL] = "sj_shikong";
        m_DicKey2Atlas[UnlockGameFun.MALL] = "shangcheng";
        m_DicKey2Atlas[UnlockGameFun.DANCE_GROUP_HALL] = "wutuan";
    }

    public string GetFunIconSpriteName(UnlockGameFun eFun)
    {
        if (m_DicKey2Atlas.ContainsKey(eFun) == false)
        {
            Debug.Log("[Info] Fun Icon InfoList No Key = " + eFun);
            return string.Empty;
        }
        return m_DicKey2Atlas[eFun];
    }
    
}
