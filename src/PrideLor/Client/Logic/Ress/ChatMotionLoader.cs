/*
 * Fills the chat motion static data from a raw byte buffer: the bytes are opened as an
 * XQFileStream and handed to StaticData.ChatMotionMgr.Load. A missing manager or a failed load is
 * only logged through Debug.LogError.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Data;

namespace PrideLor.Client.Logic.Ress
{
    public class ChatMotionLoader : StaticDataLoader
    {
        public override void  LoadDataFromBuffer(byte[] bytes)
        {
            CChatMotionMgr kMotionDataMgr = StaticData.ChatMotionMgr;
            if(null != kMotionDataMgr)
            {
                XQFileStream gtStream = new XQFileStream();
                if(null != gtStream)
                {
                    gtStream.Open(bytes);
                }

                bool bRet = kMotionDataMgr.Load(gtStream);
                if (!bRet)
                {
                    Debug.LogError("ChatMotionLoader load data failed!");
                }
            }
            else
            {
                Debug.LogError("ChatMotionLoader is null!");
            }
        }
    }	
}
