/*
 * Connects item-bag server messages to client state and feedback. RegistNetMessage attaches four
 * handlers to the observer given to the constructor. Two handlers copy bag configuration or
 * storage capacity into ItemBagData, and two show a toast whose text SystemTips looks up by key.
 * Each handler casts the incoming message to its expected type and does nothing if the cast fails.
 */
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.Itembag
{
    public class ItemBagLogic : BaseLogic
    {
        public ItemBagLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        /// <summary>
        /// Factory that only wraps the constructor.
        /// </summary>
        public static ItemBagLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new ItemBagLogic(netObserver);
        }

        /// <summary>
        /// The handlers below run only after this registration.
        /// </summary>
        public override void RegistNetMessage()
        {
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncBagConfig, OnSyncItemBagConfig);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AddStorageSuccess, OnAddStorageSuccess);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NoticeStorageItemUsed, OnNoticeStorageItemUsed);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NoticeMergeToStorage, OnNoticeMergeToStorage);
        }

        #region 接收消息

        /// <summary>
        /// 收到初始化道具背包数据
        /// </summary>
        /// <param name="msg"></param>
        private void OnSyncItemBagConfig(GameMsgBase msg)
        {
            GameMsg_S2C_SyncBagConfig info = msg as GameMsg_S2C_SyncBagConfig;

            if (info != null)
            {
                ItemBagData.SyncBagConfigData(info);
            } 
        }
        
        /// <summary>
        /// 添加仓库成功返回
        /// </summary>
        /// <param name="msg"></param>
        private void OnAddStorageSuccess(GameMsgBase msg)
        {
            GameMsg_S2C_AddStorageSuccess info = msg as GameMsg_S2C_AddStorageSuccess;
            if (info != null)
            {
                // Only the storage capacity changes; the other synced config fields keep their
                // values.
                ItemBagData.UpdateStorageCapacity(info.mStorgeCapacity);
            }
        }

        private void OnNoticeStorageItemUsed(GameMsgBase msg)
        {
            GameMsg_S2C_NoticeStorageItemUsed info = msg as GameMsg_S2C_NoticeStorageItemUsed;
            if (info != null)
            {
                // A notice with an empty used-item list shows no toast.
                if (info.mListUsedItem.Count > 0)
                {
                    DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("ItemBag_UseStoreItem"));
                } 
            }
        }

        private void OnNoticeMergeToStorage(GameMsgBase msg)
        {
            GameMsg_S2C_NoticeMergeToStorage info = msg as GameMsg_S2C_NoticeMergeToStorage;
            if (info != null)
            {
                // Shown for every merge notice, whatever it contains.
                DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("ItemBag_MergeItemToStorage"));
            }
        }
        #endregion  
    }
}
