/*
 * Loads the shipped binary tables from StreamingAssets/StaticData into the program-wide managers
 * on StaticData and CMusicInfoManager, then queries those managers by ID. Each lookup depends on a
 * load made earlier in the same test, since the managers are shared state rather than per-test
 * objects. It also checks that a truncated buffer fails the load without throwing, that the Json
 * parser handles nesting and escapes and rejects malformed text, and that the shipped
 * ServerList.json parses into server entries.
 */
using System;
using System.IO;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Json;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Network.Music;
using Xunit;

public class StaticDataTests
{
    /// <summary>
    /// Climbs from the test binary's folder through its parents until one holds Game.sln. If no
    /// parent has it, dir ends as null and Assert.NotNull fails the test before Path.Combine is
    /// reached.
    /// </summary>
    private static string DataFile(string relative)
    {
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Game.sln")))
        {
            dir = dir.Parent;
        }
        Assert.NotNull(dir);
        return Path.Combine(dir.FullName, "StreamingAssets", relative);
    }

    /// <summary>
    /// For example, "item" resolves to StreamingAssets/StaticData/item.bytes under the repository
    /// root.
    /// </summary>
    private static byte[] Table(string name)
    {
        return File.ReadAllBytes(DataFile(Path.Combine("StaticData", name + ".bytes")));
    }

    [Fact]
    public void ItemTableLoadsAndAnswersById()
    {
        CItemInfoDataLoader loader = new CItemInfoDataLoader();
        // The loader fills the shared StaticData.ItemDataMgr, and the GetByID calls below read
        // from that manager rather than from the loader.
        loader.LoadDataFromBuffer(Table("item"));
        Assert.True(loader.Succeeded);
        CItemInfo top = StaticData.ItemDataMgr.GetByID(10801);
        Assert.Equal("Sailor Top", top.m_strName);
        Assert.True(top.IsCloth());
        Assert.True(top.IsItemCloth_Type_Body());
        Assert.True(StaticData.ItemDataMgr.GetByID(20001).IsBadge());
        // An ID that is not in the table gives null instead of throwing.
        Assert.Null(StaticData.ItemDataMgr.GetByID(99999));
        // With a count of 3, the item's name is returned with " x3" appended.
        Assert.Equal("Gift Pack x3", StaticData.ItemDataMgr.GetItemNameAndCount(50001, 3, -1));
    }

    [Fact]
    public void ClientTablesLoadFromTheirShippedFilesAndAnswerById()
    {
        // LoadTable takes a table name and the manager's load delegate and reports success as a
        // bool. The vehicle table is read through LoadVehicleDataInfo rather than Load.
        Assert.True(ClientResourcesMgr.LoadTable("achieve", StaticData.AchieveInfoMgr.Load));
        Assert.True(ClientResourcesMgr.LoadTable("levelunlock", StaticData.ExpDataMgr.Load));
        Assert.True(ClientResourcesMgr.LoadTable("coupleintimacy", StaticData.CoupleIntiMgr.Load));
        Assert.True(ClientResourcesMgr.LoadTable("weddingroom", StaticData.WeddingRoomMgr.Load));
        Assert.True(ClientResourcesMgr.LoadTable("weddingring", StaticData.WeddingRingMgr.Load));
        Assert.True(ClientResourcesMgr.LoadTable("coupleanimation", StaticData.CoupleAnimationMgr.Load));
        Assert.True(ClientResourcesMgr.LoadTable("amusement", StaticData.AmusementMgr.Load));
        Assert.True(ClientResourcesMgr.LoadTable("dancegroup", StaticData.DanceGroupMgr.Load));
        Assert.True(ClientResourcesMgr.LoadTable("title", StaticData.TitleDataMgr.Load));
        Assert.True(ClientResourcesMgr.LoadTable("vehicle", StaticData.VehicleMgr.LoadVehicleDataInfo));
        Assert.True(ClientResourcesMgr.LoadTable("pose", StaticData.PoseMgr.Load));
        Assert.NotNull(StaticData.AchieveInfoMgr.GetByID(1));
        Assert.NotNull(StaticData.TitleDataMgr.GetTitleInfoByID(1));
        Assert.Null(StaticData.TitleDataMgr.GetTitleInfoByID(999));
        // A name with no shipped file returns false rather than throwing.
        Assert.False(ClientResourcesMgr.LoadTable("no_such_table", StaticData.AchieveInfoMgr.Load));
    }

