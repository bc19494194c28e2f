/*
 * Represents one stage node on the zone map. LanternMultiLevel feeds it a stage summary through
 * RefreshStageInfo and marks the current stage through RefreshSelect, which scales the node with
 * iTween and swaps its unlocked graphic for a selected one. Clicking an unlocked node asks the
 * server for that stage's details in the current zone and waits for the reply.
 */
using UnityEngine;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;

public class LanternMultiItem : CacheItemBase
{
	[SerializeField]
	GameObject[]		m_GoStarts;
	[SerializeField]
	GameObject[]		m_GoUnStarts;
	[SerializeField]
	GameObject			m_GoUnLock;
	[SerializeField]
	GameObject			m_GoUnLockSelect;
	[SerializeField]
	GameObject			m_GoTween;
	[SerializeField]
	UILabel				m_LblLock;
	[SerializeField]
	UILabel				m_LblUnlock;
	[SerializeField]
	Vector3				m_SelectTweenTo				= Vector3.one;
	[SerializeField]
	float				m_TweenTime					= 0.0f;

	LanternZoneStageBriefInfo	m_StageBriefInfo;

	public byte StageIndex
	{
		get
		{
			// Returns 0 when no stage summary has been set.
			byte stageIndex		= 0;
			if(null != m_StageBriefInfo)
			{
				stageIndex		= m_StageBriefInfo.m_StageIndex;
			}

			return stageIndex;
		}
	}

	public void RefreshStageInfo(LanternZoneStageBriefInfo info)
	{
		// The selection graphic is cleared here; LanternMultiLevel.RefreshSelect sets it again
		// afterward for the current stage.
		m_GoUnLockSelect.SetActive(false);

		m_StageBriefInfo	= info;
		if(null != info)
		{
			bool isActived			= info.m_IsActived;
			m_GoUnLock.SetActive(isActived);
			RefreshStars(info.m_StarGained, isActived);
			m_LblLock.gameObject.SetActive(!isActived);
			m_LblUnlock.gameObject.SetActive(isActived);

			UILabel	lblContent		= null;
			if(isActived)
			{
				lblContent			= m_LblUnlock;
			}
			else
			{
				lblContent			= m_LblLock;
			}
			lblContent.text			= info.m_StageName;
		}
	}

	public void RefreshSelect(bool isSelected)
	{
		Vector3 to	= Vector3.one;

		// Stopping any running scale tween first leaves only the new ScaleTo acting on m_GoTween.
		iTween.Stop(m_GoTween);
		if(isSelected)
		{
			to		= m_SelectTweenTo;
		}

		// Locked stages keep their look; only unlocked ones swap between the normal and the
		// selected graphic.
		if(null != m_StageBriefInfo && m_StageBriefInfo.m_IsActived)
		{
			m_GoUnLock.SetActive(!isSelected);
			m_GoUnLockSelect.SetActive(isSelected);
		}

		iTween.ScaleTo(m_GoTween, to, m_TweenTime);
	}

	void RefreshStars(byte startCount, bool isActived)
	{
		// With three slots and two stars gained, slots 0 and 1 show filled stars and slot 2 shows
		// an empty one. A locked stage shows neither kind.
		GameObject item		= null;
		if(null != m_GoStarts)
		{
			for(int i = 0; i < m_GoStarts.Length; i++)
			{
				item		= m_GoStarts[i];
				if(null != item)
				{
					item.SetActive(isActived && i < startCount);
				}
			}
		}
		if(null != m_GoUnStarts)
		{
			for(int i = 0; i < m_GoUnStarts.Length; i++)
			{
				item		= m_GoUnStarts[i];
				if(null != item)
				{
					item.SetActive(isActived && i >= startCount);
				}
			}
		}
	}

	void OnClick()
	{
		if(null != m_StageBriefInfo)
		{
			if(m_StageBriefInfo.m_IsActived)
			{
				NetworkMgr.SendMsg(new GameMsg_C2S_RequestZoneStageInfo()
	            {
					m_IsMainStage	= true,
					m_ZoneIndex		= LanternData.m_CurZoneInfo.m_ZoneIndex,
					m_StageIndex	= m_StageBriefInfo.m_StageIndex
				}
				);
				
				MsgWaitMgr.StartWaiting(
				    new GameMsgType[]{
				        GameMsgType.MSG_S2C_SendZoneStageInfo,
				        GameMsgType.MSG_S2C_SendZoneStageInfoFail
				    }
			    );
			}
		}
		else
		{
			Debug.LogError("LanternMultiItem.OnClick m_StageBriefInfo can not be null");
		}
	}
}
