using System;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Common;
using PrideLor.Client.Data.CatWalk;
using UnityEngine;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Data;

namespace PrideLor.Client.Logic.CatWalk
{
	/// <summary>
	/// top team and team information.
	/// </summary>
	public class CatWalkTeamData
	{
		/// <summary>
		/// Dictionary key teamID; value creation time.
		/// </summary>
		private static Dictionary<uint, uint> m_dicIDtoTime = null;

		/// <summary>
		/// The team ID list.
		/// </summary>
		private static List<uint> m_listTeamIDs = null;

		/// <summary>
		/// Dictionary key teamID; value TShowPlayerClothGroupProfile.
		/// </summary>
		private static Dictionary<uint, List<TShowPlayerClothGroupProfile>> m_dicTeamsInfo = null;

		/// <summary>
		/// Is myself in team? true:have team.
		/// </summary>
		private static bool m_hasTeam = false;
		public static bool HasTeam
		{
			get { return CatWalkTeamData.m_hasTeam; }
			set { CatWalkTeamData.m_hasTeam = value; }
		}
		
		private static uint m_nMyTeamID = 0;
		public static uint MyTeamID
		{
			get { return CatWalkTeamData.m_nMyTeamID; }
			set { CatWalkTeamData.m_nMyTeamID = value; }
		}
		
		private static int m_nIndexMyPos = 0;
		public static int IndexMyPos
		{
			get { return CatWalkTeamData.m_nIndexMyPos; }
		}

		/// <summary>
		/// Gets the list team (ordered).
		/// </summary>
		/// <value>The team I D list.</value>
		public static List<uint> ListTeamIDs
		{
			get { return m_listTeamIDs; }
		}

		/// <summary>
		/// Gets the team count.
		/// </summary>
		/// <value>The team count.</value>
		public static int TeamCount
		{
			get 
			{ 
				if(m_listTeamIDs == null)
				{
					return 0;
				}

				return m_listTeamIDs.Count; 
			}
		}

		/// <summary>
		/// Set team list.
		/// </summary>
		public static void SetTeamList(bool hasTeam, uint nMyTeamID, Dictionary<uint, uint> dicCreateTime)
		{
			// Flags and ID are stored first; when dicCreateTime is null the old ID list and
			// the old time table are both kept.
			CatWalkTeamData.m_hasTeam = hasTeam;
			CatWalkTeamData.m_nMyTeamID = nMyTeamID;

			// The caller's dictionary is kept by reference, so RemoveTeamList later removes
			// entries from the caller's own instance.
			if(dicCreateTime != null)
			{
				CatWalkTeamData.m_dicIDtoTime = dicCreateTime;
				if(m_listTeamIDs == null)
				{
					m_listTeamIDs = new List<uint>();
				}
				else
				{
					m_listTeamIDs.Clear();
				}

				foreach(KeyValuePair<uint, uint> gtPair in m_dicIDtoTime)
				{
					m_listTeamIDs.Add(gtPair.Key);
				}

			}

			// Sorting runs on every call, so ListTeamIDs is always in ascending creation-time
			// order after this returns.
			ArrageTeamList();
		}

		/// <summary>
		/// Clears my team information.
		/// </summary>
		public static void ClearMyTeamInfo()
		{
			CatWalkTeamData.m_hasTeam = false;
			CatWalkTeamData.m_nMyTeamID = 0;
			CatWalkTeamData.m_nIndexMyPos = 0;
		}

		/// <summary>
		/// Removes the team info.
		/// </summary>
		/// <param name="nTeamID">N team I.</param>
		public static void RemoveTeamInfo(uint nTeamID)
		{
			// Only logs if no cloth group info was ever added, since m_dicTeamsInfo starts null.
			if(m_dicTeamsInfo != null && m_dicTeamsInfo.ContainsKey(nTeamID))
			{
				m_dicTeamsInfo.Remove(nTeamID);
			}
			else
			{
				Debug.LogError("CatWalkTeamData RemoveTeam, m_listTeamIDs not Contains " + nTeamID);
			}
		}

		/// <summary>
		/// Removes the team list.
		/// </summary>
		/// <param name="nTeamID">N team I.</param>
		public static void RemoveTeamList(uint nTeamID)
		{
			if(m_listTeamIDs == null)
			{
				Debug.LogError("CatWalkTeamData RemoveTeam, m_listTeamIDs can not be null.");
				return;
			}

			if(m_listTeamIDs.Contains(nTeamID))
			{
				m_listTeamIDs.Remove(nTeamID);
			}
			else
			{
				Debug.LogError("CatWalkTeamData RemoveTeam, m_listTeamIDs not Contains " + nTeamID);
			}

			// The time table is checked separately because the list and the table can fall out of
			// step.
			if(m_dicIDtoTime.ContainsKey(nTeamID))
			{
				m_dicIDtoTime.Remove(nTeamID);
			}
			else
			{
				Debug.LogError("CatWalkTeamData RemoveTeam, m_dicIDtoTime not Contains " + nTeamID);
			}
		}

