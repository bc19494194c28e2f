/*
 * Exposes a coroutine that waits one frame and ignores its reward list and money arguments.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network;
using UnityEngine;

public class ActivityUI_BindActivationItem : MonoBehaviour
{
    public IEnumerator InitActivationItemList(List<RewardItemElem> itemList,int money)
    {
        yield return null;
    }
}
