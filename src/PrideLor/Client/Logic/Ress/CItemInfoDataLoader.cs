using System;
using PrideLor.Client.Data;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// The item table from the data file; AddDataFromBuffer adds the extra items the server sends.
    /// </summary>
    public class CItemInfoDataLoader : StaticDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            LoadWith(bytes, StaticData.ItemDataMgr.Load);
        }

        public void AddDataFromBuffer(byte[] bytes)
        {
            LoadWith(bytes, StaticData.ItemDataMgr.AddData);
        }
    }
}
