/*
 * One emote button: sets its sprite from its serialized ID and forwards clicks to the control that
 * queues and plays emotes.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;

public class CatWalkPKUI_FacialExItem : MonoBehaviour
{
    [SerializeField] private CatWalkPKUI_FacialExControl m_Control = null;
    [SerializeField] private byte m_nID = 0;
    [SerializeField] private UIImageButton m_btnFacialEx = null;
    [SerializeField] private UILabel m_txtName = null;

    private void Start()
    {
        string pic = "titai_bq_" + m_nID.ToString("00");
        m_btnFacialEx.normalSprite = pic;
        m_btnFacialEx.hoverSprite = pic;
        m_btnFacialEx.pressedSprite = pic;
        m_btnFacialEx.target.spriteName = pic;

        // The text key has no zero padding, e.g. ID 5 looks up "titai_bq_5", while its sprite is
        // "titai_bq_05".
        m_txtName.text = SystemTips.GetTipsContent("titai_bq_" + m_nID);
    }

    #region 发送 选择表情
    public void OnClickBtn()
    {
        m_Control.ClickFacialEx(m_nID);
    }
	#endregion    
}
