using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Amusement
{
    /// <summary>
    /// What SceneBehaviourHandler needs to start or stop one interaction: the player, the device it
    /// uses, the partner relation (couple clips) and, for one-shot clips, how long they play.
    /// </summary>
    public class SceneBehaviourParam
    {
        /// <summary>
        /// Called with the finish data when a state animation ends.
        /// </summary>
        public delegate void OnFinished(object finishData);

        public PlayerBase m_Player = null;
        public ISceneItem m_SceneItem = null;
        public byte m_PartnerType = 0;
        public float m_Duration = 0f;
    }
}
