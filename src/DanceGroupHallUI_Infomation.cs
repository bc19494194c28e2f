/*
 * Shows the detail window for one dance group, which is passed in as the window's ExData.
 * OnShowWnd stores the info and fills the labels. It also starts the async logo load, with the
 * loading image staying up until LoadIconFinish runs. It then starts a coroutine that loads the
 * group's effect and places it just off the logo. The apply and cancel buttons send join or
 * cancel-join requests for the group and then hide the window. OnHideWnd destroys the loaded
 * effect, and OnClickCloseBtn releases the logo texture before closing.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.GeneEffect;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using UnityEngine;

public class DanceGroupHallUI_Infomation : UIWnd
{
    [SerializeField]
    private UITexture m_DanceGroupLogo;
    [SerializeField]
    private GameObject m_LoadingTexture;
    [SerializeField]
    private UILabel m_DanceGroupId;
    [SerializeField]
    private UILabel m_DanceGroupName;
    [SerializeField]
    private UILabel m_DanceGroupLev;
    [SerializeField]
    private UILabel m_DanceGroupDate;
    [SerializeField]
    private UILabel m_LeaderName;
    [SerializeField]
    private UILabel m_MemberCount;
    [SerializeField]
    private UILabel m_DanceGroupIntro;
    [SerializeField]
    private UIImageButton m_ApplyBtn;
    [SerializeField]
    private UIImageButton m_CancleBtn;
    [SerializeField]
    private UILabel m_ApplyLabel;
    [SerializeField]
    private UILabel m_CancelLabel;
    [SerializeField]
    private UIDraggablePanel mDragPanel;

    [SerializeField]
    private Color32 m_EnableColor = Color.white;
    [SerializeField]
    private Color32 m_DisableColor = Color.white;

    /// <summary>
    /// Group shown by the window; it is set from ExData and read by the labels and by every button
    /// handler.
    /// </summary>
    private DanceGroupInfo m_DanceGroupInfo;
    /// <summary>
    /// Effect holder built in SetDanceGroupInfo and destroyed by OnHideWnd through
    /// UnloadEffectSync.
    /// </summary>
    private EffectElemTuanhui m_effectBase;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_dancegroupinfo; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Without ExData the labels and stored info from the previous showing stay as they were.
        if (wndData != null && wndData.ExData != null)
        {
            m_DanceGroupInfo = (DanceGroupInfo)wndData.ExData;
            SetDanceGroupInfo();
        }
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        UnloadEffectSync(m_effectBase);
        base.OnHideWnd();
    }

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    private void LoadIconFinish(string strIcon)
    {
        Texture texture = IconLoader.GetTexture(strIcon);
        if (texture != null)
        {
            m_DanceGroupLogo.mainTexture = texture;
        }
        else
        {
            Debug.LogError("DanceGroupHallUI_Infomation LoadIconFinish,there is no texture: " + strIcon);
        }
        EnableLoadingTexture(false);
    }

    private void SetDanceGroupInfo()
    {
        if (m_DanceGroupInfo == null)
        {
            Debug.Log("Set Dance Group Info Error: info is null");
            return;
        }

        EnableLoadingTexture(true);
        IconLoader.LoadTextureAsync("t_tuan_" + m_DanceGroupInfo.m_nGroupLogoID.ToString(), LoadIconFinish);

        m_DanceGroupId.text = m_DanceGroupInfo.m_nGroupID.ToString();
        m_DanceGroupName.text = m_DanceGroupInfo.m_strGroupName;
        m_DanceGroupLev.text = "Lv " + m_DanceGroupInfo.m_nGroupLevel.ToString();
        // m_strCreateDate holds a value counted from 1970; it is converted to a date and shown as
        // yyyy-MM-dd.
        m_DanceGroupDate.text = CommonFunc.GetDateTimeByInt32From1970((int)m_DanceGroupInfo.m_strCreateDate).ToString("yyyy-MM-dd");

        m_LeaderName.text = m_DanceGroupInfo.m_strLeaderRoleName;
        // A non-VIP leader is coloured as VIP level 0, whatever m_nLeaderVIPLevel holds.
        ushort vipLev = 0;
        if (m_DanceGroupInfo.m_bLeaderIsVIP)
        {
            vipLev = m_DanceGroupInfo.m_nLeaderVIPLevel;
        }
        m_LeaderName.color = PrideLor.Client.Logic.VIP.VIPData.GetVIPNameColor(vipLev);
        m_MemberCount.text = m_DanceGroupInfo.m_nMemberCount.ToString() + "/"
            + m_DanceGroupInfo.m_nMaxMemberCount.ToString();
        m_DanceGroupIntro.text = m_DanceGroupInfo.m_strGroupIntro;

        // Three cases. A player already in a group sees only a disabled Apply button. A player
        // with a pending request to this group sees the enabled Cancel button. Anyone else sees
        // the enabled Apply button.
        if (MyDanceGroupData.HasDanceGroup)
        {
            m_ApplyBtn.gameObject.SetActive(true);
            m_CancleBtn.gameObject.SetActive(false);
            m_ApplyBtn.isEnabled = false;
            m_CancleBtn.isEnabled = false;

            m_ApplyLabel.effectColor = m_DisableColor;
            m_CancelLabel.effectColor = m_DisableColor;
        }
        else if (m_DanceGroupInfo.m_bHaveRequest)
        {

            m_ApplyBtn.gameObject.SetActive(false);
            m_CancleBtn.gameObject.SetActive(true);
            m_ApplyBtn.isEnabled = true;
            m_CancleBtn.isEnabled = true;
            m_ApplyLabel.effectColor = m_EnableColor;
            m_CancelLabel.effectColor = m_EnableColor;
        }
        else
        {
            m_ApplyBtn.gameObject.SetActive(true);
            m_CancleBtn.gameObject.SetActive(false);
            m_ApplyBtn.isEnabled = true;
            m_CancleBtn.isEnabled = true;
            m_ApplyLabel.effectColor = m_EnableColor;
            m_CancelLabel.effectColor = m_EnableColor;
        }

        m_effectBase = new EffectElemTuanhui();
        m_effectBase.tf = m_DanceGroupLogo.cachedTransform;
        // The effect position is the logo's position moved 0.1 units along negative z;
        // _LoadEffectAsync places the instance there under the logo's parent.
        m_effectBase.Pos = m_effectBase.tf.position + new Vector3(0.0f, 0.0f, -0.1f);
        // Passing true keeps the global loading indicator up until the effect load finishes.
        StartCoroutine(LoadEffectPartAsyn(m_effectBase, m_DanceGroupInfo.m_nEffectID, true));
        mDragPanel.ResetPosition();
    }

    private void OnClickApplyBtn()
    {
        GameMsg_C2S_RequestEnterDanceGroup msg = new GameMsg_C2S_RequestEnterDanceGroup();
        if (m_DanceGroupInfo != null)
        {
            msg.m_nGroupID = m_DanceGroupInfo.m_nGroupID;
        }
        NetworkMgr.SendMsg(msg);

        // Broadcasts the QuestFunction event with value 18, with no listener required.
        Messenger<uint>.Broadcast("QuestFunction", 18u, MessengerMode.DONT_REQUIRE_LISTENER);
        UIMgr.HideUI(UIID);
    }

    private void OnClickCancleBtn()
    {
        GameMsg_C2S_CancelRequestEnterDanceGroup msg = new GameMsg_C2S_CancelRequestEnterDanceGroup();
        if (m_DanceGroupInfo != null)
        {
            msg.m_nGroupID = m_DanceGroupInfo.m_nGroupID;
        }
        NetworkMgr.SendMsg(msg);
        UIMgr.HideUI(UIID);
    }

    private void OnClickCloseBtn()
    {
        // Uses the same icon name and callback as the load in SetDanceGroupInfo, so the two must
        // change together.
        IconLoader.ReleaseTexture("t_tuan_" + m_DanceGroupInfo.m_nGroupLogoID.ToString(), LoadIconFinish);
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// Looks up the effect name by id, then advances the inner loader one step per frame. With no
    /// matching effect info nothing is loaded, but the loading indicator is still shown and hidden.
    /// </summary>
    public IEnumerator LoadEffectPartAsyn(EffectBase effectBase, int nEffectId, bool bShowLoading)
    {
        if (bShowLoading)
        {
            LoadingMgr.ShowLoading(true);
        }
        CTuanhuiEffectInfo effectInfo = EffectInfoMgr.GetTuanhuiEffectInfoById((ushort)nEffectId);
        if (effectInfo != null)
        {
            effectBase.EffectName = effectInfo.m_name;
            IEnumerator itor = _LoadEffectAsync(effectBase);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        if (bShowLoading)
        {
            LoadingMgr.ShowLoading(false);
        }
    }

    private IEnumerator _LoadEffectAsync(EffectBase effectBase)
    {
        // A holder without an effect name loads nothing and creates no instance.
        if (string.IsNullOrEmpty(effectBase.EffectName))
        {
            yield break;
        }
        IEnumerator itor = EffectLoader.LoadEffectSync(effectBase.EffectName);
        while (itor.MoveNext())
        {
            yield return null;
        }
        GameObject effectAsset = EffectLoader.GetEffectSource(effectBase.EffectName);
        if (effectAsset != null)
        {
            effectBase.EffectMain = (GameObject)GameObject.Instantiate(effectAsset);
            // The instance is parented to the logo's parent rather than the logo itself, placed at
            // the precomputed Pos, rescaled with GetRootScale and moved onto the UI layer.
            effectBase.EffectMain.transform.parent = ((EffectElemTuanhui)effectBase).tf.parent;
            effectBase.EffectMain.transform.position = ((EffectElemTuanhui)effectBase).Pos;
            Vector3 scale = Vector3.one;
            scale = CommonFunc.GetRootScale(effectBase.EffectMain.gameObject);
            effectBase.EffectMain.transform.localScale = scale;
            CommonFunc.SetLayer(effectBase.EffectMain, GameLayer.UI, true, GameLayer.NONE);
        }
    }

    /// <summary>
    /// Destroys the instance and releases the effect asset only when an instance exists. EffectMain
    /// is cleared first, so a second call finds nothing to destroy.
    /// </summary>
    public void UnloadEffectSync(EffectBase effectBase)
    {
        if (effectBase == null)
        {
            return;
        }
        if (string.IsNullOrEmpty(effectBase.EffectName))
        {
            effectBase = null;
            return;
        }
        GameObject _mEffect = effectBase.EffectMain;
        if (_mEffect != null)
        {
            effectBase.EffectMain = null;
            GameObject.Destroy(_mEffect);
            EffectLoader.ReleaseEffect(effectBase.EffectName, null);
        }
        effectBase = null;
    }
}
