/*
 * Fills the dance-group page from MyDanceGroupData.m_MyGroupInfo with labels, a badge texture
 * loaded asynchronously under the key "t_tuan_" plus the badge number, and a badge effect built by
 * a coroutine. m_nEffectType remembers the effect that finished loading, so initialising again
 * with the same effect id keeps the existing instance. m_bEffectLoading records that the global
 * loading indicator is on, so an interrupted load turns it off once. ClearDanceGroupInfo releases
 * the texture, stops the coroutine, destroys the effect and resets the cached fields.
 */
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Loading;

using System.Collections;
using PrideLor.Client.Data.GeneEffect;
using static PrideLor.Client.Data.StaticData;
using UnityEngine;

public class PersonalBoard_DanceGroupInfo : MonoBehaviour
{
    #region 编辑器参数
    //舞团界面的父面板
    [SerializeField]
    private PersonalBoard_BoardControl m_BoardControl;

    [SerializeField]
    private UITexture m_SpriteBadge;
    [SerializeField]
    private GameObject m_LoadingTexture;

    //舞团编号
    [SerializeField]
    private UILabel m_LabelGroupId;

    //舞团名称
    [SerializeField]
    private UILabel m_LabelGroupName;

    //舞团成立日
    [SerializeField]
    private UILabel m_LabelGroupDate;

    //我的职位
    [SerializeField]
    private UILabel m_LabelMyPosition;

    //等级
    [SerializeField]
    private UILabel m_LabelGroupLevel;

    //人数
    [SerializeField]
    private UILabel m_LabelMemberCount;

    //团长简介
    [SerializeField]
    private UILabel m_LabelGroupIntro;
    #endregion

    /// <summary>
    /// Non-null only between InitDanceGroupInfo and ClearDanceGroupInfo; RefreshProfile reads it.
    /// </summary>
    private MyDanceGroupInfo m_DanceGroupInfo;

    // 舞团特效
    private EffectElemTuanhui m_EffectBase;
    // 舞团特效类型
    private ushort m_nEffectType = 0;
    // 特效加载中是否显示了加载提示
    private bool m_bEffectLoading = false;



    /// <summary>
    /// 初始化舞团信息
    /// </summary>
    public void InitDanceGroupInfo()
    {
        // If either condition fails, the panel keeps whatever it showed before.
        if (MyDanceGroupData.HasDanceGroup && MyDanceGroupData.m_MyGroupInfo != null)
        {
            m_DanceGroupInfo = MyDanceGroupData.m_MyGroupInfo;

            SetDanceGroupInfo();
        }
    }

    /// <summary>
    /// 清除舞团信息
    /// </summary>
    public void ClearDanceGroupInfo()
    {
        if (m_DanceGroupInfo != null)
        {
            // Released with the same key and callback used when loading in SetDanceGroupInfo.
            IconLoader.ReleaseTexture("t_tuan_" + m_DanceGroupInfo.m_nBadge.ToString(), LoadIconFinish);
        }

        // Stopping the coroutine skips its own closing step, so the flag is used to switch the
        // loading indicator off here instead.
        StopAllCoroutines();
        if (m_bEffectLoading)
        {
            m_bEffectLoading = false;
            LoadingMgr.ShowLoading(false);
        }
        UnloadEffectSync(m_EffectBase);

        m_DanceGroupInfo = null;
        m_nEffectType = 0;
    }

    /// <summary>
    /// 刷新舞团简介
    /// </summary>
    public void RefreshProfile()
    {
        // Reads the profile again from the cached object, so the label shows any change made to
        // that object since init.
        m_LabelGroupIntro.text = m_DanceGroupInfo.m_strProfile;
    }

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    private void LoadIconFinish(string strIcon)
    {
        // Runs when the async load ends; the loading texture is hidden whether or not the icon was
        // found.
        var texture = IconLoader.GetTexture(strIcon);
        if (texture != null)
        {
            m_SpriteBadge.mainTexture = texture;
        }
        else
        {
            Debug.LogError("PersonalBoard_DanceGroupInfo LoadIconFinish, there is no icon; " + strIcon);
        }
        EnableLoadingTexture(false);
    }

