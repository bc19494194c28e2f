/*
 * Shows one player's row in a match ranking, with a name label, a score label and optional
 * highlight sprites for the local player. InitElem prepares the row and resets the stored mark to
 * 0; UpdateMark then changes the score, unless SetBigMamaNpcMark has locked the row. UpdatePos
 * records the row's rank index. For the local player's row, UpdatePos also drops the highlight
 * sprite to m_StartAlpha, and Update fades it back to full opacity over m_Duration seconds.
 * SetColor replaces the plain name background with a team-coloured sprite.
 */
using UnityEngine;

public class CMatchMarkElem : MonoBehaviour {

    [SerializeField]
    private UILabel m_NameLabel;
    [SerializeField]
    private UILabel m_MarkLabel;
    [SerializeField]
    private UISprite m_SelfSprite;
    [SerializeField]
    private UISprite m_SelfSprite2;
    [SerializeField]
    private UISprite m_BgName;
    [SerializeField]
    private UISprite m_SpriteTeam;
    [SerializeField]
    private float m_StartAlpha = 0.5f;
    [SerializeField]
    private float m_Duration = 1.0f;

    private string mPlayerName = string.Empty;
    private uint mPlayerMark = 0;

    private int mMarkPos = 0;
    private bool mIsSelf = false;
    private bool m_bIsBigMamaNpc = false;
    /// <summary>
    /// Alpha gained per second. With the defaults 0.5 and 1.0 it is 0.5, so at 60 frames per second
    /// each frame adds about 0.0083.
    /// </summary>
    private float mAlphaScale = 0.0f;

    public uint Mark
    {
        get { return mPlayerMark; }
    }

    public int Pos
    {
        get { return mMarkPos; }
    }

    void Awake()
    {
        if (m_StartAlpha < 0.0f)
        {
            m_StartAlpha = 0.0f;

        }
        else if (m_StartAlpha > 1.0f)
        {
            m_StartAlpha = 1.0f;
        }

        mAlphaScale = (1.0f - m_StartAlpha) / m_Duration;
        // The team sprite stays hidden until SetColor turns it on.
        m_SpriteTeam.gameObject.SetActive(false);
    }

    void Update()
    {
        // Runs only while the self sprite is shown and still faded, so other rows and finished
        // fades cost nothing.
        if (m_SelfSprite.gameObject.activeSelf == true && m_SelfSprite.alpha < 1.0f)
        {
            float fOffset = Time.deltaTime * mAlphaScale;
            float fNowAlpha = m_SelfSprite.alpha + fOffset;

            // The last frame can overshoot past 1, so the alpha is capped there.
            if(fNowAlpha > 1.0f)
            {
                m_SelfSprite.alpha = 1.0f;
            }
            else 
            {
                m_SelfSprite.alpha = fNowAlpha;
            }
        }
    }
    public void InitElem(string name, int markPos, bool isSelf)
    {
        m_bIsBigMamaNpc = false;
        mPlayerName = name;
        // A new row always starts at mark 0, and the label shows "0".
        mPlayerMark = 0;
        mMarkPos = markPos;
        mIsSelf = isSelf;

        m_NameLabel.text = mPlayerName;
        m_MarkLabel.text = mPlayerMark.ToString();
        if (isSelf == true)
        {
            // Highlights the local player's name in a warm yellow, about (1, 0.886, 0.373).
            float r = 255.0f/255.0f;
            float g = (1.0f*226.0f)/255.0f;
            float b = (1.0f*95.0f)/255.0f;
            m_NameLabel.color = new Color(r,g,b);

            m_SelfSprite.gameObject.SetActive(true);
            m_SelfSprite2.gameObject.SetActive(true);
        }
        else
        {
            m_SelfSprite.gameObject.SetActive(false);
            m_SelfSprite2.gameObject.SetActive(false);
        }
    }

    public void UpdateMark(uint mark)
    {
        // Once SetBigMamaNpcMark has run, score updates are ignored until InitElem clears the
        // flag.
        if (m_bIsBigMamaNpc == false)
        {
            mPlayerMark = mark;
            m_MarkLabel.text = mark.ToString();
        }
    }

    public void UpdatePos(int markPos)
    {
        mMarkPos = markPos;
        if(mIsSelf)
        {
            // Restarts the fade so the local player sees their row flash after moving rank.
            m_SelfSprite.alpha = m_StartAlpha;
        }
    }

    public void SetColor(PrideLor.Client.Common.RoomTeamColor  teamColor)
    {
        // Indexed by the team colour's byte value: value 0 maps to an empty name, 1 to the first
        // named sprite and 2 to the second.
        string[] stColorStringAry = { "", "yxz_paiming_red", "yxz_paiming_blue" };
        m_BgName.gameObject.SetActive(false);
        m_SpriteTeam.gameObject.SetActive(true);
        m_SpriteTeam.spriteName = stColorStringAry[(byte)teamColor];
    }

    public void SetBigMamaNpcMark(uint mark)
    {
        m_bIsBigMamaNpc = true;
        mPlayerMark = mark;
        // The real mark is still stored and returned by Mark (so team totals include it), but the
        // label hides it.
        m_MarkLabel.text = "?????";
    }
}
