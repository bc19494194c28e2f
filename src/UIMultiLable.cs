/*
 * Splits text into lines by measuring each character's printed width with the font. Each line is
 * shown in its own UILabel child named "_label", and the labels are stacked m_LineHeight apart
 * according to the pivot. Labels are pooled in m_LableCache: RefreshText reuses them in order
 * through Occupy, creates more when needed and deactivates the extras. ResetCache destroys every
 * "_label" child and drops the pool. Setting Text to null or empty clears all labels, and setting
 * Font rebuilds them with the current text.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class UIMultiLable : MonoBehaviour
{
#region [Field&Property]
    /// <summary>
    /// Children with this name are treated as owned by this component and destroyed by ResetCache.
    /// </summary>
    const string m_LableName = "_label";
    [SerializeField]
    UIFont m_Font;

    [SerializeField]
    private UIWidget.Pivot m_Pivot = UIWidget.Pivot.Center;

    [SerializeField]
    private float m_LineHeight = 0f;

    [SerializeField]
    private int m_FontSize = 0;

    [SerializeField]
    private int m_MaxLineWidth = 0;

    [SerializeField]
    private int m_Depth = 0;

    [SerializeField]
    private bool m_Encoding = false;

    [SerializeField]
    private string m_Text = null;

    /// <summary>
    /// Count of cached labels handed out in the current pass; Occupy returns the label at this
    /// index next.
    /// </summary>
    private int m_UsedCount = 0;
    private List<UILabel> m_LableCache = null;

    public string Text
    {
        set
        {
            if (string.IsNullOrEmpty(value))
            {
                // ResetCache leaves m_Text null, so an empty value is stored as null.
                ResetCache();
            }
            else if (m_Text != value)
            {
                // Only a changed text is laid out again.
                m_Text = value;
                RefreshText();
            }
        }
        get
        {
            return m_Text;
        }
    }

    public UIFont Font
    {
        set
        {
            if (m_Font != value)
            {
                // Saved first because ResetCache sets m_Text to null.
                string text = m_Text;
                ResetCache();
                m_Font = value;
                if (!string.IsNullOrEmpty(text))
                {
                    m_Text = text;
                    RefreshText();
                }
            }
        }
        get
        {
            return m_Font;
        }
    }
#endregion

#region [Mono Function]
    void Awake()
    {
        // An unset font, or one with this name, is replaced by GlobalValue.s_UIFont.
        if (m_Font == null || m_Font.name == "pr_ui-font")
            m_Font = GlobalValue.s_UIFont;
        // ResetCache also clears m_Text, so RefreshText here works on an empty string and shows no
        // label until Text is set.
        ResetCache();
        RefreshText();
    }
#endregion

#region [own Func]
    void RefreshText()
    {
        if (string.IsNullOrEmpty(m_Text)) m_Text = string.Empty;
        
        List<string> lines = ParseTextToLines(m_Text);
        if (lines != null)
        {
            int nLines = lines.Count;
            UILabel label = null;
            // Restarts the pool so labels are reused from index 0.
            m_UsedCount = 0;
            for (int i = 0; i < nLines; i++)
            {
                label = Occupy();
                if (label != null)
                {
                    label.text = lines[i];
                    switch (m_Pivot)
                    {
                        case UIWidget.Pivot.TopLeft:
                        case UIWidget.Pivot.Top:
                        case UIWidget.Pivot.TopRight:
                            // Top pivots hang lines downward from the origin; e.g. height 20
                            // places three lines at 0, -20 and -40.
                            label.transform.localPosition = m_LineHeight * i * Vector3.down;
                            break;
                        case UIWidget.Pivot.BottomLeft:
                        case UIWidget.Pivot.Bottom:
                        case UIWidget.Pivot.BottomRight:
                            // Bottom pivots stack lines upward so the last one sits at the origin.
                            label.transform.localPosition = m_LineHeight * (nLines - 1 - i) * Vector3.up;
                            break;
                        default:
                            // Other pivots center the block; e.g. three lines with height 20 sit
                            // at +20, 0 and -20.
                            label.transform.localPosition = m_LineHeight / 2 * (nLines - 1 - i * 2) * Vector3.up;
                            break;
                    }

                }
            }

            if (m_LableCache != null)
            {
                // Pooled labels beyond the current line count are hidden, not destroyed, so they
                // can be reused later.
                for (int i = nLines; i < m_LableCache.Count; ++i)
                {
                    label = m_LableCache[i];
                    if (label != null)
                    {
                        label.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    void ResetCache()
    {
        UILabel label = null;
        m_Text = null;

        m_UsedCount = 0;
        m_LableCache = null;
        UILabel[] labels = this.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < labels.Length; ++i)
        {
            label = labels[i];
            if (label != null && label.name == m_LableName)
            {
                NGUITools.DestroyImmediate(label.gameObject);
            }
        }
    }

    List<string> ParseTextToLines(string str)
    {
        List<string> ret = new List<string>();
        UIFont font = m_Font;
        // A null list makes RefreshText leave the existing labels as they are.
        if (font == null) return null;

        bool encoding = m_Encoding;
        float fontsize = m_FontSize;
        float maxLineWidth = m_MaxLineWidth;

        StringBuilder sb = new StringBuilder();
        float elementWidth = 0f;

        string lineColor = null;
        #region [function parse]
        for (int i = 0; i < str.Length; ++i) 
        {
            char x = str[i];
            Vector2 vec = font.CalculatePrintedSize( x.ToString(), encoding, UIFont.SymbolStyle.Uncolored);
            // The character's width at unit size is scaled by m_FontSize; it is measured before
            // the check for a markup tag.
            float elementWidthTemp = vec.x * fontsize;

            if (x == '[')
            {
                // A positive result is used as the length of a markup tag starting at i; tags add
                // no width.
                int start = NGUITools.ParseSymbol(str, i, null, false);
                if (start > 0)
                {
                    // The last tag is kept as the open color, and "[-]" closes it.
                    lineColor = str.Substring(i, start);
                    sb.Append(lineColor);
                    if(lineColor == "[-]")
                    {
                        lineColor = null;
                    }
                    // Skips the rest of the tag; the loop's ++i moves past its last character.
                    i += start - 1;
                    continue;
                }
            }

            // Breaks before any character that would bring the line to or past m_MaxLineWidth,
            // even when the line is still empty, so a character at least that wide first yields an
            // empty line.
            if (elementWidthTemp + elementWidth >= maxLineWidth)
            {
                elementWidth = 0;
                if(!string.IsNullOrEmpty(lineColor))
                {
                    // Closes the open color on this line and reopens it at the start of the next
                    // one, so the color carries across the break.
                    sb.Append( "[-]" );
                    ret.Add( sb.ToString());
                    sb = new StringBuilder(lineColor);
                }
                else
                {
                    ret.Add(sb.ToString());
                    sb = new StringBuilder();
                }               
            }

            sb.Append(x);
            elementWidth += elementWidthTemp;
        }
        #endregion

        // Adds the last partial line only when it has content.
        if (!string.IsNullOrEmpty(sb.ToString()))
        {
            ret.Add(sb.ToString());
        }

        return ret;
    }

    UILabel Occupy()
    {
        UILabel ret = null;
        if (m_LableCache == null)
        {
            m_LableCache = new List<UILabel>();
        }

        // Reuses a pooled label and reactivates it.
        if (m_UsedCount < m_LableCache.Count)
        {
            ret = m_LableCache[m_UsedCount];
            ret.gameObject.SetActive(true);
            m_UsedCount++;
        }
        else
        {
            // A new label gets the pooled name and this object's layer, so ResetCache can find it
            // and it renders with this object.
            GameObject lebelObject = new GameObject(m_LableName);
            lebelObject.layer = this.gameObject.layer;
            ret = lebelObject.AddComponent<UILabel>();
            if (ret != null)
            {
                m_LableCache.Add(ret);
                InitLabel(ret);
                m_UsedCount++;
            }
            else
            {
                // When the component could not be added, the empty object is removed and null is
                // returned, so RefreshText skips that line.
                Destroy(lebelObject);
            }            
        }

        return ret;
    }

    void InitLabel(UILabel label)
    {
        if (label != null)
        {
            label.font = m_Font;
            // The label's own wrapping width is the same limit that the splitting uses.
            label.lineWidth = m_MaxLineWidth;
            label.supportEncoding = m_Encoding;
            label.pivot = m_Pivot;
            label.depth = m_Depth;

            label.transform.parent = this.transform;
            label.transform.localRotation = Quaternion.identity;
            // The font size becomes the label's x and y scale, and z is 0.
            label.transform.localScale = new Vector3(m_FontSize, m_FontSize);
            label.gameObject.SetActive(true);
        }
    }
#endregion
}
