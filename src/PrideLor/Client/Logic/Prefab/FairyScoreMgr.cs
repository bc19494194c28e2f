/*
 * Shows the fairy contest score panel through the load-once shared prefab base, then pushes combo
 * and score updates to its control as messenger events. InitPrefab loads and shows it; the two
 * setters only broadcast and never load it themselves.
 */
using System;
using PrideLor.Client.Common.Messengers;
using UnityEngine;

namespace PrideLor.Client.Logic.Prefab
{
    /// <summary>
    /// The dance group fairy contest score panel of a match (DanceGroupFairyTeamScore).
    /// </summary>
    public class FairyScoreMgr : DynamicPrefabMgrBase
    {
        protected override string PrefabName
        {
            get { return "UI/FairyScore"; }
        }

        protected override string EventDef
        {
            get { return "FAIRYSCORE_SHOW"; }
        }

        protected override Type ControlType
        {
            get { return typeof(DanceGroupFairyTeamScore); }
        }

        /// <summary>
        /// Shows the panel under the dock.
        /// </summary>
        public void InitPrefab(Transform dock)
        {
            // The dock reaches the control as the object argument of FAIRYSCORE_SHOW, not through
            // a direct call.
            ShowPrefab(dock);
        }

        public void SetAllComboMark(int allComboMark)
        {
            Messenger<int>.Broadcast("FAIRYSCORE_SETALLCOMBOMARK", allComboMark);
        }

        public void RefreshScore(uint myMark, uint allMark)
        {
            // The player's own score and the total go out together in one event.
            Messenger<uint, uint>.Broadcast("FAIRYSCORE_REFRESHSCORE", myMark, allMark);
        }
    }
}
