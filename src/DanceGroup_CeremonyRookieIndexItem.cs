/*
 * Stores an Inspector-set selection index for a rookie item and exposes it read-only as
 * RookieIndex; nothing else is done with it here.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

//舞社典礼-祝词拍-祝词拍记录新手muti item
public class DanceGroup_CeremonyRookieIndexItem : MonoBehaviour
{
    [SerializeField]
    private int m_nSelectIndex = 0;

    public int RookieIndex { get { return m_nSelectIndex; } }
}
