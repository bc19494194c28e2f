/*
 * Fills one SNS entry from its info: an icon from the default atlas, the text, a flag-driven
 * marker, and a link button that opens the stored URL.
 */
using UnityEngine;
using PrideLor.Client.Logic.MsgBox;

public class MsgBoxUI_SnsItem : MonoBehaviour
{
    [SerializeField]
    private UISprite        m_picIcon;
    [SerializeField]
    private UISprite        m_PicNew;
    [SerializeField]
    private UILabel         m_txtData;
    [SerializeField]
    private GameObject      m_BtnObj;

    [SerializeField]
    private UIAtlas         m_AtlasDefault;

    private string          m_strLinkUrl = string.Empty;


    private void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    public void InitSnsItem(MsgSnsInfo snsInfo,bool hasRead)
    {
        // The link URL is stored even when the button is hidden; OnClick_Link only checks that it
        // is non-empty before opening it.
        SetIcon(m_AtlasDefault, snsInfo.m_StrIcon);
        RefreshNew(hasRead);
        m_txtData.text      = snsInfo.m_strData;
        m_BtnObj.SetActive(snsInfo.m_hasLink);
        m_strLinkUrl        = snsInfo.m_strLink;
    }


    private void SetIcon(UIAtlas newAtlas, string spriteName)
    {
        if (null != m_picIcon)
        {
            m_picIcon.atlas = newAtlas;
            m_picIcon.spriteName = spriteName;
            // The icon's local scale comes from the atlas and sprite name, so each sprite gets its
            // own size rather than keeping the previous sprite's scale.
            Vector3 scale = GlobalFunc.SpriteScale(newAtlas, spriteName);
            m_picIcon.cachedTransform.localScale = scale;
        }
    }


    public void OnClick_Link()
    {
        if (!string.IsNullOrEmpty(m_strLinkUrl))
        {
            Application.OpenURL(m_strLinkUrl);
        }
    }


    private void RefreshNew(bool hasRead)
    {
        m_PicNew.gameObject.SetActive(hasRead);
    }

}
