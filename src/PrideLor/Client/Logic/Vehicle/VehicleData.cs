/*
 * Keeps static client state for riding vehicles and applies mount and dismount effects to player
 * objects. Server syncs reach PlayerOnVehicle and PlayerOffVehicle. These pick the wedding,
 * amusement, room or dance group ceremony data by scene ID, update that scene's vehicle fields for
 * the role, and set the main player's vehicle state when the role is the main player. They also
 * keep the owner-to-riders map, then call the self or other mount helpers. m_SceneID is written
 * only by PlayerOnVehicle and later read by animation sync, follow handling and PlayerQuitRoom.
 * PrepareAllVehicleItemList fills the list that GetVehicleItemListByPage pages through.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Loading;

namespace PrideLor.Client.Logic.Vehicle
{
    public class VehicleData
    {
        /// <summary>
        /// Vehicle ID the main player rides, 0 when not riding; PlayerOnVehicle sets it only when
        /// the synced role is the main player, and PlayerOffVehicle or QuitRoom zero it.
        /// </summary>
        private static uint m_nCurVehicle = 0;
        /// <summary>
        /// Role ID of the owner of the vehicle the main player rides; compared with the main
        /// player's role in QuitRoomUnloard to choose the self or other dismount.
        /// </summary>
        private static uint m_nCurVehicleOwner = 0;
        /// <summary>
        /// True only when the main player rides a vehicle whose owner ID equals their own role ID.
        /// </summary>
        private static bool m_bIsMyVehicle = false;
        /// <summary>
        /// Scene ID passed to the latest PlayerOnVehicle call; SyncVehiclePlayerAnimation,
        /// OnOtherVehicle and PlayerQuitRoom use it to choose the scene data, so it stays 0 until
        /// someone boards and QuitRoom resets it only when the main player was riding.
        /// </summary>
        public static ushort m_SceneID = 0;
        /// <summary>
        /// Maps an owner's role ID to the role IDs riding that owner's vehicle; AddPassenger also
        /// puts the owner into its own list, so a lone rider-owner gives a count of 1.
        /// </summary>
        private static Dictionary<uint, List<uint>> m_DicVehiclePassenger = new Dictionary<uint, List<uint>>();

        /// <summary>
        /// Item type IDs of vehicles already in the bag, filled before mall goods are read so owned
        /// types are not listed twice.
        /// </summary>
        private static List<uint> m_ListPlayerVehicleItemID = new List<uint>();
		/// <summary>
		/// Bag vehicles first, then mall vehicles not already owned; rebuilt by
		/// PrepareAllVehicleItemList.
		/// </summary>
		private static List<CItemBase> m_ListAllVehicleItem = new List<CItemBase>();

        public static bool IsOnVehicle
        {
            get
            {
                return (m_nCurVehicle != 0);
            }
        }
        public static bool IsMyVehicle
        {
            get
            {
                return m_bIsMyVehicle;
            }
        }
        public static int AllVehicleItemCount
        {
            get
            {
                return m_ListAllVehicleItem.Count;
            }
        }

        /// <summary>
        /// True only when the main player rides their own vehicle and its static config allows more
        /// than one passenger; it does not check how many seats are taken.
        /// </summary>
        public static bool CheckCanInvite()
        {
            bool canInvite = false;
            if (IsOnVehicle && IsMyVehicle)
            {
                VehicleInfo info = StaticData.VehicleMgr.GetVehicleInfoByID(m_nCurVehicle);
                if (info != null)
                {
					if (info.m_nMaxPassenger > 1)
					{
						canInvite = true;
					}
				}
            }
            return canInvite;
        }

        /// <summary>
        /// Adds a seat check to CheckCanInvite: the owner's list must exist and hold fewer IDs than
        /// the maximum. Since the owner counts in its own list, a two-seat vehicle with only the
        /// owner aboard gives 1 &lt; 2 and returns true, and adding one rider makes it false.
        /// </summary>
        public static bool CheckHaveSpace()
        {
            bool canInvite = false;
            if (IsOnVehicle && IsMyVehicle)
            {
                VehicleInfo info = StaticData.VehicleMgr.GetVehicleInfoByID(m_nCurVehicle);
                if (info != null)
				{
					if (info.m_nMaxPassenger > 1)
					{
						if (m_DicVehiclePassenger.ContainsKey(m_nCurVehicleOwner))
						{
		                    List<uint> passengerList = m_DicVehiclePassenger[m_nCurVehicleOwner];
		                    if (passengerList != null)
		                    {
		                        if (passengerList.Count < info.m_nMaxPassenger)
		                        {
		                            canInvite = true;
		                        }
		                    }
						}
					}
				}
            }
            return canInvite;
        }

        /// <summary>
        /// Returns one page of the combined vehicle list; count must be positive and page
        /// non-negative. A page past the end is clamped to the last page, and the last page can be
        /// short. Example: 7 items, count 3 gives 3 pages; page 5 becomes page 2, startIndex 6, and
        /// 1 item is returned. An empty list gives one page with 0 items.
        /// </summary>
        public static List<CItemBase> GetVehicleItemListByPage(int page, int count)
        {
			List<CItemBase> nVehicleItemList = new List<CItemBase>();
			int totalItemCount = m_ListAllVehicleItem.Count;
			int totalPageCount = totalItemCount / count;
			if ((totalItemCount % count) > 0)
			{
				totalPageCount += 1;
			}
			if (totalPageCount == 0)
			{
				totalPageCount = 1;
			}
			if (page >= totalPageCount)
			{
				page = totalPageCount - 1;
			}
			int startIndex = page * count;
			int countToGet = count;
			// Trims the last page so GetRange never reads past the list end.
			if ((startIndex + count) > totalItemCount)
			{
				countToGet = totalItemCount - startIndex;
			}
			nVehicleItemList = m_ListAllVehicleItem.GetRange(startIndex, countToGet);
			return nVehicleItemList;
		}
        
        /// <summary>
        /// Rebuilds both lists from scratch, so calling it again after the bag or mall changes
        /// gives a fresh result without duplicates.
        /// </summary>
        public static void PrepareAllVehicleItemList()
        {
            //去掉以前那种先分类再添加到总列表里的做法，改成直接装在成一个List

			m_ListAllVehicleItem.Clear();
			m_ListPlayerVehicleItemID.Clear();

			//首先从背包里拿坐骑
            List<CItemBase> playerVehicleItems = GetVehicleFromPlayerItem();
            for (int index = 0; index < playerVehicleItems.Count; index++)
            {
                CItemBase item = playerVehicleItems[index];
                if (item != null 
                	&& item.IsValid() 
                	&& item.IsVehicle())
                {
                    m_ListAllVehicleItem.Add(item);
                    // Records the type ID so the mall pass below can skip vehicles the player
                    // already has.
                    m_ListPlayerVehicleItemID.Add(item.ItemInfo.m_nType);
                }
            }
            //然后从商城里拿坐骑
			List<MallGood> vehicleList = GetVehicleFromMall();
            for (int index = 0; index < vehicleList.Count; index++)
            {
                MallGood good = vehicleList[index];
                // Mall goods flagged precious are left out, as are goods whose type already came
                // from the bag.
                if (good != null 
                	&& !good.IsPrecious
                	&& !m_ListPlayerVehicleItemID.Contains(good.m_nType))
                {
					CItemInfo info = good.m_ItemInfo;
                    // Mall goods are turned into items here so both sources share one CItemBase
                    // list; a good whose created item is null or not a vehicle is dropped.
                    CItemBase item = CItemBase.CreateItem(info);
                    if (item != null
                    	&& item.IsVehicle())
                    {
	                    m_ListAllVehicleItem.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Only amusement and wedding scenes are handled; any other m_SceneID does nothing. Each
        /// rider in the owner's list, the owner included, plays the same move animation so riders
        /// stay in step with the vehicle.
        /// </summary>
        public static void SyncVehiclePlayerAnimation(uint ownerID, AniMoveState aniMoveState)
        {
            if (m_SceneID == (ushort)ENmSceneID.E_NMSCENEID_AMUSEMENT	//如果是娱乐
            	|| m_SceneID == (ushort)ENmSceneID.E_NMSCENEID_WEDDING)	//或婚礼
            {
                if (m_DicVehiclePassenger.ContainsKey(ownerID))
                {
					PlayerBase player = null;
                    List<uint> passengerList = m_DicVehiclePassenger[ownerID];
                    for (int index = 0; index < passengerList.Count; index++)
                    {
						// The player variable is reassigned on every pass by one of these
						// branches, so a failed lookup never reuses the previous rider.
						if (m_SceneID == (ushort)ENmSceneID.E_NMSCENEID_AMUSEMENT)
						{
							player = AmusementData.GetAmusementPlayerById(passengerList[index]);
						}
						else if (m_SceneID == (ushort)ENmSceneID.E_NMSCENEID_WEDDING)
						{
							player= MyWeddingRoomData.GetWeddingPlayerById(passengerList[index]);
						}
						if (player != null 
							&& player.RoleStyle != null)
						{
							player.RoleStyle.PlayMoveAnimation(aniMoveState);
					   	}
					}
				}
			}
		}

		//跳过下座骑这里只处理了乙女，婚礼，曹操，舞队仪式房间的情况
        public static void PlayerQuitRoom(uint roleID)
        {
			List<uint> passengerList = null;
            if (m_DicVehiclePassenger.ContainsKey(roleID))
            {
                passengerList = m_DicVehiclePassenger[roleID];
                if (passengerList != null)
                {
                    for (int index = 0; index < passengerList.Count; index++)
                    {
                        PlayerOffVehicle(passengerList[index], m_SceneID, false);  
                    }
                }
                m_DicVehiclePassenger.Remove(roleID);
            }
        }

        /// <summary>
        /// Always empties the rider map. The main player's vehicle fields and m_SceneID are reset
        /// only when the main player is riding, and the main player's role attributes are zeroed
        /// without any dismount visuals.
        /// </summary>
        public static void QuitRoom(ushort sceneID)
        {
            m_DicVehiclePassenger.Clear();
            if (IsOnVehicle)
            {
                m_nCurVehicle = 0;
                m_nCurVehicleOwner = 0;
                m_bIsMyVehicle = false;
                m_SceneID = 0;
                PlayerBase player = CommonLogicData.MainPlayer;
                if (player != null
                    && player.RoleAttr != null)
                {
                    if (player.RoleAttr.VehicleID != 0
                        || player.RoleAttr.VehiclePos != 0)
                    {
                        player.RoleAttr.VehicleID = 0;
                        player.RoleAttr.VehiclePos = 0;
                    }
                }
            }
        }
		
        /// <summary>
        /// Undoes the main player's mount visuals by comparing their role with the stored owner. It
        /// leaves the static vehicle state and the rider map unchanged.
        /// </summary>
        public static void QuitRoomUnloard()
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null
                && player.RoleAttr != null)
            {
                if (player.RoleAttr.VehicleID != 0
                    || player.RoleAttr.VehiclePos != 0)
                {
					if (player.RoleAttr.RoleID == m_nCurVehicleOwner)
					{
		                OffSelfVehicle(player);
					}
					else
					{
		                OffOtherVehicle(player);
					}
                }
            }
        }

        /// <summary>
        /// Applies a boarding sync. It first writes the vehicle, owner and seat onto the role's
        /// record in the scene's data, then updates main-player state and the rider map, then shows
        /// the mount. If no player object is found for the scene, or the scene ID matches none of
        /// the four branches, only m_SceneID changes.
        /// </summary>
        public static void PlayerOnVehicle(uint roleID, uint ownerID, uint vehicleID, int vehiclePos, ushort sceneID)
        {
            m_SceneID = sceneID;
            PlayerBase player = null;

            if (sceneID == (ushort)ENmSceneID.E_NMSCENEID_WEDDING)	  //婚礼在此 
            {
                player = MyWeddingRoomData.GetWeddingPlayerById(roleID);
                WeddingRoomPlayer wedPlayer = MyWeddingRoomData.GetWeddingGuestById(roleID);
                if (wedPlayer != null)
                {
                    wedPlayer.m_nCurVehicleID = vehicleID;
                    wedPlayer.m_nCurVehicleOwnerID = ownerID;
                    wedPlayer.m_nCurVehiclePos = vehiclePos;
                }
            }
            else if (sceneID == (ushort)ENmSceneID.E_NMSCENEID_AMUSEMENT) //娱乐
            {
                AmusementPlayer aPlayer = AmusementData.GetAmusementGuestById(roleID);
                // In amusement, a guest is set aboard only when both m_ItemIndex and m_PoseAniID
                // are 0; otherwise player stays null and the whole boarding is skipped.
                if (aPlayer != null
                    && aPlayer.m_ItemIndex == 0
                    && aPlayer.m_PoseAniID == 0)
                {
                    aPlayer.m_nCurVehicleID = vehicleID;
                    aPlayer.m_nCurVehicleOwnerID = ownerID;
                    aPlayer.m_nCurVehiclePos = vehiclePos;
                    player = AmusementData.GetAmusementPlayerById(roleID);
                }
            }
            else if (sceneID == (ushort)ENmSceneID.E_NMSCENEID_ROOM) //乙女在此
            {
                player = RoomData.GetRoomPlayerByID(roleID);
                // Room players are looked up among dancers first and then among the audience; the
                // first record found gets the vehicle fields.
                RoomPlayer rPlayer = RoomData.GetPlayerInfoByID(RoleRoomType.Dancer, roleID);
                if (rPlayer != null)
                {
                    rPlayer.m_nCurVehicleID = vehicleID;
                    rPlayer.m_nCurVehicleOwnerID = ownerID;
                    rPlayer.m_nCurVehiclePos = vehiclePos;
                }
                else
                {
                   rPlayer = RoomData.GetPlayerInfoByID(RoleRoomType.Audience, roleID);
                   if (rPlayer != null)
                   {
                        rPlayer.m_nCurVehicleID = vehicleID;
                        rPlayer.m_nCurVehicleOwnerID = ownerID;
                        rPlayer.m_nCurVehiclePos = vehiclePos;
                   }
                }
            }
            else if (sceneID == (ushort)ENmSceneID.E_NMSCENEID_HALLBACK) //舞队典礼
            {
                player = DanceGroupCeremonyData.GetCeremonyPlayerById(roleID);
                CeremonyPlayerShowInfo cPlayer = DanceGroupCeremonyData.GetCeremonyGuestById(roleID);
                if (cPlayer != null)
                {
                    cPlayer.m_nCurVehicleID = vehicleID;
                    cPlayer.m_nCurVehicleOwnerID = ownerID;
                    cPlayer.m_nCurVehiclePos = vehiclePos;
                }
            }
            if (player != null)
            {
                PlayerBase mainPlayer = CommonLogicData.MainPlayer;
                if (mainPlayer != null
                    && mainPlayer.RoleAttr != null
                    && mainPlayer.RoleAttr.RoleID == roleID)
                {
                    m_nCurVehicle = vehicleID;
                    m_nCurVehicleOwner = ownerID;
                    // Riding one's own vehicle leaves the UI as it is; riding someone else's
                    // switches to the one-shot animation device UI and turns on the vehicle UI.
                    if (roleID == ownerID)
                    {
                        m_bIsMyVehicle = true;
                    }
                    else
                    {
                        m_bIsMyVehicle = false;
                        AmusementMgr.ChangeToDeviceUI(BehaviourUIType.OneShotAniUI);
                        AmusementMgr.ChangeVehicleUI(true);
                    }
                }

                // The rider is added under the owner's key even when rider and owner are the same,
                // which is what puts the owner into its own list.
                AddPassenger(roleID, ownerID);
                if (roleID == ownerID)
                {
                    OnSelfVehicle(vehicleID, vehiclePos, player);
                }
                else
                {
                    // The owner's player object is looked up in the same scene data as the rider,
                    // so the rider can follow it.
                    PlayerBase playerOwner = null;
					if (sceneID == (ushort)ENmSceneID.E_NMSCENEID_WEDDING)
					{
		                playerOwner = MyWeddingRoomData.GetWeddingPlayerById(ownerID);
        			}
        			else if (sceneID == (ushort)ENmSceneID.E_NMSCENEID_AMUSEMENT)
					{
           				playerOwner = AmusementData.GetAmusementPlayerById(ownerID);
       				}
        			else if (sceneID == (ushort)ENmSceneID.E_NMSCENEID_ROOM)
					{
		                playerOwner = RoomData.GetRoomPlayerByID(ownerID);
        			}
        			else if (sceneID == (ushort)ENmSceneID.E_NMSCENEID_HALLBACK)
					{
		                playerOwner = DanceGroupCeremonyData.GetCeremonyPlayerById(ownerID);
					}
                    // playerOwner may be null if the owner is not found; OnOtherVehicle
                    // then skips the follow step.
                    OnOtherVehicle(vehicleID, vehiclePos, ownerID, player, playerOwner);
                }
            }
        }

        /// <summary>
        /// Applies a dismount sync. The owner ID is read from the scene record before that record's
        /// vehicle fields are cleared. When no owner is found it stays 0 and the mount visuals are
        /// left alone. With checkDic true the rider map is also updated.
        /// </summary>
        public static void PlayerOffVehicle(uint roleID, ushort sceneID, bool checkDic)
        {
            uint ownerID = 0;
            PlayerBase player = null;

            if (sceneID == (ushort)ENmSceneID.E_NMSCENEID_WEDDING)    //婚礼T
            {
                player = MyWeddingRoomData.GetWeddingPlayerById(roleID);
                WeddingRoomPlayer wedPlayer = MyWeddingRoomData.GetWeddingGuestById(roleID);
                if (wedPlayer != null)
                {
                    ownerID = wedPlayer.m_nCurVehicleOwnerID;
                    wedPlayer.m_nCurVehicleID = 0;
                    wedPlayer.m_nCurVehicleOwnerID = 0;
                    wedPlayer.m_nCurVehiclePos = 0;
                }
            }
            else if (sceneID == (ushort)ENmSceneID.E_NMSCENEID_AMUSEMENT) //娱乐
            {
                // Same guard as boarding: an amusement guest using an item or pose is not
                // dismounted here, and player stays null.
                AmusementPlayer aPlayer = AmusementData.GetAmusementGuestById(roleID);
                if (aPlayer != null
                    && aPlayer.m_ItemIndex == 0
                    && aPlayer.m_PoseAniID == 0)
                {
                    ownerID = aPlayer.m_nCurVehicleOwnerID;
                    aPlayer.m_nCurVehicleID = 0;
                    aPlayer.m_nCurVehicleOwnerID = 0;
                    aPlayer.m_nCurVehiclePos = 0;
                    player = AmusementData.GetAmusementPlayerById(roleID);
                }
            }
            else if (sceneID == (ushort)ENmSceneID.E_NMSCENEID_ROOM) //乙女在此
            {
                player = RoomData.GetRoomPlayerByID(roleID);
                RoomPlayer rPlayer = RoomData.GetPlayerInfoByID(RoleRoomType.Dancer, roleID);
                if (rPlayer != null)
                {
                    ownerID = rPlayer.m_nCurVehicleOwnerID;
                    rPlayer.m_nCurVehicleID = 0;
                    rPlayer.m_nCurVehicleOwnerID = 0;
                    rPlayer.m_nCurVehiclePos = 0;
                }
                else
                {
                   rPlayer = RoomData.GetPlayerInfoByID(RoleRoomType.Audience, roleID);
                   if (rPlayer != null)
                   {
                        ownerID = rPlayer.m_nCurVehicleOwnerID;
                        rPlayer.m_nCurVehicleID = 0;
                        rPlayer.m_nCurVehicleOwnerID = 0;
                        rPlayer.m_nCurVehiclePos = 0;
                   }
                }
            }
            else if (sceneID == (ushort)ENmSceneID.E_NMSCENEID_HALLBACK) //舞队典礼
            {
                player = DanceGroupCeremonyData.GetCeremonyPlayerById(roleID);
                CeremonyPlayerShowInfo cPlayer = DanceGroupCeremonyData.GetCeremonyGuestById(roleID);
                if (cPlayer != null)
                {
                    ownerID = cPlayer.m_nCurVehicleOwnerID;
                    cPlayer.m_nCurVehicleID = 0;
                    cPlayer.m_nCurVehicleOwnerID = 0;
                    cPlayer.m_nCurVehiclePos = 0;
                }
                else if (DanceGroupCeremonyData.IsFakeRoom)
                {
					//如果是典礼假房间，则 self == owner
					ownerID = roleID;
                }
            }
            if (player != null)
            {
                PlayerBase mainPlayer = CommonLogicData.MainPlayer;
                if (mainPlayer != null
                    && mainPlayer.RoleAttr != null
                    && mainPlayer.RoleAttr.RoleID == roleID)
                {
                    m_nCurVehicle = 0;
                    m_nCurVehicleOwner = 0;
                    m_bIsMyVehicle = false;
                    // The UI switch back to the room UI needs UnityLogic; the main player's
                    // vehicle state is cleared either way.
                    if (CommonLogicData.UnityLogic != null)
                    {
                        AmusementMgr.ChangeToRoomUI();
                        AmusementMgr.ChangeVehicleUI(false);
                    }
                }
                if (ownerID != 0)
                {
                   if (roleID == ownerID)
                    {
                        OffSelfVehicle(player);
                    }
                    else
                    {
                        OffOtherVehicle(player);
                    }
                }
                // When the owner dismounts with checkDic true, RemovePassenger calls
                // PlayerQuitRoom, which dismounts every rider in the list. The owner is visited
                // again, but its record is already cleared, so its owner ID is 0 and no second
                // visual dismount happens.
                if (checkDic)
                {
                    RemovePassenger(roleID, ownerID);
                }
            }
        }

        /// <summary>
        /// True only when roleID is a key in the rider map, that is, a vehicle owner with an entry;
        /// a rider on another player's vehicle gives false.
        /// </summary>
        public static bool CheckOnVehicle(uint roleID)
        {
            bool onVehicle = false;
            if (m_DicVehiclePassenger.ContainsKey(roleID))
            {
                onVehicle = true;
            }
            return onVehicle;
        }

        /// <summary>
        /// Creates the owner's list on first use. It does not check for duplicates, so a repeated
        /// sync for the same pair adds the ID again.
        /// </summary>
        public static void AddPassenger(uint roleID, uint ownerID)
        {
            if (m_DicVehiclePassenger.ContainsKey(ownerID))
            {
                m_DicVehiclePassenger[ownerID].Add(roleID);
            }
            else
            {
                List<uint> passengerList = new List<uint>();
                passengerList.Add(roleID);
                m_DicVehiclePassenger.Add(ownerID, passengerList);
            }
        }

        /// <summary>
        /// A dismounting owner breaks up the whole group through PlayerQuitRoom; a plain rider is
        /// removed from the owner's list. If the owner has no entry, nothing happens.
        /// </summary>
        public static void RemovePassenger(uint roleID, uint ownerID)
        {
            if (m_DicVehiclePassenger.ContainsKey(ownerID))
            {
                if (roleID == ownerID)
                {
                    PlayerQuitRoom(roleID);
                }
                else
                {
                    m_DicVehiclePassenger[ownerID].Remove(roleID);
                }
            }
        }
		
        /// <summary>
        /// The owner itself carries the vehicle ID and seat and shows the vehicle model.
        /// </summary>
        private static void OnSelfVehicle(uint vehicleID, int vehiclePos, PlayerBase player)
        {
            if (player != null
                && player.RoleAttr != null)
            {
                player.RoleAttr.VehicleID = vehicleID;
                player.RoleAttr.VehiclePos = vehiclePos;
                player.ShowVehicle(true);
            }
        }
		
        /// <summary>
        /// Riders set only their seat, not the vehicle ID, and are moved by following the owner's
        /// transform. When the owner is found in amusement, the scene also gets SetPlayerToOcean
        /// with the owner's position. Sync movement is turned on, and the riding animation is
        /// chosen from the vehicle, seat and owner.
        /// </summary>
        private static void OnOtherVehicle(uint vehicleID, int vehiclePos, uint ownerID, PlayerBase player, PlayerBase owner)
        {
            if (player != null
                && player.RoleAttr != null)
            {
                player.RoleAttr.VehiclePos = vehiclePos;
                if (player.MovementMotor != null
                    && owner != null)
                {
                    player.MovementMotor.SetFollowTarget(owner.transform, 0, 0);
                    if (m_SceneID == (ushort)ENmSceneID.E_NMSCENEID_AMUSEMENT)
                    {
                        IAmusementScene amuScene = GetAmusementScene();
                        if (amuScene != null)
                        {
                            amuScene.SetPlayerToOcean(owner.transform.position);
                        }
                    }
                }
                IPlayerMoveController pMove = player.gameObject.GetComponent<IPlayerMoveController>();
                if (pMove != null)
                {
                    pMove.SetSyncMoveInfo(true);
                }
                if (player.RoleStyle != null)
                {
                    player.RoleStyle.ChangeOtherVehicleAnimation(vehicleID, vehiclePos, ownerID);
                }
            }
        }
		
		/// <summary>
		/// Clears the owner's vehicle fields, hides the vehicle model and sets move speed to 0.
		/// </summary>
		private static void OffSelfVehicle(PlayerBase player)
		{
            if (player != null
                && player.RoleAttr != null)
            {
                player.RoleAttr.VehicleID = 0;
                player.RoleAttr.VehiclePos = 0;
                player.ShowVehicle(false);
	            if (player.MovementMotor != null)
	            {
	                player.MovementMotor.ChangeMoveSpeed(0);
	            }
			}
		}

		/// <summary>
		/// Reverses OnOtherVehicle: it clears the follow target, stops movement, turns sync
		/// movement off, and resets the riding animation by passing zeros.
		/// </summary>
		private static void OffOtherVehicle(PlayerBase player)
		{
            if (player != null
                && player.RoleAttr != null)
            {
                player.RoleAttr.VehicleID = 0;
                player.RoleAttr.VehiclePos = 0;
                if (player.MovementMotor != null)
                {
                    player.MovementMotor.SetFollowTarget(null, 0, 0);
                	player.MovementMotor.ChangeMoveSpeed(0);
                }
                IPlayerMoveController pMove = player.gameObject.GetComponent<IPlayerMoveController>();
                if (pMove != null)
                {
                    pMove.SetSyncMoveInfo(false);
                }
                if (player.RoleStyle != null)
                {
	                player.RoleStyle.ChangeOtherVehicleAnimation(0, 0, 0);
				}
			}
		}

        /// <summary>
        /// Returns an empty list when there is no main player or no inventory, so the caller's loop
        /// simply adds nothing.
        /// </summary>
        private static List<CItemBase> GetVehicleFromPlayerItem()
        {
            List<CItemBase> itemList = new List<CItemBase>();
            PlayerBase roleInfo = CommonLogicData.MainPlayer;
            if (roleInfo != null
                && roleInfo.RoleItem != null)
            {
                itemList = roleInfo.RoleItem.GetVehicleList();
            }
            return itemList;
        }

        private static List<MallGood> GetVehicleFromMall()
        {
            // Only goods of the vehicle goods type are fetched, across all coin categories.
            List<MallGood> goodList = MallGoodsData.GetGoodsListByTypeArray(new GoodsType[] { GoodsType.VEHICLE }, GoodsCoinCategory.ALL);
            return goodList;
        }

        /// <summary>
        /// Returns null when there is no current scene behaviour or its object has no
        /// IAmusementScene component.
        /// </summary>
        private static IAmusementScene GetAmusementScene()
        {
            IAmusementScene scene = null;
            if (CommonLogicData.CurrentSceneBehaviour != null)
            {
                 scene = CommonLogicData.CurrentSceneBehaviour.gameObject.GetComponent<IAmusementScene>();
            }
            return scene;
        }
     }
}
