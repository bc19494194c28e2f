/*
 * Fetches a file with Unity's WWW inside a coroutine and leaves its contents in a static buffer,
 * which callers read through Bytes once the coroutine has finished. Bytes holds a result only for
 * a non-empty download without error, and Release drops the reference.
 */
using UnityEngine;
using System.Collections;

namespace PrideLor.Client.Loader
{
	public class AndroidAssetLoader
	{
		public AndroidAssetLoader() { }

		private static byte[] m_Bytes = null;
		public static byte[] Bytes
		{
			get { return m_Bytes; }
		}

		///////////////////////////////////////////////////////////////////////////////
		///
		///	Desc	: clean
		///
		//////////////////////////////////////////////////////////////////////////////
		public static void Release()
		{
			m_Bytes = null;
		}

		///////////////////////////////////////////////////////////////////////////////
		///
		///	Desc	: load file in android
		///	Param	: dir
		///			  fileName
		///
		//////////////////////////////////////////////////////////////////////////////
		public static IEnumerator Load(string inAssetWWWDir, string fileName)
		{
			// Clearing first means a caller sees null, not the previous file's data, while loading
			// or after a failure.
			m_Bytes = null;

			WWW www = null;
			byte[] bytes = null;

			//init www url
			string assetWWWPath = inAssetWWWDir + fileName;

			using (www = new WWW(assetWWWPath))
			{
				// The coroutine yields once per frame until the request completes.
				while (!www.isDone)
				{
					yield return null;
				}

				if (www.error != null)
				{
					Debug.LogError(www.error);
					Debug.LogError("AndroidAssetLoader Load Error! AssetName : " + fileName);
				}
				else
				{
					bytes = www.bytes;
				}
				//clean up
				www.Dispose();
				www = null;
			}

			// A zero-length download counts as a failure, so Bytes stays null.
			if (bytes != null && (bytes.Length != 0))
			{
				m_Bytes = bytes;
			}
			else
			{
				Debug.LogError("AndroidAssetLoader Load Error");
			}
		}
	}
}
