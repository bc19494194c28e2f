using System.Collections.Generic;
using System.Linq;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.TimeEgg;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Mall;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The views of the missing prefabs (StreamingAssets/views.txt) and the engine stand-in's rules for
    /// what a missing prefab, scene or clip holds, seen through the jobs that rest on them.
    /// </summary>
    [Collection("Engine")]
    public class ViewsTests : IClassFixture<WorldFixture>
    {
        private readonly WorldFixture m_World;

        public ViewsTests(WorldFixture world)
        {
            m_World = world;
            // An earlier test that failed halfway may have left the role elsewhere: this one starts in the world again.
            m_World.EnterAgainUnless(() => UIMgr.IsUIShowing(UIFlag.ui_world) || UIMgr.IsUIShowing(UIFlag.ui_mall));
        }

        /// <summary>
        /// The world's mall button opens the mall, whose goods pages (rows from views.txt) show one row
        /// per good that the server sends for the role's sex; a row's buy button puts its good in the
        /// cart, the cart shows one row per good, and paying takes the price from the role's gold and
        /// puts the item in the bag.
        /// </summary>
        [Fact]
        public void MallRowsGoToTheCartAndArePaidWithGold()
        {
            NetWriteBuffer w = new NetWriteBuffer();
            m_World.Server.MallGoodsWriter(null, w);
            GameMsg_S2C_AllMallGoodsInfo sent = new GameMsg_S2C_AllMallGoodsInfo();
            Assert.True(sent.Decode(w.ToArray()));

            UIMallControl mall = OpenMall();
            MallGoodsGrid grid = (MallGoodsGrid)Job.Field(mall, "m_MallGoodsGrid");
            List<uint> goods = sent.aGoodMap.Keys.Cast<uint>().Where(t => MallGenderFilter.IsCurrentSexGood(MallGoodsData.GetMallGoods(t).m_ItemInfo.m_SexNeed)).OrderBy(t => t).ToList();
            Assert.True(Job.RunUntil(() => Rows(grid).Count == goods.Count, 60));
            Assert.Equal(goods, Rows(grid).Select(r => r.GoodsData.m_nType).OrderBy(t => t));

            MallCartData.Clear();
            MallGood good = Rows(grid)[0].GoodsData;
            Job.Click(Rows(grid)[0], "OnClickBuy");
            Assert.True(MallCartData.ContainsKey(good.m_nType));
            Job.Click(mall, "OnClick_UICart");
            CartControl cart = Job.Shown<CartControl>(UIFlag.ui_mallcart);
            Assert.Single(cart.GetComponentsInChildren<CartUnit>());

            uint gold = CommonLogicData.MainPlayer.RoleAttr.Money;
            uint count = CommonLogic.GetAllItemTotalCount(good.m_nType);
            Job.Click(cart, "OnClickPay");
            Job.Click(Object.FindObjectOfType<TipsBoxControl>(), "OnClickYes");
            Assert.True(Job.RunUntil(() => CommonLogicData.MainPlayer.RoleAttr.Money == gold - good.m_nPrice));
            Assert.True(Job.RunUntil(() => CommonLogic.GetAllItemTotalCount(good.m_nType) > count));
            TipsBoxControl.HideAllTipsBox();
            UIMgr.CloseUI(cart);
        }

        /// <summary>
        /// A list drawn by UIDraggableGrid, which copies its row and fills it by SendMessage: a second
        /// role's friend request accepted from the message box, the friend screen's list shows a row
        /// with the friend's name.
        /// </summary>
        [Fact]
        public void FriendListShowsARowPerFriend()
        {
            string name = "v" + System.Environment.TickCount % 100000;
            using (SecondClient other = new SecondClient(name, name))
            {
                other.Send(new GameMsg_C2S_FriendApplication() { m_nRoleID = CommonLogicData.MainPlayerID, m_callTo = 1, m_callBy = 1 });
                Assert.True(Job.RunUntil(() => MsgBoxData.ListMsg.Exists(m => m.m_UIFlag == UIFlag.ui_friend_accept)));
                MsgBoxInfo entry = MsgBoxData.ListMsg.FindLast(m => m.m_UIFlag == UIFlag.ui_friend_accept);
                UIMgr.ShowUISync(entry.m_UIFlag, entry.m_WndData);
                Job.Click(Job.Shown<UIWnd>(UIFlag.ui_friend_accept), "OnClickAccept");
                Assert.True(Job.RunUntil(() => FriendData.IsInFriendList(other.Role.RoleID)));

                UIMgr.ShowUISync(UIFlag.ui_friend);
                FriendUI_Ctrl friends = Job.Shown<FriendUI_Ctrl>(UIFlag.ui_friend);
                Assert.Contains(friends.GetComponentsInChildren<FriendUI_Item>(), row => ((UILabel)Job.Field(row, "nameUILabel")).text == name);
                UIMgr.CloseUI(friends);
            }
        }

        /// <summary>
        /// A serialized list is never null: the handbook, opened from the mall's library button, releases
        /// its background textures (m_DynamicTextureList) on closing, and is gone, the mall showing.
        /// </summary>
        [Fact]
        public void HandbookClosesBackToTheMall()
        {
            UIMallControl mall = OpenMall();
            Job.Click(mall, "OnClickLibrary");
            HandbookUI_Ctrl handbook = Job.Shown<HandbookUI_Ctrl>(UIFlag.ui_handbook);
            Job.Click(handbook, "OnClickCloseBtn");
            Assert.True(Job.RunUntil(() => handbook == null, 30));
            Assert.True(UIMgr.IsUIShowing(UIFlag.ui_mall));
        }

        /// <summary>
        /// Placeholder references do not run out where the code follows them: every list grid of the dance
        /// group window, however deep, has its drag panel and row.
        /// </summary>
        [Fact]
        public void DeepListsOfTheDanceGroupWindowHaveTheirPanel()
        {
            System.Collections.IEnumerator load = UIMgr.PrepareUIAsync(UIFlag.ui_mydancegroup);
            while (load.MoveNext())
            {
            }
            UIDraggableGrid[] grids = UIMgr.GetUIWnd(UIFlag.ui_mydancegroup).GetComponentsInChildren<UIDraggableGrid>(true);
            Assert.NotEmpty(grids);
            Assert.All(grids, g => Assert.NotNull((Object)Job.Field(g, "m_DragPanel")));
        }

        /// <summary>
        /// A window whose class names no flag is the one its prefab holds: the world's time egg button opens
        /// the time egg state window, and its close button (which hides its own UIID) hides it.
        /// </summary>
        [Fact]
        public void TimeEggStateOpensAndClosesByItsFlag()
        {
            UIMgr.ShowUISync(UIFlag.ui_timeeggstate, TimeEggData.TimeEggLocation.World);
            TimeEggState_Ctrl state = Job.Shown<TimeEggState_Ctrl>(UIFlag.ui_timeeggstate);
            Job.Click(state, "OnClickBtnClose");
            Assert.False(UIMgr.IsUIShowing(UIFlag.ui_timeeggstate));
        }

        private static UIMallControl OpenMall()
        {
            if (!UIMgr.IsUIShowing(UIFlag.ui_mall))
            {
                Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnShopClick");
            }
            return Job.Shown<UIMallControl>(UIFlag.ui_mall);
        }

        private static List<MallGoodsItem> Rows(MallGoodsGrid grid)
        {
            return grid.GetComponentsInChildren<MallGoodsItem>().Where(r => r.GoodsData != null).ToList();
        }
    }
}

