/*
 * Shows a preview model wearing a cloth-effect transform. Show activates the panel, creates a
 * player at a registered model position and starts a coroutine. The coroutine loads body physics,
 * the transform cloth and its stand animations in turn, then hands the player to the UI view. Hide
 * releases those animations and destroys the player. OnDisable turns the loading indicator off if
 * loading was cut short.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.Transform;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common;

public class UITransform_PreviewCtrl : MonoBehaviour
{
	[SerializeField]
	private UIPlayerShow m_UIPlayer;

	private PlayerBase mPreviewPlayer;

	private List<string> m_ListAni;

	private bool mIsShowingLoading;

	public void Show(uint clothEffectTransformID)
	{
		base.gameObject.SetActive(true);
		this.mPreviewPlayer = this.CreateNewPlayer(clothEffectTransformID);
		// The coroutine is started by its method name, so renaming ShowPreview breaks this call
		// without a compile error.
		base.StartCoroutine("ShowPreview", clothEffectTransformID);
	}

	public void Hide()
	{
		// Deactivating first stops running coroutines and triggers OnDisable, before the
		// animations and the player are freed.
		base.gameObject.SetActive(false);
		this.ReleaseTransformAni();
		this.DestroyPlayer();
	}

	/// <summary>
	/// Deactivation (Hide, or the panel hidden) stops ShowPreview, so the loading indicator it
	/// turned on is turned off here.
	/// </summary>
	private void OnDisable()
	{
		if (this.mIsShowingLoading)
		{
			this.mIsShowingLoading = false;
			LoadingMgr.ShowLoading(false);
		}
	}

	private void ReleaseTransformAni()
	{
		if (this.m_ListAni != null)
		{
			for (int i = 0; i < this.m_ListAni.Count; i++)
			{
				AnimationLoader.ReleaseSingleAnimation(this.m_ListAni[i]);
			}
		}
	}

	private PlayerBase CreateNewPlayer(uint transformId)
	{
		BriefAttr briefAttr = new BriefAttr();
		briefAttr.m_strRoleName = string.Empty;
		briefAttr.m_bIsBoy = this.IsBoy();
		PlayerBase playerBase = PlayerManager.CreateLogic(briefAttr, true, null, null);
		// The position is registered here and freed in DestroyPlayer, so each created player must
		// be removed through DestroyPlayer.
		playerBase.transform.position = ObjectPositionData.RegistModelPosition();
		playerBase.RoleTransform.TransformID = transformId;
		return playerBase;
	}

	private void DestroyPlayer()
	{
		if (this.mPreviewPlayer != null)
		{
			ObjectPositionData.UnRegistModelPosition(this.mPreviewPlayer.transform.position);
			PlayerBase playerBase = this.mPreviewPlayer;
			this.mPreviewPlayer = null;
			playerBase.DestroyPlayerImmediate();
			playerBase = null;
		}
	}

	private IEnumerator ShowPreview(uint clothEffectTransformID)
	{
		if (this.mPreviewPlayer != null)
		{
			LoadingMgr.ShowLoading(true);
			this.mIsShowingLoading = true;
			CItemInfo itemInfo = this.GetTransformInfo(clothEffectTransformID);
			if (itemInfo != null)
			{
				// The cloth resource name is the item's atlas name with ".clh" appended, e.g.
				// atlas "abc" gives "abc.clh".
				string resName = itemInfo.m_strAtlas + ".clh";
				IEnumerator itor = this.mPreviewPlayer.CreatePhysics(false, PhysicsType.Body);
				// Each nested iterator is stepped by hand, yielding one frame per step, so the
				// loads run strictly in order: physics, body part, then each animation.
				while (itor.MoveNext())
				{
					yield return null;
				}
				itor = this.mPreviewPlayer.LoadBodyPartAsync(itemInfo.m_nType, ItemCloth_Type.ItemCloth_Type_Transform, resName, null, false);
				while (itor.MoveNext())
				{
					yield return null;
				}
				this.m_ListAni = this.GetTransformAniList(this.IsBoy(), clothEffectTransformID);
				if (this.m_ListAni != null)
				{
					int i = 0;
					while (i < this.m_ListAni.Count)
					{
						itor = AnimationLoader.LoadSingleAnimation(this.m_ListAni[i]);
						while (itor.MoveNext())
						{
							yield return null;
						}
						i++;
					}
				}
				if (this.mPreviewPlayer != null)
				{
					this.m_UIPlayer.CreateUIPlayer(this.mPreviewPlayer);
					this.mPreviewPlayer.CurrentStyle = PlayerStyleType.Transform;
				}
			}
			// This runs only if the player existed at the start; a missing item record skips the
			// loads but still hides the indicator here.
			this.mIsShowingLoading = false;
			LoadingMgr.ShowLoading(false);
		}
		yield break;
	}

	private CItemInfo GetTransformInfo(uint clothEffectTransformID)
	{
		CItemInfo result = null;
		// The transform info is looked up by ID and the main player's gender, and its AllCloth ID
		// then selects the item record.
		CTransformInfo transformInfoByClothEffectTransformID = TransfomrInfoMgr.GetTransformInfoByClothEffectTransformID(clothEffectTransformID, this.IsBoy());
		if (transformInfoByClothEffectTransformID != null)
		{
			result = ItemDataMgr.GetByID(transformInfoByClothEffectTransformID.AllCloth);
		}
		return result;
	}

	private bool IsBoy()
	{
		// Returns false when there is no main player or no role data.
		bool result = false;
		if (CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleAttr != null)
		{
			result = CommonLogicData.MainPlayer.RoleAttr.IsBoy;
		}
		return result;
	}

	private void OnClickClose()
	{
		this.Hide();
	}

	private List<string> GetTransformAniList(bool isBoy, uint clothEffectTransformID)
	{
		List<string> result = null;
		ClothEffectAniInfo clothEffectAniInfoByClothEffectTransformID = TransfomrInfoMgr.GetClothEffectAniInfoByClothEffectTransformID(clothEffectTransformID);
		if (clothEffectAniInfoByClothEffectTransformID != null)
		{
			result = clothEffectAniInfoByClothEffectTransformID.GetStandAniList(isBoy);
		}
		return result;
	}
}
