/*
 * Builds the post-event photo screen. OnShowWnd reads the photo response from wndData.ExData,
 * picks the win or lose anchors and poses from the current scene, and puts the main player, built
 * from their current equipment, at the front of the player list. It then destroys any earlier
 * players and starts CreateAllPlayer. That coroutine builds the players one at a time, parents
 * each to its anchor, plays the poses, and only then calls base.OnShowWnd. Photo capture callbacks
 * switch the UI cameras off during a capture, and OnClickExit destroys the players and sends a
 * request that depends on the stage.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.CatWalk;
using CatWalkBattlePlayerInfo = PrideLor.Client.Network.CatWalk.CatWalkBattlePlayerInfo;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Item;
using UnityEngine;
using ClothGroupItemInfo = PrideLor.Client.Network.Item.ClothGroupItemInfo;

public class CatWalkPhotoUI_Control : UIWnd
{
	public override UIFlag UIID
	{
		get
		{
			return UIFlag.ui_catwalkphoto;
		}
	}
	
	[SerializeField]
	private Transform					m_TransPhotoDock;
	
	[SerializeField]
	private UICamera[]					m_UICameras;
	
	
	/// <summary>
	/// Taken from the current scene on each show; it supplies the anchors, the pose clips and the
	/// boy and girl prefabs.
	/// </summary>
	private CatWalkPhotoSceneBehaviour m_PhotoScene;
	
	/// <summary>
	/// Players to build, in anchor order; the main player sits at index 0 once inserted.
	/// </summary>
	private List<CatWalkBattlePlayerInfo>	m_listTopFightPlayers;
	
	/// <summary>
	/// Players created so far; they are destroyed and the list is cleared before each rebuild and
	/// on exit.
	/// </summary>
	private List<PlayerBase>			m_listPlayerBase	= new List<PlayerBase>();
	
	/// <summary>
	/// Anchor i receives player i; the set is chosen by the win flag.
	/// </summary>
	private Transform[]					m_transPlayerAnchor;
	
	/// <summary>
	/// Clip i is played on player i in PlayPose, so this array is indexed by player position.
	/// </summary>
	private AnimationClip[]				m_AniPlayerPose;
	
	
	public override void OnShowWnd(WndData wndData)
	{
		if (CSceneBehaviour.Current != null)
		{
			m_PhotoScene	= CSceneBehaviour.Current.gameObject.GetComponent<CatWalkPhotoSceneBehaviour>();
		}
		else
		{
			Debug.LogError("CatWalkPhotoUI_Control OnShowWnd, CSceneBehaviour.Current can not be null.");
		}

		if (m_PhotoScene != null)
		{
			// ExData is expected to be the photo info response; its win flag selects which anchor
			// and pose set is used.
			GameMsg_S2C_TShow_GetPhotoInfoRes gtPhotoInfo = wndData.ExData as GameMsg_S2C_TShow_GetPhotoInfoRes;

			if (gtPhotoInfo.m_isWin == true)
			{
				m_transPlayerAnchor		= m_PhotoScene.TranAnchorWin;
				m_AniPlayerPose			= m_PhotoScene.AniWinPose;
			}
			else
			{
				m_transPlayerAnchor		= m_PhotoScene.TranAnchorLose;
				m_AniPlayerPose			= m_PhotoScene.AniLosePose;
			}

			if (m_transPlayerAnchor != null)
			{
				// Hooks photo capture into the dock with callbacks that toggle the UI cameras;
				// OnHideWnd detaches it.
				PhotoCaptureControl.AttachPhotoCapture(m_TransPhotoDock, false, OnStartPhotoCallback, OnEndPhotoCallback, ShareUIFlag.eShareUI_None);
				
				// The response's list is used in place, so inserting the main player below changes
				// that same list object.
				m_listTopFightPlayers = gtPhotoInfo.m_listTopFightPlayers;
				
				if (m_listTopFightPlayers == null)
				{
					m_listTopFightPlayers = new List<CatWalkBattlePlayerInfo>();
				}
				
				PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;

				if (gtMainPlayer != null)
				{
					//主播
					CatWalkBattlePlayerInfo gtMainBattleInfo = new CatWalkBattlePlayerInfo();
					gtMainBattleInfo.m_nRoleID					= gtMainPlayer.RoleAttr.RoleID;
					gtMainBattleInfo.m_isBoy					= gtMainPlayer.RoleAttr.IsBoy;
					gtMainBattleInfo.m_strName					= gtMainPlayer.RoleAttr.RoleName;
					
					TShowClothGroup gtClothGroup				= new TShowClothGroup();
					gtClothGroup.m_listClothes					= new List<ClothGroupItemInfo>();
					gtClothGroup.m_effectTypeToID				= new Dictionary<uint, uint>();
					
					// Walks equip slots 0 to 20 as cloth types. Each equipped item adds a cloth
					// entry with its slot and ItemInfo.m_nType as item ID, and a non-zero effect
					// ID is mapped from that item ID. Dictionary.Add throws if two effect-bearing
					// items share an ID.
					for (int nType = 0; nType < 21; ++nType)
					{
						CEquipItem gtItem = gtMainPlayer.RoleItem.GetCurrentEquip((ItemCloth_Type)nType);
						
						if (gtItem != null)
						{
							if (gtItem.m_EffectId != 0)
							{
								gtClothGroup.m_effectTypeToID.Add(gtItem.ItemInfo.m_nType, gtItem.m_EffectId);
							}
							
							ClothGroupItemInfo gtCloth		= new ClothGroupItemInfo();
							gtCloth.m_nType					= (byte)nType;
							gtCloth.m_nItemID				= gtItem.ItemInfo.m_nType;
							gtClothGroup.m_listClothes.Add(gtCloth);
						}
					}

					gtMainBattleInfo.m_ClothGroup				= gtClothGroup;
					
					if (gtMainPlayer.RoleGene != null && gtMainPlayer.RoleGene.AllGene != null)
					{
						gtMainBattleInfo.m_dicGeneData			= gtMainPlayer.RoleGene.AllGene;
					}

					// Inserting at 0 gives the main player anchor 0 and pose 0.
					m_listTopFightPlayers.Insert(0, gtMainBattleInfo);
				}
				else
				{
					Debug.LogError("CatWalkPhotoUI_Control OnShowWnd, gtMainPlayer can not be null.");
				}
				
				// Stops a build still running from a previous show and destroys its players, so
				// repeated shows don't stack players. Destruction runs on the shared MainCoroutine
				// runner.
				StopCoroutine("CreateAllPlayer");
				for (int i = 0; i < m_listPlayerBase.Count; ++i)
				{
					MainCoroutine.mainCoroutine.StartCoroutine(m_listPlayerBase[i].DestroyPlayer());
				}
				m_listPlayerBase.Clear();
				// Started by name so that the StopCoroutine(string) call above is able to stop it.
				StartCoroutine("CreateAllPlayer", wndData);
			}
			else
			{
				Debug.LogError("CatWalkPhotoUI_Control OnShowWnd, m_PhotoScene.TranAnchor can not be null.");
			}
		}
		else
		{
			Debug.LogError("CatWalkPhotoUI_Control OnShowWnd, m_PhotoScene can not be null.");
		}
	}
	
	public override void OnHideWnd()
	{
		// Removes the capture hookup made in OnShowWnd.
		PhotoCaptureControl.DettachPhotoCapture();

		base.OnHideWnd();
	}
	
	#region PhotoCaptureControl callback
	
	private void OnStartPhotoCallback()
	{
		// Every UI camera is disabled for the capture; OnEndPhotoCallback re-enables them all.
		for (int i = 0; i < m_UICameras.Length; ++i)
		{
			m_UICameras[i].enabled = false;
		}
	}
	
	private void OnEndPhotoCallback()
	{
		for (int i = 0; i < m_UICameras.Length; ++i)
		{
			m_UICameras[i].enabled = true;
		}
	}
	
	#endregion
	
	#region CreatePlayer

	/// <summary>
	/// Steps each CreatePlayer iterator by hand, waiting one frame per step and discarding what it
	/// yields, so players are built strictly in list order. Poses play only after every player
	/// exists, and the base show runs last.
	/// </summary>
	private IEnumerator	CreateAllPlayer(WndData wndData)
	{
		if (m_listTopFightPlayers != null)
		{
			IEnumerator itor = null;
			
			for (int i = 0; i < m_listTopFightPlayers.Count; ++i)
			{
				itor = CreatePlayer(m_listTopFightPlayers[i], i);
				
				while (itor.MoveNext())
				{
					yield return null;
				}
			}

			PlayPose();
		}

		base.OnShowWnd(wndData);
	}
	
	/// <summary>
	/// Instantiates the boy or girl prefab and wraps it in a PlayerBase. It then loads clothes,
	/// then gene effects, then cloth effects, and finally re-parents the player to anchor nIndex.
	/// With a null ClothGroup, the player is created but nothing is loaded.
	/// </summary>
	private IEnumerator CreatePlayer(CatWalkBattlePlayerInfo playerInfo, int nIndex)
	{
		if (playerInfo != null)
		{
			if (m_PhotoScene != null)
			{
				PlayerBase player = null;

				if (CommonLogicData.UnityLogic != null)
				{
					BriefAttr attr = new BriefAttr();
					attr.m_nRoleID = playerInfo.m_nRoleID;
					attr.m_strRoleName = string.Empty;
					attr.m_bIsBoy = playerInfo.m_isBoy;

					GameObject playerObj = null;

					if(attr.m_bIsBoy)
					{
						playerObj = (GameObject)Instantiate(m_PhotoScene.PreBoy);
						playerObj.transform.localScale = m_PhotoScene.PreBoy.transform.localScale;
					}
					else
					{
						playerObj = (GameObject)Instantiate(m_PhotoScene.PreGirl);
						playerObj.transform.localScale = m_PhotoScene.PreGirl.transform.localScale;
					}

					if (playerObj != null)
					{
						player = CommonLogicData.UnityLogic.CreateRoleLogic(playerObj, attr, true, null, null, false);
						player.RoleBody = playerObj;
						playerObj.name = "PhotoPlayer_" + playerInfo.m_nRoleID;
						playerObj.transform.parent = m_transPlayerAnchor[nIndex];
						playerObj.transform.localPosition = Vector3.zero;
						// Registered at once, so a later rebuild or exit destroys this player even
						// if loading below is cut short.
						m_listPlayerBase.Add(player);
					}
					else
					{
						Debug.LogError("CatWalkScene CreatePlayer,PlayerObj can not be null.");
					}
				}
				else
				{
					Debug.LogError("CatWalkScene CreatePlayer,CommonLogicData.UnityLogic can not be null.");
				}

				if (playerInfo != null)
				{
					if (playerInfo.m_ClothGroup != null)
					{
						player.IsToShow = true;
						
						List<ClothGroupItemInfo> gtClothItems = playerInfo.m_ClothGroup.m_listClothes;
						
						if (player != null)
						{
							IEnumerator itor = null;
							
							// Maps each cloth position to its resource name, the atlas plus
							// ".clh"; Add throws if two items resolve to the same position.
							Dictionary<ItemCloth_Type, string> dicCloths = new Dictionary<ItemCloth_Type, string>();

							if (gtClothItems != null)
							{
								for (int i = 0 ; i < gtClothItems.Count; ++i)
								{
									CItemInfo itemInfo	= StaticData.ItemDataMgr.GetByID(gtClothItems[i].m_nItemID);
									
									if (itemInfo != null)
									{
										string partResName	= itemInfo.m_strAtlas + ".clh";

										dicCloths.Add((ItemCloth_Type)itemInfo.GetClothPos(), partResName);
									}
								}
							}
 
							// Builds the body with these clothes, advancing one step per frame.
							itor = player.CreatePhysics(false, dicCloths);
							
							while (itor.MoveNext())
							{
								yield return null;
							}
							
							Dictionary<ushort, PrideLor.Client.Network.Gene.GeneData> gtDicGene = playerInfo.m_dicGeneData;

							if (gtDicGene != null)
							{
								// Each gene entry is applied synchronously from its ID and two
								// parameters.
								foreach(KeyValuePair<ushort, PrideLor.Client.Network.Gene.GeneData> kv in gtDicGene)
								{
									PrideLor.Client.Network.Gene.GeneData gtGene = kv.Value;

									player.AddEffectPartSync(gtGene.nGeneID, gtGene.nParam1, gtGene.nParam2, false);
								}
							}
							
							Dictionary<uint, uint> gtDicEffect = playerInfo.m_ClothGroup.m_effectTypeToID;
							
							if (gtDicEffect != null)
							{
								// Only items that have an entry in the effect map load an effect,
								// placed at the item's cloth position with its cloth colour.
								for (int i = 0; i < gtClothItems.Count; ++i)
								{
									uint nItemID = gtClothItems[i].m_nItemID;
									
									if (gtDicEffect.ContainsKey(nItemID))
									{
										CItemInfo itemInfo	= StaticData.ItemDataMgr.GetByID(nItemID);
										
										if (itemInfo != null)
										{
											itor = player.LoadClothEffect(gtDicEffect[nItemID], (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_ClothColor);										
											
											while (itor.MoveNext())
											{
												yield return null;
											}
										}
									}
								}
							}
							
							// Re-parents the PlayerBase transform itself to the anchor and zeroes
							// its local position; an index beyond the anchor count is only logged.
							if (m_transPlayerAnchor != null)
							{
								if (nIndex < m_transPlayerAnchor.Length)
								{
									player.transform.parent			= m_transPlayerAnchor[nIndex];
									player.transform.localPosition	= Vector3.zero;
								}
								else
								{
									Debug.LogError("CatWalkPhotoUI_Control CreatePlayer, nIndex out of rang : " + nIndex + " , " + m_transPlayerAnchor.Length);
								}
							}
							else
							{
								Debug.LogError("CatWalkPhotoUI_Control CreatePlayer, m_PhotoScene.TranAnchor can not be null.");
							}
						}
					}
					else
					{
						Debug.Log("CatWalkPhotoUI_Control CreatePlayer,gtBattleInfo.m_ClothGroup can not be null.Is no ID ? : " + playerInfo.m_nRoleID);
					}
				}
				else
				{
					Debug.LogError("CatWalkPhotoUI_Control CreatePlayer, m_PhotoScene can not be null.");
				}
			}
			else
			{
				Debug.LogError("CatWalkPhotoUI_Control CreatePlayer, playerInfo can not be null.");
			}
		}
	}

	private	void		PlayPose()
	{
		// Player i gets clip i. The clip is added under its own name, current animation is
		// stopped, and the clip becomes the default and plays with StopAll.
		for (int i = 0; i < m_listPlayerBase.Count; ++i)
		{
			Animation ani = m_listPlayerBase[i].GetComponent<Animation>();
			
			if (ani != null)
			{
				AnimationClip clip = m_AniPlayerPose[i];
				
				if (clip != null)
				{
					string strName = clip.name;
					
					ani.AddClip(clip, strName);
					ani.Stop();
					
					ani.clip = clip;
					ani.Play(PlayMode.StopAll);
				}
				else
				{
					Debug.LogError("CatWalkPhotoUI_Control PlayPose, AnimationClip can not be null, i = " + i);
				}
			}
			else
			{
				Debug.LogError("CatWalkPhotoUI_Control PlayPose, Animation can not be null, i = " + i);
			}
		}
	}

	#endregion
	
	#region UI Event
	
	private void OnClickExit()
	{
		// Destroys all photo players first. At the End stage it requests the player's dance group
		// and waits for that reply. Otherwise it asks to enter the backroom and waits for entry or
		// either failure message.
		for (int i = 0; i < m_listPlayerBase.Count; ++i)
		{
			MainCoroutine.mainCoroutine.StartCoroutine(m_listPlayerBase[i].DestroyPlayer());
		}
		m_listPlayerBase.Clear();

		if (CatWalkData.TimeStage == CatWalkTimeStage.End)
		{
			NetworkMgr.SendMsg(new GameMsg_C2S_RequestMyDanceGroup()
			                   {
				m_ClickPlace = 3
			});
			MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_ReturnMyDancegroup);
		}
		else
		{
			GameMsg_C2S_TShow_EnterBackroom back = new GameMsg_C2S_TShow_EnterBackroom();
			NetworkMgr.SendMsg(back);
			
			MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GroupAmuse_EnterPlayer, 
			                        GameMsgType.MSG_S2C_GroupAmuse_EnterRoomFail,
			                        GameMsgType.MSG_S2C_TShow_EnterBackroomFail);
		}
	}
	
	#endregion
}
