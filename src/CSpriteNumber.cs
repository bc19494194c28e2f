/*
 * Draws a non-negative integer with one sprite per digit. Digits are laid out leftward from
 * m_BeginPos, starting with the lowest digit, and optional separator objects go between each group
 * of three. With m_Reverse, the finished row is shifted right so it starts at m_BeginPos instead
 * of ending there. Any sprites not used are hidden.
 */
using UnityEngine;

public class CSpriteNumber : MonoBehaviour
{
    [SerializeField]
    private UISprite[] mSpriteNumber;
    [SerializeField]
    private GameObject[] mSpritePoint;
    [SerializeField]
    private Transform m_BeginPos;

    [SerializeField]
    private bool m_Reverse;
    /// <summary>
    /// Prefix for digit sprite names; the digit is appended, so digit 7 uses prefix + "7".
    /// </summary>
    [SerializeField]
    private string mSpriteName;
    [SerializeField]
    private float m_GapLength;
    [SerializeField]
    private int mMaxScore = 99999999;
    
    /// <summary>
    /// Lets Start show 0 only if no value was set before Start ran, so an early SetScore is not
    /// overwritten.
    /// </summary>
    private bool m_HasSetValue = false;

    void Start()
    {
        if (m_HasSetValue == false)
        {
            SetScore(0);
        }
    }

    public void SetScore(int score)
    {
        m_HasSetValue = true;
        // Scores are clamped to 0..mMaxScore before any sprite is indexed.
        if(score < 0)
        {
            score = 0;
        }

        if (score > mMaxScore)
        {
            score = mMaxScore;
        }

        int nowScore = score;
        int remainder = 0;
        int index = 0;
        int pointIndex = 0;

        float fWidth = 0.0f;
        float beginX = m_BeginPos.localPosition.x;
        Vector3 beginPos = Vector3.zero;  

        // Zero has no digits for the loop to extract, so it takes the separate branch below.
        if (nowScore != 0)
        {
            // 计算数字
            while (nowScore != 0)
            {
                // Peels off the lowest digit each pass: 1234 gives 4, then 3, 2 and 1.
                remainder = nowScore % 10;
                nowScore = (nowScore - remainder) / 10;

                // 显示分隔符
                if(mSpritePoint.Length > 0)
                {
                    // Fires before the 4th, 7th and later digits, so 1234567 is drawn with two
                    // separators, as 1,234,567.
                    if (index > 1 && index % 3 == 0)
                    {
                        mSpritePoint[pointIndex].gameObject.SetActive(true);
                        beginPos = mSpritePoint[pointIndex].transform.localPosition;
                        // Moves left by half the previous item's width plus half the separator's
                        // width, using localScale.x as the width.
                        beginX += (fWidth / 2 + mSpritePoint[pointIndex].transform.localScale.x / 2) * (-1);
                        beginPos.x = beginX;
                        mSpritePoint[pointIndex].transform.localPosition = beginPos;
                        fWidth = mSpritePoint[pointIndex].transform.localScale.x;
                        pointIndex++;
                    }
                }

                // 显示数字
                beginPos = mSpriteNumber[index].transform.localPosition;
                mSpriteNumber[index].gameObject.SetActive(true);
                mSpriteNumber[index].spriteName = mSpriteName + remainder.ToString();
                mSpriteNumber[index].MakePixelPerfect();
                // Each digit's centre sits half of the previous width plus half of its own width
                // to the left, brought closer by m_GapLength. fWidth starts at 0, so the first
                // digit only moves by its own half width minus the gap.
                beginX += (fWidth / 2 + mSpriteNumber[index].transform.localScale.x / 2 - m_GapLength) * (-1);
                beginPos.x = beginX;

                fWidth = mSpriteNumber[index].transform.localScale.x;
                mSpriteNumber[index].transform.localPosition = beginPos;
                

                index++;
            }
        }
        // 如果是0
        else 
        {
            beginPos = mSpriteNumber[index].transform.localPosition;
            mSpriteNumber[index].gameObject.SetActive(true);
            mSpriteNumber[index].spriteName = mSpriteName +"0";
            mSpriteNumber[index].MakePixelPerfect();
            beginX += (fWidth / 2 + mSpriteNumber[index].transform.localScale.x / 2) * (-1);
            beginPos.x = beginX;            
            mSpriteNumber[index].gameObject.transform.localPosition = beginPos;
            // Marks one digit sprite as used so the hiding loop skips it.
            index = 1;
        }

        // 计算偏移位置
        if (m_Reverse == true)
        {
            // beginX now holds the leftmost digit's centre, so this offset moves that digit onto
            // m_BeginPos and shifts the rest by the same amount.
            float offset = -1.0f * (beginX - m_BeginPos.localPosition.x);
            for (int i = 0; i < index; i++)
            {
                beginPos = mSpriteNumber[i].gameObject.transform.localPosition;
                beginPos.x += offset;
                mSpriteNumber[i].gameObject.transform.localPosition = beginPos;
            }

            if (mSpritePoint.Length > 0)
            {
                for (int i = 0; i < pointIndex; i++)
                {
                    beginPos = mSpritePoint[i].gameObject.transform.localPosition;
                    beginPos.x += offset;
                    mSpritePoint[i].gameObject.transform.localPosition = beginPos;
                }
            }
        }

        // 隐藏多余数字
        for (; index < mSpriteNumber.Length; index++)
        {
            // index equals the number of digits drawn, so everything after it is hidden.
            mSpriteNumber[index].gameObject.SetActive(false);
        }

        // 隐藏分隔符
        if (mSpritePoint.Length > 0)
        {
            // pointIndex equals the number of separators shown, so the remaining ones are hidden.
            for (; pointIndex < mSpritePoint.Length; pointIndex++)
            {
                mSpritePoint[pointIndex].gameObject.SetActive(false);
            }
        }
    }

    public void SetScale(float scale)
    {
        gameObject.transform.localScale = Vector3.one * scale;
    }
}
