using System;
using PrideLor.Client.Data;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// The quest table the server sends in packs (see QuestData.RecvQuestData).
    /// </summary>
    public class QuestNewDataLoader : StaticDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            LoadWith(bytes, StaticData.QuestNewMgr.LoadQuest);
        }
    }
}
