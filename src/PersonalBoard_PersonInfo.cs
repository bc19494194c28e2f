/*
 * Fills the personal board's profile panel from the main player: name in its VIP colour, gender
 * icon, level, experience text and bar, fashion value, buff icons, constellation, signature, small
 * photo, and the collect and brilliant counts. InitPersonInfo caches CommonLogicData.MainPlayer in
 * m_Player, and every Refresh method reads that cached player again, so they do nothing until
 * InitPersonInfo has found one. The photo is loaded in a coroutine. Init and RefreshPhoto stop any
 * running coroutine before starting a new one, and ClearPersonInfo stops it and releases the
 * texture. While the signature is being edited (m_bIsInput), Update keeps the word counter
 * current, and a click on any handled button only finishes the edit instead of opening its screen.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Loader;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Transform;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network;
using PrideLor.Client.Network.SystemSetting;

public class PersonalBoard_PersonInfo : MonoBehaviour {
	[SerializeField]
	private PersonalBoard_BoardControl m_BoardControl;
	[SerializeField]
	private PersonalBoard_WishControl m_WishControl;
	[SerializeField]
	private PersonalBoard_ChangeName m_ChangeName;
	[SerializeField]
	private UIImageButton m_BtnPet;
	[SerializeField]
	private UIImageButton m_BtnMedal;
	[SerializeField]
	private UIImageButton m_BtnAchieve;
	[SerializeField]
	private UIImageButton m_BtnWish;
	[SerializeField]
	private GameObject m_BtnHandbook;
	
	[SerializeField]
	private UILabel m_LabelName;
	[SerializeField]
	private Color m_ColorName = Color.white;			//名字颜色
	
	[SerializeField]
	private UISprite m_SpriteBoy;
	[SerializeField]
	private UISprite m_SpriteGirl;

	[SerializeField]
	private UILabel m_LabelLevel;
	[SerializeField]
	private UILabel m_LabelCollect;
	[SerializeField]
	private UILabel m_LabelBrilliant;
	[SerializeField]
	private UILabel m_LabelExp;
	[SerializeField]
	private UISprite m_SpriteExpBar;
	/// <summary>
	/// X scale the bar gets when experience equals the level total; SetExpBar scales it
	/// proportionally below that.
	/// </summary>
	[SerializeField]
	private float m_nExpBarMaxLength = 100.0f;
	[SerializeField]
	private UILabel m_FashionLabel;					//时尚度
	/// <summary>
	/// Index 0 is the extra-experience buff, 1 the clothes-effect buff and 2 the special-clothes
	/// buff; sprites at index 3 or higher are always hidden because SetBuffInfo fills only those
	/// three flags.
	/// </summary>
	[SerializeField]
	private UISprite[] m_SpriteBuff;
	[SerializeField]
	private Transform m_TransBuff;
	/// <summary>
	/// Local x distance between consecutive visible buff icons, so hidden icons leave no gaps.
	/// </summary>
	[SerializeField]
	private float m_nBuffGapLength = 50.0f;
	
	[SerializeField]
	private UILabel m_LabelConstellation;
	[SerializeField]
	private UISprite m_SpriteConstellation;
	[SerializeField]
	private UIImageButton m_BtnConstellation;
	[SerializeField]
	private GameObject m_GoConstellationTips;
	
	[SerializeField]
	private UILabel m_LabelWordCount;
	[SerializeField]
	private UIInput m_InputSignature;

	[SerializeField]
	private GameObject m_GoPhoto;
	[SerializeField]
	private UITexture m_TexturePhoto;
	[SerializeField]
	private GameObject m_SpritePhotoLoading;
	
	[SerializeField]
	private GameObject m_GoFakeWish;
	
	/// <summary>
	/// Assigned only in InitPersonInfo; stays null until then, which makes every Refresh method a
	/// no-op.
	/// </summary>
	private PlayerBase m_Player;
	
	/// <summary>
	/// Set by OnStartInput and cleared by OnFinishInput; it gates the counter update in Update and
	/// the early return path of each click handler.
	/// </summary>
	private bool m_bIsInput = false;
	
	///////////////////////////////////////////////////////////////////////////
	/// PersonInfo public
	///////////////////////////////////////////////////////////////////////////
	public void InitPersonInfo()
	{
		// The rename panel always starts hidden; only OnClickNameBtn opens it.
		this.m_ChangeName.gameObject.SetActive(false);
		
		ArrangeBtn();
		
		// If there is no main player, nothing is updated and m_Player keeps whatever it held
		// before.
		PlayerBase player = CommonLogicData.MainPlayer;
		if(player != null)
		{
			m_Player = player;
			if(m_Player.RoleAttr != null)
			{
				//名字
				m_LabelName.text = m_Player.RoleAttr.RoleName;
				UpdateVipNameColor();
				//性别
				this.m_SpriteBoy.gameObject.SetActive(m_Player.RoleAttr.IsBoy);
				this.m_SpriteGirl.gameObject.SetActive(!m_Player.RoleAttr.IsBoy);
				//等级
				this.m_LabelLevel.text = "Lv "+m_Player.RoleAttr.Level.ToString();
				//经验
				float totalExp = m_Player.RoleAttr.GetTotalExpByLev( m_Player.RoleAttr.Level);
				// Shows current experience over the total for this level, for example 30/100.
				this.m_LabelExp.text = m_Player.RoleAttr.Exp.ToString() + "/" + totalExp.ToString();
				//经验槽
				SetExpBar((float)m_Player.RoleAttr.Exp, totalExp);
				//时尚度
				this.m_FashionLabel.text = m_Player.RoleAttr.FashionValue.ToString();
				//buff
				SetBuffInfo(m_Player.RoleGene);
				//星座
				this.m_LabelConstellation.text = SystemTips.GetTipsContent(m_Player.RoleAttr.GetConstellationByID(m_Player.RoleAttr.Constellation));
				SetConstellation(m_Player.RoleAttr.Constellation, m_Player.RoleAttr.IsCanChangeXingzuo);
				//心情签名
				m_InputSignature.text = m_Player.RoleAttr.Signature;
				// The count shown is half of curCharCount, using integer division, out of a fixed
				// 50: 21 counted characters display as 10/50.
				m_LabelWordCount.text = (m_InputSignature.curCharCount/2).ToString()+"/"+50.ToString();
				//用户头像
				StopAllCoroutines();
				// Stopping first keeps an earlier photo load from finishing later and overwriting
				// the texture this one sets.
				StartCoroutine(SetPhoto(m_Player.RoleAttr.RoleID));
			}
			
			if(m_Player.RoleItem != null)
			{
				// The cast requires RoleItem to be a MainPlayerItem at runtime; any other type
				// throws InvalidCastException.
				MainPlayerItem mpi = (MainPlayerItem)m_Player.RoleItem;
				//愿喵数
				this.m_LabelCollect.text = mpi.CollectCount.ToString();
				//真心数
				this.m_LabelBrilliant.text = mpi.BrilliantCount.ToString();
			}
		}
	}
	
	public void RefreshUI()
	{
		// Reverses ClearPersonInfo: unless HideForIos is on, the real wish control replaces the
		// placeholder.
		if(!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
		{
			this.m_GoFakeWish.SetActive(false);
			this.m_WishControl.gameObject.SetActive(true);
		}
	}
	
	public void ClearPersonInfo()
	{
		// Stopping the photo coroutine before ReleasePhoto prevents a running load from assigning
		// a texture after it has been released.
		StopAllCoroutines();
		this.m_WishControl.ClearWishInfo();
		if(!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
		{
			this.m_WishControl.gameObject.SetActive(false);
			this.m_GoFakeWish.SetActive(true);
		}
		ReleasePhoto();
	}
	
	public void RefreshName()
	{
		if(m_Player != null && m_Player.RoleAttr != null)
		{
			//名字
			m_LabelName.text = m_Player.RoleAttr.RoleName;
			UpdateVipNameColor();
		}
	}
	
	public void RefreshSignature()
	{
		if(m_Player != null && m_Player.RoleAttr != null)
		{
			m_InputSignature.text = m_Player.RoleAttr.Signature;
			m_LabelWordCount.text = (m_InputSignature.curCharCount/2).ToString()+"/"+50.ToString();
		}
	}
	
	public void RefreshLevel()
	{
		if(m_Player != null && m_Player.RoleAttr != null)
		{
			//等级
			m_LabelLevel.text = "Lv "+m_Player.RoleAttr.Level.ToString();
			//经验
			float totalExp = m_Player.RoleAttr.GetTotalExpByLev( m_Player.RoleAttr.Level);
			m_LabelExp.text = m_Player.RoleAttr.Exp.ToString() + "/" + totalExp.ToString();
			//经验槽
			SetExpBar((float)m_Player.RoleAttr.Exp, totalExp);
		}
	}
	
	public void RefreshCollect()
	{
		if(m_Player !=null && m_Player.RoleItem != null)
		{
			MainPlayerItem mpi = (MainPlayerItem)m_Player.RoleItem;
			m_LabelCollect.text = mpi.CollectCount.ToString();
		}
	}
	
	public void RefreshBrilliant()
	{
		if(m_Player !=null && m_Player.RoleItem != null)
		{
			MainPlayerItem mpi = (MainPlayerItem)m_Player.RoleItem;
			m_LabelBrilliant.text = mpi.BrilliantCount.ToString();
		}
	}
	
	public void RefreshGene()
	{
		if(m_Player != null && m_Player.RoleGene != null)
		{
			//buff
			SetBuffInfo(m_Player.RoleGene);
		}
	}
	
	public void RefreshConstellation()
	{
		if(m_Player != null && m_Player.RoleAttr != null)
		{
			//星座
			this.m_LabelConstellation.text = SystemTips.GetTipsContent(m_Player.RoleAttr.GetConstellationByID(m_Player.RoleAttr.Constellation));
			SetConstellation(m_Player.RoleAttr.Constellation, m_Player.RoleAttr.IsCanChangeXingzuo);
		}
	}
	
	/// <summary>
	/// Unlike InitPersonInfo, this releases the currently held small texture before loading again,
	/// so an updated photo is read afresh.
	/// </summary>
	public void RefreshPhoto()
	{
		if(m_Player!= null && m_Player.RoleAttr != null)
		{
			StopAllCoroutines();
			ReleasePhoto();
			StartCoroutine(SetPhoto(m_Player.RoleAttr.RoleID));
		}
	}
	///////////////////////////////////////////////////////////////////////////
	/// PersonInfo private
	///////////////////////////////////////////////////////////////////////////
	//每帧更新
	void Update()
	{
		// Runs every frame but only while editing, so the counter follows typing without an input
		// callback.
		if(m_bIsInput)
		{
			if(m_InputSignature.text != null)
			{
				this.m_LabelWordCount.text = (m_InputSignature.curCharCount/2).ToString()+"/"+50.ToString();
			}
		}
	}
	
	/// <summary>
	/// With HideForIos on, both the wish control and its placeholder are hidden. Otherwise only the
	/// wish button is shown, and the wish control's visibility is left to RefreshUI and
	/// ClearPersonInfo. The achievement button is hidden regardless of any switch.
	/// </summary>
	private void ArrangeBtn()
	{
		//愿望开关
		if(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
		{
			this.m_WishControl.gameObject.SetActive(false);
			m_GoFakeWish.gameObject.SetActive(false);
		}
		else
		{
			this.m_BtnWish.gameObject.SetActive(true);
		}
		
		//宠物开关
		if(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.PetSystem))
		{
			this.m_BtnPet.gameObject.SetActive(true);
		}
		else
		{
			this.m_BtnPet.gameObject.SetActive(false);
		}
		
		//勋章开关
		if(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Medal))
		{
			this.m_BtnMedal.gameObject.SetActive(true);
		}
		else
		{
			this.m_BtnMedal.gameObject.SetActive(false);
		}
		
		//隐藏成就
		this.m_BtnAchieve.gameObject.SetActive(false);

		//服装手册开关
		this.m_BtnHandbook.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Handbook));
	}
	
	/*
	 * vip名字颜色
	 * */
	private void UpdateVipNameColor()
	{
		// An invalid VIP membership passes level 0 to GetVIPNameColor even if m_nLevel is set.
		ushort vipLevel = 0;
		if(VIPData.Instance.VIPInfo.m_bValid == true)
		{
			vipLevel = VIPData.Instance.VIPInfo.m_nLevel;
		}
		m_LabelName.color = VIPData.GetVIPNameColor(vipLevel, m_ColorName);
	}

	/*
	 * 经验槽
	 * */
	private void SetExpBar(float exp, float totalExp)
	{
		float newValue = 0;
		
		// Zero experience hides the bar entirely. A non-zero experience with a total of 0 or less
		// also hides it and logs an error, leaving newValue at 0.
		if(exp == 0)
		{//经验值为0则不显示经验槽
			m_SpriteExpBar.gameObject.SetActive(false);
		}
		else
		{
			if(totalExp >0)
			{
				m_SpriteExpBar.gameObject.SetActive(true);
				if(exp > totalExp)
				{
					exp = totalExp;
				}
				// Experience above the total is clamped first. With a max length of 100: exp 25 of
				// 100 gives 25, and exp 150 of 100 gives 100.
				newValue = (float)(exp / totalExp * m_nExpBarMaxLength);//new bar length
			}
			else
			{
				m_SpriteExpBar.gameObject.SetActive(false);
				Debug.LogError("PersonalBoard set ExpBarLength error, totalExp = " + totalExp);
			}
			
			// Only x carries the fill; the y scale of 7 and z scale of 1 are fixed.
			m_SpriteExpBar.transform.localScale = new Vector3(newValue, 7, 1);
		}
	}
	
	/*
	 * 个性buff
	 * */
	private void SetBuffInfo(PlayerGene roleGene)
	{
		bool bActiveExtraExp = false;
		bool bActiveClothesEffect = false;
		bool bActiveSpecialClothesEffect = false;
		
		// Slot 0 lights if any gene key is an experience gene, or if VIP is valid with a level
		// above 0, or if ExtraExpData reports extra experience open.
		foreach (ushort aKey in roleGene.AllGene.Keys)
		{
			if(CommonFunc.IsExpGene(aKey))
			{
				bActiveExtraExp = true;
				break;
			}
		}
				
		if(VIPData.Instance.VIPInfo.m_nLevel > 0 && VIPData.Instance.VIPInfo.m_bValid == true)
		{
			bActiveExtraExp = true;
		}
		
		if(ExtraExpData.m_ExtraExpOpen == true)
		{
			bActiveExtraExp = true;
		}		
	
		// Reads MainPlayer afresh rather than m_Player. Slot 1 lights only when a transform is
		// active and no cloth-effect transform record exists for it and the player's gender.
		PlayerBase player = CommonLogicData.MainPlayer;       
		if (player != null && player.RoleAttr.TransformID > 0)
		{		
			CClothEffectTransformInfo clothEffect = TransfomrInfoMgr.GetClothEffectTransformByTransformID((uint)player.RoleAttr.TransformID, player.RoleAttr.IsBoy);
			if (clothEffect == null)
			{					
				bActiveClothesEffect = true;					
			}
		}
				
		foreach (ushort aKey in roleGene.AllGene.Keys)
        {
        	if(CommonFunc.IsSpecialGene(aKey))
        	{
				bActiveSpecialClothesEffect = true;
				break;
			}
        }
		
		// Sized at least 3 so slots 0 to 2 can be written even when fewer sprites are assigned;
		// any extra slots stay false.
		bool[] bArr = new bool[Mathf.Max(3, m_SpriteBuff.Length)];
		bArr[0] = bActiveExtraExp;
		bArr[1] = bActiveClothesEffect;
		bArr[2] = bActiveSpecialClothesEffect;
		
		Vector3 pos = m_TransBuff.localPosition;
		
		// Visible icons are packed from m_TransBuff's position. If only slots 0 and 2 are active,
		// slot 0 sits at pos and slot 2 at pos.x plus one gap.
		for(int i =0; i<m_SpriteBuff.Length; i++)
		{
			m_SpriteBuff[i].gameObject.SetActive(bArr[i]);
			if(bArr[i])
			{//设置buff位置，采用相对位置，主Buff为父节点。
				m_SpriteBuff[i].gameObject.transform.localPosition = pos;
				pos.x += m_nBuffGapLength;
			}
		}
	}
	
	/*
	 * 星座
	 * */
	private void SetConstellation(byte constellation, bool canChange)
	{
		// The byte is promoted to int before adding, so constellation 0 yields "xingzuo_2".
		string imageName = "xingzuo_" + (constellation+2).ToString();
		m_SpriteConstellation.spriteName = imageName;
		// The change button and its tip marker both follow the same canChange flag.
		m_BtnConstellation.isEnabled = canChange;
		m_GoConstellationTips.SetActive(canChange);
	}
	
	/*
	 * 设置头像
	 * */
	private IEnumerator SetPhoto(uint roleId)
	{
		// Shows the placeholder and the loading sprite until the outcome below decides between
		// photo and placeholder.
		m_GoPhoto.SetActive(true);
		m_TexturePhoto.gameObject.SetActive(false);		
		m_SpritePhotoLoading.gameObject.SetActive(true);
		
		IEnumerator itor=null;
		
		// The first time the board opens after FirstOpenPersonalBoard is set, the small photo is
		// always requested, with the MD5 of the cached local file passed along. Later openings
		// request it only if no local copy exists.
		if (MainLogic.FirstOpenPersonalBoard == true)
		{
			PhotoLoader downloadSmall = new PhotoLoader ();
			string imageName = roleId + "_" + (byte)PhotoType.Small;
			string strMd5 = XQMD5.GetFileMd5String(CommonValue.ImageDir + imageName + ".lwp");
			itor = downloadSmall.DownloadPhoto (roleId, PhotoType.Small, strMd5, ServerSetting.DownloadIP, ServerSetting.DownloadPort, ThirdData.m_ServerId);
			// Steps the download enumerator manually, yielding one frame per step, so this
			// coroutine resumes only after the download enumerator is exhausted.
			while (itor.MoveNext()) 
			{
				yield return null;
			}
		
			MainLogic.FirstOpenPersonalBoard = false;
		}
		else
		{
			if (PhotoLoader.JudgeHasTextureLocal (roleId, PhotoType.Small) == false)
			{
				PhotoLoader downloadSmall = new PhotoLoader ();
				string imageName = roleId + "_" + (byte)PhotoType.Small;
				string strMd5 = XQMD5.GetFileMd5String(CommonValue.ImageDir + imageName + ".lwp");
				itor = downloadSmall.DownloadPhoto (roleId, PhotoType.Small, strMd5, ServerSetting.DownloadIP, ServerSetting.DownloadPort, ThirdData.m_ServerId);
				while (itor.MoveNext()) 
				{
					yield return null;
				}
			}
		}

		// The local check is repeated after the download attempt, so a failed download falls
		// through to the placeholder.
		if (PhotoLoader.JudgeHasTextureLocal (roleId, PhotoType.Small) == true)
		{
			//加载本地图片
			itor = PhotoLoader.LoadTextureLocal(roleId, PhotoType.Small);
			while (itor.MoveNext()) 
			{
				yield return null;
			}
				
			// Loading can still leave no texture, in which case the placeholder is shown.
			PhotoInfo smallInfo = PhotoLoader.GetLocalTexture(roleId, PhotoType.Small);
			if(smallInfo != null)
			{
				m_GoPhoto.SetActive(false);
				m_TexturePhoto.gameObject.SetActive(true);
				m_TexturePhoto.mainTexture = smallInfo.m_Texture;
			}
			else
			{
				m_GoPhoto.SetActive(true);
				m_TexturePhoto.gameObject.SetActive(false);
			}
		}
		else
		{
			m_GoPhoto.SetActive(true);
			m_TexturePhoto.gameObject.SetActive(false);
		}
		// Reached on every path that runs to completion, so the loading sprite is hidden whether
		// or not a photo was found.
		m_SpritePhotoLoading.SetActive(false);
	}
	
	private void ReleasePhoto()
	{
		if(m_TexturePhoto != null)
		{
			this.m_TexturePhoto.gameObject.SetActive(false);
			m_TexturePhoto.mainTexture = null;
		}
		// Uses the cached player's id, the same id SetPhoto was given by InitPersonInfo and
		// RefreshPhoto.
		if(m_Player != null && m_Player.RoleAttr != null)
		{
			// Only the Small photo, as loaded by LoadTextureLocal, is released here.
			PhotoLoader.ReleaseLocalTexture(m_Player.RoleAttr.RoleID, PhotoType.Small);
		}
	}
	
	///////////////////////////////////////////////////////////////////////////
	/// EventAndCallBack
	///////////////////////////////////////////////////////////////////////////
	private void OnClickAchieveBtn()
	{
		if(m_bIsInput)
		{
			OnFinishInput();
		}
	}

	private void OnClickMedalBtn()
	{
		// Runs before the input check, so even a click that only finishes editing dismisses the
		// new-item tip.
		m_BoardControl.CloseNewTips();

		if(m_bIsInput)
		{
			OnFinishInput();
		}
		else if(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Medal))
		{
			m_BoardControl.HideBoard();
			UIMgr.ShowUISync(UIFlag.ui_medal);
		}
		else
		{
            string strContent = SystemTips.GetTipsContent("Medal_NotOpen");
            TipsBoxMgr.ShowOKTipsBox(strContent, null);
		}
	}
	
	private void OnClickMyPetBtn()
	{
		if(m_bIsInput)
		{
			OnFinishInput();
		}
		else
		{
			m_BoardControl.HideBoard();
			UIMgr.ShowUISync(UIFlag.ui_petsystem);
		}
	}
	
	private void OnClickBuffBtn()
	{
		if(m_bIsInput)
		{
			OnFinishInput();
		}
		else if(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.BuffBar))
		{
			UIMgr.ShowUISync(UIFlag.ui_playerbuff);
		}
	}
	
	private void OnClickConstellationBtn()
	{
		if(m_bIsInput)
		{
			OnFinishInput();
		}
		else
		{
			m_BoardControl.HideBoard();
			UIMgr.ShowUISync(UIFlag.ui_changeconstellation);
		}
	}
	
	private void OnClickNameBtn()
	{
		if(m_bIsInput)
		{
			OnFinishInput();
		}
		else
		{
			// Opens the rename panel in place over the board rather than hiding the board.
			this.m_ChangeName.gameObject.SetActive(true);//修改显示名字
			m_ChangeName.InitChangeName();
		}
	}

	private void OnClickChangePhoto()
	{
		if(m_bIsInput)
		{
			OnFinishInput();
		}
		else
		{
			this.m_BoardControl.HideBoard();
			UIMgr.ShowUISync(UIFlag.ui_photoupload);
		}
	}
	
	private void OnStartInput()
	{
		m_bIsInput = true;
	}
	
	private void OnFinishInput()
	{
		if(m_bIsInput)
		{
			string signature = m_InputSignature.text;
			// A request is sent only when the text differs from the stored signature.
			// RoleAttr.Signature itself is not changed here.
			if(m_Player != null && m_Player.RoleAttr != null && signature.CompareTo(m_Player.RoleAttr.Signature) != 0)
			{//发送更改请求
				GameMsg_C2S_ChangeSignature msg = new GameMsg_C2S_ChangeSignature();
				msg.m_strChangeSignature = signature;
				NetworkMgr.SendMsg(msg);
			}
			// Cleared whether or not a message was sent, which also stops Update from refreshing
			// the counter.
			m_bIsInput = false;
		}
	}
}