namespace Game.Tests
{
    /// <summary>
    /// A missing scene's scripts are placeholders as a missing prefab's are (a login of its own: the test
    /// leaves the world).
    /// </summary>
    [Collection("Engine")]
    public class ViewsSceneTests : IClassFixture<WorldFixture>
    {
        public ViewsSceneTests(WorldFixture world)
        {
        }

        /// <summary>
        /// The world's amusement park button, a new room from the hall's create dialog: the amusement room's
        /// scene (not in the repository) has its stand points, and the main player stands at the first.
        /// </summary>
        [Fact]
        public void NewAmusementRoomPlacesThePlayerAtTheScenesSpawnPoint()
        {
            Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnAmusementClick");
            AmusementHall_Control hall = Job.Shown<AmusementHall_Control>(UIFlag.ui_amusementhall);
            Job.Click(hall, "OnClickCreateBtn");
            AmusementHall_Create create = (AmusementHall_Create)Job.Field(hall, "m_RoomCreate");
            ((UIInput)Job.Field(create, "m_RoomName")).text = "Views";
            // The scene type the room type list's first row picks.
            int sceneId = PrideLor.Client.Data.StaticData.AmusementMgr.GetAllAmusementSceneList().Find(s => !s.m_bCrossLine).m_SceneID;
            typeof(AmusementHall_Create).GetField("m_SceneID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(create, sceneId);
            Job.Click(create, "OnClickConfirmBtn");
            Job.Shown<UIWnd>(UIFlag.ui_amusementroom, 900);
            AmusementScene scene = Object.FindObjectOfType<AmusementScene>();
            Transform spawn = ((Transform[])Job.Field(scene, "m_NewPlayerPos"))[0];
            Assert.Equal(spawn.position, CommonLogicData.MainPlayer.cachedTransform.position);
        }
    }
}
