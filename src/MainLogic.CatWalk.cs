using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network.DanceGroup;
using BattlePlayerInfo = PrideLor.Client.Logic.CatWalk.CatWalkBattlePlayerInfo;
using NetBattlePlayerInfo = PrideLor.Client.Network.CatWalk.CatWalkBattlePlayerInfo;

/// <summary>
/// The catwalk stage (T show): entering it, its stages and sign-up, its rewards and rankings, and
/// the PK fights. The answers are kept in CatWalkData, CatWalkRewardData, CatWalkRankData and
/// CatWalkBattleData, which the catwalk windows read; the scene switches start here.
/// </summary>
public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// The catwalk stage's countdown runs every frame; at a stage's end it asks for the next.
    /// </summary>
    void Update()
    {
        CatWalkData.UpdateCatWalk();
    }

    /// <summary>
    /// The own dance group, asked for by a catwalk entry (click place 3): with a back stage room
    /// held (given, or left for a PK: SwitchToCatWalkAmusement), its scene opens; otherwise the
    /// catwalk stage is entered.
    /// </summary>
    private void OnCatWalkDanceGroupInfo(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupInfo res = msg as GameMsg_S2C_DanceGroupInfo;
        if (res != null && res.m_ClickPlace == (ushort)EnumDanceGroupIconClickPlace.Amusement)
        {
            if (AmusementData.m_isCatWalk)
            {
                SceneSwitchMgr.TrySwitch(new AmusementRoomSceneSwitch());
            }
            else
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_TShow_Enter());
            }
        }
    }

    /// <summary>
    /// The catwalk season, period and stage are kept, then the catwalk main scene opens.
    /// </summary>
    private void OnCatWalkEnter(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_EnterRes res = msg as GameMsg_S2C_TShow_EnterRes;
        if (res != null)
        {
            CatWalkData.IsFighting = res.m_isFighting;
            CatWalkData.InitCatWalkInfo(res.m_nNextStageTime, res.m_nNow, res.m_nSeasonID, res.m_nPeriod,
                CatWalkData.ChangeServerStageToClientStage(res.m_eStage, res.m_isFighting), res.m_strTitle,
                res.m_nClothAttrType, res.m_nSignUpResA, res.m_nSignUpResB, res.m_nSignUpResC, res.m_isAlreadySignUp);
            CatWalkRewardData.SetNoReceiveRewardCount(res.m_nNoReceiveRewardCount);
            SceneSwitchMgr.TrySwitch(new CatWalkMainSceneSwitch());
        }
    }

    private void OnCatWalkGetStageInfoRes(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_GetStageInfoRes res = msg as GameMsg_S2C_TShow_GetStageInfoRes;
        if (res != null)
        {
            CatWalkData.UpdateCatWalkStage(CatWalkData.ChangeServerStageToClientStage(res.m_eStage, CatWalkData.IsFighting),
                res.m_nNextStageTime, res.m_nNow);
        }
    }

    /// <summary>
    /// The rewards of the current period replace the kept ones, and so does their unreceived count.
    /// </summary>
    private void OnCatWalkPeriodReward(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_RequestPeriodRewardRes res = msg as GameMsg_S2C_TShow_RequestPeriodRewardRes;
        if (res != null)
        {
            CatWalkRewardData.SetNoReceiveRewardCount(0);
            CatWalkRewardData.SetRewardList(res.m_listRewards);
        }
    }

    private void OnCatWalkSeasonReward(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_RequestSeasonRewardRes res = msg as GameMsg_S2C_TShow_RequestSeasonRewardRes;
        if (res != null)
        {
            CatWalkRewardData.SetSeasonRewardList(res.m_listRewards);
        }
    }

    private void OnCatWalkGetRewardRes(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_GetRewardRes res = msg as GameMsg_S2C_TShow_GetRewardRes;
        if (res == null)
        {
            return;
        }
        if (res.m_eResult == ETShowGetRewardRes.ETShowGetRewardRes_Success)
        {
            CatWalkRewardData.SetRewardHasFinish(res.m_strLogID);
            if (CatWalkRewardData.RewardCount > 0)
            {
                CatWalkRewardData.SetNoReceiveRewardCount((short)(CatWalkRewardData.RewardCount - 1));
            }
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("CatWalkReward_Error_" + ((byte)res.m_eResult).ToString()));
        }
    }

    private void OnCatWalkSignUp(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_SignUpRes res = msg as GameMsg_S2C_TShow_SignUpRes;
        if (res == null)
        {
            return;
        }
        if (res.m_eResult == ETShowSignUpRes.ETShowSignUpRes_Success || res.m_eResult == ETShowSignUpRes.ETShowSignUpRes_SignedUp)
        {
            CatWalkData.HasSignUp = true;
        }
        if (res.m_eResult != ETShowSignUpRes.ETShowSignUpRes_Success)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("CatWalkSignUp_Error_" + ((byte)res.m_eResult).ToString()));
        }
    }

    /// <summary>
    /// The main player's dance group was signed up (by its leader).
    /// </summary>
    private void OnCatWalkCallSignedUp(GameMsgBase msg)
    {
        if (msg as GameMsg_S2C_TShow_SignedUp != null)
        {
            CatWalkData.HasSignUp = true;
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("CatWalkMain_SignedUp"));
        }
    }

    private void OnCatWalkSignUpReminder(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_SignUpReminder res = msg as GameMsg_S2C_TShow_SignUpReminder;
        if (res != null && !string.IsNullOrEmpty(res.m_strReminder))
        {
            TipsBoxMgr.ShowOKTipsBox(res.m_strReminder);
        }
    }

    /// <summary>
    /// The ranking of the dance group's members opens in the catwalk amusement rank window.
    /// </summary>
    private void OnCatWalkDanceGroupMemberRank(GameMsgBase msg)
    {
        GameMSG_S2C_TShow_GetTopListRes res = msg as GameMSG_S2C_TShow_GetTopListRes;
        if (res != null)
        {
            UIMgr.ShowUISync(UIFlag.ui_catwalkamuserank, res);
        }
    }

    /// <summary>
    /// The server calls the main player into the backroom: the player goes in.
    /// </summary>
    private void OnCatWalkNotifyEnterBackroom(GameMsgBase msg)
    {
        if (msg as GameMsg_S2C_TShow_NotifyEnterBackroom != null)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_TShow_EnterBackroom());
        }
    }

    /// <summary>
    /// A PK fight of the main player's group starts: its groups, scores and like limits are kept,
    /// then the PK scene opens.
    /// </summary>
    private void OnCatWalkStartFighting(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_StartFighting res = msg as GameMsg_S2C_TShow_StartFighting;
        if (res != null)
        {
            CatWalkData.IsFighting = true;
            CatWalkBattleData.InitCatWalkRuntimePK(res.m_nDanceGroupA, res.m_strDanceGroupNameA, res.m_nGroupABadge, res.m_nGroupAWinCount,
                res.m_nDanceGroupB, res.m_strDanceGroupNameB, res.m_nGroupBBadge, res.m_nGroupBWinCount,
                res.m_nBaseScore, res.m_nClickScore, res.m_nLikedScore, res.m_nComboScore, res.m_nLikedClickCD, res.m_nLikedMessageCD,
                res.m_nLikedCount, res.m_nMaxLikeNum, res.m_nLastLikeTime, res.m_nLastCalledTime, res.m_nMyRound);
            SceneSwitchMgr.TrySwitch(new CatWalkSceneSwitch());
        }
    }

    private void OnCatWalkEndFighting(GameMsgBase msg)
    {
        if (msg as GameMsg_S2C_TShow_EndFighting != null)
        {
            CatWalkData.IsFighting = false;
        }
    }

    /// <summary>
    /// The round being fought: its two players (their panels start from the base score) and the
    /// players still online.
    /// </summary>
    private void OnCatWalkRequestFightDataRes(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_RequestFightDataRes res = msg as GameMsg_S2C_TShow_RequestFightDataRes;
        if (res != null && res.m_PlayerInfoA != null && res.m_PlayerInfoB != null)
        {
            CatWalkBattleData.InitRoundInfo(res.m_nCurrentRound, ToBattlePlayerInfo(res.m_PlayerInfoA), ToBattlePlayerInfo(res.m_PlayerInfoB));
            if (res.m_listOnlineRole != null)
            {
                CatWalkBattleData.InitPlayerList(res.m_listOnlineRole);
            }
        }
    }

    private static BattlePlayerInfo ToBattlePlayerInfo(NetBattlePlayerInfo info)
    {
        BattlePlayerInfo player = new BattlePlayerInfo();
        player.m_nRoleID = info.m_nRoleID;
        player.m_isBoy = info.m_isBoy;
        player.m_strName = info.m_strName;
        player.m_ClothGroup = info.m_ClothGroup;
        player.m_dicGeneData = info.m_dicGeneData;
        player.m_nCurScore = info.m_nCurScore;
        return player;
    }

    private void OnCatWalkNotifyLoading(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_NotifyLoading res = msg as GameMsg_S2C_TShow_NotifyLoading;
        if (res != null)
        {
            CatWalkBattleData.SetPlayerProgress(res.m_nRoleID, res.m_nLoadingPercent);
        }
    }

    private void OnCatWalkLoadingTimeout(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_LoadingTimeout res = msg as GameMsg_S2C_TShow_LoadingTimeout;
        if (res != null)
        {
            CatWalkBattleData.RemovePlayerProgress(res.m_nRoleID);
        }
    }

    /// <summary>
    /// A player's clicks of the round: the player's score is the base score raised by the outfit,
    /// plus the click score for each hit beat, the combo score for each combo and the likes got.
    /// The PK window redraws the player's panel from it.
    /// </summary>
    private void OnCatWalkNotifyFightScore(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_NotifyRoleScore res = msg as GameMsg_S2C_TShow_NotifyRoleScore;
        if (res == null)
        {
            return;
        }
        BattlePlayerInfo player = GetFightingPlayer(res.m_nRoleID);
        if (player != null)
        {
            int hits = 0;
            if (res.m_listRound != null)
            {
                for (int i = 0; i < res.m_listRound.Count; ++i)
                {
                    if (res.m_listRound[i] != 0)
                    {
                        ++hits;
                    }
                }
            }
            float percent = (player.m_ClothGroup != null) ? 1 + player.m_ClothGroup.m_nPercentScore / 10000f : 1f;
            player.m_nCurScore = CatWalkBattleData.BaseScore * percent + (float)CatWalkBattleData.ClickScore * hits
                + (float)CatWalkBattleData.ComboScore * res.m_nTimes + player.m_nTotalAdditional;
        }
    }

    /// <summary>
    /// The player of the current round with this role, or null.
    /// </summary>
    private static BattlePlayerInfo GetFightingPlayer(uint roleID)
    {
        if (roleID == CatWalkBattleData.LeftPlayerID)
        {
            return CatWalkBattleData.LeftPlayerInfo;
        }
        if (roleID == CatWalkBattleData.RightPlayerID)
        {
            return CatWalkBattleData.RightPlayerInfo;
        }
        return null;
    }

    /// <summary>
    /// One page of the dance group ranking; each entry is kept under its rank.
    /// </summary>
    private void OnCatWalkGetRankInfos(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_GetRankListRes res = msg as GameMsg_S2C_TShow_GetRankListRes;
        if (res != null)
        {
            CatWalkRankData.SelfGroupRank = res.m_nMyRank;
            CatWalkRankData.MaxRankCount = res.m_nTotalCount;
            if (res.m_listGroupInfo != null)
            {
                for (int i = 0; i < res.m_listGroupInfo.Count; ++i)
                {
                    CatWalkRankData.AttachRankInfo(res.m_listGroupInfo[i].m_nRank, res.m_listGroupInfo[i]);
                }
            }
        }
    }

    private void OnCatWalkBattleRoundScore(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_NotifyRoundScore res = msg as GameMsg_S2C_TShow_NotifyRoundScore;
        if (res != null)
        {
            CatWalkBattleData.SetWinGroupID(res.m_nWinGroupID);
        }
    }

    /// <summary>
    /// The whole PK is over: the stage is no longer fighting.
    /// </summary>
    private void OnCatWalkBattleEndResult(GameMsgBase msg)
    {
        if (msg as GameMsg_S2C_TShow_NotifyFightEndResult != null)
        {
            CatWalkData.IsFighting = false;
        }
    }

    /// <summary>
    /// A player of the round was liked: the like score is added to the player's score.
    /// </summary>
    private void OnCatWalkLikedResult(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_NotifyLike res = msg as GameMsg_S2C_TShow_NotifyLike;
        if (res != null)
        {
            BattlePlayerInfo player = GetFightingPlayer(res.m_nLikedRoleID);
            if (player != null)
            {
                player.m_nTotalAdditional += (int)CatWalkBattleData.LikedScore;
                player.m_nCurScore += CatWalkBattleData.LikedScore;
            }
        }
    }

    /// <summary>
    /// The photo of the fight's best players: the photo scene opens with its window.
    /// </summary>
    private void OnCatWalkPhotoScene(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_GetPhotoInfoRes res = msg as GameMsg_S2C_TShow_GetPhotoInfoRes;
        if (res != null)
        {
            SceneSwitchMgr.TrySwitch(new CatWalkPhotoSwitch(res));
        }
    }
}
