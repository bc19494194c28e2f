/*
 * Shows one loaded dance clip as a selectable list entry that displays the Pas name and, once the
 * Pas asset has finished loading, registers the clip on the controller's clip preview role as a
 * looping animation. The controller sets pas and Control right after instantiating the entry,
 * before Start runs, and sets IsSelecteD when the entry is clicked.
 */
using UnityEngine;
using System.Collections;

public class ClipItem : MonoBehaviour 
{
	[SerializeField]
	UILabel m_NameLable;
	[SerializeField]
	UIButtonMessage m_Button;
	
	[SerializeField]
	Color m_selectColor = Color.white;
	
	[SerializeField]
	Color m_NonselectColor = Color.white;
	
	[SerializeField]
	UISlicedSprite m_SelectedSprite;
	bool m_bSelected = false;
	
	// Use this for initialization
	IEnumerator Start () 
	{      
		m_SelectedSprite.gameObject.SetActive(false);             
		
		UIDragObject uido = GetComponent<UIDragObject>();
		if(uido != null)
		{
			uido.target = transform.parent;
		}	    
		
	    // pas must already be set at this point. Polling IsDone is also what fills in the clip
	    // that pas.Clip returns, so the AddClip below only gets a clip after this wait.
	    while(!pas.IsDone)
		{
			yield return null;
		}		
		Animation ani = DanceEditorUIControl.Instance.ClipRole.GetComponent<Animation>();
		ani.AddClip(pas.Clip,pas.PasName);
		ani[pas.PasName].wrapMode = WrapMode.Loop;
	}
	
	Pas m_pas;
	public Pas pas
	{
		get
		{
			return m_pas;
		}
		set
		{
			m_NameLable.text = value.PasName;
			m_pas = value;
		}
	}
	
	public
	GameObject Control
	{
		set
		{
			m_Button.target = value;
		}
	}
	
	public
	bool IsSelecteD
	{
		get
		{
			return m_bSelected;
		}
		set
		{
			m_bSelected = value;
			if(m_bSelected )
			{
				m_SelectedSprite.gameObject.SetActive(true);
				// Clearing the callback stops a hide that is still pending from an earlier
				// deselect from switching the sprite off after it has been reselected.
				TweenColor tc = TweenColor.Begin(m_SelectedSprite.gameObject,0.2f,m_selectColor);
				tc.callWhenFinished = null;
			}
			else
			{
				// The highlight is hidden only after the 0.2 second fade to the unselected colour
				// has finished.
				TweenColor tc = TweenColor.Begin(m_SelectedSprite.gameObject,0.2f,m_NonselectColor);
				tc.eventReceiver = this.gameObject;
				tc.callWhenFinished = "OnSelectSpriteInvisiable";
			}
		}
	}
	
	void OnSelectSpriteInvisiable(object o)
	{
		m_SelectedSprite.gameObject.SetActive(false);
	}

	void Updata () 
	{
		if(m_bSelected && pas.IsDone && !m_bPlay)
		{
			AddAnimationToRole();
		}
		if(!m_bSelected)
		{
			m_bPlay = false;
		}
	}	

	bool m_bPlay = false;
	void AddAnimationToRole()
	{
		m_bPlay = true;
	}
}
