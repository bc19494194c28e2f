/*
 * PlayMaker action that, on entering its state, switches the Collider on the target GameObject on
 * or off to match the Enable flag, then finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace  HutongGames.PlayMaker.Actions
{

    [ActionCategory(ActionCategory.ScriptControl)]
    public class EnableCollider : FsmStateAction
    {
        [RequiredField]
        [CheckForComponent(typeof(Collider))]
        [Tooltip("The GameObject with an UISprite component.")]
        public FsmOwnerDefault gameObject;

        [Tooltip("New Sprite Name.")]
        public FsmBool Enable;
        public override void Reset()
        {
            gameObject = null;
        }

        public override void OnEnter()
        {
            GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);


            if (go != null )
            {
                // An object with no collider is skipped silently, and the state still finishes
                // below.
                if (go.collider)
                {
                    go.collider.enabled = Enable.Value;
                }
            }
            Finish();
        }
    }
}
