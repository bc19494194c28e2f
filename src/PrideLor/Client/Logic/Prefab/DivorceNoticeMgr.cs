/*
 * Names the divorce badge prefab, show event and control for the shared loader.
 * AttachDivorceNotice shows it and passes the dock transform itself as the event data. The other
 * two calls send bare events that do nothing until the badge has been loaded once.
 */
using System;
using PrideLor.Client.Common.Messengers;
using UnityEngine;

namespace PrideLor.Client.Logic.Prefab
{
    /// <summary>
    /// The divorce badge shown on the main screens while a divorce is under way (DivorceUI_Notice).
    /// </summary>
    public class DivorceNoticeMgr : DynamicPrefabMgrBase
    {
        protected override string PrefabName
        {
            get { return "UI/DivorceNotice"; }
        }

        protected override string EventDef
        {
            get { return "DIVORCENOTICE_SHOW"; }
        }

        protected override Type ControlType
        {
            get { return typeof(DivorceUI_Notice); }
        }

        public void AttachDivorceNotice(Transform dock)
        {
            ShowPrefab(dock);
        }

        public void DettachDivorceNotice()
        {
            SendToPrefab("DettachDivorceNotice");
        }

        public void DivorceDisNotice()
        {
            SendToPrefab("DivorceDisNotice");
        }
    }
}
