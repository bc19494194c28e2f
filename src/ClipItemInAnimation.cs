using UnityEngine;
using System.Collections;

/// <summary>
/// One row in the routine list, made for each queued Pas, with an editable speed field.
/// </summary>
public class ClipItemInAnimation : MonoBehaviour {
	
	[SerializeField]
	UIInput input;
	[SerializeField]
	UILabel m_NameLable;
	[SerializeField]
	GameObject m_Tween;
	[SerializeField]
	GameObject m_Button;
	
	Pas m_pas;
	
	GameObject m_Target = null;
	
	public
	Pas pas
	{
		get
		{
			return m_pas;
		}
		set
		{
			m_NameLable.text = value.PasName;
			m_pas = value;
			input.text = m_pas.Speed.ToString();
		}
	}
	
	public
	GameObject Target
	{
		get
		{
			return m_Target;
		}
		set
		{
			m_Target = value;
		}
	}
	 
	IEnumerator Start () 
	{
		m_Tween.SetActive(false);
			
		UIDragObject uido = m_Button.GetComponent<UIDragObject>();
		if(uido != null)
		{
			uido.target = transform.parent;
		}
		while(!pas.IsDone)
		{
			yield return null;;
		}
		Animation ani = DanceEditorUIControl.Instance.DanceRole.GetComponent<Animation>();
		ani.AddClip(pas.Clip,pas.PasName);
		// With Once, the clip ends, so the next clip queued by CrossFadeQueued during playback can
		// start.
		ani[pas.PasName].wrapMode = WrapMode.Once;
	}

	bool 	m_bInputing = false;
	void Update () 
	{
		if(input.selected)
		{
			m_bInputing = true;
		}
		// The speed is applied when the field loses focus, not on each keystroke. Empty text or
		// any value below 0.1 is stored as 0.1. Text that is not a number is treated like empty
		// text.
		if(!input.selected && m_bInputing)
		{
			string str = input.text;
			float v = 0f;
			if(!string.IsNullOrEmpty(str))
			{
				float.TryParse(str, out v);
			}
			if(v < 0.1f)
			{
				v = 0.1f;
				input.text= "0";
			}
			m_pas.Speed = v ;
			m_bInputing = false;
		}
	}
	
	/// <summary>
	/// This asks the editor control to drop this row's Pas. Without a target it does nothing.
	/// </summary>
	void OnDelete(GameObject go)
	{
		if(m_Target)
		{
	 		m_Target.SendMessage("OnDeletePas",gameObject,SendMessageOptions.DontRequireReceiver);
		}
	}
}
