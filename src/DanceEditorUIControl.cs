/*
 * Runs the dance editor UI. It lists each clip asset in a folder as a ClipItem, lets the user
 * select a clip to preview on the clip role, and appends clones of the selected clip to the
 * current DanceData. The appended clips are shown as ClipItemInAnimation rows and played in order
 * on the dance role. The items reach it through Instance, which Start sets, and through UI
 * messages such as OnSelectClip and OnDeletePas that are sent to this game object.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
public class DanceEditorUIControl : MonoBehaviour {
	
	[SerializeField]	
	UIInput m_ClipsDirInput;
	[SerializeField]
	UITable m_ClipsTable;
	[SerializeField]
	GameObject m_ClipItem;
	
	[SerializeField]
	UILabel m_FileName;
	
	[SerializeField]
	UITable m_ClipsInAnimation;
	[SerializeField]
	GameObject m_ClipInAnimationItem;
	public 
	string ClipsDirectory
	{
		get
		{
			return m_ClipsDirInput.text;
		}
		set
		{
			m_ClipsDirInput.text = value;
			ResLoad.Dir = value;
		}
	}
	
	static
	DanceEditorUIControl s_instance = null;
	public 
	static
	DanceEditorUIControl Instance
	{
		get
		{
			return s_instance;
		}
	}
	
	string m_DataPath;
	public
	string DataPath
	{
		get
		{
			return m_DataPath;
		}
		set
		{
			m_DataPath = value;
		}
	}
	
	GameObject m_CurrentCipsSelect;
	
	DanceData m_Data;
	
	static
	bool m_bStart = false;
	public 
	static 
	bool IsStart
	{
		get
		{
			return m_bStart;
		}
	}
	
	[SerializeField]
	GameObject m_clipRole;
	
	[SerializeField]
	GameObject m_DanceRole;
	
	public 
	GameObject ClipRole
	{
		get
		{
			return m_clipRole;
		}
	}
	
	public
	GameObject DanceRole
	{
		get
		{
			return m_DanceRole;
		}
	}
 
	// Use this for initialization
	void Start () 
	{
		// The ClipItems built by RefreshClips read Instance in their own Start, which runs after
		// this one, so Instance is already set when they use it.
		s_instance = this;
		m_bStart = true;
		ResLoad.Dir = m_ClipsDirInput.text;
		RefreshClips();
	}
	
	void OnDestroy()
	{
		m_bStart = false;
	}
	
	List<Pas> paslist = new List<Pas>();
	void RefreshClips()
	{
		if(m_ClipsDirInput != null && m_ClipsTable != null)
		{
			ClearChild(m_ClipsTable.transform);			
			paslist.Clear();
			string strFilePath = m_ClipsDirInput.text;
			if(Directory.Exists(strFilePath))
			{
				string[] strFileList = Directory.GetFiles(strFilePath);
				foreach(string file in strFileList)
				{
					// Each file name becomes a clip name with its extension removed. For example,
					// Jump.assetbundle becomes Jump, which ResLoad then loads as
					// Dir/Jump.assetbundle.
					Pas pas = CreatePasFromFile(file);
					if(pas != null)
					{
				        paslist.Add(pas);
						AddClipsToTable(pas );
					}
				}
				m_ClipsTable.Reposition();
			}
		}
	}
	
	void ClearChild(Transform parent)
	{
		int count = parent.childCount;
		if(count > 0)
		{
			for(int i=0;i<count;i++)
			{
				Transform child = parent.GetChild(i);
				// Destroy only takes effect at the end of the frame. Detaching the children
				// removes them at once, so a Reposition in the same frame lays out only the new
				// rows.
				Destroy(child.gameObject);
			}
			parent.DetachChildren();
		}
	}
	
	void OnSelectClipsDir(GameObject go)
	{
	}
	
	Pas CreatePasFromFile(string file)
	{
		FileInfo fi = new FileInfo(file);		
		Pas p = new Pas(string.IsNullOrEmpty(fi.Extension) ? fi.Name : fi.Name.Replace(fi.Extension,string.Empty));
		p.LoadPas ();
		return p;
	}
	
	void OnSelectClip(GameObject go)
	{
		// Clicking the entry that is already selected does nothing. Otherwise the previous entry
		// fades out and the new one is played on the clip role.
		if(m_CurrentCipsSelect != go)
		{
			if(m_CurrentCipsSelect != null)
			{
				ClipItem currentClip= m_CurrentCipsSelect.GetComponent<ClipItem>();
				if(currentClip != null)
				{
					currentClip.IsSelecteD = false;
				}
			}
			if(go != null)
			{
				ClipItem ci = go.GetComponent<ClipItem>();
				if(ci != null)
				{
					ci.IsSelecteD = true;
					Animation aniamtion = m_clipRole.GetComponent<Animation>();				
					aniamtion.Play(ci.pas.PasName );
				}
			}
			m_CurrentCipsSelect = go;
		}		
	}
	
	void AddClipsToTable(Pas ps)
	{
		if(m_ClipItem != null)
		{
		    GameObject go = (GameObject)Instantiate(m_ClipItem);
			if(go)
			{
			    ClipItem ci = go.GetComponent<ClipItem>();
			    if(ci != null )
				{
					ci.pas = ps;
				}
				go.transform.parent = m_ClipsTable.transform;			    
			    go.transform.localPosition = new Vector3(0f,0f,0f);
			    go.transform.localScale = new Vector3(1f,1f,1f);
			    ci.Control = gameObject;
			}
		}
	}
	
	 void AddClipToAnimation(GameObject go)
	 {
		if(m_CurrentCipsSelect != null)
		{
			ClipItem ci = m_CurrentCipsSelect.GetComponent<ClipItem>();
			if(ci && m_Data != null)
			{
				// The clone shares its ResLoad with the original, so it uses the same clip without
				// loading it again, but it has its own Speed.
				Pas npas = ci.pas.Clone();
				m_Data.AddPas(npas);
				Animation aniamtion = m_DanceRole.GetComponent<Animation>();
				aniamtion.AddClip(npas.Clip,npas.PasName );
			}
		}
		RefreshClipsInAnimation();
	 }
	 
	 void RefreshClipsInAnimation()
	{
		if(m_ClipsInAnimation != null && m_ClipInAnimationItem != null)
		{
			ClearChild(m_ClipsInAnimation.transform);			
			if(m_Data != null)
			{				
				Pas[] pases = m_Data.Pases;
				if(pases != null)
				{
					foreach(Pas ps in pases)
					{
						AddClipsInAnimationToTable(ps);
					}
				}
			}
			m_ClipsInAnimation.Reposition();
		}
	}
	
	void AddClipsInAnimationToTable(Pas ps)
	{
		if(m_ClipInAnimationItem != null)
		{
		    GameObject go = (GameObject)Instantiate(m_ClipInAnimationItem);
			if(go)
			{
			    ClipItemInAnimation ci = go.GetComponent<ClipItemInAnimation>();
			    if(ci != null )
				{
					ci.pas = ps;
				}
				go.transform.parent = m_ClipsInAnimation.transform;			    
			    go.transform.localPosition = new Vector3(0f,0f,0f);
			    go.transform.localScale = new Vector3(1f,1f,1f);
			    ci.Target = gameObject;
				
				Transform t_tweenControl = go.transform.FindChild("Tween");
				if(t_tweenControl != null)
				{
					t_tweenControl.gameObject.SetActive(false);
				}
			}
		}
	}
	
	public 
	void OnNewFile()
	{
		// m_DataPath keeps its old value, so OnSave after this writes the new data to the path
		// that was last opened or saved.
		m_Data = new DanceData();
		m_FileName.text = m_Data.DataName;
		ClearChild(m_ClipsInAnimation.transform);
	}
	
	public 
	void OnOpen(string path)
	{
		m_Data = new DanceData();
		m_DataPath = path;
		m_Data.ReadDataFromFile(m_DataPath);
		
		RefreshClipsInAnimation();	
	}
	
	public 
	void OnSave()
	{
		if(m_Data != null)
		{
			// Nothing is written until OnOpen or OnSaveAs has supplied a path.
			if(!string.IsNullOrEmpty(m_DataPath))
			{
				m_Data.WriteDataToFile(m_DataPath);
			}
		}
	}
	
	public 
	void OnSaveAs(string path)
	{
		if(m_Data != null)
		{
			m_DataPath = path;
			m_Data.WriteDataToFile(m_DataPath);
		}
	}
	
	void OnDeletePas(GameObject go)
	{
		ClipItemInAnimation cia = go.GetComponent<ClipItemInAnimation>();
		if(cia != null)
		{
			m_Data.RemovePas(cia.pas);
			Animation aniamtion = m_DanceRole.GetComponent<Animation>();
			
			Pas[] rest = m_Data.Pases;
			// Clones share one clip, so the clip stays on the dance role while any remaining entry
			// still uses it. For example, if there are two Jump entries and one is deleted, Jump
			// is kept.
			if(rest == null || !Array.Exists(rest, p => p.Clip == cia.pas.Clip))
			{
		    	aniamtion.RemoveClip(cia.pas.Clip);
			}
			RefreshClipsInAnimation();
		}
	}
	
	void OnPlayerDance(GameObject go)
	{
		Animation aniamtion = m_DanceRole.GetComponent<Animation>();
		
		Pas[] paslist = m_Data.Pases ;
		// Each CrossFadeQueued call returns its own queued state, so the same clip can be queued
		// twice with a different speed on each, and the entries play in array order.
		aniamtion.Stop();
		foreach(Pas pas in paslist)
		{		
			AnimationState As = aniamtion.CrossFadeQueued(pas.PasName );
			As.speed = pas.Speed;
		}
	}
}
