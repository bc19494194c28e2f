/*
 * Fills the hit-count panel of the result window: the local player's perfect, great, good, bad and
 * miss counts plus a mode-dependent extra value on one side, and a chosen opponent's counts on the
 * other. SetStaticLabel sets the heading for that extra value and the column layout, and
 * MatchResultUI_Control calls it before either detail method.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Room;

public class MatchResultUI_Detail : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject      m_VsObject;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject      m_VsPointGroup;

    [UnityEngine.SerializeField]
    private UILabel     m_Static;
    [UnityEngine.SerializeField]
    private UILabel     m_LabelStatic;
    [UnityEngine.SerializeField]
    private UILabel     m_MyPerfect;
    [UnityEngine.SerializeField]
    private UILabel     m_MyGreat;
    [UnityEngine.SerializeField]
    private UILabel     m_MyGood;
    [UnityEngine.SerializeField]
    private UILabel     m_MyBad;
    [UnityEngine.SerializeField]
    private UILabel     m_MyMiss;
    [UnityEngine.SerializeField]
    private UILabel     m_MyCombo;
    [UnityEngine.SerializeField]
    private UILabel     m_VsPlayerRank;
    [UnityEngine.SerializeField]
    private UILabel     m_VsPerfect;
    [UnityEngine.SerializeField]
    private UILabel     m_VsGreat;
    [UnityEngine.SerializeField]
    private UILabel     m_VsGood;
    [UnityEngine.SerializeField]
    private UILabel     m_VsBad;
    [UnityEngine.SerializeField]
    private UILabel     m_VsMiss;
    [UnityEngine.SerializeField]
    private UILabel     m_VsCombo;

    /// <summary>
    /// 设置静态标签
    /// </summary>
    public void SetStaticLabel(SongMode mode)
    {
        // Both combo labels are switched on each time; song modes not listed below leave the
        // heading empty.
        m_MyCombo.gameObject.SetActive(true);
        m_VsCombo.gameObject.SetActive(true);

        string str = string.Empty;

        if (mode == SongMode.Taiko || mode == SongMode.Osu || mode == SongMode.Rhythm || mode == SongMode.Rainbow || mode == SongMode.SuperOsu)
        {
            str = "Combo";
        }
        else if (mode == SongMode.Tradition || mode == SongMode.Audition)
        {
            str = SystemTips.GetTipsContent("Score_SeriesPerfect");
        }
        else if (mode == SongMode.HeartBeat)
        {
            str = SystemTips.GetTipsContent("HeartBeat_HBPoint");
        }

        m_Static.text = str;
        m_LabelStatic.text = str;

        // Only dancers see the opponent column; for anyone else it is hidden and the point group
        // is moved 100 units left.
        if (RoomData.Me != null
            && RoomData.Me.RoleType == RoleRoomType.Dancer)
        {
            m_VsObject.SetActive(true);
            m_VsPointGroup.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
        }
        else
        {
            m_VsObject.SetActive(false);
            m_VsPointGroup.transform.localPosition = new UnityEngine.Vector3(-100f, 0f, 0f);
        }
    }

    public void SetMyselfDetail(RoomMark markInfo)
    {
        m_MyPerfect.text = markInfo.Perfect.ToString();
        // The great label shows the Cool count. For heart-beat songs the extra value is the mark
        // of the local player's heart-beat team; when RoomData has none, the label keeps its old
        // text.
        m_MyGreat.text = markInfo.Cool.ToString();
        m_MyGood.text = markInfo.Good.ToString();
        m_MyBad.text = markInfo.Bad.ToString();
        m_MyMiss.text = markInfo.Miss.ToString();

        if (RoomData.PlaySongMode != SongMode.HeartBeat)
        {
            m_MyCombo.text = markInfo.Special.ToString();
        }
        else
        {
            HeartBeatMarkInfo info = RoomData.GetHeartBeatMark((byte)(RoomData.Me.HBTeam));
            if (info != null)
            {
                m_MyCombo.text = info.m_HeartBeatMark.ToString();
            }
        }
    }

    public void SetVsOtherDetail(RoomMark markInfo, RoomPlayer playerInfo)
    {
        // Same fill for another player, with the place shown as No. plus the number, e.g. No.2,
        // and the heart-beat mark taken from that player's team.
        m_VsPlayerRank.text = "No." + markInfo.Place.ToString();
        m_VsPerfect.text = markInfo.Perfect.ToString();
        m_VsGreat.text = markInfo.Cool.ToString();
        m_VsGood.text = markInfo.Good.ToString();
        m_VsBad.text = markInfo.Bad.ToString();
        m_VsMiss.text = markInfo.Miss.ToString();

        if (RoomData.PlaySongMode != SongMode.HeartBeat)
        {
            m_VsCombo.text = markInfo.Special.ToString();
        }
        else
        {
            HeartBeatMarkInfo info = RoomData.GetHeartBeatMark((byte)(playerInfo.HBTeam));
            if (info != null)
            {
                m_VsCombo.text = info.m_HeartBeatMark.ToString();
            }
        }
    }
}
