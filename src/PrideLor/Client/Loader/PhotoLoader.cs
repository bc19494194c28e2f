/*
 * Keeps a static cache of photo textures keyed by role and type with a reference count, and
 * instances upload or download photo files over HTTP with WWW while tracking a rough progress
 * value. Downloads are written under m_AssetDir and local loads read the same name through
 * m_AssetWWWDir, so InitPhotoLoader must run first. Each LoadTextureLocal adds a reference and
 * each ReleaseLocalTexture removes one; the texture is destroyed when the count reaches zero. The
 * error properties turn the last request's state into message keys.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Loader
{
	public class PhotoLoader
	{
		/// <summary>
		/// Keys have the form "roleId_typeByte", matching the file names on disk.
		/// </summary>
		private static Dictionary<string, PhotoInfo> m_LocalTextureDic = new Dictionary<string, PhotoInfo> ();
		private static string m_AssetDir=string.Empty;
		private static string m_AssetWWWDir=string.Empty;

		/// <summary>
		/// 0 means failure and 100 means done; values in between are advanced one step per frame
		/// and are not real transfer progress.
		/// </summary>
		public float m_Progress;
		private string m_ErrorMsg=string.Empty;
		private WWW m_WWW;

		/// <summary>
		/// A transport error gives "Upload_Error"; no error with progress 0 (server refused or
		/// upload failed) gives "Upload_Error_Data"; empty means success.
		/// </summary>
		public string ErrorMsgUpload{
			get{
				string t_value = string.Empty;
				if (!string.IsNullOrEmpty (m_ErrorMsg) )
				{
					t_value = "Upload_Error";
				}
				else if( m_Progress==0)
				{
					t_value = "Upload_Error_Data";
				}
				return t_value;
			}
		}
		/// <summary>
		/// Reports only transport errors; a server RESULT of false is not reflected here.
		/// </summary>
		public string ErrorMsgDownload
		{
			get{
				string t_value = string.Empty;
				if (!string.IsNullOrEmpty (m_ErrorMsg)) {
					t_value = "Download_Error";
				}
				return t_value;
			}
		}

		public static void InitPhotoLoader(string assetDir, string assetWWWDir)
		{
			m_AssetDir = assetDir;	
			m_AssetWWWDir = assetWWWDir;
		}

		#region upload
		/// <summary>
		/// Progress rises from 12 to at most 85 while waiting and to at most 90 while
		/// uploadProgress is below 1; a RESULT header then sets 100 or 0, and without that header
		/// progress stays where it was.
		/// </summary>
		public IEnumerator UplaodPhoto(uint roleId, PhotoType photoType, string textureMD5, byte[] b, string uploadIP,int uploadPort,string serverId)
		{
			m_Progress = 10f;
			string uploadUrl = "http://" + uploadIP +":"+ uploadPort +"/AndroidServer/servlet/HttpServlet?roleId="+roleId+"&textureType="+(byte)photoType + "&textureMD5="+ textureMD5+"&serverid="+serverId;
		
			WWWForm form = new WWWForm();
			form.AddBinaryData("textureBytes", b);
			m_Progress = 12f;
			using (m_WWW = new WWW(uploadUrl, form))
			{
				// m_WWW is checked for null because ReleaseDownLoad can clear it while the loop is
				// waiting.
				while(m_WWW!=null && (!m_WWW.isDone ))
				{
					if( m_Progress<85){
						m_Progress++;
					}
					yield return null;
				}
				if (m_WWW!=null) {
					m_ErrorMsg = m_WWW.error;
					if (m_WWW.error == null) {
						while ( m_WWW!=null && m_WWW.uploadProgress<1) {
							if( m_Progress<90){
								m_Progress++;
							}
							yield return null;
						}
						Dictionary<string,string> resp = m_WWW.responseHeaders;

						if (resp.ContainsKey("RESULT")) {
							bool res = bool.Parse (resp["RESULT"]);
							if (res) {
								m_Progress=100f;
							} else {
								m_Progress=0f;
								Debug.Log("Upload failed."+m_WWW.url);
							}
						}
					} else {
						m_Progress=0f;
						Debug.LogError("Upload failed.error="+m_WWW.error);
					}
					m_WWW.Dispose();
					m_WWW=null;
				}else{
					m_Progress = 0f;
					Debug.Log("www is null."+roleId);
				}
			}
		}
		#endregion

		#region download
		/// <summary>
		/// A RESULT of true saves the response body as the local file; false deletes any local
		/// file; either way progress becomes 100. A transport error sets 0.
		/// </summary>
		public IEnumerator DownloadPhoto(uint roleId, PhotoType photoType, string textureMD5, string downloadIP,int downloadPort,string serverId)
		{
			string imageName = roleId + "_" + (byte)photoType;

			m_Progress = 10f;
			//获取图片根据于用户id

			string path = "http://" + downloadIP +":"+ downloadPort +"/AndroidServer/servlet/HttpDownLoadServlet";
		
			WWWForm form = new WWWForm ();
			form.AddField("roleId",roleId.ToString());
			form.AddField("textureType",(byte)photoType);
			form.AddField("textureMD5",textureMD5);
		    form.AddField("serverid",serverId);

			using ( m_WWW = new WWW(path,form)){
				m_Progress=12;
				while ( m_WWW!=null && (!m_WWW.isDone)) {
					if(m_Progress<90){
						m_Progress++;
					}
					yield return null;
				}
				if(m_WWW!=null){
					m_ErrorMsg=m_WWW.error;
					if (m_WWW.error == null)
					{    
						Dictionary<string,string> resp = m_WWW.responseHeaders;
						
						if (resp.ContainsKey("RESULT")) {
								bool res = bool.Parse (resp ["RESULT"]);
								if (res) {
									m_Progress=92f;
									SaveAsLocalTexture(m_WWW.bytes, roleId, photoType);
								} else {
									// With the file gone, the helper's later JudgeHasTextureLocal
									// check fails and its callbacks for this photo are not called.
									DeleteLocalTexture(roleId, photoType);
								}
								m_Progress=100f;
						}
					}
					else{
							m_Progress=0;
							Debug.LogError("Download failed."+m_WWW.error);
					}
				m_WWW.Dispose();
				m_WWW=null;
				}else{
						m_Progress =0;
						Debug.Log("www is null,"+imageName);
				}
			}
		}
		#endregion

		#region local texture
		/// <summary>
		/// Clearing m_WWW makes a waiting loop exit on its next frame; the using statement still
		/// holds its own reference for disposal.
		/// </summary>
		public void ReleaseDownLoad()
		{
			if (m_WWW != null)
			{
				m_WWW = null;
				m_Progress=100f;
				m_ErrorMsg="Disconnection By ReleaseDownLoad";
			}
		}

		/// <summary>
		/// FileMode.Create overwrites an existing file; null or empty bytes write nothing.
		/// </summary>
		public void SaveAsLocalTexture(byte[] b, uint roleId, PhotoType photoType)
		{
			if (b != null && b.Length > 0)
			{
					string fileName = m_AssetDir + roleId + "_" + (byte)photoType + ".lwp";
					if (!Directory.Exists(m_AssetDir))
					{
						Directory.CreateDirectory(m_AssetDir);
					}
					using (FileStream fs = new FileStream(fileName, FileMode.Create))
					{
						fs.Write(b, 0, b.Length);
						try
						{
							fs.Close();
						}
						catch(Exception e1)
						{
							try{
								fs.Close ();
							}catch(Exception e2){
								Debug.LogError("PhotoLoader,Save texture to local failed."+e1+","+e2);
							}
						}
					}
			}
		}

		private void DeleteLocalTexture(uint roleId, PhotoType photoType)
		{
				string fileName = m_AssetDir + roleId + "_" + (byte)photoType + ".lwp";
				if (File.Exists(fileName))
				{
					try
					{
						File.Delete(fileName);
					}
					catch(Exception e)
					{
						Debug.LogError(e);
					}
				}
		}

		/// <summary>
		/// For an existing key the count goes up and the texture is replaced, and the old one
		/// destroyed, only when the file's MD5 differs from the cached bytes; a new key starts at
		/// 1. A load error adds no entry and no reference.
		/// </summary>
		public static IEnumerator LoadTextureLocal(string imageName, string filePath)
		{
			WWW loadWWW = null;
			using ( loadWWW = new WWW(filePath) ) {
				while (loadWWW!=null&& !loadWWW.isDone) {
					yield return null;
				}
				if(loadWWW!=null){
					if (loadWWW.error == null) {
						PhotoInfo info = null;
						if (m_LocalTextureDic.ContainsKey (imageName)) {
							info = m_LocalTextureDic [imageName];
							info.m_AssetRefer++;
							string strBytesMd5 = XQMD5.GetByteMd5String (info.m_Bytes);
							string strFileMd5 = XQMD5.GetByteMd5String (loadWWW.bytes);
							if (!strFileMd5.Equals (strBytesMd5)) {
								if (info.m_Texture != null) {
									UnityEngine.Object.Destroy (info.m_Texture);
								}
								info.m_Texture = loadWWW.texture;
								info.m_Bytes = loadWWW.bytes;
							}
						} else {
							info = new PhotoInfo ();
							info.m_AssetRefer = 1;
							info.m_Texture = loadWWW.texture;
							info.m_Bytes = loadWWW.bytes;
							m_LocalTextureDic.Add (imageName, info);
						}
					} else {
						Debug.LogError ("Load Local failed." + loadWWW.error);
					}
					loadWWW.Dispose ();
					loadWWW = null;
				}else{
					Debug.LogError("www is null.");
				}
			}
		}

		public static IEnumerator LoadTextureLocal(uint roleId, PhotoType photoType)
		{
			string imageName = roleId + "_" + (byte)photoType;

			// The WWW-readable directory is used here, while saving and existence checks use
			// m_AssetDir.
			string filePath = m_AssetWWWDir + imageName + ".lwp";
			IEnumerator itor = LoadTextureLocal(imageName, filePath);
			while(itor.MoveNext())
			{
				yield return null;
			}
		}

		/// <summary>
		/// At zero or below the texture is destroyed and the entry removed; unknown keys are
		/// ignored.
		/// </summary>
		public static void ReleaseLocalTexture(uint roleId, PhotoType photoType)
		{
			string index = roleId + "_" + (byte)photoType;
			if (m_LocalTextureDic.ContainsKey (index)) {
				PhotoInfo info = m_LocalTextureDic [index];
				if (info != null) {
					info.m_AssetRefer--;
					if (info.m_AssetRefer <= 0) {
						if (info.m_Texture != null) {
							UnityEngine.Object.Destroy (info.m_Texture);
						}
						info.m_Texture = null;
						info.m_Bytes = null;
						m_LocalTextureDic.Remove (index);
					}
				}
			}
		}

		/// <summary>
		/// Reads the cache without changing the reference count.
		/// </summary>
		public static PhotoInfo GetLocalTexture(uint roleId, PhotoType photoType)
		{
			string index = string.Empty + (roleId) + "_" + (byte)photoType;
			if (m_LocalTextureDic.ContainsKey (index)) {
				return m_LocalTextureDic [index] ;
			}
			return null;
		} 

		/// <summary>
		/// Checks the file system path, not the in-memory cache.
		/// </summary>
		public static bool JudgeHasTextureLocal(uint roleId, PhotoType photoType)
		{
			string fileName = m_AssetDir + roleId + "_" + (byte)photoType +".lwp";
			return File.Exists (fileName);
		}
		#endregion
	}
}
