/*
 * Packs each kind of function guide into a FunctionGuideInfo and shows the shared guide prefab
 * with it. The four public calls differ only in the show type and in the mParams array, whose
 * items keep a fixed order per show type. Reordering an array therefore changes what sits at each
 * index for that type.
 */
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Guide;
using UnityEngine;

namespace PrideLor.Client.Logic.Prefab
{
    /// <summary>
    /// The function guide bubble: a tip with an arrow, a finger or a long-press finger, passed to
    /// UIFunctionGuideCtrl as a FunctionGuideInfo.
    /// </summary>
    public class FunctionGuideMgr : DynamicPrefabMgrBase
    {
        protected override string PrefabName
        {
            get { return "UI/FunctionGuide"; }
        }

        protected override string EventDef
        {
            get { return "FUNCTIONGUIDE_SHOW"; }
        }

        protected override Type ControlType
        {
            get { return typeof(UIFunctionGuideCtrl); }
        }

        public void ShowGuide(string tips, bool canStop, IFunctionHandler handler, string addTxt,
            bool useOwnOffset = false, Vector3 offset = default(Vector3))
        {
            // Dialog layout, three items: extra text, own-offset flag, offset.
            Show(tips, canStop, handler, FunctionGuideShowType.Dialog, new object[] { addTxt, useOwnOffset, offset });
        }

        public void ShowGuideWithArrow(string tips, bool canStop, IFunctionHandler handler, Transform arrowNode,
            GuideArrowDir arrowDir, GameLayer arrowLayer, string addTxt, bool useOwnOffset = false,
            Vector3 offset = default(Vector3), bool showBlocking = true)
        {
            // Arrow layout, seven items with the blocking flag last; showBlocking defaults to true
            // while useOwnOffset defaults to false.
            Show(tips, canStop, handler, FunctionGuideShowType.DialogWithArrow,
                new object[] { arrowNode, arrowDir, arrowLayer, addTxt, useOwnOffset, offset, showBlocking });
        }

        public void ShowGuideWithFinger(string tips, bool canStop, IFunctionHandler handler, Transform fingerNode,
            Vector3 screenTL, Vector3 screenBR, GuideArrowDir arrowDir, GameLayer arrowLayer, bool useOwnOffset, Vector3 offset)
        {
            // Finger layout, seven items with the screen corners at indexes 1 and 2, the same as
            // the long-press layout.
            Show(tips, canStop, handler, FunctionGuideShowType.DialogWithFinger,
                new object[] { fingerNode, screenTL, screenBR, arrowDir, arrowLayer, useOwnOffset, offset });
        }

        public void ShowGuideWithLongPress(string tips, bool canStop, IFunctionHandler handler, Transform fingerNode,
            Vector3 screenTL, Vector3 screenBR, GuideArrowDir arrowDir, GameLayer arrowLayer, bool useOwnOffset, Vector3 offset)
        {
            // Same array as the finger guide; only the show type tells the two apart.
            Show(tips, canStop, handler, FunctionGuideShowType.DialogWithLongPress,
                new object[] { fingerNode, screenTL, screenBR, arrowDir, arrowLayer, useOwnOffset, offset });
        }

        public void Detach()
        {
            // Hides through a bare event, which does nothing before the first load.
            SendToPrefab("FUNCTIONGUIDE_HIDE");
        }

        private void Show(string tips, bool canStop, IFunctionHandler handler, FunctionGuideShowType showType, object[] showParams)
        {
            FunctionGuideInfo info = new FunctionGuideInfo();
            info.mTips = tips;
            info.mCanStop = canStop;
            info.mHandler = handler;
            info.mShowType = showType;
            info.mParams = showParams;
            // ShowPrefab loads on the first call, activates the object, then broadcasts the info;
            // if the load fails nothing is shown and the info is dropped.
            ShowPrefab(info);
        }
    }
}
