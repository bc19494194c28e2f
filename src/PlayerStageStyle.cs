using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// The player on a dance stage. Dance clips are made for DefaultBpm; a match plays them at the
/// song's BPM divided by it.
/// </summary>
public class PlayerStageStyle : PlayerStyle
{
    public const float DefaultBpm = 120f;

    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.Stage; }
    }
}
