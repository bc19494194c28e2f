/*
 * Runs the novice teaching scene on the object that also holds NoviceTeachSceneBehaviour and
 * CSceneBehaviour; Awake caches both. PlayerEnterScene builds the scene step by step: it places a
 * teacher model, places the main player, loads the gender-specific style textures, then hides the
 * main player. After that it writes gender and subtitle strings into PlayMaker FSM variables and
 * starts the welcome. MainPlayerTryOnCloth is reached by SendMessage and puts on clothes behind a
 * loading screen, then signals the control FSM with "finish_cloth". OnDestroy makes the main
 * player visible again. StopNoviceTeach halts the scene's audio, FSMs and UI.
 */
using System.Collections;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Loading;
using UnityEngine;

public class NoviceTeachScene : MonoBehaviour
{
	NoviceTeachSceneBehaviour m_TeachSceneBehaviour;
	CSceneBehaviour m_SceneBehaviour;

	void Awake()
	{
		m_TeachSceneBehaviour = gameObject.GetComponent<NoviceTeachSceneBehaviour>();
		m_SceneBehaviour = gameObject.GetComponent<CSceneBehaviour>();
	}

	void Start()
	{
		// Locks the camera as soon as the scene starts.
		m_SceneBehaviour.CameraFixed(true);
	}

	/// <summary>
	/// Each inner enumerator is stepped by hand with one yield per step. The values the inner
	/// enumerators yield are not passed on, so every inner step takes exactly one frame.
	/// </summary>
	public IEnumerator PlayerEnterScene()
	{
		IEnumerator itor = null;
		// teacher
		NovicePlayer teacherPlayer = NoviceTeachData.CreateTeacher();
		m_TeachSceneBehaviour.StandNpcPlayer[0].gameObject.SetActive(true);
		itor = NoviceTeachData.ReplacePlayer(teacherPlayer.m_Player, m_TeachSceneBehaviour.StandNpcPlayer[0].gameObject, PhysicsType.NPCGuide);
		while (itor.MoveNext())
		{
			yield return null;
		}
		// Runs only after the teacher replacement has finished.
		itor = NoviceTeachData.DestroyPlayer(teacherPlayer);
		while (itor.MoveNext())
		{
			yield return null;
		}
		// main player
		m_TeachSceneBehaviour.StandMainPlayer.gameObject.SetActive(true);
		itor = NoviceTeachData.ReplacePlayer(CommonLogicData.MainPlayer, m_TeachSceneBehaviour.StandMainPlayer.gameObject, PhysicsType.Player);
		while (itor.MoveNext())
		{
			yield return null;
		}

		// 加载样式图片
		itor = LoadStyleTexture();
		while (itor.MoveNext())
		{
			yield return null;
		}

        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            // The main player stays hidden for the rest of the scene. OnDestroy sets IsToShow back
            // to true.
            mainPlayer.IsToShow = false;
        }
        m_TeachSceneBehaviour.StandMainPlayer.gameObject.SetActive(false);

        // 设置性别
        SetSex(m_TeachSceneBehaviour.NoviceTeachCtrlFsm);
        // 设置文本
        SetNoviceTeachTitles(m_TeachSceneBehaviour.NameFSM);

