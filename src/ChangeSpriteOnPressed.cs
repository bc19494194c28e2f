using UnityEngine;

/// <summary>
/// Attach this script to an object to easily make it change its sprite with the button's state.
/// </summary>

public class ChangeSpriteOnPressed : MonoBehaviour
{
	// Use this for initialization
	void Start () 
    {
        m_sprite = GetComponent<UISprite>();
        if (m_sprite != null)
        {
            // The sprite name at start is the one restored on Normal.
            m_NormalSpriteName = m_sprite.spriteName;
        }
	}

    /// <summary>
    /// Takes a UIButton.State as an int. Hover shows the press sprite and Normal restores the first
    /// sprite. Other states leave the current sprite.
    /// </summary>
    void OnState(int state)
    {
        if (m_sprite != null)
        {
            if (state == (int)UIButton.State.Hover)
            {
                m_sprite.spriteName = m_PressNameSpriteName;
            }
            if (state == (int)UIButton.State.Normal)
            {
                m_sprite.spriteName = m_NormalSpriteName;
            }
        }
    }

	#region Serialize member
    [SerializeField]string m_PressNameSpriteName;

	#endregion

	#region Help member
    UISprite m_sprite;
    string m_NormalSpriteName;
	#endregion
}
