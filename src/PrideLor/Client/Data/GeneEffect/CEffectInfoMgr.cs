/*
 * Loads several client lookup tables from one binary stream: effects, chat bubbles, room badges,
 * chat horns, tuanhui badges and effects, wedding ring and scene effects. Load reads them as fixed
 * sections in that order, each starting with a ushort record count, and then hands the same stream
 * to the cloth effect manager before closing it. That section order must match the file exactly,
 * because no section can be skipped or found by offset. The getters then serve the filled
 * collections, mostly by ID with null on a miss. Destroy empties only part of this state.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Cloth;

namespace PrideLor.Client.Data.GeneEffect
{
	public class CEffectInfoMgr
	{
		/// <summary>
		/// Keyed by effect ID. When IDs repeat, the first record read stays and later ones are
		/// dropped.
		/// </summary>
		private Dictionary<ushort, EffectInfo> m_mapEffectInfo = new Dictionary<ushort, EffectInfo>();
		private Dictionary<ushort, ChatPapawInfo> m_mapChatPapawInfo = new Dictionary<ushort, ChatPapawInfo>();
		private Dictionary<ushort, CRoomBadgeInfo> m_DicRoomBadgeInfo = new Dictionary<ushort, CRoomBadgeInfo>();
		/// <summary>
		/// Distinct background atlas names collected from the chat bubble records, in first-seen
		/// order.
		/// </summary>
		private List<string> m_EffectPapowAtlases = new List<string>();
		private Dictionary<ushort, CTuanhuiBadgeInfo> m_tuanhuiBadgeInfo = new Dictionary<ushort, CTuanhuiBadgeInfo>();
		private Dictionary<ushort, CTuanhuiEffectInfo> m_tuanhuiEffectInfo = new Dictionary<ushort, CTuanhuiEffectInfo>();
		/// <summary>
		/// Horn records keyed by horn type, holding the first record seen for each type.
		/// m_listChatHornInfo below keeps every record read, repeats included, in file order.
		/// </summary>
		private Dictionary<byte, ChatHornInfo> m_mapChatHornInfo = new Dictionary<byte, ChatHornInfo>();
		private List<ChatHornInfo> m_listChatHornInfo = new List<ChatHornInfo>();
		private Dictionary<uint, CWeddingRingEffectInfo> m_weddingRingEffectInfo = new Dictionary<uint, CWeddingRingEffectInfo>();
		/// <summary>
		/// Kept in the order produced by Sort() at the end of its section.
		/// GetWeddingSceneEffectInfoByBlessValue depends on that order.
		/// </summary>
		private List<CWeddingSceneEffectInfo> m_weddingSceneEffectInfo = new List<CWeddingSceneEffectInfo>();
		/// <summary>
		/// Public, and loaded last from the same stream, so its data must follow the wedding scene
		/// section in the file.
		/// </summary>
		public ClothEffectStaticDataMgr m_ClothEffectStaticDataMgr = new ClothEffectStaticDataMgr();
		public CEffectInfoMgr()
		{
		}
		/// <summary>
		/// Returns false only when the stream is null or not open. Otherwise it reads every
		/// section, closes the stream and returns true. Collections are added to, not replaced,
		/// except the two wedding collections, which are cleared when their section is non-empty.
		/// </summary>
		public bool Load(XQFileStream file)
		{
			if (file != null && file.IsOpen())
			{
				ushort count = 0;
				file.ReadUShort(ref count);
				if (count > 0)
				{
					for (int i = 0; i < count; i++)
					{
						EffectInfo effectInfo = new EffectInfo();
						if (effectInfo != null)
						{
							// Each effect record is: ID, a ushort-length name, a bone index and
							// two int parameters.
							file.ReadUShort(ref effectInfo.m_nEffectID);
							ushort nameLength = 0;
							file.ReadUShort(ref nameLength);
							file.ReadString(ref effectInfo.m_strEffectName, nameLength);
							file.ReadUShort(ref effectInfo.m_nBonIndex);
							file.ReadInt(ref effectInfo.m_param1);
							file.ReadInt(ref effectInfo.m_param2);
							if (this.m_mapEffectInfo != null && !this.m_mapEffectInfo.ContainsKey(effectInfo.m_nEffectID))
							{
								this.m_mapEffectInfo.Add(effectInfo.m_nEffectID, effectInfo);
							}
						}
					}
				}
				file.ReadUShort(ref count);
				if (count > 0)
				{
					for (int j = 0; j < count; j++)
					{
						ChatPapawInfo chatPapawInfo = new ChatPapawInfo();
						// Each bubble record is: ID, a length-prefixed background atlas name, a
						// length-prefixed sprite name, then four int colour channels read in R, G,
						// B, A order.
						file.ReadUShort(ref chatPapawInfo.m_nPapawID);
						ushort length = 0;
						file.ReadUShort(ref length);
						file.ReadString(ref chatPapawInfo.m_strBGAtlasName, length);
						file.ReadUShort(ref length);
						file.ReadString(ref chatPapawInfo.m_strGBSpriteName, length);
						file.ReadInt(ref chatPapawInfo.m_ColorR);
						file.ReadInt(ref chatPapawInfo.m_ColorG);
						file.ReadInt(ref chatPapawInfo.m_ColorB);
						file.ReadInt(ref chatPapawInfo.m_ColorA);
						if (this.m_mapChatPapawInfo != null && !this.m_mapChatPapawInfo.ContainsKey(chatPapawInfo.m_nPapawID))
						{
							this.m_mapChatPapawInfo.Add(chatPapawInfo.m_nPapawID, chatPapawInfo);
						}
						// The atlas list is filled even when the bubble ID was a repeat and its
						// record was dropped.
						if (!this.m_EffectPapowAtlases.Contains(chatPapawInfo.m_strBGAtlasName))
						{
							this.m_EffectPapowAtlases.Add(chatPapawInfo.m_strBGAtlasName);
						}
					}
				}
				count = 0;
				file.ReadUShort(ref count);
				if (count > 0)
				{
					for (int k = 0; k < count; k++)
					{
						CRoomBadgeInfo cRoomBadgeInfo = new CRoomBadgeInfo();
						ushort length = 0;
						if (cRoomBadgeInfo != null)
						{
							// A room badge record is an ID followed by four atlas/sprite name
							// pairs: foreground, background, text background and room background.
							// Each pair gets a new AtlasSprite so no two slots share one object.
							file.ReadUShort(ref cRoomBadgeInfo.m_RoomBadgeID);
							AtlasSprite atlasSprite = new AtlasSprite();
							file.ReadUShort(ref length);
							file.ReadString(ref atlasSprite.m_AtalasName, length);
							file.ReadUShort(ref length);
							file.ReadString(ref atlasSprite.m_SpriteName, length);
							cRoomBadgeInfo.m_Foreground = atlasSprite;
							atlasSprite = null;
							atlasSprite = new AtlasSprite();
							file.ReadUShort(ref length);
							file.ReadString(ref atlasSprite.m_AtalasName, length);
							file.ReadUShort(ref length);
							file.ReadString(ref atlasSprite.m_SpriteName, length);
							cRoomBadgeInfo.m_Background = atlasSprite;
							atlasSprite = null;
							atlasSprite = new AtlasSprite();
							file.ReadUShort(ref length);
							file.ReadString(ref atlasSprite.m_AtalasName, length);
							file.ReadUShort(ref length);
							file.ReadString(ref atlasSprite.m_SpriteName, length);
							cRoomBadgeInfo.m_TxtBackground = atlasSprite;
							atlasSprite = null;
							atlasSprite = new AtlasSprite();
							file.ReadUShort(ref length);
							file.ReadString(ref atlasSprite.m_AtalasName, length);
							file.ReadUShort(ref length);
							file.ReadString(ref atlasSprite.m_SpriteName, length);
							cRoomBadgeInfo.m_RoomBackground = atlasSprite;
							if (this.m_DicRoomBadgeInfo != null && !this.m_DicRoomBadgeInfo.ContainsKey(cRoomBadgeInfo.m_RoomBadgeID))
							{
								this.m_DicRoomBadgeInfo.Add(cRoomBadgeInfo.m_RoomBadgeID, cRoomBadgeInfo);
							}
						}
					}
				}
				file.ReadUShort(ref count);
				if (count > 0)
				{
					for (int l = 0; l < count; l++)
					{
						ChatHornInfo chatHornInfo = new ChatHornInfo();
						// Horn records use the parameterless ReadString overload, so no length
						// field is read here, unlike the sections above.
						chatHornInfo.m_HornType = file.ReadByte();
						chatHornInfo.m_HornItemID = file.ReadUInt();
						chatHornInfo.m_HornBtnIcon = file.ReadString();
						chatHornInfo.m_HornContentEffect = file.ReadString();
						if (this.m_mapChatHornInfo != null && !this.m_mapChatHornInfo.ContainsKey(chatHornInfo.m_HornType))
						{
							this.m_mapChatHornInfo.Add(chatHornInfo.m_HornType, chatHornInfo);
						}
						if (this.m_listChatHornInfo != null)
						{
							this.m_listChatHornInfo.Add(chatHornInfo);
						}
					}
				}
				count = 0;
				file.ReadUShort(ref count);
				if (count > 0)
				{
					ushort len = 0;
					for (ushort i = 0; i < count; i++)
					{
						CTuanhuiBadgeInfo cTuanhuiBadgeInfo = new CTuanhuiBadgeInfo();
						// Badge records are tagged type 1 here and effect records type 2 below.
						// The type is set in code, not read from the stream.
						cTuanhuiBadgeInfo.m_nType = 1;
						file.ReadUShort(ref cTuanhuiBadgeInfo.m_nId);
						file.ReadUShort(ref len);
						file.ReadString(ref cTuanhuiBadgeInfo.m_name, len);
						file.ReadUShort(ref len);
						file.ReadString(ref cTuanhuiBadgeInfo.m_spriteName, len);
						file.ReadUShort(ref len);
						file.ReadString(ref cTuanhuiBadgeInfo.m_atlasName, len);
						// Only badge records carry an unlock level, read after the atlas name. The
						// effect records below go straight from the atlas name to the nine int
						// parameters.
						file.ReadUShort(ref cTuanhuiBadgeInfo.m_nUnlockLevel);
						file.ReadInt(ref cTuanhuiBadgeInfo.nParam1);
						file.ReadInt(ref cTuanhuiBadgeInfo.nParam2);
						file.ReadInt(ref cTuanhuiBadgeInfo.nParam3);
						file.ReadInt(ref cTuanhuiBadgeInfo.nParam4);
						file.ReadInt(ref cTuanhuiBadgeInfo.nParam5);
						file.ReadInt(ref cTuanhuiBadgeInfo.nParam6);
						file.ReadInt(ref cTuanhuiBadgeInfo.nParam7);
						file.ReadInt(ref cTuanhuiBadgeInfo.nParam8);
						file.ReadInt(ref cTuanhuiBadgeInfo.nParam9);
						if (!this.m_tuanhuiBadgeInfo.ContainsKey(cTuanhuiBadgeInfo.m_nId))
						{
							this.m_tuanhuiBadgeInfo.Add(cTuanhuiBadgeInfo.m_nId, cTuanhuiBadgeInfo);
						}
					}
				}
				count = 0;
				file.ReadUShort(ref count);
				if (count > 0)
				{
					ushort len2 = 0;
					for (ushort j = 0; j < count; j++)
					{
						CTuanhuiEffectInfo cTuanhuiEffectInfo = new CTuanhuiEffectInfo();
						cTuanhuiEffectInfo.m_nType = 2;
						file.ReadUShort(ref cTuanhuiEffectInfo.m_nId);
						file.ReadUShort(ref len2);
						file.ReadString(ref cTuanhuiEffectInfo.m_name, len2);
						file.ReadUShort(ref len2);
						file.ReadString(ref cTuanhuiEffectInfo.m_spriteName, len2);
						file.ReadUShort(ref len2);
						file.ReadString(ref cTuanhuiEffectInfo.m_atlasName, len2);
						file.ReadInt(ref cTuanhuiEffectInfo.nParam1);
						file.ReadInt(ref cTuanhuiEffectInfo.nParam2);
						file.ReadInt(ref cTuanhuiEffectInfo.nParam3);
						file.ReadInt(ref cTuanhuiEffectInfo.nParam4);
						file.ReadInt(ref cTuanhuiEffectInfo.nParam5);
						file.ReadInt(ref cTuanhuiEffectInfo.nParam6);
						file.ReadInt(ref cTuanhuiEffectInfo.nParam7);
						file.ReadInt(ref cTuanhuiEffectInfo.nParam8);
						file.ReadInt(ref cTuanhuiEffectInfo.nParam9);
						if (!this.m_tuanhuiEffectInfo.ContainsKey(cTuanhuiEffectInfo.m_nId))
						{
							this.m_tuanhuiEffectInfo.Add(cTuanhuiEffectInfo.m_nId, cTuanhuiEffectInfo);
						}
					}
				}
				count = 0;
				file.ReadUShort(ref count);
				if (count > 0)
				{
					// Cleared only when the new section has records, so a count of zero leaves any
					// earlier ring data in place.
					this.m_weddingRingEffectInfo.Clear();
					for (ushort i = 0; i < count; i++)
					{
						CWeddingRingEffectInfo cWeddingRingEffectInfo = new CWeddingRingEffectInfo();
						cWeddingRingEffectInfo.m_RingItemID = file.ReadUInt();
						cWeddingRingEffectInfo.m_RingEffectName = file.ReadString();
						// Ring effects are keyed by ring item ID, and the first record wins.
						if (!this.m_weddingRingEffectInfo.ContainsKey(cWeddingRingEffectInfo.m_RingItemID))
						{
							this.m_weddingRingEffectInfo.Add(cWeddingRingEffectInfo.m_RingItemID, cWeddingRingEffectInfo);
						}
					}
				}
				count = 0;
				file.ReadUShort(ref count);
				if (count > 0)
				{
					this.m_weddingSceneEffectInfo.Clear();
					for (ushort i = 0; i < count; i++)
					{
						CWeddingSceneEffectInfo ce = new CWeddingSceneEffectInfo();
						ce.m_EffectID = file.ReadInt();
						ce.m_EffectName = file.ReadString();
						ce.m_MinBlessValue = file.ReadInt();
						this.m_weddingSceneEffectInfo.Add(ce);
					}
					// Ordered by the element type's own comparison. This runs only when records
					// were read in this call.
					this.m_weddingSceneEffectInfo.Sort();
				}
				this.m_ClothEffectStaticDataMgr.Load(file);
				// The stream is closed here after the cloth data is read, so callers must not
				// reuse it.
				file.Close();
				return true;
			}
			return false;
		}
		/// <summary>
		/// Clears the effect, bubble and horn collections. The atlas list, room badges, tuanhui
		/// data, wedding data and cloth manager keep their contents.
		/// </summary>
		public void Destroy()
		{
			if (this.m_mapEffectInfo != null)
			{
				this.m_mapEffectInfo.Clear();
			}
			if (this.m_mapChatPapawInfo != null)
			{
				this.m_mapChatPapawInfo.Clear();
			}
			if (this.m_mapChatHornInfo != null)
			{
				this.m_mapChatHornInfo.Clear();
			}
			if (this.m_listChatHornInfo != null)
			{
				this.m_listChatHornInfo.Clear();
			}
		}
		public EffectInfo GetEffectInfoByID(ushort nEffectID)
		{
			EffectInfo result = null;
			if (this.m_mapEffectInfo != null && this.m_mapEffectInfo.ContainsKey(nEffectID))
			{
				result = this.m_mapEffectInfo[nEffectID];
			}
			return result;
		}
		public ChatPapawInfo GetPapawInfoByID(ushort id)
		{
			ChatPapawInfo result = null;
			if (this.m_mapChatPapawInfo != null && this.m_mapChatPapawInfo.ContainsKey(id))
			{
				result = this.m_mapChatPapawInfo[id];
			}
			return result;
		}
		/// <summary>
		/// The byte parameter widens to the ushort key, so only badge IDs 0 to 255 can be looked
		/// up.
		/// </summary>
		public CRoomBadgeInfo GetRoomBadgeInfoByID(byte id)
		{
			CRoomBadgeInfo result = null;
			if (this.m_DicRoomBadgeInfo != null && this.m_DicRoomBadgeInfo.ContainsKey(id))
			{
				result = this.m_DicRoomBadgeInfo[id];
			}
			return result;
		}
		/// <summary>
		/// Returns the live list, not a copy, so changes made by a caller show up in the manager.
		/// The same holds for the other collection getters below.
		/// </summary>
		public List<string> GetEffectPapowAtlases()
		{
			return this.m_EffectPapowAtlases;
		}
		public Dictionary<ushort, CTuanhuiBadgeInfo> GetTuanhuiBadgeInfoList()
		{
			return this.m_tuanhuiBadgeInfo;
		}
		public CTuanhuiBadgeInfo GetTuanhuiBadgeInfoById(ushort id)
		{
			if (this.m_tuanhuiBadgeInfo != null && this.m_tuanhuiBadgeInfo.ContainsKey(id))
			{
				return this.m_tuanhuiBadgeInfo[id];
			}
			return null;
		}
		public Dictionary<ushort, CTuanhuiEffectInfo> GetTuanhuiEffectInfoList()
		{
			return this.m_tuanhuiEffectInfo;
		}
		public CTuanhuiEffectInfo GetTuanhuiEffectInfoById(ushort id)
		{
			if (this.m_tuanhuiEffectInfo != null && this.m_tuanhuiEffectInfo.ContainsKey(id))
			{
				return this.m_tuanhuiEffectInfo[id];
			}
			return null;
		}
		public ChatHornInfo GetChatHornInfoByType(byte type)
		{
			ChatHornInfo result = null;
			if (this.m_mapChatHornInfo != null && this.m_mapChatHornInfo.ContainsKey(type))
			{
				result = this.m_mapChatHornInfo[type];
			}
			return result;
		}
		public List<ChatHornInfo> GetAllChatHornInfo()
		{
			return this.m_listChatHornInfo;
		}
		public CWeddingRingEffectInfo GetWeddingRingEffectInfoByItemId(uint id)
		{
			if (this.m_weddingRingEffectInfo != null && this.m_weddingRingEffectInfo.ContainsKey(id))
			{
				return this.m_weddingRingEffectInfo[id];
			}
			return null;
		}
		/// <summary>
		/// Walks the list in stored order. It returns the first entry whose m_MinBlessValue is at
		/// least blessValue, or else the last entry, and returns null when the list is empty.
		/// Example: with stored values 100, 200 and 300, a bless value of 150 returns the 200
		/// entry, and 500 falls through to the 300 entry.
		/// </summary>
		public CWeddingSceneEffectInfo GetWeddingSceneEffectInfoByBlessValue(uint blessValue)
		{
			CWeddingSceneEffectInfo result = null;
			for (int i = 0; i < this.m_weddingSceneEffectInfo.Count; i++)
			{
				// Both sides are widened to long so that the uint bless value compares correctly
				// against the int threshold, even when the threshold is negative.
				if ((long)blessValue <= (long)this.m_weddingSceneEffectInfo[i].m_MinBlessValue || i >= (this.m_weddingSceneEffectInfo.Count - 1))
				{
					result = this.m_weddingSceneEffectInfo[i];
					break;
				}
			}
			return result;
		}
	}
}
