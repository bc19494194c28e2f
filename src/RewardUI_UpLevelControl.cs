/*
 * Plays a level-up particle effect whenever LEVELUP_SHOW is broadcast, then opens the level-up
 * reward window if LevelUpRewardData asks for it. A new event cancels the running effect and
 * replaces its particle object. LevelUpRewardData.m_IsLevUpEffectPlaying is true while the effect
 * waits. Without a particle prefab, the window opens at once.
 */
using System;
using System.Collections;
using UnityEngine;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.LevelUp;
using PrideLor.Client.Common;

public class RewardUI_UpLevelControl : MonoBehaviour
{
	private void Awake()
	{
		GlobalFunc.SetFont(base.gameObject);
		Messenger<object>.AddListener("LEVELUP_SHOW", new Callback<object>(this.OnRefreshLevel));
	}

	private void OnDestroy()
	{
		// A new delegate for the same method on the same instance compares equal, so this removes
		// the listener added in Awake.
		Messenger<object>.RemoveListener("LEVELUP_SHOW", new Callback<object>(this.OnRefreshLevel));
	}

	private void OnRefreshLevel(object obj)
	{
		// Stopping by name works only because the coroutine is started below under the same string
		// name.
		base.StopCoroutine("OnRefreshLevelEffect");
		if (this.mCurParticleObject != null)
		{
			UnityEngine.Object.Destroy(this.mCurParticleObject);
		}
		if (this.m_ParticlePrefb != null)
		{
			this.m_HideObject.SetActive(true);
			this.mCurParticleObject = (UnityEngine.Object.Instantiate(this.m_ParticlePrefb, this.m_ParticlePrefb.transform.position, this.m_ParticlePrefb.transform.rotation) as GameObject);
			if (this.mCurParticleObject != null)
			{
				Transform transform = this.mCurParticleObject.transform;
				transform.parent = this.m_ParticleParentTran;
				transform.localPosition = Vector3.zero;
				transform.localRotation = Quaternion.identity;
				transform.localScale = Vector3.one;
				base.StartCoroutine("OnRefreshLevelEffect");
			}
		}
		else if (LevelUpRewardData.IsNeedShowRewardWnd)
		{
			UIMgr.ShowUISync(UIFlag.ui_rewardlevup, null);
		}
	}

	private IEnumerator OnRefreshLevelEffect()
	{
		LevelUpRewardData.m_IsLevUpEffectPlaying = true;
		// Waits m_TimeScale seconds, 4 by default, before removing the effect.
		yield return new WaitForSeconds(this.m_TimeScale);
		if (this.mCurParticleObject != null)
		{
			UnityEngine.Object.Destroy(this.mCurParticleObject);
			this.mCurParticleObject = null;
		}
		this.m_HideObject.SetActive(false);
		if (LevelUpRewardData.IsNeedShowRewardWnd)
		{
			UIMgr.ShowUISync(UIFlag.ui_rewardlevup, null);
		}
		LevelUpRewardData.m_IsLevUpEffectPlaying = false;
		yield break;
	}

	[SerializeField]
	private GameObject m_HideObject;

	[SerializeField]
	private GameObject m_ParticlePrefb;

	[SerializeField]
	private Transform m_ParticleParentTran;

	private GameObject mCurParticleObject;

	[SerializeField]
	private float m_TimeScale = 4f;
}
