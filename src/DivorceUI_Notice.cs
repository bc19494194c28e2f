/*
 * Controls the divorce notice panel through four Messenger events, registered in Awake and removed
 * in OnDestroy. The panel is shown only while DivorceData.m_DivorceState is not EDCS_Normal. It
 * can be moved onto a given transform and later returned to the position saved in Awake, and
 * clicking it opens the divorce UI.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Divorce;
using UnityEngine;

public class DivorceUI_Notice : MonoBehaviour
{
    [SerializeField]
    Transform m_NoticePanel;
    [SerializeField]
    TweenScale m_NoticeScale;
    [SerializeField]
    UISprite m_NoticeSprite;

    Vector3 mOriPosition = Vector3.zero;

    void Awake()
    {
        GlobalFunc.SetFont(this.gameObject);

        // The position is saved before DisNotice runs and the listeners are added, so
        // DettachNotice can return the panel here.
        mOriPosition = m_NoticePanel.position;
        DisNotice();

        Messenger<object>.AddListener("DIVORCENOTICE_SHOW", AttachNotice);
        Messenger.AddListener("DettachDivorceNotice", DettachNotice);
        Messenger.AddListener("DivorceNotice", Notice);
        Messenger.AddListener("DivorceDisNotice", DisNotice);
    }

    void OnDestroy()
    {
        Messenger<object>.RemoveListener("DIVORCENOTICE_SHOW", AttachNotice);
        Messenger.RemoveListener("DettachDivorceNotice", DettachNotice);
        Messenger.RemoveListener("DivorceNotice", Notice);
        Messenger.RemoveListener("DivorceDisNotice", DisNotice);
    }

    void OnClickDivorceBtn()
    {
        UIMgr.ShowUISync(UIFlag.ui_divorce, false);
    }

    void AttachNotice(object obj)
    {
        // The event argument is taken as a Transform, whose position the panel adopts.
        Transform trans = obj as Transform;
        m_NoticePanel.position = trans.position;

        // Every handler sets the scale back to 0.8, so each show or hide starts from the same
        // size.
        m_NoticePanel.localScale = new Vector3(0.8f, 0.8f, 1.0f);

        if (DivorceData.m_DivorceState != EDivorceState.EDCS_Normal)
        {
            m_NoticePanel.gameObject.SetActive(true);
        }
        else
        {
            m_NoticePanel.gameObject.SetActive(false);
        }
    }

    void DettachNotice()
    {
        m_NoticePanel.gameObject.SetActive(false);
        m_NoticePanel.position = mOriPosition;

        m_NoticePanel.localScale = new Vector3(0.8f, 0.8f, 1.0f);
    }

    void Notice()
    {
        if (DivorceData.m_DivorceState != EDivorceState.EDCS_Normal)
        {
            m_NoticePanel.gameObject.SetActive(true);
            m_NoticePanel.localScale = new Vector3(0.8f, 0.8f, 1.0f);

            // The sprite and its scale tween are enabled only here; DisNotice turns both off
            // again.
            m_NoticeSprite.gameObject.SetActive(true);
            m_NoticeScale.enabled = true;
        }
        else
        {
            m_NoticePanel.gameObject.SetActive(false);
        }
    }

    void DisNotice()
    {
        m_NoticePanel.gameObject.SetActive(false);
        m_NoticePanel.localScale = new Vector3(0.8f, 0.8f, 1.0f);

        m_NoticeSprite.gameObject.SetActive(false);
        m_NoticeScale.enabled = false;
    }
}
