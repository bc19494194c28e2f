using System.Collections.Generic;
using System.Linq;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network;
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
        }

        /// <summary>
        /// The world's mall button opens the mall, whose goods pages (rows from views.txt) show one row
        /// per good that the server sends.
        /// </summary>
        [Fact]
        public void MallShowsOneRowPerGoodOfTheServer()
        {
            NetWriteBuffer w = new NetWriteBuffer();
            m_World.Server.MallGoodsWriter(null, w);
            GameMsg_S2C_AllMallGoodsInfo sent = new GameMsg_S2C_AllMallGoodsInfo();
            Assert.True(sent.Decode(w.ToArray()));

            Object.FindObjectOfType<WorldScene>().gameObject.SendMessage("OnShopClick");
            UIMallControl mall = Job.Shown<UIMallControl>(UIFlag.ui_mall);
            MallGoodsGrid grid = (MallGoodsGrid)Job.Field(mall, "m_MallGoodsGrid");
            // The mall shows the goods for the role's sex.
            List<uint> goods = sent.aGoodMap.Keys.Cast<uint>().Where(t => MallGenderFilter.IsCurrentSexGood(MallGoodsData.GetMallGoods(t).m_ItemInfo.m_SexNeed)).OrderBy(t => t).ToList();
            Assert.True(Job.RunUntil(() => Rows(grid).Count == goods.Count, 60));
            Assert.Equal(goods, Rows(grid).Select(r => r.GoodsData.m_nType).OrderBy(t => t));
        }

        private static List<MallGoodsItem> Rows(MallGoodsGrid grid)
        {
            return grid.GetComponentsInChildren<MallGoodsItem>().Where(r => r.GoodsData != null).ToList();
        }
    }
}
