/*
 * Shows hit and combo visual effects. A successful beat first hides the previous beat effects,
 * then lights the success effect for the ball's type and either the matching button effects or,
 * for the all-colour ball, the rainbow effect. Combo counts are graded by
 * RainbowMatch.CalcComboBonus into one or two combo effects. A type-to-slot table filled in Start
 * links ball types to array positions.
 */
using PrideLor.Client.Common;
using System.Collections.Generic;
using UnityEngine;

public class RainbowEffect : MonoBehaviour
{
    [SerializeField]
    private GameObject[] mEffectBeatSuc;
    [SerializeField]
    private GameObject[] mComboEffect;
    [SerializeField]
    private GameObject[] mEffectBeatBtn;
    [SerializeField]
    private GameObject mEffectBeatRainbow;

    /// <summary>
    /// Maps each ball type to its slot in the effect arrays (Red 0 through RYB 6). Lookups in both
    /// directions go through this table, so it must be filled before any beat arrives.
    /// </summary>
    private Dictionary<RainbowBallType, int> m_BeatTypeDic = new Dictionary<RainbowBallType, int>();      

    private void Start()
    {
        m_BeatTypeDic.Add(RainbowBallType.Red, 0);
        m_BeatTypeDic.Add(RainbowBallType.Blue, 1);
        m_BeatTypeDic.Add(RainbowBallType.Yellow, 2);
        m_BeatTypeDic.Add(RainbowBallType.RY, 3);
        m_BeatTypeDic.Add(RainbowBallType.RB, 4);
        m_BeatTypeDic.Add(RainbowBallType.YB, 5);
        m_BeatTypeDic.Add(RainbowBallType.RYB, 6);
    }

    private int GetBallIndex(RainbowBallType ballType)
    {
        if (m_BeatTypeDic.ContainsKey(ballType))
        {
            return m_BeatTypeDic[ballType];
        }
        return -1;
    }

    private RainbowBallType GetRainballTypeByIndex(int index)
    {
       foreach (KeyValuePair<RainbowBallType, int> kv in m_BeatTypeDic)
       {
           if (kv.Value == index)
           {
               return kv.Key;
           }
       }

       // Yields None when no type is mapped to the index, for example for button slots past 6.
       return RainbowBallType.None;
    }

    public void OnBeatSuc(RainbowBallType ballType)
    {
        HideBeatEffect();

        if (ballType > RainbowBallType.None && ballType <= RainbowBallType.RYB)
        {
            int index = GetBallIndex(ballType);
            if (index < mEffectBeatSuc.Length && null != mEffectBeatSuc[index])
            {
                // Deactivating first restarts the effect even when it is already showing.
                mEffectBeatSuc[index].SetActive(false);
                mEffectBeatSuc[index].SetActive(true);
            }

            if (ballType != RainbowBallType.RYB)
            {
                for (int i = 0; i < mEffectBeatBtn.Length; ++i)
                {
                    RainbowBallType btnTpye = GetRainballTypeByIndex(i);
                    // A button lights when its mapped type shares a bit with the ball type, so a
                    // two-colour ball such as RY can light more than one button.
                    if ((btnTpye & ballType) != RainbowBallType.None)
                    {
                        mEffectBeatBtn[i].SetActive(true);
                    }
                }
            }
            else
            {
                mEffectBeatRainbow.SetActive(true);
            }
        }
    }

    private void HideBeatEffect()
    {
        for (int i = 0; i < mEffectBeatBtn.Length; ++i)
        {
            mEffectBeatBtn[i].SetActive(false);
        }

        for (int j = 0; j < mEffectBeatSuc.Length; ++j)
        {
            mEffectBeatSuc[j].SetActive(false);
        }
        mEffectBeatRainbow.SetActive(false);
    }

    public void OnComboCount(int count)
    {
        HideComboEffect();

        ContinuousBeatBonus comboBonus = RainbowMatch.CalcComboBonus(count);
        // Example: a combo of 35 grades to Lv3 and shows both effects; 12 grades to Lv2 and shows
        // only the first; below Lv2 both stay hidden.
        if (comboBonus >= ContinuousBeatBonus.Lv3)
        {
            mComboEffect[0].SetActive(true);
            mComboEffect[1].SetActive(true);
        }
        else if (comboBonus >= ContinuousBeatBonus.Lv2)
        {
            mComboEffect[0].SetActive(true);
        }
    }

    private void HideComboEffect()
    {
        for (int i = 0; i < mComboEffect.Length; ++i)
        {
            mComboEffect[i].SetActive(false);
        }
    }

    /// <summary>
    /// Clears only the beat effects; the combo effects are left as they are.
    /// </summary>
    public void HideAll()
    {
        HideBeatEffect();
    }

}
