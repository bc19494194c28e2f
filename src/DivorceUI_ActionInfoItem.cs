/*
 * Builds one action record line: a 24-hour timestamp, a newline, then a localised sentence keyed
 * by the action type, with colour-tagged sender and receiver names filled in. After setting the
 * text it counts how many wrapped lines the label will occupy. It reports the resulting offset to
 * its owning DivorceUI_ActionInfo, which uses it to place the next item.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.Divorce;
using System.Text;

  public class DivorceUI_ActionInfoItem : DragpanelItem
  {
    [SerializeField]
    private UILabel m_InfoContent;

    /// <summary>
    /// Stays null when init returns early, so no offset is reported in that case.
    /// </summary>
    private DivorceUI_ActionInfo m_Control;

    public void InitActionInfoItem(DivorceActionInfo actionInfo, DivorceUI_ActionInfo control)
    {
      if (actionInfo == null)
      {
        Debug.Log("Init Divorce Action Info Item Error: actionInfo is null");
        return;
      }
      m_Control = control;
      // The HH format is a 24-hour clock.
      string dateStr = CommonFunc.GetDateTimeByUnsignedInt32From1970(actionInfo.m_ActionDate).ToString("yyyy-MM-dd HH:mm");
      string SenderInfo = string.Empty;
      if (!string.IsNullOrEmpty(actionInfo.m_SenderName))
      {
        // These are NGUI colour tags: a Man sex value gets the blue tint and any other value the
        // pink one, and [-] closes the colour. An empty name leaves that slot of the sentence
        // blank.
        if (actionInfo.m_SenderSex == (byte)GenderType.Man)
        {
          SenderInfo = "[7BA6FF]" + actionInfo.m_SenderName + "[-]";
        }
        else
        {
          SenderInfo = "[FF7BA0]" + actionInfo.m_SenderName + "[-]";
        }
      }
      string reciverInfo = string.Empty;
      if (!string.IsNullOrEmpty(actionInfo.m_ReciverName))
      {
        if (actionInfo.m_ReciverSex == (byte)GenderType.Man)
        {
          reciverInfo = "[7BA6FF]" + actionInfo.m_ReciverName + "[-]";
        }
        else
        {
          reciverInfo = "[FF7BA0]" + actionInfo.m_ReciverName + "[-]";
        }

      }
      string contentStr = SystemTips.GetTipsContent("Divorce_ActionInfo_" + actionInfo.m_ActionType.ToString(), string.Empty, SenderInfo, reciverInfo);
      StringBuilder strBuilder = new StringBuilder();
      strBuilder.Append(dateStr);
      strBuilder.Append("\n");
      strBuilder.Append(contentStr);
      m_InfoContent.text = strBuilder.ToString();
      CheckItemOffset();
    }

    void CheckItemOffset()
    {
      int newLine = 0;
      string info = m_InfoContent.text;
      // Each newline-separated segment is measured on its own, so the timestamp and the sentence
      // are counted separately.
      string[] strs = info.Split('\n');
      for (int i = 0, imax = strs.Length; i < imax; i++)
      {
        string s = strs[i];
        Vector2 v = Vector2.zero;
        if (!string.IsNullOrEmpty(s))
        {
          v = m_InfoContent.font.CalculatePrintedSize(s, m_InfoContent.supportEncoding, m_InfoContent.symbolStyle);
        }
        else
        {
          // An empty segment is given width 1 so it still counts as one line.
          v = Vector2.one;
        }
        int t;
        // This is a ceiling division of the scaled width by lineWidth. A width of 250 at lineWidth
        // 200 gives 250 % 200 = 50, so (int)(1.25 + 1) = 2 lines; a width of 400 divides evenly
        // and also gives exactly 2.
        if ((v.x * m_InfoContent.cachedTransform.localScale.x) % m_InfoContent.lineWidth == 0)
        {
          t = (int)(v.x * m_InfoContent.cachedTransform.localScale.x / m_InfoContent.lineWidth);
        }
        else
        {
          t = (int)(v.x * m_InfoContent.cachedTransform.localScale.x / m_InfoContent.lineWidth + 1);
        }
        newLine += t;
      }
      // Subtracts the text height (lines times the label's y scale) from the label's y. For
      // example, y = -10 with 2 lines at scale 20 gives -50, and the further 5 subtracted below
      // leaves a gap between items.
      float offset = m_InfoContent.transform.localPosition.y - newLine * m_InfoContent.cachedTransform.localScale.y;
      if (m_Control != null)
      {
        m_Control.SetActionInfoItemPos(offset - 5);
      }
    }
  }
