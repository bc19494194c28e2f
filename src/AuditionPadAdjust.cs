/*
 * On Awake, when the screen has an exact 4:3 aspect ratio, asks each non-null adjust item to
 * reposition itself.
 */
using UnityEngine;

/// <summary>
/// 试镜界面pad自适应处理
/// </summary>
public class AuditionPadAdjust:MonoBehaviour
{
    [SerializeField]
    private AuditionAdjustItem[] mAdjustItem;

    void Awake()
    {
        bool isPad = IsPad();
        if (isPad)
        {
            AdjustPos();
        }
    }

    private bool IsPad()
    {
        bool isPad = false;

        // Exact integer check: 1024x768 passes (3072 == 3072), while 2048x1530 and portrait
        // 768x1024 fail.
        if (Screen.width * 3 == Screen.height * 4)
        {
            isPad = true;
        }

        return isPad;
    }

    private void AdjustPos()
    {
        for(int i = 0; i < mAdjustItem.Length; i++)
        {
            AuditionAdjustItem item = mAdjustItem[i];
            if (item != null)
            {
                item.Adjust();
            }
        }
    }
}
