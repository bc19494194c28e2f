/*
 * Window controller for the novice teaching UI. In Start it finds the NoviceTeachSceneBehaviour on
 * the current scene, makes this window its Target, and registers for the select-face response.
 * Picking a style tries that style's starter clothes on the main player by sending
 * "MainPlayerTryOnCloth" to the scene object, which NoviceTeachScene handles. When the welcome
 * ends, the chosen style goes to the server and the game switches to the teaching guide. Hiding
 * the window releases the style textures, rebuilding their names with the same gender prefix rule
 * that NoviceTeachScene uses to load them.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network.Guide;
using PrideLor.Client.Network;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Loader;

public class NoviceTeachContr : UIWnd
{
	private NoviceTeachSceneBehaviour m_behaviour;
	/// <summary>
	/// This starts at 0, so a first OnSelectStyle(0) changes nothing and tries on no clothes. It is
	/// still sent to the server as style 0.
	/// </summary>
	private int m_SelectStyle;

	public override UIFlag UIID
	{
		get
		{
			return UIFlag.ui_noviceteaching;
		}
	}

	void Start()
	{
		if (CSceneBehaviour.Current != null)
		{
			m_behaviour = CSceneBehaviour.Current.gameObject.GetComponent<NoviceTeachSceneBehaviour>();
			if (m_behaviour != null)
			{
				m_behaviour.Target = gameObject;
			}
		}
        // The registered response handler has an empty body.
        NetObserver.AddNetMsgProcessor(GameMsgType.MsG_S2C_SelectFaceRes, OnSelcetFaceResult);
	}

	protected override void OnDestroy()
	{
        base.OnDestroy();
        // Clears the back-reference so the scene behaviour no longer points at this destroyed
        // window.
        if (m_behaviour != null)
        {
            m_behaviour.Target = null;
        }
	}


	public override void OnHideWnd()
	{
		ReleaseStyleTexture();
		base.OnHideWnd();
	}

	/// <summary>
	/// Sends the selected style first, then reports the dance animation as complete and starts the
	/// guide switch.
	/// </summary>
	void OnWelcomEndEvent()
	{
		SendMsgToServer(m_SelectStyle);
		SwitchToGuide();
	}
	
	void OnSelectStyle(int styleIndex)
	{
		// Re-selecting the current style is ignored, which avoids reloading the same clothes.
		if (m_SelectStyle != styleIndex)
		{
            m_SelectStyle = styleIndex;
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null)
            {
                // The clothes depend on both the style index and the player's gender. A null or
                // empty list leaves the current outfit as it is.
                List<uint> fresherClothList = SystemManager.SysMgr.GetFresherCloth(styleIndex, player.RoleAttr.IsBoy);
                if (fresherClothList != null && fresherClothList.Count > 0)
                {
                    TryOnCloth(fresherClothList);
                }
            }
            else
            {
                Debug.LogError("NoviceTeachContr OnSelectStyle, NewPlayer can not be null.");
            }
		}
	}

    void SwitchToGuide()
    {
        GameMsg_C2S_CompleteDanceAni msg = new GameMsg_C2S_CompleteDanceAni();
        NetworkMgr.SendMsg(msg);
        // The coroutine runs on MainCoroutine rather than on this window, so it is not tied to
        // this window's lifetime.
        MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.SwitchToGuide(SongMode.Teaching, true));
    }

    void TryOnCloth(List<uint> clothList)
    {
        GameObject sceneObj = (CSceneBehaviour.Current as CSceneBehaviour).gameObject;
        if (sceneObj != null)
        {
            // DontRequireReceiver means nothing is raised if no component on the scene object has
            // that method.
            sceneObj.SendMessage("MainPlayerTryOnCloth", clothList, SendMessageOptions.DontRequireReceiver);
        }
    }

	void SendMsgToServer(int styleIndex)
	{
		// The style index is narrowed to a byte for the message. The wait manager is then told to
		// wait for the select-face response.
		NetworkMgr.SendMsg(new GameMsg_C2S_SelectFace{ m_style = (byte)styleIndex });
        MsgWaitMgr.StartWaiting(GameMsgType.MsG_S2C_SelectFaceRes);
	}

    void OnSelcetFaceResult(GameMsgBase msg)
    {
    }

	void ReleaseCartoonTexture()
	{
		if (m_behaviour != null)
		{
			NoviceUITexture[] CartoonArr = m_behaviour.ArrayCartoon;
			foreach (NoviceUITexture ut in CartoonArr)
			{
				if (ut != null)
				{
					if (ut.m_UITexture != null)
					{
						ut.m_UITexture.mainTexture = null;
					}
					UIWndLoader.ReleaseTexture(ut.m_strTexName);
				}
			}
		}
	}

	void ReleaseStyleTexture()
	{
		if (m_behaviour != null)
		{
			NoviceUITexture[] StyleArr = m_behaviour.ArrayStyle;
			string texName = string.Empty;
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null && StyleArr != null)
            {
                for (int i = 0; i < StyleArr.Length; ++i)
                {
                    if (StyleArr[i] != null)
                    {
                        // The release name has to match the loaded name. For example, prefix
                        // "boy_" plus "style1" gives "boy_style1" for a boy.
                        texName = GetStyleName(StyleArr[i].m_strTexName, 
                                                player.RoleAttr.IsBoy, 
                                                m_behaviour.BoyStyleTexNamePrefix,
                                                m_behaviour.GirlStyleTexNamePrefix);
                        if (StyleArr[i].m_UITexture != null)
                        {
                            StyleArr[i].m_UITexture.mainTexture = null;
                        }
                        // The texture is detached from the widget first, then released from the
                        // loader by name.
                        UIWndLoader.ReleaseTexture(texName);
                    }
                }
            }
            else
            {
                Debug.LogError("NoviceTeachContr ReleaseStyleTexture, NewPlayer can not be null.");
            }
		}
	}

	/// <summary>
	/// Returns the boy prefix or the girl prefix joined to the shared suffix.
	/// </summary>
	string GetStyleName(string end, bool isBoy, string boyPrefix, string girlPrefix)
	{
        return isBoy ? boyPrefix + end : girlPrefix + end;
	}
}
