// Stand-in for the TalkingData game analytics plug-in (TalkingDataGA): it logs what it is asked and sends nothing.
using System;
using UnityEngine;

public static class TalkingDataGA
{
    public static void OnStart(string appID, string channelId)
    {
        Debug.Log("TalkingDataGA.OnStart " + appID + " " + channelId);
    }

    public static void OnEnd()
    {
        Debug.Log("TalkingDataGA.OnEnd");
    }
}
