/*
 * Drives the character-creation window. When shown, it sets default birthday labels, selects the
 * female role, fills a random nickname and starts PrepareWnd. PrepareWnd loads animations, builds
 * both role models, loads music and loads the background texture one after another, then marks the
 * window ready and plays the music. Once both models are ready, ChangeRoleSex lights and enables
 * only the selected one. Create sends name, sex, skin and birthday to the server and waits for a
 * success or failure reply, and failures arrive through OnCreateRoleFail. Hiding the window stops
 * preparation and frees the models, music, texture and animations.
 */
using System;
using UnityEngine;
using System.Collections;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using System.Collections.Generic;

public class CreateRoleControl : UIWnd
{
	[SerializeField]
	private UIInput m_InputNickName;
	
	[SerializeField]
	private UILabel m_LabelYear;
	
	[SerializeField]
	private UILabel m_LabelMonth;
	
	[SerializeField]
	private UILabel m_LabelDay;
	
	[SerializeField]
    private UITexture m_TextureBg;
	
	[SerializeField]
	private GameObject m_BtnRandomName;
	
	[SerializeField]
	private GameObject m_BirthdayBtn;
	
	[SerializeField]
	private Camera m_ShowCamera;
	
	[SerializeField]
	private RoleCreate m_MaleRole;
	
	[SerializeField]
	private RoleCreate m_FemaleRole;
	
	[SerializeField]
	private GameObject m_Effect;
	
	/// <summary>
	/// Per-sex display setup. The serialized fields come from the inspector, but the two lights and
	/// the style are filled in by CreateRolePhysics once the model exists, so SetRoleState needs
	/// them set before it runs.
	/// </summary>
	[Serializable]
	private class RoleCreate
    {
        [SerializeField]
        public GameLayer m_Layer = GameLayer.NONE;
		
		[SerializeField]
		public Transform m_ShowRectTL;
		
		[SerializeField]
		public Transform m_ShowRectBR;
		
		[SerializeField]
		public PlayerScrutinizeControl m_ScrutinizeControl;
		
		[SerializeField]
		public BoxCollider m_BoxCollider;
		
		[SerializeField]
		public GameObject m_EffectLight;
		
		[SerializeField]
		public UIImageButton m_BtnSelect;
		
		[SerializeField]
		public AudioClip m_AudioSelect;
		
		[HideInInspector]
		public Light m_RoleLight;
		
		[HideInInspector]
		public Light m_BackLight;
		
		[HideInInspector]
		public PlayerCreateStyle m_PlayerStyle;
    }
	
	private PlayerBase m_Male;
	
	private PlayerBase m_Female;
	
	/// <summary>
	/// Set when PreparePlayerModel has finished both models and cleared in DestroyPlayerModel;
	/// ChangeRoleSex does nothing while it is false.
	/// </summary>
	private bool m_ModelReady = false;
	
	private Sex_Type m_SexType;
	
	/// <summary>
	/// PreparePlayerModel waits on this flag; it is set by the sex check in OnShowWnd and never
	/// cleared here.
	/// </summary>
	private bool m_SexReady;
	
	private string m_BgAudioClipName = "pridelorop";
	
	private string m_BgTextureName = "js";
	
	private AudioSource m_AudioSourceBg;
	
	private AudioSource m_ASEffect;
	
	private MusicLoader m_MusicLoader;
	
	private const string m_BgTextureNameHideForIOS = "js_hideforios";
	
	private enum SkinType:byte
	{
		None,
		White,
		Yellow,
		Dark,
	}
	
