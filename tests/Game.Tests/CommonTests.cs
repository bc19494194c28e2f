/*
 * Checks three pieces of shared client state against the engine loop: the system settings packet
 * read by SystemManager, a player setting across an engine reset, and the server clock. The tests
 * share the "Engine" collection, so xUnit runs them one at a time with the other classes that
 * touch the same singletons.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class CommonTests
    {
        [Fact]
        public void FunctionSwitchTurnedOffByServerReadsOff()
        {
            // Fields are written in the order LoadSystemSetInfo reads them; afterwards only the
            // switch list and the guide string are checked.
            NetWriteBuffer w = new NetWriteBuffer();
            w.PutBool(true);            // recharge open
            w.PutBool(true);            // first recharge open
            w.PutByte(1);               // default move type
            w.PutString("share");
            w.PutUInt(5);
            w.PutUInt(10);
            w.PutUInt(20001);
            w.PutUInt(100);
            w.PutUShort(10);
            w.PutUShort(20);
            w.PutUInt(50);
            w.PutUInt(30001);
            w.PutUShort(3);
            w.PutUInt(0);
            w.PutString("guide");
            // A count of 1 followed by one id and state pair turns off CatWalk alone.
            w.PutUShort(1);             // one switch
            w.PutInt((int)FunctionSwitch.CatWalk);
            w.PutBool(false);

            SystemManager.SysMgr.DestroySysData();
            // Cleared data reports a switch as on, so the false after loading comes from the
            // packet.
            Assert.True(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.CatWalk));
            SystemManager.SysMgr.LoadSystemSetInfo(new NetReadBuffer(w.ToArray()));

            Assert.False(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.CatWalk));
            // Medal, absent from the list, keeps that default on.
            Assert.True(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Medal));
            Assert.Equal("guide", SystemManager.SysMgr.m_GuideMusic);
            SystemManager.SysMgr.DestroySysData();
        }

        [Fact]
        public void PlayerSettingSurvivesPlayerPrefsRestart()
        {
            EngineLoop.Reset();
            PValueLogic.AcceptArgeement = true;
            // A reset between the write and the read checks that the value outlives the engine
            // loop's restart.
            EngineLoop.Reset();
            Assert.True(PValueLogic.AcceptArgeement);
            PValueLogic.AcceptArgeement = false;
            EngineLoop.Reset();
            Assert.False(PValueLogic.AcceptArgeement);
        }

        [Fact]
        public void ServerTimeAdvancesWithFrameLoop()
        {
            EngineLoop.Reset();
            GameTime.SetServerTime(1000000u);
            Assert.Equal(1000000u, GameTime.ServerTime);
            // After 65 frames the clock must read exactly 2 more than the set value, 1000000
            // becoming 1000002.
            for (int i = 0; i < 65; ++i)
            {
                EngineLoop.RunFrame();
            }
            Assert.Equal(1000002u, GameTime.ServerTime);
        }
    }
}
