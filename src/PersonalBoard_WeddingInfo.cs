/*
 * Fills the couple section of the personal board from CoupleData and the main player: two names,
 * the couple and wedding dates, intimacy, two decorative textures and the icon of the equipped
 * wedding ring. InitWeddingInfo sets the labels and restarts the InitWedding coroutine, which
 * loads the back texture and then the right texture through UIWndLoader. It then calls
 * RefreshRing, which loads the ring icon through IconLoader with LoadRingTexFin as the callback.
 * ClearWeddingInfo stops the coroutines, releases the ring icon and hides the ring list, while
 * ClearWeddingTex separately releases the two textures so the next InitWedding loads them again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Divorce;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.SystemSetting;

public class PersonalBoard_WeddingInfo:MonoBehaviour
{
	[SerializeField]
	private PersonalBoard_BoardControl m_BoardControl=null;
	
	[SerializeField]
	private PersonalBoard_WeddingRingControl m_RingControl=null;
	
	[SerializeField]
	private GameObject m_GoExtra  = null ;
	
	[SerializeField]
	private UILabel m_LabelLeftName=null;
	
	[SerializeField]
	private UILabel m_LabelRightName=null;
	
	[SerializeField]
	private UILabel m_LabelIntimacy=null;
	
	[SerializeField]
	private UILabel m_LabelCoupleDate=null;
	
	[SerializeField]
	private UILabel m_LabelWeddingDate=null;
	
	[SerializeField]
	private UITexture m_TextureRing=null;
	
	[SerializeField]
	private GameObject m_LoadingTexture  = null ;
	
	[SerializeField]
	private UITexture m_TextureBack=null;
	
	[SerializeField]
	private GameObject m_LoadingTextureBack  = null ;
	
	[SerializeField]
	private UITexture m_TextureRight=null;
	
	[SerializeField]
	private GameObject m_LoadingTextureRight  = null ;
	
	/// <summary>
	/// Becomes true as soon as either decorative texture is applied; while it is true, InitWedding
	/// skips both loads.
	/// </summary>
	private bool m_bLoadTexture=false;
	private string m_strBackTextureName="grxx_ql";
	private string m_strRightTextureName="grxx_xy";
	/// <summary>
	/// Item type of the ring whose icon is shown or being loaded; 0 means none, which makes
	/// RefreshRing load again.
	/// </summary>
	private uint m_nRingType=0;
	
	/// <summary>
	/// Key passed to the last LoadRingTexFin call; ReleaseRing only releases an icon while this is
	/// non-empty.
	/// </summary>
	private string m_strRingTexName=string.Empty;
	
	#region Public Methods
	
	public void InitWeddingInfo()
	{
		m_GoExtra.SetActive(true);
		
		PlayerBase Player=CommonLogicData.MainPlayer;
		if(Player!=null&&Player.RoleAttr!=null)
		{
			// The role decides the side: a male player's own name goes on the right and the
			// partner's on the left, and a female player's goes the other way round.
			Sex_Type Role_Sex=GetPlayerSexType(Player);
			if(Role_Sex==Sex_Type.Male)
			{
				m_LabelRightName.text=Player.RoleAttr.RoleName;
				m_LabelLeftName.text=CoupleData.m_MyCoupleInfo.m_CoupleName;
			}
			else if(Role_Sex==Sex_Type.Female)
			{
				m_LabelRightName.text=CoupleData.m_MyCoupleInfo.m_CoupleName;
				m_LabelLeftName.text=Player.RoleAttr.RoleName;
			}
		}
		
		m_LabelCoupleDate.text=CommonFunc.GetDateTimeByUnsignedInt32From1970(CoupleData.m_MyCoupleInfo.m_CoupleDate).ToString("yyyy-MM-dd");
		if(CoupleData.m_MyCoupleInfo.m_HasMarried)
		{
			m_LabelWeddingDate.text=CommonFunc.GetDateTimeByUnsignedInt32From1970(CoupleData.m_MyCoupleInfo.m_WeddingDate).ToString("yyyy-MM-dd");
		}
		else
		{
			// A couple that has not married shows a dash placeholder instead of a date.
			m_LabelWeddingDate.text="-----";
		}
		
		m_LabelIntimacy.text=CoupleData.m_MyCoupleInfo.m_Intimacy.ToString();
		
		// The coroutine is stopped and started by name so a repeated call never leaves two loaders
		// running; StopCoroutine with a string only stops coroutines that were started with the
		// string overload.
		StopCoroutine("InitWedding");
		StartCoroutine("InitWedding");
		RefreshRing();
	}
	
	/// <summary>
	/// Loads the two textures one after the other by stepping each LoadTexture enumerator by hand,
	/// yielding one frame per step. Each loading indicator is hidden after its own load finishes,
	/// whether or not a texture was found.
	/// </summary>
	private IEnumerator InitWedding()
	{
		IEnumerator itor;
		if(m_bLoadTexture==false)
		{
			m_LoadingTextureBack.SetActive(true);
			m_LoadingTextureRight.SetActive(true);
			itor=LoadTexture(m_TextureBack,m_strBackTextureName);
			while(itor.MoveNext()) yield return null;
			m_LoadingTextureBack.SetActive(false);
			
			itor=LoadTexture(m_TextureRight,m_strRightTextureName);
			while(itor.MoveNext()) yield return null;
			m_LoadingTextureRight.SetActive(false);
		}
	}
	
	/// <summary>
	/// Runs UIWndLoader.LoadTexture to completion and then fetches the result. An empty name does
	/// nothing, and a missing texture leaves the UITexture and m_bLoadTexture unchanged.
	/// </summary>
	private IEnumerator LoadTexture(UITexture tex,string texName)
	{
		if(string.IsNullOrEmpty(texName)==false)
		{
			IEnumerator itorLoader=UIWndLoader.LoadTexture(texName);
			while(itorLoader.MoveNext()) yield return null;
			
			Texture tempTex = UIWndLoader.GetTexture(texName);
			if(tempTex!=null)
			{
				m_bLoadTexture=true;
				tex.gameObject.SetActive(true);
				tex.mainTexture=tempTex;
			}
		}
	}
	
	/// <summary>
	/// Resets the load flag so the next InitWedding loads again, then empties and hides both
	/// textures before releasing them in UIWndLoader.
	/// </summary>
	public void ClearWeddingTex()
	{
		m_bLoadTexture=false;
		
		m_TextureBack.mainTexture=null;
		m_TextureBack.gameObject.SetActive(false);
		
		m_TextureRight.mainTexture=null;
		m_TextureRight.gameObject.SetActive(false);
		
		UIWndLoader.ReleaseTexture(m_strBackTextureName);
		UIWndLoader.ReleaseTexture(m_strRightTextureName);
	}
	
	/// <summary>
	/// Leaves the labels and the decorative textures in place; only the ring icon and the ring list
	/// are cleared.
	/// </summary>
	public void ClearWeddingInfo()
	{
		m_GoExtra.SetActive(false);
		
		StopAllCoroutines();
		
		ReleaseRing();
		
		m_RingControl.OnHideRingList();
	}
	#endregion
	
	#region Sperate_BTN
	/// <summary>
	/// Does nothing unless a couple exists. A married couple goes to the divorce UI when the
	/// NewDivorce function switch is on; every other couple goes to the separation UI. The board is
	/// hidden first in both cases.
	/// </summary>
	private void OnClickSeparateBtn()
	{
		if(CoupleData.m_HasCouple==true && CoupleData.m_MyCoupleInfo!=null)
		{
			if(CoupleData.m_MyCoupleInfo.m_HasMarried==true && SystemManager.SysMgr.GetFunctionState(FunctionSwitch.NewDivorce))
			{
				m_BoardControl.HideBoard();
				
				// The divorcing state opens the divorce UI with false instead of true.
				if(DivorceData.m_DivorceState==EDivorceState.EDCS_Divorcing)
				{
					UIMgr.ShowUISync(UIFlag.ui_divorce,false);
				}
				else
				{
					UIMgr.ShowUISync(UIFlag.ui_divorce,true);
				}
			}
			else
			{
				m_BoardControl.HideBoard();
				
				UIMgr.ShowUISync(UIFlag.ui_couple_separate);
			}
		}
	}
	#endregion

	#region Ring
	
	/// <summary>
	/// Reads slot 0 of the wedding ring column. A new load starts only when nothing is recorded or
	/// the ring type has changed. m_nRingType is set before the load finishes, so repeated calls
	/// during a load don't start a second one. With no ring, both the icon and the indicator are
	/// hidden.
	/// </summary>
	private void RefreshRing()
	{
		PlayerBase Player=CommonLogicData.MainPlayer;
		if(Player!=null&&Player.RoleItem!=null)
		{
			CEquipItem ring = (CEquipItem)Player.RoleItem.GetItemByPos(Item_Column.ItemPlayerColumn_WeddingRing,0);
			if(ring!=null)
			{
				if(m_nRingType==0||m_nRingType!=ring.ItemInfo.m_nType)
				{
					// The old icon is released and its callback removed before the new load
					// starts.
					ReleaseRing();
					
					m_nRingType=ring.ItemInfo.m_nType;
					string strIconName=ring.m_ItemInfo.m_strIcon;
					
					m_TextureRing.gameObject.SetActive(false);
					m_LoadingTexture.SetActive(true);
					
					IconLoader.LoadTextureAsync(strIconName,LoadRingTexFin);
				}
			}
			else
			{
				m_LoadingTexture.SetActive(false);
				m_TextureRing.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Acts only after a callback has recorded a key. Clearing m_nRingType to 0 makes the next
	/// RefreshRing load again.
	/// </summary>
	private void ReleaseRing()
	{
		if(string.IsNullOrEmpty(m_strRingTexName)==false)
		{
			IconLoader.ReleaseTexture(m_strRingTexName,LoadRingTexFin);
			m_TextureRing.mainTexture=null;
			m_TextureRing.gameObject.SetActive(false);
			m_strRingTexName=string.Empty;
			m_nRingType=0;
		}
	}
	
	/// <summary>
	/// The key is recorded even when no texture comes back, so ReleaseRing can still release it.
	/// The icon's scale comes from the texture through CommonFunc.GetTextureScale.
	/// </summary>
	private void LoadRingTexFin(string strKey)
	{
		Texture texIcon=IconLoader.GetTexture(strKey);
		
		m_strRingTexName=strKey;
		
		if(texIcon!=null)
		{
			m_TextureRing.mainTexture=texIcon;
			
			m_TextureRing.transform.localScale= CommonFunc.GetTextureScale(texIcon);
			
			m_TextureRing.gameObject.SetActive(true);
		}
		else
		{
			m_TextureRing.gameObject.SetActive(false);
			Debug.Log("PersonalBoard_WeddingInfo.LoadRingTexFin, there is no texture : "+strKey) ;
		}
		m_LoadingTexture.SetActive(false);
	}
	#endregion
	
	/// <summary>
	/// Starts from IsBoy. When a couple exists and has a non-zero m_nSmallRoleId, the partner whose
	/// RoleID matches it is treated as Female and the other as Male, whatever IsBoy says.
	/// </summary>
	private Sex_Type GetPlayerSexType(PlayerBase player)
	{
		Sex_Type Role_Sex= player.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
		
		if(CoupleData.m_HasCouple==true)
		{
			CoupleInfo Couple=CoupleData.m_MyCoupleInfo;
			if(Couple!=null && Couple.m_nSmallRoleId!=0 )
			{
				if(Couple.m_nSmallRoleId==player.RoleAttr.RoleID)
				{
					Role_Sex=Sex_Type.Female;
				}
				else
				{
					Role_Sex=Sex_Type.Male;
				}
			}
		}
		
		return Role_Sex;
	}
}
