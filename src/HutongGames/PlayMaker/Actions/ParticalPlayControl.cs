/*
 * PlayMaker action that starts the assigned particle system from the beginning each time its state
 * is entered.
 */
using UnityEngine;
using HutongGames.PlayMaker;
namespace  HutongGames.PlayMaker.Actions
{

    [ActionCategory(ActionCategory.ScriptControl)]
    public class ParticalPlayControl : FsmStateAction
    {
        [RequiredField]
        public ParticleSystem m_PS;

        public override void Reset()
        {
            m_PS = null;
        }

        public override void OnEnter()
        {
            // The system is stopped first, so one that is already playing begins again.
            if (m_PS.isPlaying)
            {
                m_PS.Stop();
            }
            m_PS.Play();
        }
    }
}
