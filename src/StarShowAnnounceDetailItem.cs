/*
 * One friend slot in the detail panel. It switches between the empty and filled looks and loads
 * the friend's portrait in a coroutine. The coroutine is started by name, so OnHide can stop it by
 * that same name and release the photo.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.StarShow;
public class StarShowAnnounceDetailItem : MonoBehaviour {
    [SerializeField]
    private GameObject m_GoEmpty;
    [SerializeField]
    private GameObject m_GoFriend;
    [SerializeField]
    private UIPhoto m_Photo;

    [SerializeField]
    private Texture2D m_TexGuideNPC;

	public void ShowEmpty()
    {
        if (m_GoEmpty != null)
        {
            m_GoEmpty.SetActive(true);
        }
        if (m_GoFriend)
        {
            m_GoFriend.SetActive(false);
        }
    }
    public void ShowFriend(FriendInfo info)
    {
        if (m_GoEmpty != null)
        {
            m_GoEmpty.SetActive(false);
        }
        if (m_GoFriend)
        {
            m_GoFriend.SetActive(true);
        }
        // A string-named start is required for the StopCoroutine("LoatPhoto") call in OnHide to
        // stop it.
        StartCoroutine("LoatPhoto", info);
    }
    public void OnHide()
    {
        StopCoroutine("LoatPhoto");
        if (m_Photo != null)
        {
            m_Photo.ReleasePhoto();
        }
    }
    IEnumerator LoatPhoto(object obj)
    {
        FriendInfo info = obj as FriendInfo;
        if (m_Photo != null && info != null)
        {
            // The guide NPC is matched by reference and gets the fixed texture instead of a loaded
            // photo.
            if (info == StarShowData.GuideNPC)
            {
                m_Photo.SetTex(m_TexGuideNPC);
            }
            else
            {
                uint id = info.m_nRoleID;
                IEnumerator itor = m_Photo.LoadPhoto(id, FriendData.GetFrindSexType(id), PhotoType.Small);
                // The photo loader is advanced one step per frame, so stopping this coroutine also
                // stops the load.
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }
}