		/// <summary>
		/// Arrages the team list.
		/// </summary>
		private static void ArrageTeamList()
		{
			if(m_listTeamIDs == null)
			{
				return;
			}

			// Compares every pair in both directions, an O(n^2) exchange sort; it still ends
			// ascending by time, e.g. times {A:30,B:10,C:20} give B,C,A.
			for(int i = 0; i < m_listTeamIDs.Count; i ++)
			{
				for(int j = 0; j < m_listTeamIDs.Count; j ++)
				{
					if(m_dicIDtoTime.ContainsKey(m_listTeamIDs[i]) 
						&& m_dicIDtoTime.ContainsKey(m_listTeamIDs[j]))
					{
						if(m_dicIDtoTime[m_listTeamIDs[i]] < m_dicIDtoTime[m_listTeamIDs[j]])
						{
							uint nTmp = m_listTeamIDs[i];
							m_listTeamIDs[i] = m_listTeamIDs[j];
							m_listTeamIDs[j] = nTmp;
						}
					}
					else
					{
						// IDs with no recorded time are only logged and stay where they are.
						if(!m_dicIDtoTime.ContainsKey(m_listTeamIDs[i]))
						{
							Debug.LogError("CatWalkTeamData ArrageTeamList,m_dicIDtoTeam not ContainsKey " + m_listTeamIDs[i]);
						}

						if(!m_dicIDtoTime.ContainsKey(m_listTeamIDs[j]))
						{
							Debug.LogError("CatWalkTeamData ArrageTeamList,m_dicIDtoTeam not ContainsKey " + m_listTeamIDs[j]);
						}
					}
				}
			}
		}

