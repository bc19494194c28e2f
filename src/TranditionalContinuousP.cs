/*
 * Shows the count of consecutive perfects. Digit renderers pick cells from a texture sheet through
 * shader UV offsets, and a separate perfect label takes a row that follows the bonus level.
 * Nothing changes below bonus Lv2.
 */
using UnityEngine;


using PrideLor.Client.Common;

public class TranditionalContinuousP : MonoBehaviour
{
    [SerializeField]
    private float m_PerfectSize;

    [SerializeField]
    private Renderer m_PerfectRenderer;

    [SerializeField]
    private Renderer[] m_NumberRenderer;

    [SerializeField]
    private Vector2 m_NumberSize = Vector2.zero;

    [SerializeField]
    private Vector2 m_TextureSize = Vector2.zero;

    [SerializeField]
    private Animation m_EffectAni;

    /// <summary>
    /// Set in Awake to 10 to the power of one less than the digit renderer count. Three renderers
    /// give 100, the place value of the leftmost digit.
    /// </summary>
    private int mDivisor = 1;

    private Vector2 mNumOffset = Vector2.zero;

    private float mPerfectOffset;

    void Awake()
    {
        for (int i = 1; i < m_NumberRenderer.Length; ++i)
        {
            mDivisor *= 10;
        }

        // Offsets are cell sizes as fractions of the texture, so one step moves exactly one cell.
        mPerfectOffset = m_PerfectSize / m_TextureSize.y;
        mNumOffset.x = m_NumberSize.x / m_TextureSize.x;
        mNumOffset.y = m_NumberSize.y / m_TextureSize.y;

    }

    /// <summary>
    /// Only a valid slot with a single digit from 0 to 9 is updated. The perfect renderer's row is
    /// set on every call.
    /// </summary>
    private void SetNumRenderer(int index, int numValue,int numLevel,int comboLevel)
    {
        if (index < m_NumberRenderer.Length && numValue >= 0 && numValue < 10)
        {
            var tempRen = m_NumberRenderer[index];
            tempRen.gameObject.SetActive(true);
            tempRen.material.SetFloat("_UVOffsetx", numLevel * mNumOffset.x);
            tempRen.material.SetFloat("_UVOffsety", -1 * numValue * mNumOffset.y);
        }
        m_PerfectRenderer.material.SetFloat("_UVOffsety", -1 * comboLevel * mPerfectOffset);
    }

    public void ChangeCount(int continuousPCount)
    {
        ContinuousBeatBonus bonus = CommonFunc.CalcuPerfectBonus(continuousPCount);
        if (bonus >= ContinuousBeatBonus.Lv2)
        {
            // Lv2 keeps column 0 and row 1; Lv3 uses row 2, Lv4 column 1 and row 3, and Lv5 column
            // 2 and row 4.
            int bonusOffsetY = 0, comboOffsetY = 1;
            if (bonus == ContinuousBeatBonus.Lv5)
            {
                bonusOffsetY = 2;
                comboOffsetY = 4;
            }
            else if (bonus == ContinuousBeatBonus.Lv4)
            {
                bonusOffsetY = 1;
                comboOffsetY = 3;
            }
            else if (bonus == ContinuousBeatBonus.Lv3)
            {
                comboOffsetY = 2;
            }

            // Writes digits left to right into consecutive slots, skipping leading zeros. With
            // three renderers, 45 gives a skipped 0, then 4 in slot 0 and 5 in slot 1; the loop
            // below hides slot 2.
            int numIndex = 0;
            int buff = mDivisor;
            for (int i = 0; i < m_NumberRenderer.Length; ++i)
            {
                int numValue = continuousPCount / buff;
                if (numValue > 0)
                {
                    SetNumRenderer(numIndex, numValue, bonusOffsetY,comboOffsetY);
                    ++numIndex;
                }
                else if (numIndex != 0)
                {
                    SetNumRenderer(numIndex, numValue, bonusOffsetY, comboOffsetY);
                    ++numIndex;
                }
                continuousPCount %= buff;
                buff /= 10;
            }
            for (; numIndex < m_NumberRenderer.Length; ++numIndex)
            {
                m_NumberRenderer[numIndex].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Stopping first makes the effect restart from the beginning on each call.
    /// </summary>
    public void PlayEffect()
    {
        m_EffectAni.Stop();
        m_EffectAni.Play();
    }

    public void StopEffect()
    {
        m_EffectAni.Stop();
    }
}
