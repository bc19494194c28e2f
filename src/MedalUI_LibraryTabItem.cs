/*
 * A kind tab on the library page. It labels itself with the tip text for its kind and, when
 * clicked, has the library page rebuild the list for that kind.
 */
using PrideLor.Client.Logic.Medal;
using UnityEngine;
using PrideLor.Client.Data.Tips;

public class MedalUI_LibraryTabItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_txtName;
    [SerializeField]
    private MedalUI_Library m_libraryControl;
    [SerializeField]
    private MedalKindEnum m_eMedalKind = MedalKindEnum.MAX;

    public MedalKindEnum MedalKind
    {
        get { return m_eMedalKind; }
    }

    void Start()
    {
        // The tip key is "Medal_Kind" followed by the kind's byte value; for example, kind 2 reads
        // "Medal_Kind2".
        m_txtName.text = SystemTips.GetTipsContent("Medal_Kind" + (byte)m_eMedalKind);
    }

    public void OnClickEvent()
    {
        if (m_libraryControl != null)
        {
            m_libraryControl.ChangeTabItem((byte)m_eMedalKind);
        }
        else
        {
            Debug.LogError("Medal_LibraryTabItem OnClickEvent,m_libraryControl can not be null.");
        }
    }
}
