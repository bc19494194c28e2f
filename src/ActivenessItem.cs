using PrideLor.Client.Network.Activity;
using UnityEngine;

/// <summary>
/// One way to earn activeness in the activeness list: its text, its progress and the button that
/// opens the place where it is earned.
/// </summary>
public class ActivenessItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_DetailLabel;
    [SerializeField]
    private UILabel m_ProgressLabel;
    [SerializeField]
    private UILabel m_ActivenessLabel;
    [SerializeField]
    private GameObject m_GoBtn;

    public ActivenessItemInfo ActivenessItemInfo { get; set; }

    public ActivenessUI_Controller ActivenessViewCtrl { get; set; }

    private void Start()
    {
        if (m_GoBtn != null)
        {
            UIEventListener.Get(m_GoBtn).onClick += OnClickGo;
        }
    }

    /// <summary>
    /// Lets the list be dragged from this item.
    /// </summary>
    public void SetDragPanel(UIDraggablePanel dragPanel)
    {
        UIDragPanelContents contents = gameObject.GetComponent<UIDragPanelContents>();
        if (contents == null)
        {
            contents = gameObject.AddComponent<UIDragPanelContents>();
        }
        contents.draggablePanel = dragPanel;
    }

    /// <summary>
    /// Shows the text, the progress clamped at its goal, and the activeness it gives.
    /// </summary>
    public void UpdateView()
    {
        ActivenessItemInfo info = ActivenessItemInfo;
        if (info == null)
        {
            return;
        }
        if (m_DetailLabel != null)
        {
            m_DetailLabel.text = info.Detail;
        }
        if (m_ProgressLabel != null)
        {
            uint nCur = info.CurrentValue < info.MinValue ? info.CurrentValue : info.MinValue;
            m_ProgressLabel.text = nCur + "/" + info.MinValue;
        }
        if (m_ActivenessLabel != null)
        {
            m_ActivenessLabel.text = info.ActivenessValue.ToString();
        }
    }

    public void DestroySelf()
    {
        Destroy(gameObject);
    }

    private void OnClickGo(GameObject go)
    {
        if (ActivenessViewCtrl != null && ActivenessItemInfo != null)
        {
            ActivenessViewCtrl.OpenPage(ActivenessItemInfo.Condition);
        }
    }
}
