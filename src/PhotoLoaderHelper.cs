/*
 * Serves per-role photo textures, calling back at once when the in-memory cache already holds the
 * photo and otherwise queuing a (role, type) request with its callback. A single coroutine, hosted
 * on a GameObject created on first need, works through the queue front to back. For each request
 * it downloads the file if it is not on disk, loads it into the cache, then calls every callback
 * registered for that request. Release drops a callback, and when none remain it removes the
 * request; if that request was being processed, the coroutine is stopped and restarted on the
 * rest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;

public class PhotoLoaderHelper : InstanceBase<PhotoLoaderHelper>
{
	/// <summary>
	/// Key for both the callback dictionary and the queue; as a struct it compares by field values,
	/// so two requests for the same role and type match.
	/// </summary>
	private struct PhotoParam
	{
		public uint m_RoleID;
		public PhotoType m_PhotoType;

		public PhotoParam(uint roleID, PhotoType photoType)
		{
			m_RoleID = roleID;
			m_PhotoType = photoType;
		}
	}

	private DownLoadCoroutine m_Cor;
	private PhotoLoader tempPhotoLoader;
	/// <summary>
	/// Callbacks waiting per request; the entry is removed once its request has been processed,
	/// whether or not a texture was produced.
	/// </summary>
	private Dictionary<PhotoParam, List<Callback<uint, Texture2D>>> m_DownloadCBDic;
	/// <summary>
	/// Pending requests in order; index 0 is the one LoadAllPhoto is working on.
	/// </summary>
	private List<PhotoParam> m_DownloadQueue;
	/// <summary>
	/// True from the start of LoadAllPhoto until it finishes or ReleasePhoto stops it, so a second
	/// drain loop is never started while one runs.
	/// </summary>
	private bool m_IsLoading = false;
	
	public static void LoadPhoto(uint roleID, PhotoType photoType, Callback<uint, Texture2D> cb)
	{
		Instance.LoadPhotoAsync(roleID, photoType, cb);
	}
	
	public static void Release(uint roleID, PhotoType photoType,Callback<uint, Texture2D> cb)
	{
		Instance.ReleasePhoto(roleID, photoType,cb);
	}
	
	/// <summary>
	/// A cache hit calls back synchronously and queues nothing; a miss registers the callback and
	/// starts the drain loop only if none is running.
	/// </summary>
	private void LoadPhotoAsync(uint roleID, PhotoType photoType, Callback<uint, Texture2D> cb)
	{
		PhotoInfo info = PhotoLoader.GetLocalTexture(roleID, photoType);
		if(info != null)
		{
			if(cb != null)
			{
				cb(roleID, info.m_Texture);
			}
		}
		else
		{
			PhotoParam param = new PhotoParam(roleID, photoType);
			List<Callback<uint, Texture2D>> cbList = null;
			if(m_DownloadCBDic == null)
			{
				m_DownloadCBDic = new Dictionary<PhotoParam, List<Callback<uint, Texture2D>>>();
			}
			if(m_DownloadQueue == null)
			{
				m_DownloadQueue = new List<PhotoParam>();
			}
			if(!m_DownloadCBDic.ContainsKey(param))
			{
				cbList = new List<Callback<uint, Texture2D>>();
				cbList.Add(cb);
				m_DownloadCBDic.Add(param, cbList);
			}
			else
			{
				cbList = m_DownloadCBDic[param];
				if(cbList == null)
				{
					cbList = new List<Callback<uint, Texture2D>>();
					m_DownloadCBDic[param] = cbList;
				}
				// The same delegate is kept once per request, so it is called once even if
				// registered twice.
				if(!cbList.Contains(cb))
				{
					cbList.Add(cb);
				}
			}

			if(!m_DownloadQueue.Contains(param))
			{
				m_DownloadQueue.Add(param);
			}

			// Coroutines need a MonoBehaviour, so a host object is created the first time a
			// download is needed and reused afterwards.
			if(m_Cor == null)
			{
				GameObject go = new GameObject("co_photo");
				m_Cor = go.AddComponent<DownLoadCoroutine>();
			}
			// When a loop is already running, its while loop picks up the new queue entry.
			if(m_Cor != null && !m_IsLoading)
			{
				m_Cor.StartCoroutine(LoadAllPhoto());
			}
		}
	}
	private void ReleasePhoto(uint roleID, PhotoType photoType,Callback<uint, Texture2D> cb)
	{
		PhotoParam param = new PhotoParam(roleID, photoType);
		if(m_DownloadCBDic != null && m_DownloadCBDic.ContainsKey(param))
		{
			List<Callback<uint, Texture2D>> cbList = m_DownloadCBDic[param];
			if(cbList != null)
			{
				cbList.Remove(cb);
			}
			if(cbList == null || cbList.Count == 0)
			{
				if(m_DownloadQueue != null)
				{
					// Index is read before removal because only position 0 is the request in
					// progress.
					int index = m_DownloadQueue.IndexOf(param);
					m_DownloadQueue.Remove(param);
					if(0 == index)
					{
						if(m_Cor != null)
						{
							// Stopping skips the tail of LoadAllPhoto, so m_IsLoading has to be
							// reset here.
							m_Cor.StopAllCoroutines();
							m_IsLoading = false;
						}
						if(tempPhotoLoader != null)
						{
							tempPhotoLoader.ReleaseDownLoad();
						}
						// tempPhotoLoader is still set, so the restarted loop reuses it.
						if(m_Cor != null && m_DownloadQueue.Count > 0)
						{
							m_Cor.StartCoroutine(LoadAllPhoto());
						}
					}
				}
			}
		}

		// Runs whether or not a request was found; an unknown key is ignored by
		// ReleaseLocalTexture.
		PhotoLoader.ReleaseLocalTexture(roleID, photoType);
	}
	
	/// <summary>
	/// Nested iterators are pumped by hand with MoveNext, yielding a frame for each step they take.
	/// </summary>
	private IEnumerator LoadAllPhoto()
	{
		m_IsLoading = true;
		IEnumerator itor = null;
		PhotoParam param = new PhotoParam();
		
		if(tempPhotoLoader == null)
		{
			tempPhotoLoader = new PhotoLoader();
		}

		while(m_DownloadQueue != null && m_DownloadQueue.Count > 0)
		{
			param = m_DownloadQueue[0];
			
			itor = DownLoadPhoto(param);
			while(itor.MoveNext())
			{
				yield return null;
			}
			
			m_DownloadQueue.Remove(param);
			m_DownloadCBDic.Remove(param);
		}
		// The loader is discarded when the queue empties and created anew on the next run.
		tempPhotoLoader = null;
		m_IsLoading = false;
	}

	/// <summary>
	/// Downloads only when no local file exists, then loads whatever file is on disk; callbacks
	/// fire only if the texture reached the cache.
	/// </summary>
	private IEnumerator DownLoadPhoto(PhotoParam param)
	{
		if(tempPhotoLoader != null)
		{
			uint roleID = param.m_RoleID;
			PhotoType photoType = param.m_PhotoType;
			IEnumerator itor = null;

			if(!PhotoLoader.JudgeHasTextureLocal(roleID, photoType))
			{
				// For role 1001 and a type whose byte value is 2, this gives "1001_2".
				string tempPhotoName = roleID + "_" + (byte)param.m_PhotoType;

				// The hash of any local copy is sent along with the download request.
				string tempMd5 = XQMD5.GetFileMd5String(CommonValue.ImageDir+tempPhotoName+".lwp");
				itor = tempPhotoLoader.DownloadPhoto(param.m_RoleID, param.m_PhotoType, tempMd5, CommonValue.ServerSettingDownloadIP, CommonValue.ServerSettingDownloadPort, CommonValue.ThirdDataServerId);
				while(itor.MoveNext())
				{
					yield return null;
				}
				tempPhotoLoader.ReleaseDownLoad();
			}
			if(PhotoLoader.JudgeHasTextureLocal(roleID, photoType))
			{
				itor = PhotoLoader.LoadTextureLocal(roleID, photoType);

				while(itor.MoveNext())
				{
					yield return null;
				}

				// Checked again because ReleasePhoto may have removed the request during the
				// yields above.
				if(m_DownloadCBDic != null && m_DownloadCBDic.ContainsKey(param))
				{
					PhotoInfo tempInfo = PhotoLoader.GetLocalTexture(roleID, photoType);

					if(tempInfo != null)
					{
						List<Callback<uint, Texture2D>> cbList = m_DownloadCBDic[param];
						if(cbList != null)
						{
							Callback<uint, Texture2D> cb;
							// Iterating a copy tolerates a callback removing entries from the
							// registered list, which foreach would reject.
							cbList = new List<Callback<uint, Texture2D>>(cbList);
							for(int i = 0; i < cbList.Count; i++)
							{
								cb = cbList[i];
								if(cb != null)
								{
									cb(roleID, tempInfo.m_Texture);
								}
							}
						}
					}
				}
			}
		}
		else
		{
			Debug.LogError("PhotoLoaderHelper.DownLoadPhoto tempPhotoLoader can not be null");
		}
	}
}
