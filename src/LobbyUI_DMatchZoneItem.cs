/*
 * Represents one lantern-zone entry in the zone list: it stores a zone ID and name, shows the
 * name, and on click passes both to the linked match-apply component.
 */
using UnityEngine;

public class LobbyUI_DMatchZoneItem : MonoBehaviour
{
    [SerializeField]
    UILabel m_LabelZoneName = null;

    LobbyUI_DMatchApply m_MatchApply = null;

    byte m_nCurZoneID = 0;
    string m_strCurZoneName = string.Empty;

    public byte ZoneID
    {
        get
        {
            return m_nCurZoneID;
        }
    }

    public string ZoneName
    {
        get
        {
            return m_strCurZoneName;
        }
    }

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    public void SetZone(byte zoneID, string zoneName)
    {
        m_nCurZoneID = zoneID;
        m_strCurZoneName = zoneName;
        m_LabelZoneName.text = zoneName;
    }

    public void SetMatchApply(LobbyUI_DMatchApply apply)
    {
        m_MatchApply = apply;
    }

    void OnChangeClickEvent()
    {
        // Clicks do nothing until SetMatchApply has been called.
        if (m_MatchApply != null)
        {
            m_MatchApply.ChooseZone(m_nCurZoneID, m_strCurZoneName);
        }
    }
}
