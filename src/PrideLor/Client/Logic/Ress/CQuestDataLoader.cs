using System;
using PrideLor.Client.Common;
using PrideLor.Client.Data;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// The old quest table the server sends.
    /// </summary>
    public class CQuestDataLoader : StaticDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            LoadWith(bytes, delegate(XQFileStream file) { return StaticData.QuestMgr.ReadDoc(ref file); });
        }
    }
}