	/// <summary>
	/// The only skin used here; it goes as a byte to both the model builder and the create message.
	/// </summary>
	private SkinType m_SkinType = SkinType.White;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_createrole; }
    }
	
	/// <summary>
	/// Replaced in Start by the input field's maxChars and passed to the random-name generator.
	/// </summary>
	private int m_MaxCharCount = 16;
	
	protected override void Awake()
	{
		base.Awake();
		
		m_BirthdayBtn.gameObject.SetActive(true);
	}
	
	void Start()
	{
		// Two sources are added once: a looping half-volume one for the background clip, which
		// PrepareWnd plays, and a non-looping one for selection sounds.
		m_AudioSourceBg = gameObject.AddComponent<AudioSource>();
		m_AudioSourceBg.loop = true;
		m_AudioSourceBg.playOnAwake = false;
		m_AudioSourceBg.volume = 0.5f;
		
		m_ASEffect = gameObject.AddComponent<AudioSource>();
		m_ASEffect.loop = false;
		m_ASEffect.playOnAwake = false;
		
		CreateSkyBoxCamera();
		
		// Only failure replies are routed here, to OnCreateRoleFail.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateRoleFail,
                                       new NetMsgProcessor(this.OnCreateRoleFail));
		
		m_MaxCharCount = m_InputNickName.maxChars;
		
		Vector3 scale = m_Effect.transform.localScale;
		// Multiplies the root scale vector by the effect's own x scale, dropping its y and z; e.g.
		// x 2 with a root scale of 0.5 on every axis gives 1,1,1.
		scale = scale.x * CommonFunc.GetRootScale(m_Effect);
		m_Effect.transform.localScale = scale;
		
		PCommonLogic.ClearUnusedView();
	}
	
	public override void OnShowWnd(WndData wndData)
	{
		InitLabels();
		// OnCheckGirl has no early return, so every show sets the sex and m_SexReady, which
		// releases the wait in PreparePlayerModel.
		OnCheckGirl();
		SetRandName();
		m_BtnRandomName.SetActive(RoleNameMgr.HasData);	
		// Started by name so OnHideWnd can stop it with the string overload.
		StartCoroutine("PrepareWnd");
	}
	
	public override void OnHideWnd()
	{
		StopCoroutine("PrepareWnd");
		
		DestroyPlayerModel();
		
		ReleaseMusic();
		ReleaseTexture();
		
		AnimationLoader.ClearRoleCreateAnimation();
		
		base.OnHideWnd();
	}
	
	private void InitLabels()
	{
		SetYear("1990");
		SetMonth("1");
		SetDay("1");
	}
	
	private void OnCheckBoy()
	{
		// Returns early when already male, so repeated taps do not replay the select sound.
		if(m_SexType == Sex_Type.Male)
		{
			return;
		}
		
		m_SexType = Sex_Type.Male;
		m_SexReady = true;
		ChangeRoleSex();
	}
	
	private void OnCheckGirl()
	{
		m_SexType = Sex_Type.Female;
		m_SexReady = true;
		ChangeRoleSex();
	}
	
	private void ChangeRoleSex()
	{
		if(m_ModelReady)
		{
			bool isBoy = m_SexType==Sex_Type.Male? true:false;
			
			// The selected model gets its lights, effect and collider and has its select button
			// disabled; the other model gets the reverse.
			if(m_Male!=null)
			{
                SetRoleState(m_MaleRole, isBoy);
			}
			
			if(m_Female!=null)
			{
                SetRoleState(m_FemaleRole, !isBoy);
			}
		}
	}
	
	private void SetRoleState(RoleCreate roleCreate, bool enable)
	{
        roleCreate.m_RoleLight.enabled = enable;
		roleCreate.m_BackLight.enabled = enable;
		roleCreate.m_PlayerStyle.OnSelectPlayer(enable);
		roleCreate.m_EffectLight.SetActive(enable);
		roleCreate.m_BoxCollider.enabled = enable;
		// The button is disabled for the active role, so only the other role's button can be
		// pressed.
		roleCreate.m_BtnSelect.isEnabled = !enable;
		
		if(enable)
		{
			m_ASEffect.PlayOneShot(roleCreate.m_AudioSelect);
		}
	}
	
	private IEnumerator PreparePlayerModel()
	{
		// Waits frame by frame until a sex has been chosen.
		while(!m_SexReady)
		{
			yield return null;
		}
		
		IEnumerator itor = null;
		
		// 公子
		if(m_Male==null)
		{
            m_Male = CreateRoleModel("Boy", true, (byte)m_SkinType);
			
			itor = CreateRolePhysics(m_Male, m_MaleRole);
			
			// Drives the nested coroutine by hand, so each of its steps costs one frame here.
			while(itor.MoveNext())
			{
				yield return null;
			}
		}

		// 小乔
		if(m_Female==null)
		{
            m_Female = CreateRoleModel("Girl", false, (byte)m_SkinType);

			itor = CreateRolePhysics(m_Female, m_FemaleRole);
			
			while(itor.MoveNext())
			{
				yield return null;
			}
		}

        // Set even if a model came back null; ChangeRoleSex skips the null ones.
        m_ModelReady = true;
		
		ChangeRoleSex();
	}

	/// <summary>
	/// 创建角色模型
	/// </summary>
	/// <param name="modelName">模型</param>
	/// <param name="isBoy">性别</param>
	/// <returns></returns>
    private PlayerBase CreateRoleModel(string modelName, bool isBoy, byte skin)
    {
        BriefAttr briefAttr = new BriefAttr();
        briefAttr.m_strRoleName = modelName;
        briefAttr.m_bIsBoy = isBoy;
        briefAttr.m_nSkinColor = skin;

        PlayerBase player = PlayerManager.CreateLogic(briefAttr, true);
		
		return player;
	}
	
	private IEnumerator CreateRolePhysics(PlayerBase player, RoleCreate roleCreate)
	{
        // Nothing is set up for a null player, which leaves that RoleCreate's lights and style
        // unset.
        if (player != null)
        {
            IEnumerator itor = player.CreatePhysics();

            while (itor.MoveNext())
            {
                yield return null;
            }

            // Builds the model's UI camera from the two corner markers' world positions, the
            // display camera and the role layer.
            player.CreateUIRoleCamera(roleCreate.m_ShowRectTL.position, roleCreate.m_ShowRectBR.position, m_ShowCamera, roleCreate.m_Layer);
            roleCreate.m_ScrutinizeControl.TargetPlayer = player;
			// Takes the first Light found in the player's hierarchy as the role light.
			roleCreate.m_RoleLight = player.GetComponentInChildren<Light>();
			
			player.CurrentStyle = PlayerStyleType.Create;
			
			roleCreate.m_PlayerStyle = player.RoleStyle as PlayerCreateStyle;
			
			// 反光板
			GameObject Playerlight = new GameObject("Player_UI_LIGHT");
			// An extra fill light is parented to the role camera and limited to the role's layer;
			// e.g. layer 9 gives mask 1<<9 = 512.
			Light l = Playerlight.AddComponent<Light>();
			
			// 光照类型为平行光
			l.type = LightType.Directional;
			
			// 光照颜色为白色
			l.color = Color.white;
			
			// 光照强度为0.25
			l.intensity = 0.25f;
			
			// 设置光照曝光模式（ForcePixel强制逐像素进行光源计算）
			l.renderMode = LightRenderMode.ForcePixel;
			
			// 设置光照裁切参数
			l.cullingMask = (1 << (int)roleCreate.m_Layer);
            
			// 将光照加载到相机上
			l.transform.parent = player.UIRoleCamera.transform;
			
			// 设置光照角度
			l.transform.localRotation = Quaternion.Euler(17, 26.8f, 179);
			
			roleCreate.m_BackLight = l;
		}
	}
	
	private void DestroyPlayerModel()
	{
		// Targets are cleared first so the scrutinize controls stop referring to the models before
		// they are destroyed.
		m_MaleRole.m_ScrutinizeControl.TargetPlayer = null;
		m_FemaleRole.m_ScrutinizeControl.TargetPlayer = null;
		
		if(m_Male!=null)
		{
			// The field is nulled before DestroyPlayerImmediate so it never points at a destroyed
			// player.
			PlayerBase temp = m_Male;
			m_Male = null;
			
			temp.DestroyPlayerImmediate();
		}
		
		if(m_Female!=null)
		{
			PlayerBase temp = m_Female;
			m_Female = null;
			
			temp.DestroyPlayerImmediate();
		}
		
        // The next show rebuilds both models, since PreparePlayerModel only creates missing ones.
        m_ModelReady = false;
	}
	
	private void OnClickBirthdayBtn()
	{
		// The picker reports day, month and year through separate callbacks, each updating its own
		// label.
		PCommonLogic.ShowBirtydaySet(GetCreateAndroidMsgDay, GetCreateAndroidMsgMonth, GetCreateAndroidMsgYear);
	}
	
	private void GetCreateAndroidMsgDay(string str)
	{
		SetDay(str);
	}
	
	private void GetCreateAndroidMsgMonth(string str)
	{
		SetMonth(str);
	}
	
	private void GetCreateAndroidMsgYear(string str)
	{
		SetYear(str);
	}
	
	private void SetDay(string str)
	{
		int day = 1;
		
		// On a parse failure TryParse sets day to 0, replacing the default 1, so "00" is shown;
		// valid input is zero-padded, e.g. "7" becomes "07".
		Int32.TryParse(str, out day);
		
		m_LabelDay.text = day.ToString("D2");
	}
	
	private void SetMonth(string str)
	{
		int month = 1;
		
		Int32.TryParse(str, out month);
		
		m_LabelMonth.text = month.ToString("D2");
	}
	
	private void SetYear(string str)
	{
		// The year is stored as given, without parsing or padding.
		m_LabelYear.text = str;
	}

	private void OnClickCreateBtn()
	{
		// An empty nickname shows a tip and sends nothing.
		if(m_InputNickName.text.Length<=0)
		{
			string tips = SystemTips.GetTipsContent("CreateRole_EmptyNick");

			TipsBoxMgr.ShowOKTipsBox(tips, null);
		}
		else if(m_LabelYear.text.Length>0 && m_LabelMonth.text.Length>0 && m_LabelDay.text.Length>0)
		{
			// Sent only when all three birthday labels are non-empty; otherwise the click does
			// nothing.
			GameMsg_C2S_CreateRole msg = new GameMsg_C2S_CreateRole();
			
			msg.m_strName = m_InputNickName.text;
			msg.m_strSignature = string.Empty;
			msg.m_nSex = m_SexType;
			msg.m_nSkin = (byte)m_SkinType;
			msg.m_strYear = m_LabelYear.text;
			msg.m_strMon = m_LabelMonth.text;
			msg.m_strDay = m_LabelDay.text;
			
			NetworkMgr.SendMsg(msg);
			
			GameMsgType[] loop = new GameMsgType[]
			{
				GameMsgType.MSG_S2C_CreateRoleSuc,
				GameMsgType.MSG_S2C_CreateRoleFail
			};
			// Waits until the server sends either create success or failure.
			MsgWaitMgr.StartWaiting(loop);
			
            MainLogic.UnCreateRoleFlag = true;
		}
	}
	
	private void OnCreateRoleFail(GameMsgBase msg)
	{
		// Replies of another type are ignored; the error string is used as a tip key.
		GameMsg_S2C_CreateRoleFail back = msg as GameMsg_S2C_CreateRoleFail;
		
		if(back!=null)
		{
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(back.m_strError), null);
		}
	}
	
	private void OnClickRandName()
	{
		SetRandName();
	}
	
	private void SetRandName()
	{
		// The generator gets the sex, the current text and the length limit.
		m_InputNickName.text = RoleNameMgr.GetRandomName(m_SexType, m_InputNickName.text, m_MaxCharCount);
	}
	
	private void CreateSkyBoxCamera()
	{
		GameObject cameraGo = new GameObject("Main Camera");
		
		Camera camera = cameraGo.AddComponent<Camera>();
		
		// An empty culling mask renders no objects; the camera only clears to the skybox.
		camera.cullingMask = 0;
		
		camera.clearFlags = CameraClearFlags.Skybox;
		
		camera.backgroundColor = Color.black;
	}
	
	private IEnumerator PrepareWnd()
	{
		List<IEnumerator> itorList = new List<IEnumerator>();
		itorList.Add(AnimationLoader.LoadRoleCreateAnimation());
		itorList.Add(PreparePlayerModel());
		itorList.Add(LoadMusic());
		itorList.Add(LoadBgTexture());
		
		// Runs the four loaders strictly in order, one frame per step, so the models are built
		// only after the animations have loaded.
		IEnumerator itor = MoveEnumerator(itorList);
		
		while(itor.MoveNext())
		{
			yield return null;
		}
		
		// ReadyShow is set only after every loader finishes, and the music starts only if a clip
		// was loaded.
		ReadyShow = true;
		
		if(m_AudioSourceBg.clip!=null)
		{
			m_AudioSourceBg.Play();
		}
	}
	
	private IEnumerator MoveEnumerator(List<IEnumerator> itorList)
	{
		int itorListCount = itorList.Count;
        for (int i = 0; i < itorListCount; i++)
        {
			IEnumerator itor = itorList[i];
			
			// A null loader is logged and skipped, and the chain goes on.
			if(itor!=null)
			{
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            else
            {
                Debug.LogError("CreateRoleControl MoveEnumerator failed."
                    +"IEnumerator can not be mull.");
            }
        }
	}
	
	private IEnumerator LoadMusic()
	{
		m_MusicLoader = new MusicLoader(m_BgAudioClipName, CommonValue.AudioExtensionType, CommonValue.AudioType);
		
		IEnumerator itor = m_MusicLoader.LoadMusicSync(false);
		
		while(itor.MoveNext())
		{
			yield return null;
		}
		
		// Assigned even if loading produced no clip; PrepareWnd checks for null before playing.
		m_AudioSourceBg.clip = m_MusicLoader.audioClip;
	}
	
	private void ReleaseMusic()
	{
		if(m_MusicLoader!=null)
		{
			m_MusicLoader.Realease();
			
			m_MusicLoader = null;
		}
		
		if(m_AudioSourceBg!=null)
		{
			m_AudioSourceBg.Stop();
			
			// Only the clip is cleared; the source is added once in Start and reused on the next
			// show.
			m_AudioSourceBg.clip = null;
		}
	}
	
	private IEnumerator LoadBgTexture()
	{
		IEnumerator itor = ExtraLoader.LoadExtraTextureSync(m_BgTextureName);
		
		while(itor.MoveNext())
		{
			yield return null;
		}
		
		Texture tex = ExtraLoader.GetExtraTexture(m_BgTextureName);
		
		// Applied only when the texture was found and the target field is set.
		if(tex!=null && m_TextureBg!=null)
		{
			m_TextureBg.mainTexture = tex;
		}
	}
	
	private void ReleaseTexture()
	{
		if(m_TextureBg!=null)
		{
			m_TextureBg.mainTexture = null;
		}
		
		// Released by name whether or not loading succeeded.
		ExtraLoader.ReleaseExtraTexture(m_BgTextureName);
	}
}
