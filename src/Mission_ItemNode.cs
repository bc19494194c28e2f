/*
 * Represents one mission row. It stores the mission ID and shows a name plus either a doing icon
 * or a can-finish icon. It also exposes its check box for highlighting and reports its height for
 * list layout.
 */
using UnityEngine;
using PrideLor.Client.Data.Quest;


public class Mission_ItemNode : Mission_NodeBase 
{	
	[SerializeField]
	UISprite 	m_picState_Doing;

	[SerializeField]
	UISprite 	m_picState_CanFinish;

    [SerializeField]
    UISprite m_picBackground;

	public UICheckboxExtern		m_CheckBoxEx;

    [SerializeField]
    Transform m_NewGuideDockItemNode;

    public Transform NewGuideDockItemNode { get { return m_NewGuideDockItemNode; } }

	ushort m_nMissionID = 0;
	public ushort MissionID {get{return m_nMissionID;}}

	public float ItemLen 
	{
		get
		{
            // Height comes from the background sprite's local y scale. Without a background it
            // falls back to the collider's world bounds height, and otherwise to 0.
            if (m_picBackground != null)
            {
                return m_picBackground.transform.localScale.y;
            }
			else if ( collider != null ) // Just has size if the item has collider.
			{
				return collider.bounds.size.y;
			}
			
			return 0.0f;
		}
	}


	// ---------------------------
	// Create / Reset
	// ---------------------------
	public void Create(ushort nID, string strTxt, QuestState eState)
	{
		m_nMissionID = nID;
		SetName(strTxt);
		SetState(eState);
	}

	

    public void TurnLight(bool isLight)
	{
		if (m_CheckBoxEx == null)
        {
            Debug.LogError("[Error] No CheckBoxEx " + gameObject.name);
            return;
        }
		
		m_CheckBoxEx.CheckedInstantly = isLight;
	}
	
	public override void Reset(bool isClear)
	{
		// After the base clear, the name label and both icons are hidden and the ID is reset to 0;
		// SetName shows the label again.
		base.Reset(isClear);
		
		if (m_txtName != null)
			m_txtName.gameObject.SetActive(false);
		if (m_picState_Doing != null)
			m_picState_Doing.gameObject.SetActive(false);
		if (m_picState_CanFinish != null)
			m_picState_CanFinish.gameObject.SetActive(false);

		m_nMissionID = 0;
	}

	
	
	public void SetState(QuestState qState)
	{
		// Only UnAward shows the can-finish icon. Doing and any other state leave isFinish false
		// and show the doing icon.
		bool isFinish = false;
		switch (qState) 
        {
            case QuestState.UnAward:
			{
				isFinish = true;
				break;
			}
            case QuestState.Doing:
            {
				isFinish = false;
				break;
			}
		}
		
		m_picState_CanFinish.gameObject.SetActive(isFinish);
		m_picState_Doing.gameObject.SetActive(!isFinish);
	}


    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }
}
