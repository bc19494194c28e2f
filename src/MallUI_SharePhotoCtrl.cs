/*
 * Shows a share-photo view with a background texture and exposes its camera and two corner anchor
 * positions to callers. InitSharePhoto is a coroutine that hides the background and, only when a
 * main player exists, advances the loader one step per frame. Once loading ends it shows the
 * texture if the loader returns one. ReleaseBGTexture detaches the texture from the widget and
 * then releases it under the same name, so it pairs with an earlier InitSharePhoto.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;

using PrideLor.Client.Loader;

using PrideLor.Client.Network.Item;



public class MallUI_SharePhotoCtrl : MonoBehaviour
{
    [SerializeField]
    UITexture m_BGTexture = null;
    [SerializeField]
    Camera m_SharePhotoCamera = null;
    [SerializeField]
    Transform m_RoleCameTLDock = null;
    [SerializeField]
    Transform m_RoleCamBRDock = null;

    /// <summary>
    /// Key used by both the load and the release calls; they must match for the release to free
    /// what was loaded.
    /// </summary>
    string mstrBGName = "huiguniangzhiye";

    public void ReleaseBGTexture()
    {
        m_BGTexture.mainTexture = null;

        ExtraLoader.ReleaseExtraTexture(mstrBGName);
    }

    public IEnumerator InitSharePhoto()
    {
        m_BGTexture.gameObject.SetActive( false );

        if ( PrideLor.Client.Logic.CommonLogicData.MainPlayer != null )
        {
            IEnumerator itor = ExtraLoader.LoadExtraTextureSync(mstrBGName);
            // Each MoveNext step of the loader is followed by a one-frame yield, so loading is
            // spread over frames instead of blocking the caller.
            while ( itor.MoveNext() )
            {
                yield return null;
            }
            Texture tex = ExtraLoader.GetExtraTexture(mstrBGName);
            if ( tex != null )
            {
                m_BGTexture.mainTexture = tex;
                m_BGTexture.gameObject.SetActive( true );
            }

        }
    }
	
    public Camera GetSharePhotoCamera()
    {
        return m_SharePhotoCamera;
    }

    public Vector3 GetRoleCamTopLeftDock()
    {
        return m_RoleCameTLDock.position;
    }

    public Vector3 GetRoleCamBottomRightDock()
    {
        return m_RoleCamBRDock.position;
    }
}
