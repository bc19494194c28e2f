/*
 * TimeLineElement stores a time, a function name and an ordered list of untyped parameters.
 * QueueTimeLine holds these elements first in, first out, along with a time value fixed at
 * construction.
 */
using System.Collections;
using System.Collections.Generic;

public class TimeLineElement
{
    public float m_Time;
    public string m_functionName;

    private ArrayList m_Param = new ArrayList();
    public void pushParam(object param)
    {
        m_Param.Add(param);
    }
    public object GetParamByIndex(int Index)
    {
        // Out-of-range indices return null, just as a stored null would, so callers cannot tell
        // the two apart.
        if (Index >= 0 && Index < m_Param.Count)
        {
            return m_Param[Index];
        }
        return null;
    }
}

public class QueueTimeLine
{
    private float mTime = 0;
    private Queue<TimeLineElement> mQueueTimeLine = new Queue<TimeLineElement>();

    public QueueTimeLine(float time)
    {
        mTime = time;
    }

    public float Time
    {
        get { return mTime; }
    }

    public int Count
    {
        get { return mQueueTimeLine.Count; }
    }

    public TimeLineElement Dequeue()
    {
        // Throws InvalidOperationException when empty, so check Count first.
        return mQueueTimeLine.Dequeue();
    }

    public void AddTime(TimeLineElement tle)
    {
        mQueueTimeLine.Enqueue(tle);
    }

    public void Clear()
    {
        mQueueTimeLine.Clear();
    }
}
