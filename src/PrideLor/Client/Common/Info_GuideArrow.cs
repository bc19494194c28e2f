using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// Guide arrow request: the node to point at, the direction, the layer, and the camera and
    /// corners of the area left unblocked (any may be null).
    /// </summary>
    public class Info_GuideArrow
    {
        public Transform mArrowNode;
        public PrideLor.Client.Logic.Guide.GuideArrowDir mArrowDir;
        public Camera m_Camera;
        public Transform mDockTL;
        public Transform mDockBR;
        public GameLayer mArrowLayer = GameLayer.UI;
    }
}
