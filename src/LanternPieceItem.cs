/*
 * One selectable entry in the piece list: it shows a piece's icon and name, and when its checkbox
 * becomes checked it passes its piece index to the owning LanternPiece. InitGiftItem first clears
 * any earlier icon, then starts an asynchronous icon load whose callback shows the texture and
 * hides the loading indicator.
 */
using PrideLor.Client.Loader;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Common;
using UnityEngine;

/// <summary>
/// 孔明灯碎片子项
/// </summary>
public class LanternPieceItem : MonoBehaviour
{
    [SerializeField]
    private UITexture m_SpritePieceIcon;
    [SerializeField]
    private GameObject m_LoadingTexture;
    [SerializeField]
    private UILabel m_LabelPieceName;
    [SerializeField]
    private UICheckboxExtern m_CheckBox;

    private LanternPiece m_LanternPiece;
    private uint m_nPieceIndex;

    /// <summary>
    /// Key of the icon last requested, despite the name; empty means there is no icon to release.
    /// </summary>
    private string m_strPieceAtlasName = string.Empty;

    public UICheckboxExtern PieceCheckBox
    {
        get
        {
            return m_CheckBox;
        }
    }
    /// <summary>
    /// 清空视图内容
    /// </summary>
    public void ClearPieceItem()
    {
        // The field is emptied before ReleaseTexture is called, so a second clear does nothing.
        if (!string.IsNullOrEmpty(m_strPieceAtlasName))
        {
            //此处不用释放图片，因为新的Icon会覆盖旧的
            m_SpritePieceIcon.gameObject.SetActive(false);

            string name = m_strPieceAtlasName;
            m_strPieceAtlasName = string.Empty;
            IconLoader.ReleaseTexture(name, LoadIconFinish);
        }
    }

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    private void LoadIconFinish(string strKey)
    {
        Texture iconTexture = IconLoader.GetTexture(strKey);
        if (iconTexture != null)
        {
            m_SpritePieceIcon.gameObject.SetActive(true);
            m_SpritePieceIcon.mainTexture = iconTexture;
            m_SpritePieceIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(iconTexture);
        }
        else
        {
            Debug.Log("LanternPieceItem InitGiftItem,There is no Texture : " + strKey);
        }
        EnableLoadingTexture(false);
    }

    /// <summary>
    /// 碎片视图子项初始化
    /// </summary>
    /// <param name="pieceInfo"></param>
    public void InitGiftItem(LanternPieceInfo pieceInfo, LanternPiece lanternPiece)
    {
        // Clearing first lets a pooled item be reused for another piece; with null info the item
        // keeps its old name, index and owner.
        ClearPieceItem();
        if (pieceInfo == null)
        {
            Debug.Log("Inif Gift Item Error: pieceInfo is null");
            return;
        }
        if (!string.IsNullOrEmpty(pieceInfo.m_PieceIconName))
        {
            m_strPieceAtlasName = pieceInfo.m_PieceIconName;
            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(m_strPieceAtlasName, LoadIconFinish);
        }
        m_LabelPieceName.text = pieceInfo.m_PieceName;
        m_nPieceIndex = pieceInfo.m_PieceIndex;
        m_LanternPiece = lanternPiece;
    }
    /// <summary>
    /// 选择碎片子项
    /// </summary>
    /// <param name="check"></param>
    private void OnCheckPiece(bool check)
    {
        // Unchecking is ignored; only a check on an item that has been initialised reaches the
        // owner.
        if (check && m_LanternPiece != null)
        {
            m_LanternPiece.CheckPieceItem(m_nPieceIndex);
        }
    }
}
