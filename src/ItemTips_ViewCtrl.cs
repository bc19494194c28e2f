/// <summary>
/// Pops a tip bubble in and out with iTween scaling. SetLeftTips or SetRightTips writes the text,
/// collapses the bubble, places the layout objects for that side, points the arrow and leaves the
/// object inactive. ShowTips then activates it and grows the bubble, and HideTips shrinks it and
/// deactivates the object once the tween ends. Only ShowTips enables the collider.
/// </summary>
public class ItemTips_ViewCtrl : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_GoTips;
    [UnityEngine.SerializeField]
    private UnityEngine.BoxCollider m_ColliderTips;
    [UnityEngine.SerializeField]
    private UILabel m_LabelTips;
    [UnityEngine.SerializeField]
    private UISprite m_SpriteArrow;
    [UnityEngine.SerializeField]
    private System.Collections.Generic.List<UnityEngine.GameObject> m_ListGameObject = new System.Collections.Generic.List<UnityEngine.GameObject>();
    [UnityEngine.SerializeField]
    private System.Collections.Generic.List<UnityEngine.Vector3> m_ListLeftPos = new System.Collections.Generic.List<UnityEngine.Vector3>();
    [UnityEngine.SerializeField]
    private System.Collections.Generic.List<UnityEngine.Vector3> m_ListRightPos = new System.Collections.Generic.List<UnityEngine.Vector3>();

    public ItemTips_ViewCtrl()
    {
    }

    #region Public API
    public void SetLeftTips(string tips)
    {
        InitTips(tips);
        for (int idx = 0; idx < m_ListGameObject.Count; idx++)
        {
            UnityEngine.GameObject go = m_ListGameObject[idx];
            if ((go != null) && (idx < m_ListLeftPos.Count))
            {
                go.transform.localPosition = m_ListLeftPos[idx];
            }
        }
        // The left side uses the arrow's default rotation, while the right side turns it 180
        // degrees about Y to mirror it.
        m_SpriteArrow.transform.localEulerAngles = UnityEngine.Vector3.zero;
        gameObject.SetActive(false);
    }

    public void SetRightTips(string tips)
    {
        InitTips(tips);
        for (int idx = 0; idx < m_ListGameObject.Count; idx++)
        {
            UnityEngine.GameObject go = m_ListGameObject[idx];
            if ((go != null) && (idx < m_ListRightPos.Count))
            {
                go.transform.localPosition = m_ListRightPos[idx];
            }
        }
        m_SpriteArrow.cachedTransform.localEulerAngles = new UnityEngine.Vector3(0, -180, 0);
        gameObject.SetActive(false);
    }

    public void ShowTips()
    {
        gameObject.SetActive(true);
        m_ColliderTips.enabled = true;
        // Starts from near-zero scale on x and y, with z kept at 1, and grows to 1 over 0.5 s with
        // an overshooting ease.
        m_GoTips.transform.localScale = new UnityEngine.Vector3(0.001f, 0.001f, 1);
        System.Collections.Hashtable args = new System.Collections.Hashtable();
        args["time"] = 0.5f;
        args["easetype"] = iTween.EaseType.easeOutBack;
        args["x"] = 1f;
        args["y"] = 1f;
        iTween.ScaleTo(m_GoTips, args);
    }

    public void HideTips()
    {
        m_ColliderTips.enabled = false;
        System.Collections.Hashtable args = new System.Collections.Hashtable();
        args["time"] = 0.2f;
        args["easetype"] = iTween.EaseType.linear;
        args["x"] = 0.001f;
        args["y"] = 0.001f;
        // iTween invokes FinishHide by name on this GameObject after the 0.2 s shrink, so renaming
        // that method leaves the object active.
        args["oncomplete"] = "FinishHide";
        args["oncompletetarget"] = gameObject;
        iTween.ScaleTo(m_GoTips, args);
    }
    #endregion

    #region Private API
    private void FinishHide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The collapsed scale and disabled collider keep the bubble effectively invisible and
    /// unclickable until ShowTips.
    /// </summary>
    private void InitTips(string tips)
    {
        m_LabelTips.text = tips;
        m_GoTips.transform.localScale = new UnityEngine.Vector3(0.001f, 0.001f, 1);
        m_ColliderTips.enabled = false;
    }
    #endregion
}
