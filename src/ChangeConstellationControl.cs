using System;
using UnityEngine;

/// <summary>
/// Window for picking a new birthday; the star-sign icon is recomputed from the chosen month and
/// day before the change is sent.
/// </summary>
public class ChangeConstellationControl : UIWnd
{
    string m_year = string.Empty;
    string m_month = string.Empty;
    string m_day = string.Empty;

    [SerializeField]
    UILabel m_LabelYear;
    [SerializeField]
    UILabel m_LabelMonth;
    [SerializeField]
    UILabel m_LabelDay;
    [SerializeField]
    UISprite m_IconCons;
    string birthdaydate = string.Empty;

    public override PrideLor.Client.Common.UIFlag UIID
    {
        get
        {
            return PrideLor.Client.Common.UIFlag.ui_changeconstellation;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        PlayerBase PlayerMain = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
        if (PlayerMain != null && PlayerMain.RoleAttr != null)
        {
            // Icon names are "xingzuo_" plus the sign index shifted by 2, the same offset
            // SetConstellation uses (i + 2).
            m_IconCons.spriteName = "xingzuo_" + (PlayerMain.RoleAttr.Constellation + 2).ToString();
            // Birthday is read as yyyyMMdd; anything shorter than 8 characters falls back to
            // 1990-1-1.
            if (PlayerMain.RoleAttr.Birthday.Length >= 8)
            {
                m_year = PlayerMain.RoleAttr.Birthday.Substring(0, 4);
                m_month = PlayerMain.RoleAttr.Birthday.Substring(4, 2);
                m_day = PlayerMain.RoleAttr.Birthday.Substring(6, 2);
            }
            else
            {
                m_year = 1990.ToString();
                m_month = 1.ToString();
                m_day = 1.ToString();
            }
        }
        else
        {
            m_year = 1990.ToString();
            m_month = 1.ToString();
            m_day = 1.ToString();

        }
        // Passed to the native date picker as its starting value, e.g. "1990-01-15".
        birthdaydate = m_year + "-" + m_month + "-" + m_day;
        m_LabelYear.text = m_year;
        m_LabelMonth.text = m_month;
        m_LabelDay.text = m_day;
        base.OnShowWnd(wndData);
    }

    // Use this for initialization
    void Start()
    {
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_ChangeConstellationRes, OnChangeConstellation);
    }

    void OnCancelChangeConstellation()
    {
        UIMgr.HideUI(UIID);
    }

    void OnChangeConstellation()
    {
        // The picker reports day, month and year through separate callbacks; only the year
        // callback refreshes the icon, so it must come after day and month.
        PCommonLogic.ChangeBirthdaySet(GetAndroidMsgDay, GetAndroidMsgMonth, GetAndroidMsgYear, birthdaydate);
    }
	
    void GetAndroidMsgDay(string str)
    {
        // Zero-pads to two digits, e.g. "7" becomes "07", so labels match the stored month and day
        // format.
        m_LabelDay.text = Convert.ToInt32(str).ToString("D2");
    }

    void GetAndroidMsgMonth(string str)
    {
        m_LabelMonth.text = Convert.ToInt32(str).ToString("D2");
    }
	
    void GetAndroidMsgYear(string str)
    {
        m_LabelYear.text = str;
        SetConstellation();
    }

    void SetConstellation()
    {
        int month = Convert.ToInt32(m_LabelMonth.text);
        int day = Convert.ToInt32(m_LabelDay.text);

        float number = 0;
        // Early January belongs to the sign that started in December, so it is mapped past 12 as
        // 13.dd to keep the table ascending.
        if (month == 1 && day < 20)
        {
            number = float.Parse(string.Format("13.{0:D2}", day), System.Globalization.CultureInfo.InvariantCulture);
        }
        else
        {
            // Encodes the date as month.day, e.g. March 5 becomes 3.05; the D2 pad keeps 3.05
            // below 3.21.
            number = float.Parse(string.Format("{0}.{1:D2}", month, day), System.Globalization.CultureInfo.InvariantCulture);
        }
        // Start date of each sign as month.day, ascending; 13.20 only closes the last range.
        float[] constellation = { 1.20f, 2.19f, 3.21f, 4.20f, 5.21f, 6.22f, 7.23f, 8.23f, 9.23f, 10.24f,
                                11.23f, 12.22f, 13.20f};
        // Each date falls in at most one [start, next start) range, so at most one assignment
        // happens.
        for (int i = 0; i < constellation.Length - 1; i++)
        {
            int next = i + 1;
            if (number >= constellation[i] && number < constellation[next])
            {
                m_IconCons.spriteName = "xingzuo_" + (i + 2).ToString();
            }
        }
    }

    void OnSecondChangeConstellation()
    {
        // Only asks for confirmation when the picked date differs from the one shown at open;
        // otherwise the window just closes.
        if (!m_LabelYear.text.Equals(m_year) || !m_LabelMonth.text.Equals(m_month) || !m_LabelDay.text.Equals(m_day))
        {
            // Tip arguments start with an empty first slot; the date parts follow.
            string strTip = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ChangeConstellation_SureChange", new string[]{ string.Empty, m_LabelYear.text, m_LabelMonth.text, m_LabelDay.text });
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowYesNoTipsBox(strTip, OnSecondConstellation, null);
        }
        else
        {
            UIMgr.HideUI(UIID);
        }
    }

    void OnSecondConstellation()
    {
        RequestChangeName(m_LabelYear.text, m_LabelMonth.text, m_LabelDay.text);
    }
	
    void RequestChangeName(string year, string month, string day)
    {
        var msg = new PrideLor.Client.Network.Player.GameMsg_C2S_ChangeConstellation()
        {
            m_szYear = year,
            m_szMonth = month,
            m_szDay = day,
        };

        PrideLor.Client.Network.NetworkMgr.SendMsg(msg);
    }

    void OnChangeConstellation(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.Player.GameMsg_S2C_ChangeConstellationRes res = msg as PrideLor.Client.Network.Player.GameMsg_S2C_ChangeConstellationRes;
        if (res != null)
        {
            string strTip = string.Empty;
            // Success shows its tip and closes the window; 1, 2 and 3 select specific tips, and any
            // other code shows an empty tip.
            if (res.m_nRes == (byte)PrideLor.Client.Network.Player.GameMsg_S2C_ChangeConstellationRes.ChangeConstellationResault.Success)
            {
                strTip = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ChangeConstellation_Suc");
                PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(strTip, null);
                UIMgr.HideUI(UIID);
            }
            else
            {
                if (res.m_nRes == 1)
                {
                    strTip = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ChangeConstellation_Invalid");
                }
                else if (res.m_nRes == 2)
                {
                    strTip = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ChangeConstellation_Same");
                }
                else if (res.m_nRes == 3)
                {
                    strTip = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ChangeConstellation_Fail");
                }
                PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(strTip, null);
            }
        }
    }
}
