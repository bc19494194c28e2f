/*
 * Serializable two-state toggle that pairs an enabled and a disabled GameObject and keeps the last
 * value set, so callers can read it back through State.
 */
using UnityEngine;

using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Handbook;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network.SystemSetting;

[System.Serializable]
public class HandbookDetailOptionBtn
{
    [SerializeField]
    private GameObject mEnable;
    [SerializeField]
    private GameObject mDisabel;

    /// <summary>
    /// Starts false, but the two objects' active states are not touched until SetOptionState is
    /// first called, so State and what is visible can disagree before then.
    /// </summary>
    private bool mState = false;
    public bool State
    {
        get
        {
            return mState;
        }
    }

    public void SetOptionState(bool state)
    {
        mState = state;
        // Setting the state true shows the mEnable object and hides mDisabel; false does the
        // reverse.
        mEnable.SetActive(state);
        mDisabel.SetActive(!state);
    }
}
