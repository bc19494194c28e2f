/*
 * Prepares the poster used in the share image: name, area, server and invite code labels plus a
 * background texture loaded by name, and exposes the camera and corner positions RecruitUI_Ctrl
 * uses to capture it.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Loader;

public class RecruitUI_SharePhotoCtrl : MonoBehaviour
{
	[SerializeField]
	private UILabel m_NameLabel;

	[SerializeField]
	private UILabel m_AreaLabel;

	[SerializeField]
	private UILabel m_ServerLabel;

	[SerializeField]
	private UILabel m_InvitationCodeLabel;

	[SerializeField]
	private UITexture m_BGTexture;

	[SerializeField]
	private Camera m_SharePhotoCamera;

	[SerializeField]
	private Transform m_RoleCameTLDock;

	[SerializeField]
	private Transform m_RoleCamBRDock;

	private string mstrBGName = "jihuomahaibao";

	public void ReleaseBGTexture()
	{
		// The texture reference is cleared before the loader releases it.
		m_BGTexture.mainTexture = null;
		ExtraLoader.ReleaseExtraTexture(mstrBGName);
	}

	public IEnumerator InitSharePhoto()
	{
		PlayerBase player = CommonLogicData.MainPlayer;
		// Without a main player nothing is filled and the iterator ends at once.
		if(player != null)
		{
			m_NameLabel.text = player.RoleAttr.RoleName;
			m_AreaLabel.text = SystemTips.GetTipsContent("Recruit_Area_Android");
			string serverName = ThirdData.m_ServerName;
			// An empty server name falls back to a tip text.
			m_ServerLabel.text = string.IsNullOrEmpty(serverName) ? SystemTips.GetTipsContent("Recruit_Server_Other") : serverName;
			m_InvitationCodeLabel.text = RecruitData.m_strInviteCode;

			// Loading advances one step per frame; the texture is assigned only if the loader then
			// returns one.
			IEnumerator itor = ExtraLoader.LoadExtraTextureSync(mstrBGName);
			while (itor.MoveNext())
			{
				yield return null;
			}

			Texture tex = ExtraLoader.GetExtraTexture(mstrBGName);
			if(tex != null)
			{
				m_BGTexture.mainTexture = tex;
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
