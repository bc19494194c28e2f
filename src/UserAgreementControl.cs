using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data;

/// <summary>
/// The user agreement panel: its text, as loaded into StaticData.AgreementMgr, one list row per
/// line.
/// </summary>
public class UserAgreementControl : MonoBehaviour
{
    /// <summary>
    /// The agreement lines, or null while no agreement is loaded.
    /// </summary>
    public List<string> ContentStr
    {
        get
        {
            string content = StaticData.AgreementMgr.AgreementContent;
            if (content == null)
            {
                return null;
            }
            return new List<string>(content.Replace("\r\n", "\n").Split('\n'));
        }
    }
}
