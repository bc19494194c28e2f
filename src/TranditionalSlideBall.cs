/*
 * Forwards NGUI press and drag callbacks to an FSM as events; the press event is sent on both
 * press and release.
 */
using UnityEngine;

public class TranditionalSlideBall : MonoBehaviour
{
    public PlayMakerFSM targetFSM;

    private void OnPress(bool bPressed)
    {
        targetFSM.SendEvent("OnHeadPress");
    }

    void OnDrag()
    {
        targetFSM.SendEvent("OnDrag");
    }
}
