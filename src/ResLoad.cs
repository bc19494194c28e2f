/*
 * Loads an animation clip from the asset bundle file Dir/name.assetbundle and keeps one loader for
 * each name in a static cache. A loader does its work in two stages: it builds the bundle from the
 * file bytes, and then it loads the clip asset from the bundle. The second stage only advances
 * while IsDone is being polled.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class ResLoad 
{
	string m_ResName;
	AssetBundleCreateRequest m_ABCR;
	AssetBundleRequest m_AnimationRequest;
	AnimationClip m_clip;
	static Dictionary<string,ResLoad> m_ResCollection = new Dictionary<string,ResLoad>();
	
	ResLoad (string res)
	{
		m_ResName = res;
	}
	

	static
	string s_ResurceDir;
	public static
	string Dir
	{
		get
		{
			return s_ResurceDir;
		}
		set
		{
		    // A directory that does not exist is ignored, and Dir keeps its previous value.
		    if(Directory.Exists(value))
			{
				s_ResurceDir = value;		
			}
		}
	}
	public string PathName
	{
		get
		{
			return Dir + "/" + m_ResName + ".assetbundle";
		}
	}
	public string ResName
	{
		get
		{
			return m_ResName;
		}
	}
	
	void Load()
	{
		string file = PathName;
		if(File.Exists(file))
		{
			FileInfo fi= new FileInfo(file);
			// The whole file is read into memory and the bundle is created from those bytes
			// asynchronously. If the file is missing, m_ABCR stays null and IsDone never becomes
			// true.
			BinaryReader br = new BinaryReader(File.Open(file,FileMode.Open),System.Text.Encoding.Default);			
			int fileSize = (int)fi.Length;
			byte[] buffer = new byte[fileSize];
			br.Read(buffer,0,fileSize);
			m_ABCR = AssetBundle.CreateFromMemory(buffer);	
		}
		else
		{
			Debug.LogError("Animationa not found");
		}
	}
	
	public 
	static
	ResLoad LoadResource(string resname)
	{
		// Each name is loaded only once per run. Later requests for that name, and all Pas clones,
		// get the same cached instance.
		if(!m_ResCollection.ContainsKey(resname))
		{
			ResLoad rl = new ResLoad(resname);
			rl.Load();
			m_ResCollection.Add(resname,rl);
		}
		return m_ResCollection[resname];
	}
	
	public
	bool IsDone
	{
		get
		{
			// IsDone starts the asset load once the bundle is ready and caches the clip when that
			// load finishes. Clip therefore stays null until IsDone has been polled and has
			// returned true.
			if(m_ABCR != null && m_ABCR.isDone)
			{
				if(m_AnimationRequest == null)
				{
					m_AnimationRequest = m_ABCR.assetBundle.LoadAsync(m_ResName,typeof(AnimationClip));
				}
				if(m_AnimationRequest.isDone && m_clip == null)
				{
					m_clip = (AnimationClip)m_AnimationRequest.asset;
				}
				return m_AnimationRequest.isDone;
			}
			else
			{
				
				return false;
			}
		}
	}
	
	public 
	AnimationClip Clip
	{
		get
		{			
			return m_clip;															
		}
	}
}
