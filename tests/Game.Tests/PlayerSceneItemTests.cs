/*
 * Tests client item and scene logic without a server. It covers PlayerItem's cloth slots, item
 * creation from the item table read out of the repository's StreamingAssets, and SceneSwitchMgr
 * running a SceneSwitchBase's coroutine steps. In the scene test, EngineLoop frames are advanced
 * by hand and the loop is reset both before and after.
 */
using System;
using System.Collections;
using System.IO;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network.Item;
using UnityEngine;
using Xunit;

public class PlayerSceneItemTests
{
    /// <summary>
    /// Builds an item from a bare CItemInfo whose three type bytes give the equip class, the cloth
    /// kind and the slot. The cast throws if CreateItem returns anything other than a CEquipItem.
    /// </summary>
    private static CEquipItem Cloth(uint id, ItemCloth_Type slot)
    {
        CItemInfo info = new CItemInfo();
        info.m_nType = id;
        info.m_anType = new byte[] { CItemInfo.Class_Equip, CItemInfo.Equip_Cloth, (byte)slot };
        return (CEquipItem)CItemBase.CreateItem(info);
    }

    [Fact]
    public void EquippingAClothTakesOffWhatTheSlotHeld()
    {
        PlayerItem items = new PlayerItem();
        CEquipItem oldTop = Cloth(101, ItemCloth_Type.ItemCloth_Type_Body);
        CEquipItem newTop = Cloth(102, ItemCloth_Type.ItemCloth_Type_Body);
        // The old top sits at bag position 0 and the new top at position 1.
        items.SetItem(Item_Column.ItemBagColumn_ClothCapsule, 0, oldTop);
        items.SetItem(Item_Column.ItemBagColumn_ClothCapsule, 1, newTop);

        // Equipping into an empty slot returns null.
        Assert.Null(items.EquipCloth(oldTop));
        Assert.Same(oldTop, items.GetCurrentEquip(ItemCloth_Type.ItemCloth_Type_Body));

        // Equipping into an occupied slot returns the piece that was taken off.
        Assert.Same(oldTop, items.EquipCloth(newTop));
        Assert.Same(newTop, items.GetCurrentEquip(ItemCloth_Type.ItemCloth_Type_Body));
        Assert.True(newTop.IsEquiped);
        Assert.False(oldTop.IsEquiped);
        // The removed top takes bag position 1, where the newly equipped one came from.
        Assert.Same(oldTop, items.GetItemByPos(Item_Column.ItemBagColumn_ClothCapsule, 1));
        Assert.Null(items.GetCurrentEquip(ItemCloth_Type.ItemCloth_Type_Leg));
    }

    [Fact]
    public void ItemKindAndColumnComeFromTheItemTable()
    {
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        // Walks up from the test binary folder to the directory that holds Game.sln, under which
        // StreamingAssets is expected.
        while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Game.sln")))
        {
            dir = dir.Parent;
        }
        CItemInfoDataLoader loader = new CItemInfoDataLoader();
        loader.LoadDataFromBuffer(File.ReadAllBytes(Path.Combine(dir.FullName, "StreamingAssets", "StaticData", "item.bytes")));

        // Relies on item.bytes holding 10801 as a body cloth and 20001 as a badge, with no entry
        // for 99999, for which CreateItem gives null.
        CItemBase top = CItemBase.CreateItem(10801);
        Assert.IsType<CEquipItem>(top);
        Assert.True(top.IsCloth());
        Assert.Equal((int)ItemCloth_Type.ItemCloth_Type_Body, ((CEquipItem)top).GetClothPos());
        Assert.Equal((ushort)Item_Column.ItemBagColumn_ClothCapsule, new PlayerItem().GetItemColumn(10801));

        CItemBase badge = CItemBase.CreateItem(20001);
        Assert.True(badge.IsBadge());
        Assert.Equal((ushort)Item_Column.ItemBagColumn_Badge, new PlayerItem().GetItemColumn(20001));
        Assert.Null(CItemBase.CreateItem(99999));
    }

    private class RecordingSwitch : SceneSwitchBase
    {
        /// <summary>
        /// Each override appends its own name, so the final string records the order in which the
        /// manager ran the steps.
        /// </summary>
        public string Steps = string.Empty;
        public string SceneAtFinish;

        public override string SceneName
        {
            get { return "test_scene"; }
        }

        public override IEnumerator PrepareSwitch() { Steps += "Prepare,"; yield return null; }
        public override IEnumerator BeginSwitch() { Steps += "Begin,"; yield return null; }
        public override IEnumerator LoadSceneAnimation() { Steps += "Animation,"; yield return null; }
        public override IEnumerator CreateScenePlayer() { Steps += "Player,"; yield return null; }
        public override IEnumerator PrepareUIAndData() { Steps += "UI,"; yield return null; }

        public override IEnumerator FinishSwitch()
        {
            Steps += "Finish";
            // Captured inside the last step to show the target scene is already current by then.
            SceneAtFinish = CSceneBehaviour.Current != null ? CSceneBehaviour.Current.name : null;
            yield return null;
        }
    }

    [Fact]
    public void SceneSwitchRunsItsStepsInOrderAndEndsInTheTargetScene()
    {
        EngineLoop.Reset();
        RecordingSwitch sw = new RecordingSwitch();
        SceneSwitchMgr.TrySwitch(sw);
        // Capped at 100 frames so that a switch that never ends fails the next assert instead of
        // hanging the test.
        for (int i = 0; i < 100 && SceneSwitchMgr.IsSwitching; i++)
        {
            EngineLoop.RunFrame();
        }
        Assert.False(SceneSwitchMgr.IsSwitching);
        Assert.Equal("Prepare,Begin,Animation,Player,UI,Finish", sw.Steps);
        Assert.Equal("test_scene", sw.SceneAtFinish);
        Assert.Equal("test_scene", Application.loadedLevelName);
        EngineLoop.Reset();
    }
}
