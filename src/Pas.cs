/*
 * Describes one clip in a dance by its name and playback speed. The animation itself comes from a
 * ResLoad that is shared through the ResLoad cache. Clip and IsDone depend on that ResLoad, which
 * LoadPas, Serialize(StreamReader) or Clone provides. Before that, Clip is null and IsDone is
 * false.
 */
using UnityEngine;
using System;
using System.IO;
using PrideLor.Client.Common;
public class Pas 
{
	private string m_PasName;
	private ResLoad m_ResLoad;
	private float m_fSpeed= 1.0f;
	
	public Pas()
	{
	}
	
	public Pas(string Name)
	{
		m_PasName = Name ;
	}
	
	public float Speed
	{
		get
		{
			return m_fSpeed;
		}
		set
		{
			m_fSpeed = value;
		}
	}
	
	public
	string PasName
	{
		get
		{
			return 	m_PasName;
		}
	}
	
	public
	void Init(string PasName)
	{
		m_PasName = PasName;					
	}
	
	float Length
	{
		get
		{
			if(Clip != null)
			{
				return Clip.length; 
			}
			return 0f;
		}
	}
	
	public
	Pas Clone()
	{
		// The ResLoad is shared rather than reloaded, so the clone uses the same clip and the same
		// loading state as the original.
		Pas p =  new Pas(m_PasName);
		p.Speed = Speed;
		p.m_ResLoad = m_ResLoad;
		return p;
	}
	
	public
	void Serialize(StreamReader s)
	{
		// This reads a "name:" line and then a "Speed:" line, which is the same order the writer
		// below uses, and it starts loading the named clip.
		string data = s.ReadLine();
        string pre = null;
        string dis = null;
        StringHelp.DepartString(data, ref pre, ref dis,":");
		m_PasName = dis;
		data = s.ReadLine();
		StringHelp.DepartString(data,ref pre,ref dis,":");
		m_fSpeed = Convert.ToSingle(dis);
		LoadPas();
	}
	
	public
	void Serialize(StreamWriter s)
	{
		string data = "name:" + m_PasName;
		s.WriteLine(data);
		data ="Speed:" + m_fSpeed;
		s.WriteLine(data);
	}
	
	public 
	void LoadPas ()
	{
		m_ResLoad = ResLoad.LoadResource (PasName);
	}
	
	public
	bool IsDone
	{
		get
		{		
			if(m_ResLoad != null )
			{
				return m_ResLoad.IsDone;
			}
			return false;			
		}
	}
	
	public
	AnimationClip Clip
	{
		get
		{
			
			if(m_ResLoad != null)
			{
				return m_ResLoad.Clip;
			}
			return null;
		}
	}
}