		// Started last, so the welcome runs only after the FSM variables for gender and text have
		// been set.
		m_TeachSceneBehaviour.StartWelcome();
	}

    /// <summary>
    /// Called by name through SendMessage from NoviceTeachContr.TryOnCloth.
    /// </summary>
    void MainPlayerTryOnCloth(List<uint> ids)
    {
        StartCoroutine(TryOnCloth(ids));
    }

    IEnumerator TryOnCloth(List<uint> ids)
    {
        // The loading screen covers the whole try-on.
        LoadingMgr.ShowLoading(true);
        IEnumerator itor = NoviceTeachData.TryCloth(ids);
        while (itor.MoveNext())
        {
            yield return null;
        }
        // The control FSM is told the clothes are ready before the loading screen is removed.
        m_TeachSceneBehaviour.NoviceTeachCtrlFsm.SendEvent("finish_cloth");
        LoadingMgr.ShowLoading(false);
    }

	void OnDestroy()
	{
		PlayerBase player = CommonLogicData.MainPlayer;
		if (player != null)
		{
			player.IsToShow = true;
		}
	}

	void SetSex(PlayMakerFSM fsm)
	{
        PlayerBase player = CommonLogicData.MainPlayer;
		if (fsm != null && player != null)
		{
			FsmBool isBoy = fsm.FsmVariables.GetFsmBool("isBoy");
			// Copies the player's gender into the FSM's "isBoy" variable so the FSM can branch on
			// it.
			isBoy.Value = player.RoleAttr.IsBoy;
		}
	}

	void SetNoviceTeachTitles(PlayMakerFSM fsm)
	{
		PlayerBase player = CommonLogicData.MainPlayer;
		if (fsm != null && player != null)
        {
            // set NPC Name
			GlobalFunc.SetFont(m_TeachSceneBehaviour.UIObject.gameObject);
			string npcName = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Guide_NpcName");
			string mainPlayerName = player.RoleAttr.RoleName;
		    // Every subtitle takes an empty first argument. Subtitles 1, 2 and 4 insert the NPC
		    // name; subtitle 3 inserts the player's own role name.
		    fsm.FsmVariables.GetFsmString("txt1").Value = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("NoviceTeach_Subtitle_1", new string[2]{string.Empty, npcName});
            fsm.FsmVariables.GetFsmString("txt2").Value = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("NoviceTeach_Subtitle_2", new string[2]{string.Empty, npcName});
            fsm.FsmVariables.GetFsmString("txt3").Value = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("NoviceTeach_Subtitle_3", new string[2]{string.Empty, mainPlayerName});
            fsm.FsmVariables.GetFsmString("txt4").Value = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("NoviceTeach_Subtitle_4", new string[2]{string.Empty, npcName});

            // set style name
            fsm.FsmVariables.GetFsmString("boy-q1").Value = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("NoviceTeach_StyleBoy_1");
            fsm.FsmVariables.GetFsmString("boy-q2").Value = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("NoviceTeach_StyleBoy_2");
            fsm.FsmVariables.GetFsmString("boy-q3").Value = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("NoviceTeach_StyleBoy_3");

            fsm.FsmVariables.GetFsmString("girl-q1").Value = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("NoviceTeach_StyleGirl_1");
            fsm.FsmVariables.GetFsmString("girl-q2").Value = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("NoviceTeach_StyleGirl_2");
            fsm.FsmVariables.GetFsmString("girl-q3").Value = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("NoviceTeach_StyleGirl_3");
		}
	}

	public void StopNoviceTeach()
	{
		AudioSource audioSource = gameObject.GetComponent<AudioSource>();
		if (audioSource != null)
		{
			audioSource.Stop();
		}
		if (m_TeachSceneBehaviour != null)
		{
			// Disabling both FSMs stops further scene events before the UI is hidden.
			m_TeachSceneBehaviour.NameFSM.enabled = false;
			m_TeachSceneBehaviour.NoviceTeachCtrlFsm.enabled = false;
			m_TeachSceneBehaviour.UIObject.SetActive(false);
		}
	}

	/// <summary>
	/// Cartoon textures load one after another; each must finish before the next starts. Widgets
	/// stay unchanged when the texture or widget is missing.
	/// </summary>
	IEnumerator LoadCartoonTexture()
	{
		IEnumerator itor = null;
		NoviceUITexture[] arrayCartoon = m_TeachSceneBehaviour.ArrayCartoon;

		for (int index = 0; index < arrayCartoon.Length; ++index)
		{
			if (arrayCartoon[index] != null)
			{
				itor = UIWndLoader.LoadTexture(arrayCartoon[index].m_strTexName);
				while (itor.MoveNext())
				{ 
					yield return null;
				}
				Texture tex = UIWndLoader.GetTexture(arrayCartoon[index].m_strTexName);
				if (tex != null && arrayCartoon[index].m_UITexture != null)
				{
					arrayCartoon[index].m_UITexture.mainTexture = tex;
				}
			}
		}
	}

	IEnumerator LoadStyleTexture()
	{
		IEnumerator itor = null;
		NoviceUITexture[] arrayStyle = m_TeachSceneBehaviour.ArrayStyle;
		string texName = string.Empty;
		PlayerBase mainPlayer = CommonLogicData.MainPlayer;

		for (int index = 0; index < arrayStyle.Length; ++index)
		{
			if (arrayStyle[index] != null)
			{
				if(mainPlayer != null)
				{
                    texName = GetStyleName(arrayStyle[index].m_strTexName, 
                                           mainPlayer.RoleAttr.IsBoy, 
                                           m_TeachSceneBehaviour.BoyStyleTexNamePrefix, 
                                           m_TeachSceneBehaviour.GirlStyleTexNamePrefix);
				}
				// The texture name is built from the gender prefix plus the entry's m_strTexName,
				// the same rule NoviceTeachContr uses to release it.
				itor = UIWndLoader.LoadTexture(texName);
				while (itor.MoveNext())
				{ 
					yield return null;
				}
				Texture tex = UIWndLoader.GetTexture(texName);
				if (tex != null && arrayStyle[index].m_UITexture != null)
				{
					arrayStyle[index].m_UITexture.mainTexture = tex;
					// Resizes the widget to the loaded texture's native size.
					arrayStyle[index].m_UITexture.MakePixelPerfect();
				}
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
