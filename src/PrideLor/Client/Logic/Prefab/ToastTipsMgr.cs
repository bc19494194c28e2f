using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Prefab
{
    /// <summary>
    /// Short tips that pop up, stack and fade (ToastTipsControl).
    /// </summary>
    public class ToastTipsMgr : DynamicPrefabMgrBase
    {
        /// <summary>
        /// Seconds a toast stays fully shown before it fades.
        /// </summary>
        private const float ToastDelay = 1f;

        protected override string PrefabName
        {
            get { return "UI/ToastTips"; }
        }

        protected override string EventDef
        {
            get { return "TOASTTIPS_SHOW"; }
        }

        protected override Type ControlType
        {
            get { return typeof(ToastTipsControl); }
        }

        /// <summary>
        /// Shows the text at the default place, pushing the toasts already shown up.
        /// </summary>
        public void ShowToastMulti(string tips)
        {
            ToastTipInfo info = new ToastTipInfo();
            info.m_Tips = tips;
            info.m_TipsPos = ToastPos.Default;
            info.m_Delay = ToastDelay;
            ShowPrefab(info);
        }
    }
}
