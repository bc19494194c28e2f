using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Itembag;
using PrideLor.Client.Logic.PlayerBuff;
using PrideLor.Client.Network.Item;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The item bag, mall, special mall, recharge, month card and VIP jobs of a new role, from the
    /// start scene against the whole stand-in server, each step the handler a screen's button calls.
    /// </summary>
    [Collection("Engine")]
    public class ItemMallJobTests : IClassFixture<WorldFixture>
    {
        private readonly WorldFixture m_World;

        public ItemMallJobTests(WorldFixture world)
        {
            m_World = world;
        }

        private static TipsBoxControl Box
        {
            get { return UnityEngine.Object.FindObjectOfType<TipsBoxControl>(); }
        }

        /// <summary>
        /// The text of the tips box once it shows one that holds the text (the test fails when none).
        /// </summary>
        private static string TipShown(string part)
        {
            Assert.True(Job.RunUntil(() => Box != null && Box.gameObject.activeSelf && ((UILabel)Job.Field(Box, "m_TipsLabel")).text.Contains(part)),
                "no tip with " + part + (Box != null ? ", shown: " + ((UILabel)Job.Field(Box, "m_TipsLabel")).text : string.Empty));
            return ((UILabel)Job.Field(Box, "m_TipsLabel")).text;
        }

        private static void CloseBoxes()
        {
            TipsBoxControl.HideAllTipsBox();
        }

        private static ItemBagControl OpenBag()
        {
            UIMgr.ShowUISync(UIFlag.ui_itembag, UIFlag.ui_world, null, UIFlag.ui_world);
            return Job.Shown<ItemBagControl>(UIFlag.ui_itembag);
        }

        /// <summary>
        /// A row of the bag for the item, as its page builds it, clicked as its button does.
        /// </summary>
        private static void ClickBagItem(ItemBagControl bag, uint itemType)
        {
            CItemBase item = CommonLogicData.MainPlayer.RoleItem.GetItemByType(itemType);
            Assert.NotNull(item);
            ItemBag_Item row = EngineLoop.CreatePlaceholder("ItemBag_Item").AddComponent<ItemBag_Item>();
            row.InitBagItem(item, bag, 1, false);
            Job.Click(row, "OnClickItem");
        }

        [Fact]
        public void UsingADoubleExpCardGivesItsBuffToTheBuffList()
        {
            ItemBagControl bag = OpenBag();
            uint before = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(50005);
            ClickBagItem(bag, 50005);
            ItemBagMutipleUse use = (ItemBagMutipleUse)Job.Field(bag, "m_MutipleUse");
            Assert.True(use.gameObject.activeSelf);
            Job.Click(use, "OnConfirmClick");
            Job.Click(Box, "OnClickYes");
            TipShown("Mutiple Item Use Use Suc");
            CloseBoxes();
            Assert.Equal(before - 1, CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(50005));

            UIMgr.ShowUISync(UIFlag.ui_playerbuff);
            PlayerBuffUI_Ctrl buffs = Job.Shown<PlayerBuffUI_Ctrl>(UIFlag.ui_playerbuff);
            Assert.True(Job.RunUntil(() => PlayerBuffData.GetByType(BuffType.Exp).Count == 1));
            Assert.Equal(50005u, PlayerBuffData.GetByType(BuffType.Exp)[0].m_strItemType);
            Assert.False(((UILabel)Job.Field(buffs, "m_LabelTips")).gameObject.activeSelf);
            UIMgr.CloseUI(buffs);
            Job.Click(bag, "OnClickReturn");
            Job.Frames(10);
        }
    }
}
