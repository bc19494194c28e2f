/*
 * Places studio players at stand points and switches the studio background texture. Awake caches
 * the stand positions of the current scene behaviour, the studio operation component, the studio
 * type and that type's background list. Every later method relies on these, and they stay null if
 * no scene behaviour exists. Players are moved to the stand point for their slot and scaled by
 * sex. m_CurCurtain records the applied background ID. Stepping through the list or asking for a
 * curtain ID leads to a coroutine that loads the new texture onto the scene renderer and releases
 * the old one.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client;
using PrideLor.Client.Common;
using System.Collections.Generic;
using PrideLor.Client.Data.Studio;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Logic.Scene;

public class StudioScene : IStudioScene
{
    private IStandPlayerPosition[] m_StandPlayerPosition = null;
    /// <summary>
    /// ID of the background currently applied, 0 at start. It changes only in ChangeCurtain, and
    /// only when the new background has a non-empty texture path.
    /// </summary>
    private ushort m_CurCurtain = 0;
    private CStudioOperation m_StudioOperation;
    private StudioType m_StudioType;

    private List<CStudioBGInfo> mListBgInfo = null;

	private void Awake( ) 
	{
        SceneBehaviourBase behaviour = PrideLor.Client.Logic.CommonLogicData.CurrentSceneBehaviour;
        if( behaviour != null )
        {
            m_StandPlayerPosition = behaviour.StandPlayerPosition;
            m_StudioOperation = GetComponent<CStudioOperation>();
            m_StudioType = StudioData.m_StudioType;
            mListBgInfo = StudioInfoMgr.GetThemeListBGInfo( m_StudioType );
        }
	}

    public override IEnumerator IEPlayerEnterScene( bool bNewStyle )
    {
        // Does all the work synchronously, then yields once so callers can run it as a coroutine.
        PlayerEnterScene( bNewStyle );
        yield return null;
    }

    public void PlayerEnterScene( bool bNewStyle )
    {
        // The cached room players are built before the player dictionary is read.
        StudioData.CreateCacheRoomPlayer();
        Dictionary<uint, StudioPlayerInfo> lstPlayer = StudioData.GetStudioPlayers();
        
        foreach ( StudioPlayerInfo tmpInfo in lstPlayer.Values )
        {
             PlayerBase player = tmpInfo.m_Player;

             ChangePosition( tmpInfo.m_Position, tmpInfo.m_Player );
             if ( player != null && bNewStyle )
             {
                 player.CurrentStyle = PlayerStyleType.Studio;
             }
        }
        
        // The curtain stored in the studio data is applied after every player is placed.
        ChangeCurtain( StudioData.m_StudioType, StudioData.m_StudioCurtainID );
    }

    public override void PlayGroupActionPostion( )
    {
        Dictionary<uint, StudioPlayerInfo> lstPlayer = StudioData.GetStudioPlayers();
        foreach ( StudioPlayerInfo tmpInfo in lstPlayer.Values )
        {
            PlayerBase player = tmpInfo.m_Player;
            
            if ( player != null )
            {
                // Zeroes x and z while keeping height, so every player gathers at the origin for a
                // group action.
                player.transform.position = new Vector3( 0, player.transform.position.y, 0 );
                ChangeSize( player );
            }
        }    
    }

    public override void ResetPlayerPostion( )
    {
        Dictionary<uint, StudioPlayerInfo> lstPlayer = StudioData.GetStudioPlayers();
        foreach ( StudioPlayerInfo tmpInfo in lstPlayer.Values )
        {
            ChangePosition( tmpInfo.m_Position, tmpInfo.m_Player );
        }
    }

    public override void NewPlayerEnter( StudioPlayerInfo info, bool bNewStyle )
    {
        if ( info != null )
        {
            ChangePosition( info.m_Position, info.m_Player );

            if ( info.m_Player != null && bNewStyle )
            {
                info.m_Player.CurrentStyle = PlayerStyleType.Studio;
            }
        }        
    }

    public override void ChangePosition( byte nPos, PlayerBase player )
    {
        if ( player != null )
        {
            Transform pos = GetPosTransForm( nPos );
            if ( pos != null )
            {
                Vector3 position = pos.position;
                // Depth is forced to 0 whatever depth the stand point has.
                position.z = 0f;
            
                player.transform.position = position;
                player.transform.rotation = pos.rotation;
                ChangeSize( player );	
            }
            else	//nPos is new or offline, let it out of screen
            {
                // A slot with no stand point sends the player to (1000, 1000, 1000), away from the
                // view.
                player.transform.position = new Vector3( 1000, 1000, 1000 );
            }
        }
    }

    private void ChangeSize( PlayerBase player )
    {
        Sex_Type type = StudioData.GetPlayerSexType( player );

        // Male players are scaled to 1.058, and every other sex type to 1.
        if ( type == Sex_Type.Male )
        {
            player.InitBodySize(1.058f);	
        }
        else
        {
            player.InitBodySize(1);
        }
    }

    public override void ToSequenceCurtain( StudioType studioType )
    {
        int nCurtainNum = mListBgInfo.Count;
        // With a single background there is nothing to cycle through.
        if ( nCurtainNum == 1 )
        {
            return;
        }
        
        // Position of the current background ID in the list, or 0 if it is not found.
        ushort nIndex = GetIndex( m_CurCurtain );

        // A new studio type reloads its list and starts at the first background. The same type
        // advances and wraps. For example, with 3 backgrounds and the current one at index 2, the
        // step gives 3, which wraps to 0.
        if ( studioType != m_StudioType )
        {
            m_StudioType = studioType;
            mListBgInfo = StudioInfoMgr.GetThemeListBGInfo( m_StudioType );
            nIndex = 0;
        }
        else
        {
            ++nIndex;

            if ( nIndex >= nCurtainNum )
            {
                nIndex = 0;
            }
        }
 
        ChangeCurtain( studioType, ( byte )mListBgInfo[nIndex].m_nBGID );
    }

    public override ushort GetNextCurtainID( )
    {
        // Computes the same next step as ToSequenceCurtain without changing any state. It returns
        // 0 when there is only one background.
        int nCurtainNum = mListBgInfo.Count;
        if ( nCurtainNum == 1 )
        {
            return 0;
        }

        ushort nIndex = GetIndex( m_CurCurtain );
        ++nIndex;

        if ( nIndex >= nCurtainNum )
        {
            nIndex = 0;
        }

        return ( ushort )mListBgInfo[nIndex].m_nBGID;
    }

    private ushort GetIndex( ushort curIndex )
    {
        ushort nIndex = 0;
        // If several entries share the ID, the last match wins.
        for ( byte i = 0; i < mListBgInfo.Count; ++i )
        {
            if ( mListBgInfo[i].m_nBGID == curIndex )
            {
                nIndex = i;
            }
        }
        return nIndex;
    }

    public override void ChangeCurtain( StudioType studioType, ushort curtainID )
    {        
        // Asking for the curtain already applied does nothing.
        if ( curtainID != m_CurCurtain )
        {        
            string texNew = string.Empty;
            string texOld = string.Empty;
            
            CStudioBGInfo info = StudioInfoMgr.GetStudioBGByID( curtainID ); 
            if ( info != null )
            {
                texNew = info.m_strTexture;
            }

            info = StudioInfoMgr.GetStudioBGByID( m_CurCurtain );
            if ( info != null )
            {
                texOld = info.m_strTexture;
            }
    
            // The new ID is committed only when its texture path is known. Otherwise the current
            // curtain stays.
            if ( texNew.Length > 0 )
            {
                m_CurCurtain = curtainID;

                StartCoroutine( UpdateCurtain( texNew, texOld ) );
            }
        }
    }

    private IEnumerator UpdateCurtain( string newTexture, string oldTexture )
    {
        // Identical texture paths skip loading. A missing operation component or renderer also
        // skips it, though m_CurCurtain has already changed.
        if ( newTexture != oldTexture && 
             m_StudioOperation != null &&
             m_StudioOperation.SceneRenderer != null)
        {
            IEnumerator itor = UIWndLoader.LoadTexture( newTexture );
            // Drives the loader's enumerator by hand, one step per frame, until the texture is
            // loaded.
            while( itor.MoveNext() )
                yield return null;

            Texture tex = UIWndLoader.GetTexture( newTexture );
            if ( tex != null )
            {
                 m_StudioOperation.SceneRenderer.material.SetTexture( "_MainTex", tex ); 
            }

            // The old texture is released only after the new one is set, and only if it had a
            // path.
            if ( oldTexture.Length > 0 )
            {
                UIWndLoader.ReleaseTexture( oldTexture );
            }
        }        
    }

    private Transform GetPosTransForm( byte nPos )
    {
        // Stand points always come from the Male entry of the stand array, whatever the player's
        // sex. An index past its length returns null.
        if ( nPos >= 0 && nPos < m_StandPlayerPosition[( int )Sex_Type.Male].PlayerPosition.Length )
        {
            return m_StandPlayerPosition[( int )Sex_Type.Male].PlayerPosition[nPos];
        }
        return null;
    }
}
