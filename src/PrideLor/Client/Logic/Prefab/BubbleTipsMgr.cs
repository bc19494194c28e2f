/*
 * Supplies the tip bubble's prefab path, show event and control type to the shared loader. Attach
 * packs node, local offset, side and text into one Info_Bubble sent with the show event, and
 * Detach sends a hide event that is dropped if the bubble was never loaded.
 */
using System;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Logic.Prefab
{
    /// <summary>
    /// The one tip bubble, hung under a node with an offset (BubbleTipsControl).
    /// </summary>
    public class BubbleTipsMgr : DynamicPrefabMgrBase
    {
        protected override string PrefabName
        {
            get { return "UI/BubbleTips"; }
        }

        protected override string EventDef
        {
            get { return "BUBBLETIPS_SHOW"; }
        }

        protected override Type ControlType
        {
            get { return typeof(BubbleTipsControl); }
        }

        public void Attach(Transform parentNode, Vector3 bubbleLocal, BubblePos bubblePos, string strTips)
        {
            ShowPrefab(new Info_Bubble(parentNode, bubbleLocal, bubblePos, strTips));
        }

        public void Detach()
        {
            SendToPrefab("BUBBLETIPS_HIDE");
        }
    }
}
