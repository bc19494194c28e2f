/*
 * Holds one authority type set in the inspector and exposes it read-only.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class MyDanceGroupUI_Manage_MyAuthType : MonoBehaviour
{
    [SerializeField]
    private AuthorityType           m_AuthType;

    public AuthorityType AuthType
    {
        get
        {
            return m_AuthType;
        }
    }
}
