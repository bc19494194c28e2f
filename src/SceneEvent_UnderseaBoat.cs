/*
 * Controls the undersea boat device in an amusement scene. Awake finds the boat object, its
 * animation, its PlayMaker FSM, its buttons and the item indices of its seats. OnUnderseaBoat
 * starts a trip to a destination dock. Update then watches the animation, switches the on-device
 * UI and the fog flag as the local player boards or leaves, and when the clip stops commits the
 * destination as the current dock and re-enables the buttons. m_TempDock holds the destination
 * during a trip, and m_CurDock changes only when the trip ends.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Network.Amusement;

public class SceneEvent_UnderseaBoat : MonoBehaviour
{
    public SceneEvent_UnderseaBoat() { }


    private Animation m_UnderseaBoatAni = null;
    private PlayMakerFSM m_UnderseaBoatFsm = null;
    private UIButtonMessage[] m_UnderseaBoatBtn = null;
    /// <summary>
    /// Item indices of the SceneItem seats under the boat, compared with the local player's item
    /// index to tell whether the player is aboard.
    /// </summary>
    private List<int> m_RelatedItemIndex = new List<int>();
    /// <summary>
    /// True from a successful StartAnimation until Update sees the clip stop.
    /// </summary>
    private bool m_IsRunning = false;
    private bool m_IsOnDevice = false;
    private byte m_TempDock = 0;
    private byte m_CurDock = 0;

    public void SetOcean(Vector3 playerPos)
    {
        float playerDepth = playerPos.y;
        // Any depth above -100 sends SetUp; a depth of -100 or lower, for example -100 itself,
        // sends SetDown.
        if (playerDepth > -100)
        {
            m_UnderseaBoatFsm.SendEvent("SetUp");
        }
        else
        {
            m_UnderseaBoatFsm.SendEvent("SetDown");
        }
    }

    public void OnUnderseaBoat(AmusementEventParam_UnderseaBoat param)
    {
        if (m_UnderseaBoatAni != null && m_UnderseaBoatFsm != null)
        {
            // The destination is recorded before the trip starts and becomes m_CurDock only when
            // the animation ends.
            m_TempDock = param.m_DesDock;

            StartAnimation(param.m_DesDock, param.m_Duration);
        }
    }

    public Transform GetCurrentDockTran()
    {
        Transform retTran = null;
        // Dock slots are offset by one in the first stand position list, so dock 0 maps to slot 1
        // and dock 1 to slot 2.
        int index = m_CurDock + 1;

        if (CSceneBehaviour.Current != null)
        {
            retTran = CSceneBehaviour.Current.StandPlayerPosition[0].PlayerPosition[index];
        }

        return retTran;
    }

    void Awake()
    {
        if (CSceneBehaviour.Current != null)
        {
            // If there is no current scene or no undersea boat event item, every reference stays
            // null and OnUnderseaBoat ignores trips.
            ISceneEventItem eventItem = CSceneBehaviour.Current.GetSceneEventItemByID(
                (byte)SceneEventType.UnderseaBoat);
            if (eventItem != null)
            {
                m_UnderseaBoatAni = eventItem.Go.GetComponent<Animation>();
                if (m_UnderseaBoatAni != null)
                {
                    // Stops the boat animation at startup, so it plays only when a trip starts.
                    m_UnderseaBoatAni.Stop();
                }
                m_UnderseaBoatFsm = eventItem.Go.GetComponent<PlayMakerFSM>();
                m_UnderseaBoatBtn = eventItem.Go.GetComponentsInChildren<UIButtonMessage>();

                SceneItem[] relatedItems = eventItem.Go.GetComponentsInChildren<SceneItem>();
                foreach (SceneItem item in relatedItems)
                {
                    m_RelatedItemIndex.Add(item.ItemIndex);
                }
            }
        }
    }

    void Update()
    {
        if (m_IsRunning)
        {
            if (!m_UnderseaBoatAni.isPlaying)
            {
                // The trip ended with the player aboard, so the on-device UI is switched back and
                // the fog flag is cleared.
                if (IsSelfOnDevice())
                {
                    m_IsOnDevice = false;
                    AmusementMgr.ChangeOnDeviceUI(true);
                    if (m_UnderseaBoatFsm != null)
                    {
                        HutongGames.PlayMaker.FsmBool fog = m_UnderseaBoatFsm.FsmVariables.GetFsmBool("needchangefog");
                        fog.Value = false;
                    }
                }

                foreach (UIButtonMessage buttonMessage in m_UnderseaBoatBtn)
                {
                    buttonMessage.enabled = true;
                }

                // The destination becomes the current dock only once the clip has stopped.
                m_CurDock = m_TempDock;

                m_IsRunning = false;
            }
            else
            {
                // The player boarded during the trip.
                if (!m_IsOnDevice && IsSelfOnDevice())
                {
                    m_IsOnDevice = true;
                    AmusementMgr.ChangeOnDeviceUI(false);
                    if (m_UnderseaBoatFsm != null)
                    {
                        HutongGames.PlayMaker.FsmBool fog = m_UnderseaBoatFsm.FsmVariables.GetFsmBool("needchangefog");
                        fog.Value = true;
                    }
                }

                // The player left during the trip. m_CurDock is still the departure dock, so dock
                // 0 sends leftocean, dock 1 sends o2000, and any other value sends neither.
                if (m_IsOnDevice && !IsSelfOnDevice())
                {
                    m_IsOnDevice = false;
                    AmusementMgr.ChangeOnDeviceUI(true);
                    if (m_UnderseaBoatFsm != null)
                    {
                        HutongGames.PlayMaker.FsmBool fog = m_UnderseaBoatFsm.FsmVariables.GetFsmBool("needchangefog");
                        fog.Value = false;

                        if (m_CurDock == 0)
                        {
                            m_UnderseaBoatFsm.SendEvent("leftocean");
                        }
                        else if (m_CurDock == 1)
                        {
                            m_UnderseaBoatFsm.SendEvent("o2000");
                        }
                    }
                }
            }
        }
    }

    private bool IsSelfOnDevice()
    {
        bool onDevice = false;

        // Linear scan; an empty list gives false.
        foreach (int index in m_RelatedItemIndex)
        {
            if (index == AmusementData.m_MeItemIndex)
            {
                onDevice = true;
                break;
            }
        }

        return onDevice;
    }

    private void StartAnimation(byte desDock, float duration)
    {
        string clipName = string.Empty;
        string fsmName = string.Empty;

        // Dock 0 uses clip b_to_a with FSM event b, and dock 1 uses clip a_to_b with event a. Any
        // other dock, or a missing clip, leaves the method before anything changes, so no trip
        // starts.
        if (desDock == 0)
        {
            clipName = "b_to_a";
            fsmName = "b";
        }
        else if (desDock == 1)
        {
            clipName = "a_to_b";
            fsmName = "a";
        }

        if (!string.IsNullOrEmpty(fsmName) &&
            !string.IsNullOrEmpty(clipName) &&
            m_UnderseaBoatAni.GetClip(clipName) != null)
        {
            if (IsSelfOnDevice())
            {
                m_IsOnDevice = true;
                AmusementMgr.ChangeOnDeviceUI(false);
                HutongGames.PlayMaker.FsmBool fog = 
                    m_UnderseaBoatFsm.FsmVariables.GetFsmBool("needchangefog");
                fog.Value = true;
            }

            foreach (UIButtonMessage buttonMessage in m_UnderseaBoatBtn)
            {
                // Buttons stay disabled until Update sees the clip stop.
                buttonMessage.enabled = false;
            }

            m_UnderseaBoatFsm.SendEvent(fsmName);

            if (duration > 0)
            {
                // 通过改动动画时间来适应duration
                if (duration >= m_UnderseaBoatAni[clipName].length)
                {
                    duration = m_UnderseaBoatAni[clipName].length;
                }

                m_UnderseaBoatAni.Rewind(clipName);
                m_UnderseaBoatAni[clipName].time = duration;
                m_UnderseaBoatAni[clipName].wrapMode = WrapMode.Once;
                m_UnderseaBoatAni[clipName].layer = 3;
                m_UnderseaBoatAni[clipName].weight = 1;
                m_UnderseaBoatAni.Play(clipName);
            }

            // Set even when duration is zero or negative and the clip was not started here; Update
            // then relies on isPlaying alone.
            m_IsRunning = true;
        }
    }
}
