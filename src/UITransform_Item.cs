/*
 * Drives one entry in the transform list: it holds a TransformUIInfo and a controller, and shows
 * the state views that match its current state. Each state change goes through UpdateUIInfo.
 * Selection moves an unlocked item to Power and back to Basic. The condition and back clicks
 * switch between Condition and Basic. Clicks, drags and preview requests are passed on to the
 * controller.
 */
using UnityEngine;
using PrideLor.Client.Data.Transform;
using PrideLor.Client.Logic.ThemeCheck;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.Player;

public class UITransform_Item : OverlappedItemBase
{
	[SerializeField]
	private UITransformItemState[] mStates;

	[SerializeField]
	private GameObject m_Selected;

	[SerializeField]
	private UIWidget[] m_AlphaWidget;

	private TransformUIInfo mUIInfo;

	private UITransformItemCtrl m_Ctrl;

	private bool m_IsSelected;

	private UITransformItemState.EState m_State;

	public bool IsSelected
	{
		get
		{
			return this.m_IsSelected;
		}
		set
		{
			this.m_IsSelected = value;
			if (this.m_Selected != null)
			{
				this.m_Selected.SetActive(this.m_IsSelected);
			}
			// Only an unlocked item moves to Power. A locked one keeps its current view but still
			// shows the selection marker.
			if (value)
			{
				if (this.IsUnlock())
				{
					this.m_State = UITransformItemState.EState.Power;
					this.UpdateUIInfo();
				}
			}
			else if (this.m_State == UITransformItemState.EState.Power)
			{
				// Deselecting only leaves Power; a Condition or Other view stays as it is.
				this.m_State = UITransformItemState.EState.Basic;
				this.UpdateUIInfo();
			}
		}
	}

	public TransformUIInfo Info
	{
		get
		{
			return this.mUIInfo;
		}
	}

	public override void InitItem(object data)
	{
		this.mUIInfo = (data as TransformUIInfo);
		this.InitUI();
	}

	private void InitUI()
	{
		// The drag listener is attached at most once per object, guarded by the shared m_HasInit
		// flag, which SetTransformCtrl also sets.
		if (!this.m_HasInit)
		{
			this.m_HasInit = true;
			UIEventListener.Get(base.gameObject).onDrag = new UIEventListener.VectorDelegate(this.OnDragItem);
		}
		// Every init resets the item to Basic and clears the selection. If this item is the
		// controller's current suit, it then runs the click path so that the controller selects
		// it.
		this.m_State = UITransformItemState.EState.Basic;
		this.UpdateUIInfo();
		this.IsSelected = false;
		if (this.IsCurrent())
		{
			this.OnClickItem();
		}
	}

	private void UpdateUIInfo()
	{
		// With no data the Other view is forced, overriding whatever state was requested.
		if (this.mUIInfo == null)
		{
			this.m_State = UITransformItemState.EState.Other;
		}
		for (int i = 0; i < this.mStates.Length; i++)
		{
			if (this.mStates[i].State == this.m_State)
			{
				this.mStates[i].InitUI(this.mUIInfo);
				this.SetWidgetAlpha(this.mStates[i].AlphaValue);
			}
			else
			{
				this.mStates[i].Hide();
			}
		}
	}

	private void SetWidgetAlpha(float value)
	{
		Color white = Color.white;
		UIWidget uiwidget = null;
		for (int i = 0; i < this.m_AlphaWidget.Length; i++)
		{
			uiwidget = this.m_AlphaWidget[i];
			white = uiwidget.color;
			// Only the alpha changes; each widget keeps its own RGB.
			white.a = value;
			uiwidget.color = white;
		}
	}

	private bool IsCurrent()
	{
		bool result = false;
		if (this.m_Ctrl != null && this.mUIInfo != null)
		{
			result = this.m_Ctrl.IsCurSuit(this.mUIInfo.ClothEffectTransformID);
		}
		return result;
	}

	public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
	{
		this.m_Ctrl = (ctrl as UITransformItemCtrl);
	}

	public void SetTransformCtrl(IOvrelappedItemCtrl ctrl)
	{
		this.m_Ctrl = (ctrl as UITransformItemCtrl);
		this.m_HasInit = true;
	}

	public override void RefreshItem()
	{
		this.UpdateUIInfo();
	}

	public override void DestroyItem()
	{
		for (int i = 0; i < this.mStates.Length; i++)
		{
			this.mStates[i].Release();
		}
	}

	private void OnDragItem(GameObject go, Vector2 delta)
	{
		if (this.m_Ctrl != null)
		{
			this.m_Ctrl.OnDragItem();
		}
	}

	private void OnClickItem()
	{
		if (this.m_Ctrl != null)
		{
			this.m_Ctrl.OnClickItem(this);
		}
	}

	private void OnClickPreview()
	{
		if (this.m_Ctrl != null)
		{
			this.m_Ctrl.ShowPreview(this);
		}
	}

	private void OnClickCondition()
	{
		this.m_State = UITransformItemState.EState.Condition;
		this.UpdateUIInfo();
	}

	private void OnClickBack()
	{
		this.m_State = UITransformItemState.EState.Basic;
		this.UpdateUIInfo();
	}

	protected void OnDestroy()
	{
		this.DestroyItem();
	}

	private bool IsUnlock()
	{
		bool result = false;
		TransformThemeCheck transformThemeCheck = new TransformThemeCheck();
		// Unlocked means the theme check returns a suit for this item's cloth-effect transform ID.
		PlayerClothEffectSuit clothEffectSuit = transformThemeCheck.GetClothEffectSuit(this.mUIInfo.ClothEffectTransformID);
		if (clothEffectSuit != null)
		{
			result = true;
		}
		return result;
	}
}
