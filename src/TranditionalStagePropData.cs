using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Common;

/// <summary>
/// The rounds of a traditional-mode stage. In the stage file a round is two lines,
/// "#Round n1: 6 keys" (upper row) and "#Round n2: 6 keys" (lower row), one character per column:
/// '0' none, '1' a key, another digit a double key, '8' a key held for the next one, '9' the key
/// that closes the held ones; "@ShowTime:b:e" gives the show-time rounds and "KSPEED:x" the ball
/// speed. The shared timing lines are read by CMatchStageInfo.
/// </summary>
public class TranditionalStagePropData
{
    public const int MaxBallNum = 6;

    public float KSpeed = 1f;
    public List<CTranditionShowTime> LshowTimeList = new List<CTranditionShowTime>();
    public Dictionary<int, TranditionalRoundInfo> RoundInfo = new Dictionary<int, TranditionalRoundInfo>();

    public static TranditionalStagePropData Parse(byte[] stage)
    {
        TranditionalStagePropData data = new TranditionalStagePropData();
        if (stage == null)
        {
            return data;
        }
        SortedDictionary<int, string[]> rows = new SortedDictionary<int, string[]>();
        using (StreamReader reader = new StreamReader(new MemoryStream(stage), CommonFunc.GetCharsetEncoding()))
        {
            string line = null;
            while ((line = reader.ReadLine()) != null)
            {
                line = line.Trim().Replace(" ", string.Empty);
                if (line.StartsWith("#Round") || line.StartsWith("#ROUND"))
                {
                    string[] parts = line.Substring(6).Split(':');
                    int number = 0;
                    if (parts.Length == 2 && int.TryParse(parts[0], out number) && parts[1].Length == MaxBallNum)
                    {
                        int round = number / 10;
                        int row = number % 10 <= 1 ? 1 : 2;
                        string[] pair;
                        if (!rows.TryGetValue(round, out pair))
                        {
                            pair = new string[3] { string.Empty, new string('0', MaxBallNum), new string('0', MaxBallNum) };
                            rows.Add(round, pair);
                        }
                        pair[row] = parts[1];
                    }
                }
                else if (line.StartsWith("@"))
                {
                    string[] parts = line.Split(':');
                    int begin = 0;
                    int end = 0;
                    if (parts.Length == 3 && int.TryParse(parts[1], out begin) && int.TryParse(parts[2], out end) && begin > 0 && begin < end)
                    {
                        CTranditionShowTime showTime = new CTranditionShowTime();
                        showTime.BeginTime = begin;
                        showTime.EndTime = end;
                        data.LshowTimeList.Add(showTime);
                    }
                }
                else if (line.ToUpper().StartsWith("KSPEED:"))
                {
                    float speed = 0f;
                    if (float.TryParse(line.Substring(7), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out speed) && speed > 0f)
                    {
                        data.KSpeed = speed;
                    }
                }
            }
        }
        foreach (KeyValuePair<int, string[]> pair in rows)
        {
            data.RoundInfo.Add(pair.Key, ReadRound(pair.Value));
        }
        return data;
    }

    /// <summary>
    /// Column by column, upper row then lower row, as the heart-beat stage reads its traditional
    /// rounds.
    /// </summary>
    private static TranditionalRoundInfo ReadRound(string[] rows)
    {
        TranditionalRoundInfo info = new TranditionalRoundInfo();
        List<TranditionalSubNote> group = new List<TranditionalSubNote>();
        for (int i = 0; i < MaxBallNum; ++i)
        {
            for (int j = 1; j < 3; ++j)
            {
                char key = rows[j][i];
                if (key == '0')
                {
                    continue;
                }
                TranditionalSubNote note = new TranditionalSubNote();
                note.Position[0] = i;
                note.Position[1] = j - 1;
                if (key != '1' && key != '8' && key != '9')
                {
                    note.Double = true;
                }
                group.Add(note);
                if (key != '8')
                {
                    info.BallList.Add(group.ToArray());
                    group.Clear();
                }
            }
        }
        return info;
    }
}