		/// <summary>
		/// Finds my pos in team.
		/// </summary>
		public static void FindMyTeamPos()
		{
			if(m_dicTeamsInfo == null)
			{
				Debug.Log("CatWalkTeamData FindMyTeamPos , m_dicTeamsInfo can not be null.");
				return;
			}

			if(m_listTeamIDs == null)
			{
				return;
			}
			// Keeps scanning after a match, so if the main player shows up in several teams the
			// last index wins; with no match the previous value stays.
			for(int i = 0; i < m_listTeamIDs.Count; i ++)
			{
				uint nTeamID = m_listTeamIDs[i];
				if(m_dicTeamsInfo.ContainsKey(nTeamID) && m_dicTeamsInfo[nTeamID] != null)
				{
					for(int j = 0; j < m_dicTeamsInfo[nTeamID].Count; j ++)
					{
						if(m_dicTeamsInfo[nTeamID][j].m_nRoleID == CommonLogicData.MainPlayerID)
						{
							m_nIndexMyPos = i;
							// This break only leaves the inner member loop.
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Is team myself.
		/// </summary>
		/// <returns><c>true</c>, if my team was ised, <c>false</c> otherwise.</returns>
		/// <param name="nTeamID">N team I.</param>
		public static bool IsMyTeam(uint nTeamID)
		{
			return nTeamID == CatWalkTeamData.m_nMyTeamID;
		}

		/// <summary>
		/// Determines whether this instance is team leader.
		/// </summary>
		/// <returns><c>true</c> if this instance is team leader; otherwise, <c>false</c>.</returns>
		/// <param name="nRoleID">N role I.</param>
		public static bool IsTeamLeader(uint nRoleID)
		{
			if(m_hasTeam)
			{
				// The first member of the team's profile list counts as leader; nRoleID is not
				// used, only the main player is checked.
				if(m_dicTeamsInfo != null && m_dicTeamsInfo.ContainsKey(CatWalkTeamData.m_nMyTeamID))
				{
					List<TShowPlayerClothGroupProfile> gtTeamInfo = m_dicTeamsInfo[CatWalkTeamData.m_nMyTeamID];
					if(gtTeamInfo != null)
					{
						if(gtTeamInfo.Count > 0)
						{
							if(gtTeamInfo[0].m_nRoleID == CommonLogicData.MainPlayerID)
							{
								return true;
							}
						}
						else
						{
							UnityEngine.Debug.Log("CatWalkTeamData IsTeamLeader,gtTeamInfo.Count == 0");
						}
					}
					else
					{
						UnityEngine.Debug.Log("CatWalkTeamData IsTeamLeader,gtTeamInfo is NULL");
					}
				}
				else
				{
					UnityEngine.Debug.Log("CatWalkTeamData IsTeamLeader,m_dicTeamsInfo not ContainsKey teamID " + CatWalkTeamData.m_nMyTeamID);
				}
			}
			else
			{
				UnityEngine.Debug.Log("CatWalkTeamData IsTeamLeader, not in team.");
			}

			return false;
		}

		/// <summary>
		/// Adds the team cloth group info.
		/// </summary>
		/// <param name="m_nTeamID">M_N team I.</param>
		/// <param name="listPlayer">List player.</param>
		public static void AddTeamClothGroupInfo(uint m_nTeamID, List<TShowPlayerClothGroupProfile> listPlayer)
		{
			if(m_dicTeamsInfo == null)
			{
				m_dicTeamsInfo = new Dictionary<uint, List<TShowPlayerClothGroupProfile>>();
			}

			// A later call for the same team replaces its member list instead of merging.
			if(!m_dicTeamsInfo.ContainsKey(m_nTeamID))
			{
				m_dicTeamsInfo.Add(m_nTeamID, listPlayer);
			}else
			{
				m_dicTeamsInfo[m_nTeamID] = listPlayer;
			}
		}

		/// <summary>
		/// Gets the team list range.
		/// </summary>
		/// <returns>The team list range.</returns>
		/// <param name="nBegin">N begin.idex</param>
		/// <param name="nCount">N count.</param>
		public static List<uint> GetTeamListRange(int nBegin, int nCount)
		{
			if(m_listTeamIDs != null)
			{
				// Returns null when nBegin is past the end; the count is clamped, e.g. 10 teams,
				// begin 8, count 5 gives 2 IDs.
				if(nBegin >= m_listTeamIDs.Count)
				{
					return null;
				}

				int nCountRange = nCount;
				if(nBegin + nCount > m_listTeamIDs.Count)
				{
					nCountRange = m_listTeamIDs.Count - nBegin;
				}
				// GetRange copies, so changes to the result leave the stored list alone; a
				// negative nBegin or nCount throws here.
				return m_listTeamIDs.GetRange(nBegin, nCountRange);
			}
			return null;
		}

		/// <summary>
		/// Gets the team cloth group profile.
		/// </summary>
		/// <returns>The team cloth group profile.</returns>
		/// <param name="nRoleID">N role I.</param>
		public static List<TShowPlayerClothGroupProfile> GetTeamClothGroupProfile(uint nRoleID)
		{
			if(m_dicTeamsInfo == null)
			{
				UnityEngine.Debug.Log("CatWalkTeamData GetTeamClothGroupProfile,No TeamData Now");
				return null;
			}

			// Looks up by the given ID in the table keyed by team ID, so callers pass a team ID
			// here despite the parameter name.
			if(m_dicTeamsInfo.ContainsKey(nRoleID))
			{
				return m_dicTeamsInfo[nRoleID];
			}

			return null;
		}

		/// <summary>
		/// Checks the has player cloth group profile.
		/// </summary>
		/// <returns><c>true</c>, if has player cloth group profile was checked, <c>false</c> otherwise.</returns>
		/// <param name="nRoleID">N role I.</param>
		public static bool CheckHasPlayerClothGroupProfile(uint nRoleID)
		{
			if(m_dicTeamsInfo != null)
			{
				return m_dicTeamsInfo.ContainsKey(nRoleID);
			}

			return false;
		}

		/// <summary>
		/// Sends the message get team list.
		/// </summary>
		public static void SendMsgGetTeamList()
		{
			GameMsg_C2S_TShow_RequestTeamList gtMsg = new GameMsg_C2S_TShow_RequestTeamList();
			// A null client list asks for the whole list; the wait stops when the ack message
			// comes in.
			gtMsg.m_listClientTeams = null;
			NetworkMgr.SendMsg(gtMsg);
		
			MsgWaitMgr.StartWaiting(GameMsgType.S2C_TShow_AckTeamList);
		}
	
		/// <summary>
		/// Releases the team data.
		/// </summary>
		public static void ReleaseTeamData()
		{
			// Resets every static field to its starting state; TeamCount goes back to 0.
			if(m_listTeamIDs != null)
			{
				m_listTeamIDs.Clear();
				m_listTeamIDs = null;
			}

			if(m_dicIDtoTime != null)
			{
				m_dicIDtoTime.Clear();
				m_dicIDtoTime = null;
			}

			if(m_dicTeamsInfo != null)
			{
				m_dicTeamsInfo.Clear();
				m_dicTeamsInfo = null;
			}

			m_hasTeam = false;
			m_nMyTeamID = 0;
			m_nIndexMyPos = 0;
		}
	}
}
