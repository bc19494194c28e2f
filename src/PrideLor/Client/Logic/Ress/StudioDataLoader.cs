/*
 * Fills the studio static data from a raw byte buffer: the bytes are opened as an XQFileStream and
 * passed to StaticData.StudioInfoMgr.LoadStudioInfo. When the manager is missing or the load
 * fails, the error is only logged through Debug.LogError.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Studio;
using PrideLor.Client.Data;

namespace PrideLor.Client.Logic.Ress
{
    public class StudioDataLoader : StaticDataLoader
    {
        public override void  LoadDataFromBuffer(byte[] bytes)
        {
            CStudioInfoManager kStudioInfoMgr = StaticData.StudioInfoMgr;
            if(null != kStudioInfoMgr)
            {
                XQFileStream gtStream = new XQFileStream();
                if(null != gtStream)
                {
                    gtStream.Open(bytes);
                }

                bool bRet = kStudioInfoMgr.LoadStudioInfo(gtStream);
                if (!bRet)
                {
                    Debug.LogError("StudioDataLoader load data failed!");
                }
            }
            else
            {
                Debug.LogError("StudioDataLoader is null!");
            }
        }
    }	
}
