/*
 * Seats the wedding-room participants at fixed stand points in the ceremony scene, then starts the
 * ceremony. IEPlayerEnterScene walks MyWeddingRoomData.m_GuestList twice. The first pass notes
 * whether a best man and a matron exist. The second picks a stand transform for each player and
 * drives ReplacePlayer and DestroyPlayer for it frame by frame. It then makes sure a minister
 * exists, hides the main player, loads an effect chosen by bless value, and passes names and
 * subtitle text to WeddingSceneBehaviour. Update keeps that effect between the groom's and bride's
 * root bones, and OnDestroy shows the main player again.
 */
using HutongGames.PlayMaker;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.GeneEffect;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.Wedding;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;
using BoothType = PrideLor.Client.Common.WeddingPlayerType;

/// <summary>
/// 婚宴/ 婚礼场景脚本
/// </summary>
public class WeddingInScene : IScenceType
{
    /// <summary>
    /// Taken from the same GameObject in Awake; IEPlayerEnterScene uses it without a null check, so
    /// the component must be present.
    /// </summary>
    private WeddingSceneBehaviour m_Scene;
    /// <summary>
    /// Set by LoadWeddingSceneEffect together with the groom and bride root-bone transforms; until
    /// all three are set, Update does nothing.
    /// </summary>
    private Transform m_WeddingEffectTransform;
    private Transform m_groomTransform;
    private Transform m_brideTransform;

    public WeddingInScene()
        : base()
    {
    }

    void Awake()
    {
        m_Scene = this.GetComponent<WeddingSceneBehaviour>();
    }

    void Update()
    {
        if (m_WeddingEffectTransform != null && m_Scene != null && m_groomTransform != null && m_brideTransform != null)
        {
            // Midpoint of the two root bones, flattened to the ground: groom at (2,1,4) and bride
            // at (0,1,0) give (1,1,2), then y becomes 0, giving (1,0,2).
            Vector3 temp = 0.5f * (m_groomTransform.position + m_brideTransform.position);
            temp.y = 0;
            m_WeddingEffectTransform.position = temp;
        }
    }

    protected override void OnDestroy()
    {
        // Undoes the hiding at the end of IEPlayerEnterScene, so the main player is visible again
        // after this scene.
        base.OnDestroy();
        PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
        if (gtMainPlayer != null)
        {
            gtMainPlayer.IsToShow = true;
        }
    }

    /// <summary>
    /// Each nested enumerator is pumped with MoveNext and one null yield per step, so the steps run
    /// in order across frames. bNewStyle only decides whether seated players switch to the
    /// WeddingIn style.
    /// </summary>
    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        IEnumerator itor = null;
        WeddingRoomPlayer ministerPlayer = null;
        string groomName = string.Empty;
        string brideName = string.Empty;
        bool bHasBestMan = false;
        bool bHasBridesMaid = false;
        int audiencePosIndex = 0;

        List<WeddingRoomPlayer> playerList = MyWeddingRoomData.m_GuestList;
        // This pass only records which helpers are present, so the guest branch below can keep
        // audience slots 0 and 1 free for them whatever order the list has.
        foreach (WeddingRoomPlayer wPlayer in playerList)
        {
            if (wPlayer.m_PlayerType == (byte)BoothType.Best_Man)
            {
                bHasBestMan = true;
            }
            else if (wPlayer.m_PlayerType == (byte)BoothType.Matron)
            {
                bHasBridesMaid = true;
            }
        }

