/*
 * Drives two sliding chat menus, a friend menu and an auto menu, plus a blocking overlay. Clicking
 * one menu's button slides that menu out, slides the other one in and shows the overlay. Clicking
 * the same button again, or clicking the overlay, sends both menus back to their default positions
 * and hides the overlay. Init places both menus at default instantly, while button clicks animate
 * with iTween.
 */
using UnityEngine;

public class ChatUI_Menu : MonoBehaviour
{
    [SerializeField]
    private ChatMenu m_FriendMenu;

    [SerializeField]
    private ChatMenu m_AutoMenu;

    [SerializeField]
    private GameObject m_GoBlocking;

    public void Init()
    {
        ShowBlocking(false);
        if (m_FriendMenu != null)
        {
            m_FriendMenu.MoveToDefault(true);
        }
        if (m_AutoMenu != null)
        {
            m_AutoMenu.MoveToDefault(true);
        }
    }

    private void MoveToDefault()
    {
        ShowBlocking(false);
        if (m_FriendMenu != null)
        {
            m_FriendMenu.MoveToDefault(false);
        }
        if (m_AutoMenu != null)
        {
            m_AutoMenu.MoveToDefault(false);
        }
    }

    private void ShowBlocking(bool isShow)
    {
        if (m_GoBlocking != null)
        {
            m_GoBlocking.SetActive(isShow);
        }
    }

    #region Button Event

    private void OnClickBlocking()
    {
        MoveToDefault();
    }
    private void OnClickFriend()
    {
        // Both menus must be assigned; otherwise the click does nothing.
        if (m_FriendMenu != null && m_AutoMenu != null)
        {
            if (m_FriendMenu.IsOut)
            {
                MoveToDefault();
            }
            else
            {
                ShowBlocking(true);
                m_FriendMenu.MoveToOut();
                m_AutoMenu.MoveToIn();
            }
        }
    }
    private void OnClickAuto()
    {
        if (m_FriendMenu != null && m_AutoMenu != null)
        {
            if (m_AutoMenu.IsOut)
            {
                MoveToDefault();
            }
            else
            {
                ShowBlocking(true);
                m_AutoMenu.MoveToOut();
                m_FriendMenu.MoveToIn();
            }
        }
    }
    #endregion

    /// <summary>
    /// Serializable, so each menu's target and its default, out and in tween settings are set in
    /// the inspector. Only MoveToOut makes IsOut true; the default and in positions both count as
    /// not out.
    /// </summary>
    [System.Serializable]
    private class ChatMenu
    {
        [SerializeField]
        private GameObject m_Target;

        [SerializeField]
        private ITweenMoveToParam m_Default;

        [SerializeField]
        private ITweenMoveToParam m_Out;

        [SerializeField]
        private ITweenMoveToParam m_In;

        private bool m_IsOut;

        public bool IsOut { get { return m_IsOut; } }

        public void MoveToOut(bool immediately = false)
        {
            m_IsOut = true;
            MoveTo(m_Out, immediately);
        }

        public void MoveToDefault(bool immediately = false)
        {
            m_IsOut = false;
            MoveTo(m_Default, immediately);
        }

        public void MoveToIn(bool immediately = false)
        {
            m_IsOut = false;
            MoveTo(m_In, immediately);
        }

        /// <summary>
        /// An immediate move copies the target position straight into the local or world position.
        /// An animated move first stops every iTween on the target, so an earlier slide does not
        /// keep running against the new one. A missing target or parameter makes the call do
        /// nothing.
        /// </summary>
        private void MoveTo(ITweenMoveToParam param, bool immediately)
        {
            if (m_Target != null && param != null)
            {
                if (immediately)
                {
                    Transform t = m_Target.transform;
                    if (param.IsLocal)
                    {
                        t.localPosition = param.ToPos;
                    }
                    else
                    {
                        t.position = param.ToPos;
                    }
                }
                else
                {
                    iTween.Stop(m_Target);
                    iTween.MoveTo(m_Target, param.TweenHash);
                }
            }
        }
    }
}
