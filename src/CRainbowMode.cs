/*
 * Holds one static, writable finger limit, OperatorFingerMax, set to three.
 */
using UnityEngine;

public class CRainbowMode
{
    public static int OperatorFingerMax = 3;
}
