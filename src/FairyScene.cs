/*
 * On entering this scene, sets the main player, if one exists, to the world style, then finishes
 * after one frame.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using UnityEngine;
using System.Collections;

public class FairyScene : IScenceType
{
    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;

        if (null != mainPlayer)
        {
            mainPlayer.CurrentStyle = PlayerStyleType.World;
        }

        yield return null;
    }
}
