/*
 * Shows a title beside a horn message, either as an atlas sprite or as a particle effect loaded
 * asynchronously, and reports the title's width for layout. ShowTitle first calls Release to drop
 * any earlier effect. The sprite path sets scale and Width at once. The particle path sets Width
 * from the caller and instantiates the effect under m_TransTitleEffect when OnLoadTitle fires.
 * MovePos places both anchors relative to a transform, and Hide zeroes Width and hides both
 * anchors.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Title;
using PrideLor.Client.Loader;

[System.Serializable]
public class HornUIParam
{
	[SerializeField]
	UISprite m_SprTitle;

	[SerializeField]
	Transform m_TransTitleEffect;

	string m_EffectName;
	GameObject m_Effect;

	/// <summary>
	/// Holds the sprite's scaled x scale or the caller's effectWidth, and 0 after Hide. Release
	/// does not reset it.
	/// </summary>
	public float Width { get; private set; }

	public void ShowTitle(IconStruct iconStruct, float effectWidth, float uiScale)
	{
		// Release destroys any earlier effect instance and releases the earlier load with the same
		// callback before a new title is shown.
		Release();
		if (iconStruct != null)
		{
			TitleResFrom resFrom = iconStruct.GetFlagType;
			if (resFrom == TitleResFrom.FromAtlas)
			{
				if (m_SprTitle != null)
				{
					m_SprTitle.gameObject.SetActive(true);
					m_SprTitle.spriteName = iconStruct.m_strName;

					Vector3 spriteScale = GlobalFunc.SpriteScale(m_SprTitle.atlas, m_SprTitle.spriteName);
					// For example, if SpriteScale returns (100, 40, 1) and uiScale is 0.5, the
					// scale becomes (50, 20, 1) and Width becomes 50.
					spriteScale.x *= uiScale;
					spriteScale.y *= uiScale;
					m_SprTitle.cachedTransform.localScale = spriteScale;
					Width = spriteScale.x;
				}
			}
			else if (resFrom == TitleResFrom.FormParticle)
			{
				if (m_SprTitle != null)
				{
					m_SprTitle.gameObject.SetActive(false);
				}
				m_EffectName = iconStruct.m_strName;
				// Width is known immediately, before the effect finishes loading.
				Width = effectWidth;
				EffectLoader.LoadEffectAsync(m_EffectName, new Callback<string>(OnLoadTitle));
			}
		}
	}

	public void MovePos(Transform trans, Vector3 offset)
	{
		if (m_SprTitle != null)
		{
			// The extra term is ((-0.5, 0.5) minus pivotOffset), scaled by the sprite's local
			// scale. For example, a pivotOffset of (0, 0) with scale (50, 20) adds (-25, 10), so
			// the final position depends on the sprite's pivot.
			CommonFunc.SetTransOffset(m_SprTitle.transform, trans, offset
			                 + Vector3.Scale(((Vector2.up / 2f - Vector2.right / 2f) - m_SprTitle.pivotOffset), m_SprTitle.cachedTransform.localScale));
		}
		if (m_TransTitleEffect != null)
		{
			CommonFunc.SetTransOffset(m_TransTitleEffect, trans, offset);
		}
	}

	public void Release()
	{
		if (m_Effect != null)
			GameObject.Destroy(m_Effect);
		if (!string.IsNullOrEmpty(m_EffectName))
		{
			EffectLoader.ReleaseEffect(m_EffectName, new Callback<string>(OnLoadTitle));
			m_EffectName = null;
		}
	}

	public void Hide()
	{
		Width = 0;
		if (m_SprTitle != null)
			m_SprTitle.gameObject.SetActive(false);
		if (m_TransTitleEffect != null)
			m_TransTitleEffect.gameObject.SetActive(false);
	}

	/// <summary>
	/// Load callback. Assigning parent keeps the world transform, so the local position, rotation
	/// and scale are set explicitly afterwards, with rotation and scale copied from the prefab.
	/// </summary>
	void OnLoadTitle(string str)
	{
		GameObject effectPrefab = EffectLoader.GetEffectSource(str);
		if (effectPrefab != null)
		{
			m_Effect = (GameObject.Instantiate(effectPrefab) as GameObject);
			if (m_Effect != null)
			{
				m_TransTitleEffect.gameObject.SetActive(true);
				Transform tranEffectPrefab = m_Effect.transform;
                Transform tranSource = effectPrefab.transform;
				tranEffectPrefab.parent = m_TransTitleEffect;
				tranEffectPrefab.localPosition = Vector3.zero;
				tranEffectPrefab.localRotation = tranSource.localRotation;
				tranEffectPrefab.localScale = tranSource.localScale;
            }
            else
            {
                Debug.LogError("TitleParam.OnLoadTitle m_Effect can not be null");
            }
		}
        else
        {
            Debug.LogError("TitleParam.OnLoadTitle effectPrefab can not be null");
        }
	}
}
