/*
 * Shows the gift-code activity: the title and description from AllActivityData.m_CDKeyInfo, then a
 * code input placed below the description. It sends the entered code to the server.
 * InitActivityInfo must run SetOrgPosition after the content text is set, because the input's
 * position comes from the measured text height.
 */
using System;
using UnityEngine;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Loading;


public class GiftExchange : MonoBehaviour
{
    [SerializeField]
    private UILabel m_ActiveTitle;
    [SerializeField]
    private UILabel m_ActiveContent;
    [SerializeField]
    private UIInput m_AwardCodeInput;

    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private GameObject m_ActivityTitle;
    [SerializeField]
    private GameObject m_ActivityInput;

    private Vector3 m_OrgPos = Vector3.zero;

    public void InitActivityInfo()
    {
        if (AllActivityData.m_CDKeyInfo == null)
        {
            Debug.Log("Init Activity Info Error: info is null");
            return;
        }

        m_ActiveTitle.text = AllActivityData.m_CDKeyInfo.m_Title;
        m_ActiveContent.text = AllActivityData.m_CDKeyInfo.m_Content;
        m_AwardCodeInput.text = string.Empty;

        // The title block is added to the grid first and the input after it. The input is then
        // moved to the position measured below the text.
        m_SimpleGrid.AddItemToGrid(m_ActivityTitle);
        m_ActivityTitle.transform.localScale = new Vector3(1, 1, 1);
        SetOrgPosition();
        m_SimpleGrid.AddItemToGrid(m_ActivityInput);
        m_ActivityInput.transform.localScale = new Vector3(1, 1, 1);
        m_ActivityInput.transform.localPosition = m_OrgPos;
    }

    private void SetOrgPosition()
    {
        int num = 0;
        string str = m_ActiveContent.text;
        string[] array = str.Split('\n');
        foreach (string ss in array)
        {
            Vector2 size = Vector2.zero;
            size = !String.IsNullOrEmpty(ss) ? m_ActiveContent.font.CalculatePrintedSize(ss, m_ActiveContent.supportEncoding, m_ActiveContent.symbolStyle) : Vector2.one;
            // Wrapped lines are width × scale / lineWidth rounded up: 600/400 gives 2, and an
            // exact 800/400 stays 2. Empty lines use a width of 1 and count as one line.
            int passageNum = (size.x * m_ActiveContent.cachedTransform.localScale.x % m_ActiveContent.lineWidth == 0) ? (int)(size.x * m_ActiveContent.cachedTransform.localScale.x / m_ActiveContent.lineWidth) : (int)((size.x * m_ActiveContent.cachedTransform.localScale.x / m_ActiveContent.lineWidth) + 1);
            num = num + passageNum;
        }

        float y = m_ActiveContent.cachedTransform.localPosition.y - num * m_ActiveContent.cachedTransform.localScale.y;
        // The input sits 50 below the bottom of the measured text.
        m_OrgPos = new Vector3(0, y - 50, 0);
    }

    private void OnClickConfirmBtn(GameObject go)
    {
        // An empty code shows a tip instead of sending. A sent code starts a wait that ends on the
        // success or failure reply.
        if (this.m_AwardCodeInput.text.Length > 0)
        {
            GameMsg_C2S_ItemAward pItemAward = new GameMsg_C2S_ItemAward();
            pItemAward.m_strAwardCode = m_AwardCodeInput.text;
            NetworkMgr.SendMsg(pItemAward);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_ItemAwardSuc, GameMsgType.MSG_S2C_ItemAwardFail);
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("AnnounceType_EmptyAwardCode"), null);
        }
    }
}
