/*
 * Displays one note in the tempo grid. InitItem chooses the icon sprite from the note's side, or a
 * shared sprite when the note is masked, and turns off the light and both particle effects.
 * SetItemState later swaps the sprite and plays the side's effect to show the click result. Type
 * and mask are kept so Reset can rerun InitItem.
 */
using UnityEngine;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Common;

public class CatWalkTempoItem : MonoBehaviour
{
    [SerializeField]
    UISprite m_picIcon;

    [SerializeField]
    GameObject m_objLight;
    [SerializeField]
    ParticleSystem m_psEffectRed;
    [SerializeField]
    ParticleSystem m_psEffectBlue;

    TempoItemType m_itemType;
    bool m_isMask;

    /// <summary>
    /// Effects are deactivated and stopped first so a reused item starts with none showing. Masked
    /// items use one sprite whatever their type; an unknown unmasked type is logged and leaves
    /// picName null.
    /// </summary>
    public void InitItem(TempoItemType itemType, bool isMask)
    {
        m_psEffectRed.gameObject.SetActive(false);
        m_psEffectBlue.gameObject.SetActive(false);
        m_psEffectRed.Stop();
        m_psEffectBlue.Stop();

        m_itemType = itemType;
        m_isMask = isMask;
        string picName = null;
        if (isMask)
        {
            picName = "xc_froze";
        }
        else 
        { 
            switch (itemType)
            {
                case TempoItemType.left:
                    picName = "xc_red";
                    break;
                case TempoItemType.right:
                    picName = "xc_blue";
                    break;
                default:
                    Debug.LogError("CatWalkTempoItem InitItem, Error TempoItemType : " + itemType);
                    break;
            }
        }
        m_picIcon.spriteName = picName;
        m_picIcon.MakePixelPerfect();
        m_objLight.SetActive(false);

        m_psEffectRed.Stop();
        m_psEffectBlue.Stop();
    }
    public void Reset()
    {
        InitItem(m_itemType, m_isMask);
    }

    /// <summary>
    /// Click turns on the light, sets the side's normal sprite and plays that side's particle
    /// effect. Miss switches to the side's "_a" sprite. Any other state leaves picName null, and
    /// that null is still assigned. A mask sprite is replaced in both Click and Miss.
    /// </summary>
    public void SetItemState(TempoClickState tcs)
    {
        string picName = null;
        switch (tcs)
        {
            case TempoClickState.Click:
                m_objLight.SetActive(true);
                switch (m_itemType)
                {
                    case TempoItemType.left:
                        picName = "xc_red";
                        break;
                    case TempoItemType.right:
                        picName = "xc_blue";
                        break;
                }
                switch (m_itemType)
                {
                    case TempoItemType.left: 
                        m_psEffectRed.gameObject.SetActive(true);
                        m_psEffectRed.Play();
                        break;
                    case TempoItemType.right: 
                        m_psEffectBlue.gameObject.SetActive(true);
                        m_psEffectBlue.Play();
                        break;
                }
                break;
            case TempoClickState.Miss:
                switch (m_itemType)
                {
                    case TempoItemType.left:
                        picName = "xc_red_a";
                        break;
                    case TempoItemType.right:
                        picName = "xc_blue_a";
                        break;
                }
                break;
        }
        m_picIcon.spriteName = picName;
        m_picIcon.MakePixelPerfect();
    }
}
