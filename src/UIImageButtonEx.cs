/*
 * Switches the target sprite among the normal, hover, pressed and disabled names in response to
 * NGUI hover and press events, and makes it pixel-perfect after each switch. The enabled state is
 * the collider's enabled flag, so setting isEnabled also turns input on or off. ExecuteInEditMode
 * makes these callbacks run in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIImageButtonEx : MonoBehaviour
{
	public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    public UIImageButtonEx()
    {

    }

    public bool isEnabled
    {
        get
        {
            // Without a collider the button reads as disabled, and the setter below does nothing.
            Collider col = collider;
            return col && col.enabled;
        }
        set
        {
            Collider col = collider;

            if (!col) return;

            // Only a real change refreshes the image.
            if (col.enabled != value)
            {
                col.enabled = value;
                UpdateImage();
            }
        }
    }
    
    void Awake ()
    {
        if (target == null)
        {
            // Falls back to the first UISprite on this object or its children.
            target = GetComponentInChildren<UISprite>();
        }
    }
    
	void OnEnable ()
    {
        UpdateImage();
    }

    void OnHover (bool isOver)
    {
        if (enabled)
        {
            UpdateImage();
        }
    }

    void OnPress (bool pressed)
    {
        if (enabled && target != null)
        {
            if(pressed)
            {
                target.spriteName = pressedSprite;
            }
            else
            {
                // On release the normal or hover sprite is shown.
                target.spriteName = UICamera.IsHighlighted(gameObject) ? hoverSprite : normalSprite;

            }
            target.MakePixelPerfect();
        }
    }

    void OnDisable ()
    {
        // With an empty disabled sprite name, disabling the component leaves the current sprite in
        // place.
        if (!disabledSprite.Equals(string.Empty))
        {
            UpdateImage();
        }
    }

    void UpdateImage ()
    {
		if (target != null)
		{
            if (isEnabled)
            {
                // The hover sprite is shown when UICamera reports this object as highlighted.
                target.spriteName = UICamera.IsHighlighted(gameObject) ? hoverSprite : normalSprite; 
            }
            else
            {
                target.spriteName = disabledSprite;
            }
            target.MakePixelPerfect();
		}
	}
}
