using System;
using System.Globalization;
using System.IO;

using PrideLor.Client.Common;

/// <summary>
/// Base of the stage (beat chart) of a dance match: the timing every mode shares and the helpers
/// the mode readers use to cut the lines of a stage file.
/// The shared settings are "KEY:value" lines: BPM (beats per minute), BEATN (beats per round),
/// OFFSET (ms to the first beat), OFFSET_2 (ms, second offset of the heart-beat mode; defaults to
/// OFFSET), KSPEED (ball speed factor), DANCETIME (ms when the dancers start; defaults to OFFSET)
/// and MATCHTIME (ms when the match ends).
/// </summary>
public class CMatchStageInfo
{
    /// <summary>
    /// Milliseconds per beat.
    /// </summary>
    public float mBPM = 500f;
    public int mBeatN = 4;
    /// <summary>
    /// Seconds from the start of the music to the first beat.
    /// </summary>
    public float mOffset = 0f;
    public float mOffset_2 = 0f;
    public float mKSpeed = 1f;
    /// <summary>
    /// Seconds from the start of the music to the start of the dancing.
    /// </summary>
    public float mDanceTime = 0f;
    /// <summary>
    /// Seconds from the start of the music to the end of the match.
    /// </summary>
    public float mMatchTime = 0f;
    /// <summary>
    /// Mark of an all-perfect run, filled by the readers.
    /// </summary>
    public int m_AllCombo = 0;

    private bool mHasOffset2 = false;
    private bool mHasDanceTime = false;
    private bool mHasRead = false;

    /// <summary>
    /// True once a reader has read lines into this stage (the match window may read it before
    /// the match starts; a stage is read once).
    /// </summary>
    public bool HasRead
    {
        get { return mHasRead; }
    }

    /// <summary>
    /// Seconds per beat.
    /// </summary>
    public float BeatTime
    {
        get { return mBPM / 1000f; }
    }

    /// <summary>
    /// Seconds per round (mBeatN beats).
    /// </summary>
    public float RoundTime
    {
        get { return BeatTime * mBeatN; }
    }

    /// <summary>
    /// Reads a stage file's bytes. Each mode reads its own layout; this base reads only the
    /// shared "KEY:value" lines (modes whose rounds come from ParseStageInfo).
    /// </summary>
    public virtual void LoadStageInfo(byte[] stageInfo)
    {
        if (stageInfo == null)
        {
            return;
        }
        using (MemoryStream ms = new MemoryStream(stageInfo))
        {
            using (StreamReader sr = new StreamReader(ms, CommonFunc.GetCharsetEncoding()))
            {
                string line = null;
                while ((line = sr.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (IsComment(line) || BeginWithFlag(line, '#') || BeginWithFlag(line, '@'))
                    {
                        continue;
                    }
                    string key = string.Empty;
                    string value = string.Empty;
                    SeparateString(line, ':', ref key, ref value);
                    SetMatchValue(key.ToUpper(), value);
                }
            }
        }
    }

    /// <summary>
    /// Builds the stage from the static data instead of a stage file (modes that keep their
    /// stage in the data tables).
    /// </summary>
    public virtual void ParseStageInfo()
    {
    }

    /// <summary>
    /// Applies one shared "KEY:value" setting; the key is upper case. Unknown keys are ignored.
    /// </summary>
    public virtual void SetMatchValue(string key, string value)
    {
        mHasRead = true;
        if (key == null || value == null)
        {
            return;
        }
        float fValue = 0f;
        if (!float.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out fValue))
        {
            return;
        }

        switch (key.Trim())
        {
            case "BPM":
                if (fValue > 0f)
                {
                    mBPM = 60000f / fValue;
                }
                break;
            case "BEATN":
                if (fValue > 0f)
                {
                    mBeatN = (int)fValue;
                }
                break;
            case "OFFSET":
                mOffset = fValue / 1000f;
                if (!mHasOffset2)
                {
                    mOffset_2 = mOffset;
                }
                if (!mHasDanceTime)
                {
                    mDanceTime = mOffset;
                }
                break;
            case "OFFSET_2":
                mOffset_2 = fValue / 1000f;
                mHasOffset2 = true;
                break;
            case "KSPEED":
                if (fValue > 0f)
                {
                    mKSpeed = fValue;
                }
                break;
            case "DANCETIME":
                mDanceTime = fValue / 1000f;
                mHasDanceTime = true;
                break;
            case "MATCHTIME":
                mMatchTime = fValue / 1000f;
                break;
        }
    }

    /// <summary>
    /// True when the line starts with the flag character.
    /// </summary>
    protected bool BeginWithFlag(string line, char flag)
    {
        mHasRead = true;
        return !string.IsNullOrEmpty(line) && line[0] == flag;
    }

    /// <summary>
    /// True when the line starts with a digit (after a minus sign).
    /// </summary>
    protected bool BeginWithNum(string line)
    {
        mHasRead = true;
        if (string.IsNullOrEmpty(line))
        {
            return false;
        }
        char c = line[0];
        if (c == '-' && line.Length > 1)
        {
            c = line[1];
        }
        return c >= '0' && c <= '9';
    }

    /// <summary>
    /// Comment lines start with "//"; empty lines count as comments too.
    /// </summary>
    protected bool IsComment(string line)
    {
        mHasRead = true;
        return string.IsNullOrEmpty(line) || line.StartsWith("//", StringComparison.Ordinal);
    }

    /// <summary>
    /// Reads the tag of a flagged line ("#Round 1: 0101" or "#PatEnd") and leaves the rest of the
    /// line, without the flag and the tag word, in line.
    /// </summary>
    protected StageTag AnalyseTag(ref string line, char flag)
    {
        string body = line;
        if (BeginWithFlag(body, flag))
        {
            body = body.Substring(1);
        }
        body = body.TrimStart(' ', '\t');

        int end = 0;
        while (end < body.Length && char.IsLetter(body[end]))
        {
            ++end;
        }
        string word = body.Substring(0, end).ToUpperInvariant();
        string rest = body.Substring(end).Trim();

        StageTag tag = StageTag.none;
        if (word == "ROUND")
        {
            tag = StageTag.Round;
        }
        else if (word == "PATEND")
        {
            tag = StageTag.PatEnd;
        }
        line = rest;
        return tag;
    }

    /// <summary>
    /// Splits "a:b" into head and body; a line without the separator is all head.
    /// </summary>
    protected void SeparateString(string line, char separator, ref string head, ref string body)
    {
        head = string.Empty;
        body = string.Empty;
        if (line == null)
        {
            return;
        }
        int index = line.IndexOf(separator);
        if (index < 0)
        {
            head = line.Trim();
            return;
        }
        head = line.Substring(0, index).Trim();
        body = line.Substring(index + 1).Trim();
    }

    /// <summary>
    /// Splits "a:b:c" into its three parts; missing parts are empty.
    /// </summary>
    protected void SeparateString(string line, char separator, ref string first, ref string second, ref string third)
    {
        first = string.Empty;
        second = string.Empty;
        third = string.Empty;
        if (line == null)
        {
            return;
        }
        string[] parts = line.Split(new char[] { separator }, 3);
        first = parts[0].Trim();
        if (parts.Length > 1)
        {
            second = parts[1].Trim();
        }
        if (parts.Length > 2)
        {
            third = parts[2].Trim();
        }
    }
}
