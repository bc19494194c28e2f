using System;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Guide;
using UnityEngine;

namespace PrideLor.Client.Logic.Prefab
{
    /// <summary>
    /// The one guide arrow of the game, moved under whichever node a guide step points at.
    /// </summary>
    public class GuideArrowMgr : DynamicPrefabMgrBase
    {
        protected override string PrefabName
        {
            get { return "UI/GuideArrow"; }
        }

        protected override string EventDef
        {
            get { return "GUIDEARROW_SHOW"; }
        }

        protected override Type ControlType
        {
            get { return typeof(GuideArrowControl); }
        }

        public void AttachGuideArrow(Transform arrowNode, GuideArrowDir arrowDir)
        {
            AttachGuideArrow(arrowNode, arrowDir, null, null, null, GameLayer.UI);
        }

        public void AttachGuideArrow(Transform arrowNode, GuideArrowDir arrowDir, GameLayer arrowLayer)
        {
            AttachGuideArrow(arrowNode, arrowDir, null, null, null, arrowLayer);
        }

        public void AttachGuideArrow(Transform arrowNode, GuideArrowDir arrowDir, Camera cam, Transform dockTL, Transform dockBR)
        {
            AttachGuideArrow(arrowNode, arrowDir, cam, dockTL, dockBR, GameLayer.UI);
        }

        /// <summary>
        /// Points the arrow at the node; with a camera and both corners the rest of the screen is
        /// blocked while guide blocking is on.
        /// </summary>
        public void AttachGuideArrow(Transform arrowNode, GuideArrowDir arrowDir, Camera cam, Transform dockTL, Transform dockBR, GameLayer arrowLayer)
        {
            Info_GuideArrow info = new Info_GuideArrow();
            info.mArrowNode = arrowNode;
            info.mArrowDir = arrowDir;
            info.m_Camera = cam;
            info.mDockTL = dockTL;
            info.mDockBR = dockBR;
            info.mArrowLayer = arrowLayer;
            ShowPrefab(info);
        }

        public void DettachGuideArrow()
        {
            SendToPrefab("GUIDEARROW_HIDE");
        }
    }
}