    [Fact]
    public void MusicSceneModelAndNameTablesLoadAndAnswerById()
    {
        // StaticDataLoader wraps a manager's load delegate, and Succeeded reports what that
        // delegate returned for the buffer.
        StaticDataLoader music = new StaticDataLoader(CMusicInfoManager.MusicDataMgr.Load);
        music.LoadDataFromBuffer(Table("music"));
        Assert.True(music.Succeeded);
        Assert.Equal("Night Lights", CMusicInfoManager.MusicDataMgr.GetMusicByID(102).m_strMusicName);
        System.Collections.Generic.List<CMusicEX> stages = new System.Collections.Generic.List<CMusicEX>();
        // Fills the list passed by ref. With the arguments 1 and 2, the shipped music table yields
        // five entries.
        CMusicInfoManager.MusicDataMgr.GetMusicExList(1, 2, ref stages);
        Assert.Equal(5, stages.Count);

        StaticDataLoader scene = new StaticDataLoader(StaticData.SceneDataMgr.Load);
        scene.LoadDataFromBuffer(Table("scene"));
        Assert.True(scene.Succeeded);
        Assert.Equal("Beach Party", StaticData.SceneDataMgr.GetSceneByID(2).m_strSceneName);

        StaticDataLoader model = new StaticDataLoader(StaticData.ModelDataMgr.Load);
        model.LoadDataFromBuffer(Table("model"));
        Assert.True(model.Succeeded);
        Assert.Equal("Osu", StaticData.ModelDataMgr.GetModelByID(3).m_strModelName);

        StaticDataLoader names = new StaticDataLoader(StaticData.RoleNameMgr.Load);
        names.LoadDataFromBuffer(Table("rolename"));
        Assert.True(names.Succeeded);
        Assert.True(StaticData.RoleNameMgr.HasData);
    }

    [Fact]
    public void TruncatedBufferFailsTheLoadWithoutThrowing()
    {
        // Copying all but the last 5 bytes cuts the final record short. Fresh CSceneInfoManager
        // instances are used here so the shared StaticData.SceneDataMgr keeps its full data.
        byte[] full = Table("scene");
        byte[] cut = new byte[full.Length - 5];
        Array.Copy(full, cut, cut.Length);

        XQFileStream stream = new XQFileStream();
        stream.Open(cut);
        // On a short read, the manager returns false and the stream records IsFailed instead of
        // throwing.
        Assert.False(new PrideLor.Client.Data.Scene.CSceneInfoManager().Load(stream));
        Assert.True(stream.IsFailed);

        StaticDataLoader loader = new StaticDataLoader(new PrideLor.Client.Data.Scene.CSceneInfoManager().Load);
        loader.LoadDataFromBuffer(cut);
        Assert.False(loader.Succeeded);
    }

    [Fact]
    public void JsonParsesObjectsArraysNumbersAndStrings()
    {
        // The input covers an escaped quote inside a string and an array nested inside an array.
        JsonNode_Object root = Json.Parse("{\"name\":\"a\\\"b\",\"n\":42,\"list\":[1,[2,3],\"x\"]}") as JsonNode_Object;
        Assert.NotNull(root);
        Assert.Equal("a\"b", (string)(root["name"] as JsonNode_ValueString));
        Assert.Equal(42, (int)(root["n"] as JsonNode_ValueNumber));
        JsonNode_Array list = root["list"] as JsonNode_Array;
        Assert.Equal(3, list.Count);
        Assert.Equal(3, (int)((list[1] as JsonNode_Array)[1] as JsonNode_ValueNumber));
        Assert.False(root.ContainsKey("missing"));

        // An unterminated object, an empty array element and empty input each give null rather
        // than an exception.
        Assert.Null(Json.Parse("{\"a\":1"));
        Assert.Null(Json.Parse("[1,,2]"));
        Assert.Null(Json.Parse(""));
    }

    [Fact]
    public void ShippedServerListPointsAtTheLocalServer()
    {
        CParserServerInfo info = new CParserServerInfo();
        // Parse takes the root object of ServerList.json, and GetServerInfoById(1) returns its
        // first configured server.
        info.Parse(Json.Parse(File.ReadAllText(DataFile("ServerList.json"))) as JsonNode_Object);
        CParserServerInfo.ServerInfo server = info.GetServerInfoById(1);
        Assert.Equal("127.0.0.1", server.m_ServerIp);
        Assert.Equal(7750, server.m_ServerPort);
    }
}