    private void SetDanceGroupInfo()
    {
        EnableLoadingTexture(true);
        IconLoader.LoadTextureAsync("t_tuan_" + m_DanceGroupInfo.m_nBadge.ToString(), LoadIconFinish);
        m_LabelGroupId.text = m_DanceGroupInfo.m_nGroupID.ToString();
        m_LabelGroupName.text = m_DanceGroupInfo.m_strGroupName;
        // The creation time is read as seconds since 1970 and shown as yyyy-MM-dd.
        m_LabelGroupDate.text = CommonFunc.GetDateTimeByInt32From1970((int)m_DanceGroupInfo.m_nCreateTime).ToString("yyyy-MM-dd");
        m_LabelMyPosition.text = MyDanceGroupData.GetPositionTitle(MyDanceGroupData.m_MyPosition);
        m_LabelGroupLevel.text = "Lv " + m_DanceGroupInfo.m_nLevel.ToString();
        // Shown as current count over maximum, for example 12 members with a maximum of 30 gives
        // "12/30".
        m_LabelMemberCount.text = MyDanceGroupData.GetMemberCount().ToString() + "/" + m_DanceGroupInfo.m_nMaxMemberCount.ToString();
        m_LabelGroupIntro.text = m_DanceGroupInfo.m_strProfile;

        // The effect is reloaded when none has finished loading (0) or the id changed. For
        // example, a stored 5 with a new 5 keeps the effect, while 5 then 7 rebuilds it. The
        // stored id is written only after a successful lookup, so a failed one is tried again on
        // the next init.
        if (m_nEffectType == 0 || m_nEffectType != m_DanceGroupInfo.m_nEffect)
        {
            StopAllCoroutines();
            if (m_bEffectLoading)
            {
                m_bEffectLoading = false;
                LoadingMgr.ShowLoading(false);
            }
            UnloadEffectSync(m_EffectBase);
            m_EffectBase = new EffectElemTuanhui();
            m_EffectBase.tf = m_SpriteBadge.transform;
            // The effect position is the badge's world position moved by -0.1 on z.
            m_EffectBase.Pos = m_EffectBase.tf.position + new Vector3(0f, 0f, -0.1f);
            StartCoroutine(LoadEffectPartAsyn(m_EffectBase, m_DanceGroupInfo.m_nEffect));
        }
    }

    // 异步加载特效
    private IEnumerator LoadEffectPartAsyn(EffectBase effectBase, ushort effectId)
    {
        // The indicator stays on for the whole load and is turned off at the end whether or not
        // the effect info was found.
        LoadingMgr.ShowLoading(true);
        m_bEffectLoading = true;

        CTuanhuiEffectInfo tempEffectInfo = PrideLor.Client.Data.StaticData.EffectInfoMgr.GetTuanhuiEffectInfoById(effectId);
        if (tempEffectInfo != null)
        {
            effectBase.EffectName = tempEffectInfo.m_name;

            IEnumerator itor = _LoadEffectAsync(effectBase);
            // Steps the nested iterator by hand, yielding one frame per step and discarding its
            // yielded values.
            while (itor.MoveNext())
            {
                yield return null;
            }
            m_nEffectType = effectId;
        }

        m_bEffectLoading = false;
        LoadingMgr.ShowLoading(false);
    }

    // 异步加载特效
    private IEnumerator _LoadEffectAsync(EffectBase effectBase)
    {
        if (!string.IsNullOrEmpty(effectBase.EffectName))
        {
            //------异步下载特效资源--------
            IEnumerator itor = EffectLoader.LoadEffectSync(effectBase.EffectName);

            while (itor.MoveNext())
            {
                yield return null;
            }
            // After the load, the source is fetched by name, instantiated under the badge's parent
            // at the stored position, given the root scale and put on the UI layer.
            GameObject tempEffectAssect = EffectLoader.GetEffectSource(effectBase.EffectName);

            if (tempEffectAssect != null)
            {
                effectBase.EffectMain = (GameObject)Instantiate(tempEffectAssect);
                EffectElemTuanhui ele = effectBase as EffectElemTuanhui;
                effectBase.EffectMain.transform.parent = ele.tf.parent;
                effectBase.EffectMain.transform.position = ele.Pos;

                Vector3 tempScale = Vector3.one;
                tempScale = CommonFunc.GetRootScale(effectBase.EffectMain.gameObject);
                effectBase.EffectMain.transform.localScale = tempScale;
                CommonFunc.SetLayer(effectBase.EffectMain, GameLayer.UI, true, GameLayer.NONE);
                //--------下载完成-----------
            }
        }
    }
    // 卸载特效
    private void UnloadEffectSync(EffectBase effectBase)
    {
        // The instance is destroyed and the effect released by name only when an instance exists.
        if (effectBase != null)
        {
            if (!string.IsNullOrEmpty(effectBase.EffectName))
            {
                GameObject tempObject = effectBase.EffectMain;

                if (tempObject != null)
                {
                    effectBase.EffectMain = null;
                    Object.Destroy(tempObject);
                    EffectLoader.ReleaseEffect(effectBase.EffectName, null);
                }
            }
            effectBase = null;
        }
    }


    #region 私有操作响应
    // 跳转舞团信息界面
    private void OnClickDanceGroupBtn()
    {
        GlobalFunc.SendUmengEventName("wutuan_myparty_info");
        // The board is hidden before the my-dance-group UI opens, with the board's BelongUIID
        // passed along.
        if (MyDanceGroupData.HasDanceGroup)
        {
            m_BoardControl.HideBoard();
            UIMgr.ShowUISync(UIFlag.ui_mydancegroup, m_BoardControl.BelongUIID, null);
        }
    }


    #endregion
}
