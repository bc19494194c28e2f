/*
 * Keeps a quest's music completion conditions in a dictionary keyed by music ID. Load and Save use
 * the same layout, a ushort count followed by each entry's own serialized form. SetMusic and
 * RemoveMusic edit that same dictionary, so the next Save writes their changes.
 */
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Data.Quest
{
	public class QuestCompleteMusic : IQuestComplete
	{
		private Dictionary<ushort, CompleteMusicInfo>  m_MusicList=new Dictionary<ushort, CompleteMusicInfo>();
		
		public override Quest_Complete_Type CompleteType
		{
			get
			{
				return Quest_Complete_Type.Quest_Complete_UseMusic;
			}
		}
		//----------------------------------------------------------------------------
		/// <summary>
		/// 加载
		/// </summary>
		public override void Load(XQFileStream xFs)
		{
			ushort count= xFs.ReadUShort();
			for (int i=0; i<count; i++)
			{
				CompleteMusicInfo info = new CompleteMusicInfo();
				info.Load(xFs);
				// Dictionary.Add throws on a repeated key, so two entries with the same MusicID
				// stop the load part-way.
				m_MusicList.Add(info.MusicID,info);
			}
			
		}
		//----------------------------------------------------------------------------
		/// <summary>
		/// 保存
		/// </summary>
		public override void Save(XQFileStream xFs)
		{
			xFs.WriteUShort((ushort)m_MusicList.Count);
			foreach (KeyValuePair<ushort, CompleteMusicInfo> item in m_MusicList)
			{
				item.Value.Save(xFs);
			}
		}

		/// <summary>
		/// 条件列表
		/// </summary>
		public Dictionary<ushort, CompleteMusicInfo> MusicList
		{
			get{ return m_MusicList;}
		}
		
		public void SetMusic(CompleteMusicInfo music)
		{
			// An existing entry keeps its object and only takes the new CompleteCount; the passed
			// instance is stored only when its ID is new.
			if (MusicList.ContainsKey(music.MusicID))
			{
				MusicList[music.MusicID].CompleteCount = music.CompleteCount;
			}
			else
			{
				MusicList.Add(music.MusicID, music);
			}
		}
		
		public void RemoveMusic(CompleteMusicInfo music)
		{
			MusicList.Remove(music.MusicID);
		}
	}
}