        foreach (WeddingRoomPlayer player in playerList)
        {
            PlayerBase newPlayer = (PlayerBase)player.m_Player;
            if (newPlayer != null)
            {
                Transform standTran = null;
                if (player.m_PlayerType == (byte)BoothType.Bride)
                {
                    standTran = m_Scene.StandBridePlayer;
                    brideName = player.m_RoleName;
                }
                else if (player.m_PlayerType == (byte)BoothType.Bridegroom)
                {
                    standTran = m_Scene.StandGroomPlayer;
                    groomName = player.m_RoleName;
                }
                else if (player.m_PlayerType == (byte)BoothType.NPC_Minister)
                {
                    standTran = m_Scene.StandMinisterPlayer;
                    ministerPlayer = player;
                }
                else if (player.m_PlayerType == (byte)BoothType.Best_Man)
                {
                    standTran = m_Scene.StandAudiencePlayer[0];
                }
                else if (player.m_PlayerType == (byte)BoothType.Matron)
                {
                    standTran = m_Scene.StandAudiencePlayer[1];
                }
                else if (player.m_PlayerType == (byte)BoothType.Guest)
                {
                     // Guests fill audience slots in list order, skipping slot 0 when a best man
                     // exists and slot 1 when a matron exists. With both present, the first
                     // guest's index goes 0→1→2, so it sits at 2 and the next guest at 3. With
                     // only a matron, guests sit at 0, then 2, then 3.
                     if (bHasBestMan && 0 == audiencePosIndex)
                     {
                         audiencePosIndex++;
                     }
                     if (bHasBridesMaid && 1 == audiencePosIndex)
                     {
                         audiencePosIndex++;
                     }
                     // Guests beyond the last audience slot get no stand transform, so they are
                     // neither replaced nor destroyed below.
                     if (audiencePosIndex < m_Scene.StandAudiencePlayer.Length)
                     {
                         standTran = m_Scene.StandAudiencePlayer[audiencePosIndex];
                         audiencePosIndex++;
                     }
                }
                if (bNewStyle)
                {
                    newPlayer.CurrentStyle = PlayerStyleType.WeddingIn;
                }
                // Surplus guests and types matching no branch are skipped. For the rest, the stand
                // point is activated before ReplacePlayer gets its GameObject, and DestroyPlayer
                // runs for the same entry only after replacement finishes.
                if (standTran != null)
                {
                    standTran.gameObject.SetActive(true);
                    itor = MyWeddingRoomData.ReplacePlayer(player, standTran.gameObject, PhysicsType.Player);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    
                    itor = MyWeddingRoomData.DestroyPlayer(player);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }

        // When no guest entry is a minister, an NPC minister is created and seated through the
        // same replace-then-destroy sequence, with the NPCMinister physics type.
        if (null == ministerPlayer)
        {
            m_Scene.StandMinisterPlayer.gameObject.SetActive(true);
            ministerPlayer = MyWeddingRoomData.CreateNPCMinister();
            itor = MyWeddingRoomData.ReplacePlayer(ministerPlayer, m_Scene.StandMinisterPlayer.gameObject, PhysicsType.NPCMinister);
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = MyWeddingRoomData.DestroyPlayer(ministerPlayer);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        // Runs only after every participant is seated; the main player stays hidden until
        // OnDestroy.
        MyWeddingRoomData.DestroyWeddingOutPlayer();
        PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
        if (gtMainPlayer != null)
        {
            gtMainPlayer.IsToShow = false;
        }
        // The effect finishes loading before StartWedding, and this step sets the transforms that
        // Update reads.
        itor = LoadWeddingSceneEffect();
        while (itor.MoveNext())
        {
            yield return null;
        }

        // A name stays empty when no bride or groom entry had a player object.
        m_Scene.SetNames(groomName, brideName);

        SetWeddingSubTitles(m_Scene.NameFSM);

        m_Scene.StartWedding();
    }

    /// <summary>
    /// 婚礼结束
    /// </summary>
    void OnWeddingEndEvent() 
    {
        CapturePhoto();
    }

    private void CapturePhoto() 
    {
        PhotoCaptureControl.AutoPhoto();
    }

    /// <summary>
    /// Does nothing when fsm is null. Otherwise it sets the font on the FSM's root object and fills
    /// FSM strings t1 to t9 with tips Wedding_Subtitle_1 to Wedding_Subtitle_9, pairing each by its
    /// number.
    /// </summary>
    void SetWeddingSubTitles(PlayMakerFSM fsm)
    {
        if (fsm != null)
        {
            GlobalFunc.SetFont(fsm.transform.root.gameObject);

            FsmString strValue = fsm.FsmVariables.GetFsmString("t1");
            strValue.Value = SystemTips.GetTipsContent("Wedding_Subtitle_1");
            strValue = fsm.FsmVariables.GetFsmString("t2");
            strValue.Value = SystemTips.GetTipsContent("Wedding_Subtitle_2");
            strValue = fsm.FsmVariables.GetFsmString("t3");
            strValue.Value = SystemTips.GetTipsContent("Wedding_Subtitle_3");
            strValue = fsm.FsmVariables.GetFsmString("t4");
            strValue.Value = SystemTips.GetTipsContent("Wedding_Subtitle_4");
            strValue = fsm.FsmVariables.GetFsmString("t5");
            strValue.Value = SystemTips.GetTipsContent("Wedding_Subtitle_5");
            strValue = fsm.FsmVariables.GetFsmString("t6");
            strValue.Value = SystemTips.GetTipsContent("Wedding_Subtitle_6");
            strValue = fsm.FsmVariables.GetFsmString("t7");
            strValue.Value = SystemTips.GetTipsContent("Wedding_Subtitle_7");
            strValue = fsm.FsmVariables.GetFsmString("t8");
            strValue.Value = SystemTips.GetTipsContent("Wedding_Subtitle_8");
            strValue = fsm.FsmVariables.GetFsmString("t9");
            strValue.Value = SystemTips.GetTipsContent("Wedding_Subtitle_9");
        }
    }
    /// <summary>
    /// The effect entry is chosen by MyWeddingRoomData.m_nBlessValue. If none matches, or no asset
    /// is found after loading, no effect is created and Update stays idle.
    /// </summary>
    IEnumerator LoadWeddingSceneEffect()
    {
        CWeddingSceneEffectInfo info = EffectInfoMgr.GetWeddingSceneEffectInfoByBlessValue(MyWeddingRoomData.m_nBlessValue);
        if (info != null)
        {
            IEnumerator itor = EffectLoader.LoadEffectSync(info.m_EffectName);
            while (itor.MoveNext())
            {
                yield return null;
            }
            GameObject effectAsset = EffectLoader.GetEffectSource(info.m_EffectName);
            if (effectAsset != null)
            {
                GameObject m_WeddingEffect = (GameObject)GameObject.Instantiate(effectAsset);
                m_WeddingEffectTransform = m_WeddingEffect.transform;
                if (m_Scene != null)
                {
                    // Update follows the root bones held by the PlayerBone components on the stand
                    // points, not the stand points themselves.
                    m_groomTransform = m_Scene.StandGroomPlayer.GetComponent<PlayerBone>().m_RootBone;
                    m_brideTransform = m_Scene.StandBridePlayer.GetComponent<PlayerBone>().m_RootBone;
                }
                MyWeddingRoomData.m_WeddingEffect = m_WeddingEffect;
                Vector3 scale = Vector3.one;
                // Only direct children with at least one ParticleSystem anywhere beneath them get
                // the root scale; other children keep their own scale.
                scale = CommonFunc.GetRootScale(m_WeddingEffect);
                int childCount = m_WeddingEffect.transform.childCount;
                for (int i = 0; i < childCount; i++)
                {
                    Transform child = m_WeddingEffect.transform.GetChild(i);
                    if (child != null && child.GetComponentsInChildren<ParticleSystem>().Length > 0)
                    {
                        child.localScale = scale;
                    }
                }
                // Reset to zero here; Update then moves it to the couple's midpoint every frame.
                m_WeddingEffect.transform.localPosition = Vector3.zero;
                CommonFunc.SetLayer(m_WeddingEffect, GameLayer.Scene, true, GameLayer.NONE);
            }
        }
    }
}
