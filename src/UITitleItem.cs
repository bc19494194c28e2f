/*
 * Renders one row of the title list. FillData shows the title name, a selected mark when it is the
 * current title, and a lock with a tinted name when the title is not owned. The row's preview
 * button forwards the title to the window controller. While enabled, the row listens for
 * TITLE_SELECTED broadcasts and moves its mark to match.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Title;

public class UITitleItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LName;
    [SerializeField]
    private GameObject m_PreviewBtn;
    [SerializeField]
    private UISprite m_Selected; 
    [SerializeField]
    private UISprite m_SpriteLock;

    private UITitleCtrl m_TitleCtrl;
    private CTitleInfo m_TitleInfo;

    void Awake()
    {
        // The mark starts hidden; FillData and OnSelected are the only places that show it.
        m_Selected.alpha = 0;
        if (m_PreviewBtn != null)
        {
            UIEventListener.Get(m_PreviewBtn).onClick = OnPreview; 
        }
        GlobalFunc.SetFont(gameObject);
    }

    void OnEnable()
    {
        Messenger<uint>.AddListener("TITLE_SELECTED", OnSelected);
    }

    public void FillData(uint currentTitleID, CTitleInfo titleInfo, bool isGet, UITitleCtrl ctrl)
    {
        if (titleInfo != null)
        {
            m_TitleInfo = titleInfo;
            m_LName.text = titleInfo.m_strName;

            // FillData only sets the mark and never clears it; it relies on Awake having hidden it
            // on the new row.
            if (currentTitleID == titleInfo.m_nId)
            {
                //已选中称号
		        m_Selected.alpha=1;
            }
            SetNotGetInfo(isGet);
        }
        m_TitleCtrl = ctrl;
    }

    void SetNotGetInfo(bool isGet)
    {
        if (isGet == false)
        {
            m_LName.color = new Color(0.27450982f, 0.59607846f, 0.85882354f);
        }
        // The lock shows exactly when the title is not owned.
        m_SpriteLock.gameObject.SetActive(!isGet);
    }

    void OnPreview(GameObject btn)
    {
        m_TitleCtrl.RequestChangeTitle(m_TitleInfo);
    }

    void OnDisable()
    {
        // This pairs with the listener added in OnEnable. It also drops the title, so a broadcast
        // can only reach rows that are enabled.
        Messenger<uint>.RemoveListener("TITLE_SELECTED", OnSelected);
        m_TitleInfo = null;
    }

    void OnSelected(uint titleID)
    {
        // Rows whose id matches show the mark and all others hide it, so a clear (id 0) hides the
        // marks on rows with nonzero ids.
        if (m_TitleInfo.m_nId == titleID)
        {
            m_Selected.alpha = 1;
        }
        else
        {
            m_Selected.alpha = 0;
        }
    }
}
