/*
 * Represents one kind tab. Its serialized KindType is the key Mission_KindGroup uses, and its
 * properties map the enabled, selected and finished-mission states onto the button, check box and
 * pictures.
 */
using UnityEngine;
using PrideLor.Client.Logic.Quest;

public class Mission_KindNode : Mission_NodeBase 
{
	[SerializeField]
	UIButtonMessage				m_btnMessage;
	[SerializeField]
	UIButtonTween				m_btnTween;
	[SerializeField]
	UICheckboxExtern			m_ChechBox;
	
	[SerializeField]
	GameObject					m_picDisable;
	[SerializeField]
	GameObject					m_picActive;
	[SerializeField]
	GameObject					m_picHasMissionFinish;

    [SerializeField]
    Transform m_NewGuideRewardTL;
    [SerializeField]
    Transform m_NewGuideRewardBR;
    [SerializeField]
    Transform m_NewGuideRewardDock;
    public Transform NewGuideTL { get { return m_NewGuideRewardTL; } }
    public Transform NewGuideBR { get { return m_NewGuideRewardBR; } }
    public Transform NewGuideDock { get { return m_NewGuideRewardDock; } }
   
	[SerializeField]
	QuestData.EKindType		m_Type = QuestData.EKindType.MAX;
	
	[SerializeField]
	Color						m_shadowColor;
	
	bool        m_isEnable = true;
	public bool IsEnable
	{ 
		get {return m_isEnable;}
		// Enabling or disabling switches all three input components and swaps the active and
		// disabled pictures together.
		set
		{
			m_isEnable = value;
			
			if ( m_btnMessage != null )
				m_btnMessage.enabled = m_isEnable;
			if ( m_btnTween != null )
				m_btnTween.enabled = m_isEnable;
			if ( m_ChechBox != null )
				m_ChechBox.enabled = m_isEnable;
			if ( m_picActive != null )
				m_picActive.SetActive(m_isEnable);
			if ( m_picDisable != null )
				m_picDisable.SetActive(!m_isEnable);
			
			// The shadow color is applied only on disable; enabling again leaves the label's
			// effect color as it is.
			if ( !m_isEnable )
			{
				m_txtName.effectColor = m_shadowColor;
			}
		}
	}
		
	public bool IsClicked
	{
		get
		{
			return m_ChechBox.isChecked;
		}
		set
		{
			m_ChechBox.CheckedInstantly = value;
		}
	}
	
    public QuestData.EKindType KindType
	{
		get
		{
			return m_Type;
		}
		set
		{
			m_Type = value;
		}
	}
	
	
	/// <summary>
	/// There is no separate field: the state is read back from whether the picture itself is
	/// active.
	/// </summary>
	public bool HasMissionFinish
	{
		get
		{
			return m_picHasMissionFinish.activeSelf;
		}
		set
		{
			m_picHasMissionFinish.SetActive(value);
		}
	}
}
