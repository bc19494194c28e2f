/*
 * Scrolls a one-line marquee of lucky-player messages. StartScroll builds one string from
 * CatTreasureData.LackyList through localized tips, widens it to at least the panel's clip width,
 * and starts the roll. Each Update then moves the panel left and its clip range right by the same
 * distance, so the visible window stays put while the text slides. When the clip x passes the
 * label width measured in SetTextToLabel, the panel and clip jump back to the serialized start
 * values, so the scroll loops.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.CatTreasure;
using PrideLor.Client.Logic.CatTreasure;

public class CatTreasure_LuckyPlayer : MonoBehaviour 
{
	[SerializeField]
	private UILabel m_LabelFirst;

	[SerializeField]
	private UIPanel m_LuckyPanel;

	[SerializeField]
	private Vector3 m_StartPos = Vector3.back;

	[SerializeField]
	private Vector4 m_ClipRange = Vector4.zero;

	[SerializeField]
	private Vector4 m_StartRange = Vector4.zero;

	[SerializeField]
	private float m_Speed; 

	/// <summary>
	/// Scratch copies: localPosition and clipRange are structs, so they are read, changed and
	/// written back whole.
	/// </summary>
	private Vector3 m_MovePanel = Vector3.zero;

	private Vector4 m_MovePanelClip = Vector4.zero;

	/// <summary>
	/// Set true only after StartScroll builds a non-null string; until then Update does nothing.
	/// </summary>
	private bool m_StartRoll = false;

	private List<string> stringList;

    /// <summary>
    /// Printed width of the whole label text, set by SetTextToLabel and compared in NeedRefreshPos.
    /// </summary>
    private float m_SecondWidth = 0;

	/// <summary>
	/// 开始滚动
	/// </summary>
	public void StartScroll()
	{
		string meetString = null;
		if (m_LabelFirst != null)
        {
            // Clearing the text and stopping the roll first makes a repeat call start over instead
            // of continuing the old scroll.
            m_LabelFirst.text = null;
        }
        m_StartRoll = false;
		if (m_LuckyPanel != null)
        {
            // Position and clip are reset before the text is measured, because SetTextToLabel
            // reads clipRange.z as the visible width.
            m_LuckyPanel.transform.localPosition = Vector4.zero;
            m_LuckyPanel.clipRange = m_StartRange;
            m_MovePanel = m_LuckyPanel.transform.localPosition;   
        }
        // stringList must be filled before GetLuckyString, which reads this field rather than a
        // parameter.
        stringList = GetLuckyStrList();
        meetString = GetLuckyString();
		// meetString is null only when the lucky list is null; an empty list gives an empty
		// string, which sets no text, but the roll still starts.
		if (meetString != null)
        {
			SetTextToLabel(meetString);
			m_StartRoll = true;
        }
	}

    /// <summary>
    /// 更新滚动
    /// </summary>
	private void Update()
    {
        if (m_StartRoll)
        {
            // Moving the panel by -d and the clip by +d keeps the window fixed on screen; at speed
            // 50 and 0.02 s per frame both move 1 unit.
            float distance = m_Speed * Time.deltaTime;
            m_MovePanel = m_LuckyPanel.transform.localPosition;
            m_MovePanel.x = m_MovePanel.x - distance;
            m_LuckyPanel.transform.localPosition = m_MovePanel;
            m_MovePanelClip = m_LuckyPanel.clipRange;
            m_MovePanelClip.x = m_MovePanelClip.x + distance;
            m_LuckyPanel.clipRange = m_MovePanelClip;

            // The reset uses m_StartPos and m_ClipRange, not the zero position and m_StartRange
            // that StartScroll applies.
            if (NeedRefreshPos())
            {
                m_LuckyPanel.transform.localPosition = m_StartPos;
                m_LuckyPanel.clipRange = m_ClipRange;
            }
        }
    }

    /// <summary>
    /// 获取幸运儿的信息列表
    /// </summary>
    /// <returns>The lucky string list.</returns>
    private List<string> GetLuckyStrList()
    {
        List<string> infoList = null;
        List<LuckyPlayerInfo> luckyPlayerList = CatTreasureData.LackyList;
        if (luckyPlayerList != null)
        {
            infoList = new List<string>();
            string playerInfo = null;
            string keyStr = null;

            for (int index = 0;index < luckyPlayerList.Count; index++)
            {
                // Coin type 2 picks the bound-coin tip; any other type picks the money tip.
                if (luckyPlayerList[index].m_CoinType == 2)
                {
                    keyStr = "CatTreasure_BindMBLackyName";
                }
                else
                {
                    keyStr = "CatTreasure_MoneyLackyName";
                }
                // The first argument is left empty; name, coin count and multiple follow in that
                // order.
                playerInfo = SystemTips.GetTipsContent(keyStr, new string[]
                                                                {
                                                                    string.Empty,              
                                                                    luckyPlayerList[index].m_PlayerName,
                                                                    luckyPlayerList[index].m_CoinNumber.ToString(),
                                                                    luckyPlayerList[index].m_Multiple.ToString()
                                                            });
                infoList.Add(playerInfo);
            }
        }
        // Null when the lucky list is null, an empty list when it has no entries.
        return infoList;
    }

    /// <summary>
    /// 获取一条跑马灯消息的字符串
    /// </summary>
    private string GetLuckyString()
    {
        string meetString = null;
        if (stringList != null)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Every entry, the last included, is followed by one space, so entries stay apart when
            // the text repeats.
            for (int index = 0; index < stringList.Count; index++)
            {
                sb.Append(stringList[index]);
                sb.Append(" ");
            }
            meetString = sb.ToString();
        }
        return meetString;
    }

	/// <summary>
	/// 设置Text到Label的movepath.
	/// </summary>
	/// <param name="str">String.</param>
	private void SetTextToLabel(string str)
	{
		if (!string.IsNullOrEmpty(str))
		{
			// Width is the font's printed size times the label's x scale; every width below is
			// measured the same way.
			float labelIndentity = m_LabelFirst.font.CalculatePrintedSize(str, m_LabelFirst.supportEncoding, m_LabelFirst.symbolStyle).x * m_LabelFirst.cachedTransform.localScale.x;
        	float width = 0;
			float advance = m_LuckyPanel.clipRange.z;

			if (labelIndentity < advance)
			{
				// Doubles the text until it is at least as wide as the clip: a 120-wide message in
				// a 300-wide clip becomes 240, then 480.
				while (labelIndentity < advance)
				{
					str += str;
					labelIndentity = m_LabelFirst.font.CalculatePrintedSize(str, m_LabelFirst.supportEncoding, m_LabelFirst.symbolStyle).x * m_LabelFirst.cachedTransform.localScale.x;
				}
			}

			string mSubString = null;

			// Builds mSubString, a prefix of str about one clip width wide, taking each
			// character's width from advance until the next one no longer fits.
			for (int index = 0; index < str.Length; index++)
			{
				char charA = str[index];
				float watchIndentity = m_LabelFirst.font.CalculatePrintedSize(charA.ToString(), m_LabelFirst.supportEncoding, m_LabelFirst.symbolStyle).x * m_LabelFirst.cachedTransform.localScale.x;
				
				if (advance < watchIndentity) 
				{ 
					break; 
				}
				// A markup tag starting with '[' is copied whole and uses no width. ParseSymbol
				// returns its length, and index moves by length - 1 because the loop adds one
				// more.
				if (charA == '[')
				{
					int length = NGUITools.ParseSymbol(str, index, null, false);
					if (length > 0)
					{
						for (int symbolIndex = index; symbolIndex < index + length; symbolIndex++)
						{
							charA = str[symbolIndex];
							mSubString += charA;
						}
						index += length - 1;
						continue;
					}
				}

				width += watchIndentity;
				advance -= watchIndentity;
				mSubString += charA;
			}

			// The label ends by repeating its first clip width of text.
			m_LabelFirst.text = str + mSubString;
            // This full width is where NeedRefreshPos resets the scroll.
            m_SecondWidth = m_LabelFirst.font.CalculatePrintedSize(str + mSubString, m_LabelFirst.supportEncoding, m_LabelFirst.symbolStyle).x * m_LabelFirst.cachedTransform.localScale.x;
		}
   	}

    /// <summary>
    /// 更新ClipRange坐标替换到开始位置.
    /// </summary>
    private bool NeedRefreshPos()
    {      
        bool mResule = false;
        // True once the clip window has moved past the whole label width.
        if (m_LuckyPanel.clipRange.x > m_SecondWidth)
        {
            mResule = true;

        }
        return mResule;
    }
}
