/*
 * Shows the player's star-show sign-up panel: theme, rank, score and a 3D model of the player
 * wearing the entered outfit. Show fills the labels and restarts the ShowCloths coroutine, which
 * creates the model once, dresses it part by part through LoadBodyPartAsync and attaches a UI
 * camera. OnClickBack tears the model down and releases its registered position. The network
 * handlers added in Start turn a successful outfit save into a sign-up request, and the sign-up
 * info answer calls Show again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.StarShow;
using UnityEngine;

/// <summary>
/// 报名信息界面显示
/// </summary>
public class StarShowSignInfoCtrl : NetMonoBehaviour
{
	#region 界面控件

	[SerializeField]
	private UILabel m_LblTopic;

	[SerializeField]
	private UINumLabel m_NumRank;

	[SerializeField]
	private UINumLabel m_NumScore;

	[SerializeField]
	private UIPlayerShow m_PlayerShow;

	[SerializeField]
	private GameObject m_GoLoading;

	#endregion

    /// <summary>
    /// The model position obtained when the player model is created. It is kept so that OnClickBack
    /// can release the same position.
    /// </summary>
    private Vector3 m_RegistPos = Vector3.zero;
	private String m_StrTheme;			//本用户参赛主题
	private PlayerBase m_Player = null;					//本用户角色对象
	private CItemInfoManager m_ItemDataMgr = null;	//道具仓库数据管理器
	/// <summary>
	/// The outfit being shown. It is also passed on when the player chooses to change clothes.
	/// </summary>
	private List<ClothGroupItemInfo> m_ClothList = null;	//本用户的装备列表

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SaveClothRes, OnSaveClothRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetSignUpInfoRes, OnGetSignUpInfoRes);
	}

	/// <summary>
	/// 显示界面
	/// </summary>
	public void Show(String strTheme, int nRank, int nScore, List<ClothGroupItemInfo> clothList)
	{
		// The item data manager is read here, so LoadBodyPartAsync finds no items unless Show has
		// run first.
		m_ItemDataMgr = StaticData.ItemDataMgr;

		//显示界面
		gameObject.SetActive(true);

		m_StrTheme = strTheme;

		if (m_LblTopic != null)
		{
			m_LblTopic.text = strTheme;
		}

		if (m_NumRank != null)
		{
			m_NumRank.SetNumValue(nRank);
		}

		if (m_NumScore != null)
		{
			m_NumScore.SetNumValue(nScore);
		}

		m_ClothList = clothList;
		// Stopping before starting means a second Show during loading restarts the dressing
		// instead of running two coroutines at once.
		StopCoroutine("ShowCloths");
		StartCoroutine("ShowCloths");
	}

	IEnumerator ShowCloths()
	{
		// The model is built only once and reused by later Show calls until OnClickBack destroys
		// it.
		if (m_Player == null)
		{
			ShowPlayerLoading(true);

			//角色属性
			BriefAttr attr = new BriefAttr();
			// Without a main player attribute, the model uses BriefAttr's default values.
			PlayerAttr mainAttr = CommonLogic.GetMainPlayerAttr();
			if (mainAttr != null)
			{
				attr.m_strRoleName = mainAttr.RoleName;
				attr.m_bIsBoy = mainAttr.IsBoy;
				attr.m_nSkinColor = mainAttr.SkinColor;
			}

            //注册对象位置
            m_RegistPos = ObjectPositionData.RegistModelPosition();
			//创建本用户角色对象
			m_Player = PlayerManager.CreateLogic(attr, true, null, null, false);
		}

        // Physics are created on every run, even when the model already existed.
        if (m_Player != null)
        {
            IEnumerator itor = m_Player.CreatePhysics(false, PhysicsType.Normal);
            while (itor.MoveNext())
            {
                yield return null;
            }

            //将角色移到注册位置
            m_Player.cachedTransform.position = m_RegistPos;

        //装备衣服饰品
        if (m_ClothList != null)
        {
            ClothGroupItemInfo clothInfo = null;
            for (int i = 0; i < m_ClothList.Count; ++i)
            {
                clothInfo = m_ClothList[i];

                // Parts load in list order and each waits for the one before, so a later entry can
                // remove an earlier one. For a list of suit then body, the suit is loaded and then
                // unloaded when the body loads.
                itor = LoadBodyPartAsync(m_Player, clothInfo);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

			//创建用于界面显示的角色拍照相机
			if (m_Player.UIRoleCamera == null && m_PlayerShow != null)
			{
				// The camera is created only when the model does not have one yet.
				m_PlayerShow.CreateUIPlayer(m_Player, new CameraLevel(CameraLevel.UIPlayer));
			}
		}
		
		//隐藏角色Loading界面
		ShowPlayerLoading(false);
		yield return null;
	}

	void ShowPlayerLoading(bool isShow)
	{
		if (m_GoLoading != null)
		{
			m_GoLoading.SetActive(isShow);
		}
	}

	/// <summary>
	/// 根据道具Id更换模型上对应的道具（衣服，配饰）
	/// </summary>
	/// <param name="player"></param>
	/// <param name="clothInfo"></param>
	IEnumerator LoadBodyPartAsync(PlayerBase player, ClothGroupItemInfo clothInfo)
	{
		if (player != null && clothInfo != null)
		{
			//加载没有完成就先等待
			while (player.BodyCreated == false)
			{
				// Waits frame by frame until the body exists, because parts are attached to it.
				yield return null;
			}


			UInt32 id = clothInfo.m_nItemID;
			if (m_ItemDataMgr != null)
			{
				CItemInfo itemInfo = m_ItemDataMgr.GetByID(id);
				if (itemInfo != null)
				{
					// An ID that the item data does not know is skipped without error.
					ItemCloth_Type clothType = (ItemCloth_Type)itemInfo.GetClothPos();

					IEnumerator itor = null;

					//全套替换或者换外套，需要卸载之前的套装
					if (clothType == ItemCloth_Type.ItemCloth_Type_Leg ||
						clothType == ItemCloth_Type.ItemCloth_Type_Body)
					{
						// Legs or body are not kept together with a suit, so the suit is unloaded
						// first. Loading a suit, below, unloads the legs and body in the same way.
						itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Suit, false, false);
						while (itor.MoveNext())
						{
							yield return null;
						}
					}


					//如果加载全套，需要先卸载之前的各种衣服
					if (clothType == ItemCloth_Type.ItemCloth_Type_Suit)
					{
						itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Leg, false, false);
						while (itor.MoveNext())
						{
							yield return null;
						}

						itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Body, false, false);
						while (itor.MoveNext())
						{
							yield return null;
						}
					}

				// The part file name is the item's atlas name plus ".clh", and ExcludeItems is
				// passed along with it.
				itor = player.LoadBodyPartAsync(itemInfo.m_nType, (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_strAtlas + ".clh", itemInfo.ExcludeItems, false);
					while (itor.MoveNext())
					{
						yield return null;
					}

					// Adds the cloth effect with the item's color, after the part itself has
					// loaded.
					itor = player.LoadClothEffect(itemInfo.m_nClothEffect, (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_ClothColor);
					while (itor.MoveNext())
					{
						yield return null;
					}
				}
			}
		}
	}


    /// <summary>
    /// 点击更换按钮
    /// </summary>
    void OnClickChange()
    {
        // Changes are allowed only while sign-up is open. Otherwise a tip box is shown and nothing
        // else happens.
        if (StarShowData.State != StarShowState.SigningUp)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_SignUp_Finish"), null);
            return;
        }

        //进入选装界面
        StarShowData.ShowChooseCloth(m_StrTheme, m_ClothList);
    }	

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    void OnClickBack()
    {
        StopCoroutine("ShowCloths");

        //销毁拍照相机
        if (m_PlayerShow != null)
        {
            m_PlayerShow.DestroyUIRoleCamera(m_Player);
        }

        //销毁UI界面的角色模型
        if (m_Player != null)
        {
			// The field is cleared before the model is destroyed, so ShowCloths builds a new model
			// on the next Show.
			PlayerBase player = m_Player;
			m_Player = null;
            player.DestroyPlayerImmediate();

			//释放对象位置
			ObjectPositionData.UnRegistModelPosition(m_RegistPos);
        }

        // Hides the loading marker, which would stay on if ShowCloths was stopped in the middle of
        // loading.
        ShowPlayerLoading(false);

        //清空装备
        m_ClothList = null;

        //关闭界面
        gameObject.SetActive(false);
    }

	#region 服务器协议响应

	/// <summary>
	/// 响应服务器保存换装号码响应协议
	/// </summary>
	private void OnSaveClothRes(GameMsgBase Msg)
	{
		GameMsg_S2C_StarShow_SaveClothRes res = Msg as GameMsg_S2C_StarShow_SaveClothRes;
		if (res == null)
		{
			return;
		}

		// Any other save result is ignored, and no sign-up request is sent.
		if (res.m_nSaveClothRes == StarShowSaveClothRes.Success)
		{
			//发送参赛报名请求
			StarShowData.SendSignUpMsg();
		}
	}

	/// <summary>
	/// The sign-up's answer: the panel shows the show's title, the place, the score and the outfit.
	/// </summary>
	private void OnGetSignUpInfoRes(GameMsgBase Msg)
	{
		GameMsg_S2C_StarShow_GetSignUpInfoRes res = Msg as GameMsg_S2C_StarShow_GetSignUpInfoRes;
		if (res != null)
		{
			// Reopens the panel with the server's data and restarts dressing the model.
			Show(res.m_StrTitle, (int)res.m_nMyRank, (int)res.m_nMyScore, res.m_ClothList);
		}
	}
	#endregion
}
