/*
 * Base guide: BeginGuide does nothing and the offset time is zero. Subclasses override both.
 */
using UnityEngine;

public class COsuGuide : MonoBehaviour
{
    public virtual void BeginGuide()
    {

    }
    public virtual float GuideOffsetTime
    {
        get
        {
            return 0;
        }
    }
}
