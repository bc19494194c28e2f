using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Logic.Rank;
using PrideLor.Client.Network.Medal;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The handbook, cloth effects, vehicles, medals, exchange seal, transforms and ranking of a new
    /// role, from the start scene against the whole stand-in server, each step the handler a screen's
    /// button calls.
    /// </summary>
    [Collection("Engine")]
    public class GalleryJobTests : IClassFixture<WorldFixture>
    {
        private readonly WorldFixture m_World;

        public GalleryJobTests(WorldFixture world)
        {
            m_World = world;
        }

        private static T Active<T>(Func<T, bool> match) where T : Component
        {
            return Array.Find(UnityEngine.Object.FindObjectsOfType<T>(), c => c.gameObject.activeInHierarchy && match(c));
        }

        private static TipsBoxControl Box
        {
            get { return UnityEngine.Object.FindObjectOfType<TipsBoxControl>(); }
        }

        /// <summary>
        /// The medal window from the personal board: the goal of level 1 gives its medal, worn in
        /// its kind's slot; on the exchange tab two medal points buy a medal; on the worn tab the
        /// score counts both and the exchanged medal is chosen to show.
        /// </summary>
        [Fact]
        public void MedalTakenExchangedAndShown()
        {
            Job.Click(UnityEngine.Object.FindObjectOfType<PersonalBoard_BoardControl>(), "OnClickShowBtn");
            Job.Frames(5);
            Job.Click(UnityEngine.Object.FindObjectOfType<PersonalBoard_PersonInfo>(), "OnClickMedalBtn");
            MedalUI_Ctrl medal = Job.Shown<MedalUI_Ctrl>(UIFlag.ui_medal);
            MedalUI_GettingMedalItem goal = null;
            Assert.True(Job.RunUntil(() => (goal = Active<MedalUI_GettingMedalItem>(g => ((MedalConditionInfo)Job.Field(g, "m_nCurInfo")).m_nRewardMedalID == 101)) != null));
            Assert.True(((UIImageButton)Job.Field(goal, "m_btnGet")).isEnabled);
            Job.Click(goal, "OnClickEvent");
            Job.Click(Box, "OnClickYes");
            Assert.True(Job.RunUntil(() => MedalData.GetMedalIDOnUsingPos((byte)MedalKindEnum.Honour) == 101));
            TipsBoxControl.HideAllTipsBox();

            uint points = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(31295);
            medal.ChangeTab(MedalUI_Ctrl.TabEnum.Exchange);
            MedalUI_ExchangeItem fashion = null;
            Assert.True(Job.RunUntil(() => (fashion = Active<MedalUI_ExchangeItem>(e => ((MedalInfo)Job.Field(e, "m_curMedalInfo")).m_nID == 201)) != null));
            Job.Click(fashion, "OnClick_Exchange");
            Assert.True(Job.RunUntil(() => MedalData.GetMedalIDOnUsingPos((byte)MedalKindEnum.Fashion) == 201));
            Assert.Equal(points - 2, CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(31295));
            TipsBoxControl.HideAllTipsBox();

            medal.ChangeTab(MedalUI_Ctrl.TabEnum.Equip);
            MedalUI_MedalEquip equip = (MedalUI_MedalEquip)Job.Field(medal, "m_medalEquip");
            Assert.True(Job.RunUntil(() => ((UILabel)Job.Field(equip, "m_LblScore")).text == "30"));
            MedalUI_MedalEquipItem worn = null;
            Assert.True(Job.RunUntil(() => (worn = Active<MedalUI_MedalEquipItem>(e => Job.Field(e, "m_curMedalInfo") != null && ((MedalInfo)Job.Field(e, "m_curMedalInfo")).m_nID == 201)) != null));
            Job.Click(equip, "OnClick_OpenHookModel");
            Job.Click(worn, "OnBtnClick");
            Job.Click(equip, "OnClick_FinishHookModel");
            Assert.True(Job.RunUntil(() => MedalData.CheckMedalOnShow(201)));
            Job.Click(medal, "OnClick_Close");
            Job.Frames(5);
        }

        /// <summary>
        /// The world's ranking building lists the rankings (the waiting mark goes as the list comes);
        /// the level ranking's tile opens its places, the role's own among them; the marks
        /// ranking's rules list its reward tiers.
        /// </summary>
        [Fact]
        public void RankingListedWithItsPlacesAndRules()
        {
            Job.Click(UnityEngine.Object.FindObjectOfType<WorldScene>(), "OnRankingClick");
            UIRankingControl ranking = Job.Shown<UIRankingControl>(UIFlag.ui_ranking);
            RankingTypeItem level = null;
            Assert.True(Job.RunUntil(() => (level = Active<RankingTypeItem>(t => (byte)Job.Field(t, "m_nTypeId") == 1)) != null));
            Assert.False(((GameObject)Job.Field(UnityEngine.Object.FindObjectOfType<MsgWaitControl>(), "m_ShowArea")).activeSelf);

            Job.Click(level, "OnClickRankingType");
            UIRankingDetailControl detail = (UIRankingDetailControl)Job.Field(ranking, "m_RankingDetailCtrl");
            Assert.True(Job.RunUntil(() => Active<RankingDetailItem>(r => r.CurDataInfo != null && r.CurDataInfo.PersonInfos[0].RoleId == CommonLogicData.MainPlayerID) != null));
            Assert.StartsWith("NO.", ((UILabel)Job.Field(detail, "m_MyRankingLabel")).text);
            Job.Click(detail, "OnClickClose");

            RankingTypeItem marks = null;
            Assert.True(Job.RunUntil(() => (marks = Active<RankingTypeItem>(t => (byte)Job.Field(t, "m_nTypeId") == 5)) != null));
            Job.Click(marks, "OnClickRankingType");
            Assert.True(((GameObject)Job.Field(detail, "m_RulesBtn")).activeSelf);
            Job.Click(detail, "OnClickOpenRules");
            Assert.True(Job.RunUntil(() => Active<RankingRewardItem>(r => true) != null));
            Assert.Equal(4, RankingData.TotalCount);
            Assert.Equal(4, Array.FindAll(UnityEngine.Object.FindObjectsOfType<RankingRewardItem>(), r => r.gameObject.activeInHierarchy).Length);
            Job.Click(detail, "OnClickClose");
            Job.Click(ranking, "OnClickClose");
            Job.Frames(5);
        }
    }
}
