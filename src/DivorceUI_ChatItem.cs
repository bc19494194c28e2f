/*
 * Formats one chat line for the divorce room. The line is a colour-tagged sender name followed by
 * either a colon and the message for normal chat, or a gift sentence naming the receiver and the
 * gift with its count or duration. After setting the text it counts the label's wrapped lines. It
 * then reports an offset to its owning DivorceUI_ChatList, which shifts the position for the next
 * item.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.Divorce;
using System.Text;

  public class DivorceUI_ChatItem : DragpanelItem
  {
    [SerializeField]
    private UILabel m_ChatContent;

    /// <summary>
    /// Stays null when init returns early, so no offset is reported in that case.
    /// </summary>
    private DivorceUI_ChatList m_Control;

    public void InitChatItem(DivorceActionInfo chatInfo, DivorceUI_ChatList control)
    {
      if (chatInfo == null)
      {
        Debug.Log("Init Divorce Chat Item Error: chatInfo is null");
        return;
      }
      m_Control = control;
      string senderInfo = string.Empty;
      if (!string.IsNullOrEmpty(chatInfo.m_SenderName))
      {
        // NGUI colour tags: a Man sex value is tinted blue and any other value pink; an empty name
        // adds nothing.
        if (chatInfo.m_SenderSex == (byte)GenderType.Man)
        {
          senderInfo = "[7BA6FF]" + chatInfo.m_SenderName + "[-]";
        }
        else
        {
          senderInfo = "[FF7BA0]" + chatInfo.m_SenderName + "[-]";
        }
      }
      StringBuilder strBuilder = new StringBuilder();
      strBuilder.Append(senderInfo);
      // Any other action type shows only the sender name.
      if (chatInfo.m_ActionType == (byte)DivorceActionType.NormalChat)
      {
        strBuilder.Append(SystemTips.GetTipsContent("All_Colon"));
        strBuilder.Append(chatInfo.m_Content);
      }
      else if (chatInfo.m_ActionType == (byte)DivorceActionType.SendGift)
      {
        string reciverInfo = string.Empty;
        if (!string.IsNullOrEmpty(chatInfo.m_ReciverName))
        {
          if (chatInfo.m_ReciverSex == (byte)GenderType.Man)
          {
            reciverInfo = "[7BA6FF]" + chatInfo.m_ReciverName + "[-]";
          }
          else
          {
            reciverInfo = "[FF7BA0]" + chatInfo.m_ReciverName + "[-]";
          }
        }
        strBuilder.Append(SystemTips.GetTipsContent("Divorce_SendGift", string.Empty, reciverInfo));
        // If the gift's item id is unknown, only the sender and the gift sentence are shown,
        // without name or amount.
        CItemInfo itemInfo = ItemDataMgr.GetByID(chatInfo.m_GiftInfo.m_nItemID);
        if (itemInfo != null)
        {
          strBuilder.Append(itemInfo.m_strName);
          strBuilder.Append("x");
          // Stackable items show their count plus a unit tip, for example 3 and the unit. Other
          // items show a duration instead.
          if (itemInfo.IsExpandable())
          {
            strBuilder.Append(chatInfo.m_GiftInfo.m_nCount.ToString());
            strBuilder.Append(SystemTips.GetTipsContent("ItemBag_Unit"));
          }
          else
          {
            string matuneStr = string.Empty;
            int matuneValue = chatInfo.m_GiftInfo.m_nMatune;
            // A stored value of 0 falls back to the item's default duration. Any value of 0 or
            // more shows only the largest nonzero unit among days, hours and minutes, and shows
            // nothing if all are zero. A value of -1 shows the forever tip, and other negatives
            // show nothing.
            if (matuneValue >= 0)
            {
              if (matuneValue == 0)
              {
                matuneValue = itemInfo.m_nMatune;
              }
              GameTime tempTime = new GameTime(matuneValue);
              if (tempTime.Day > 0)
              {
                matuneStr += tempTime.Day.ToString() + SystemTips.GetTipsContent("ItemBag_Day");
              }
              else if (tempTime.Hour > 0)
              {
                matuneStr += tempTime.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
              }
              else if (tempTime.Minute > 0)
              {
                matuneStr += tempTime.Minute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
              }
            }
            else if (matuneValue == -1)
            {
              matuneStr = SystemTips.GetTipsContent("ItemBag_Forever");
            }
            strBuilder.Append(matuneStr);
          }
        }
      }
      m_ChatContent.text = strBuilder.ToString();
      CheckItemOffset();
    }

    void CheckItemOffset()
    {
      int newLine = 0;
      string info = m_ChatContent.text;
      string[] strs = info.Split('\n');
      for (int i = 0, imax = strs.Length; i < imax; i++)
      {
        string s = strs[i];
        Vector2 v = Vector2.zero;
        if (!string.IsNullOrEmpty(s))
        {
          v = m_ChatContent.font.CalculatePrintedSize(s, m_ChatContent.supportEncoding, m_ChatContent.symbolStyle);
        }
        else
        {
          // An empty segment is treated as width 1 so a blank line still adds one line.
          v = Vector2.one;
        }
        int t;
        // Same ceiling division as the action item: a scaled width of 250 over lineWidth 200
        // counts 2 lines, and exactly 400 also counts 2.
        if ((v.x * m_ChatContent.cachedTransform.localScale.x) % m_ChatContent.lineWidth == 0)
        {
          t = (int)(v.x * m_ChatContent.cachedTransform.localScale.x / m_ChatContent.lineWidth);
        }
        else
        {
          t = (int)(v.x * m_ChatContent.cachedTransform.localScale.x / m_ChatContent.lineWidth + 1);
        }
        newLine += t;
      }
      // The text height is subtracted from the label's y, and a further 5-unit gap is removed,
      // giving the offset the list applies.
      float offset = m_ChatContent.cachedTransform.localPosition.y - newLine * m_ChatContent.cachedTransform.localScale.y;
      if (m_Control != null)
      {
        m_Control.SetChatItemPos(offset - 5);
      }
    }
  }
