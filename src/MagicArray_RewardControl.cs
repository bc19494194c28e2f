/*
 * Drives the reward reveal after a magic-array draw. InitReward resets the view, lights the
 * particle root picked by index, and plays the level effect picked from the lowest reward level.
 * It then shows the headline item, fills the reward list and arms the first timed phase. Update
 * runs two phases that share the one m_fCountDown timer. ShowFirst pops the single-reward object
 * up with iTween, whose completion calls PrepareShowNext to arm a 2-second wait. ShowNext then
 * hides the headline item and sends a PlayMaker event chosen by the reward count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network.MagicArray;

public class MagicArray_RewardControl : MonoBehaviour
{
    [SerializeField]
    private MagicArray_ControlWnd m_Control;

    [SerializeField]
    private MagicArray_RewardList m_RewardList;
    [SerializeField]
    private GlobUI_GoodsItem m_RewardItem;

    [SerializeField]
    private GameObject m_GoParticle_1;
    [SerializeField]
    private GameObject[] m_ArrGoParticleLev_1;

    [SerializeField]
    private GameObject m_GoParticle_2;
    [SerializeField]
    private GameObject[] m_ArrGoParticleLev_2;

    [SerializeField]
    private GameObject m_GoSingleReward;

    [SerializeField]
    private UIImageButton m_BtnBack;
    [SerializeField]
    private UIButtonMessage m_BtnMsgBlock;

    [SerializeField]
    private PlayMakerFSM m_FsmRewardCtrl;

    /// <summary>
    /// Both phases count this one timer down; PlayEffect sets it for the first phase and
    /// PrepareShowNext resets it to 2 seconds for the second.
    /// </summary>
    private float m_fCountDown = 0f;
    /// <summary>
    /// Armed by InitReward and cleared by Update just before ShowFirst, so the first phase fires
    /// once per draw.
    /// </summary>
    private bool m_bShowFirst = false;

    private bool m_bShowNext = false;
    /// <summary>
    /// Picks which FSM event ShowNext sends.
    /// </summary>
    private int m_nRewardCount = 0;

    public void InitReward(ushort index, uint rewardID, int rewardCount, List<MagicArrayRewardInfo> rewardList)
    {
        // Runs first so particles and the count left from an earlier draw are reset before the new
        // ones are set.
        ClearReward();

        GameObject[] goParticleArr = null;
        // Index 1 selects the first particle root and level array; any other value selects the
        // second.
        if (index == 1)
        {// 幻月星师
            m_GoParticle_1.SetActive(true);
            goParticleArr = m_ArrGoParticleLev_1;
        }
        else
        {// 空降星师
            m_GoParticle_2.SetActive(true);
            goParticleArr = m_ArrGoParticleLev_2;
        }

        // Starts at 1 and only ever lowers, so the result is the smallest m_nRewardLev capped at
        // 1: levels {2,1,0} give 0, {3,2} give 1, and an empty or all-null list gives 1.
        byte rewardLevel = 1;
        for (int i = 0; i < rewardList.Count; i++)
        {
            MagicArrayRewardInfo rewardInfo = rewardList[i];
            if (rewardInfo == null)
            {
                continue;
            }
            if (rewardLevel > rewardInfo.m_nRewardLev)
            {
                rewardLevel = rewardInfo.m_nRewardLev;
            }
        }
        PlayEffect(goParticleArr, rewardLevel);

        m_RewardItem.gameObject.SetActive(true);
        // The cast keeps only the low 16 bits, so a count of 70000 would display as 4464.
        m_RewardItem.InitGlobItem(rewardID, (ushort)rewardCount, 0);

        m_RewardList.InitRewardList(rewardList);

        m_nRewardCount = rewardList.Count;
        // Set last so Update starts counting only once the effect, item and list are in place,
        // using the delay PlayEffect just chose.
        m_bShowFirst = true;
    }

    public void ClearReward()
    {
        m_nRewardCount = 0;
        m_BtnBack.gameObject.SetActive(false);
        // The back button and click blocker stay off until ShowEnd turns them back on.
        m_BtnMsgBlock.enabled = false;

        m_GoParticle_1.SetActive(false);
        m_GoParticle_2.SetActive(false);

        for (int i = 0; i < m_ArrGoParticleLev_1.Length; i++)
        {
            GameObject goParticle = m_ArrGoParticleLev_1[i];
            if (goParticle == null)
            {
                continue;
            }

            goParticle.SetActive(false);
        }

        for (int j = 0; j < m_ArrGoParticleLev_2.Length; j++)
        {
            GameObject goParticle = m_ArrGoParticleLev_2[j];
            if (goParticle == null)
            {
                continue;
            }

            goParticle.SetActive(false);
        }

        m_RewardItem.gameObject.SetActive(false);
        // A near-zero scale hides the single reward while keeping it active; ShowFirst grows it
        // from 0.1.
        m_GoSingleReward.transform.localScale = new Vector3(0.001f, 0.001f, 1f);

        m_RewardList.ClearRewardList();
    }

    private void Update()
    {
        if (m_bShowFirst)
        {
            m_fCountDown -= Time.deltaTime;
            if (m_fCountDown <= 0f)
            {
                // Each flag is cleared before its call, so a phase fires once per arming.
                m_bShowFirst = false;

                ShowFirst();
            }
        }

        if (m_bShowNext)
        {
            m_fCountDown -= Time.deltaTime;
            if (m_fCountDown <= 0f)
            {
                m_bShowNext = false;

                ShowNext();
            }
        }
    }

    private void ShowFirst()
    {
        // With no single-reward object no tween runs, so PrepareShowNext is never called and the
        // second phase never starts.
        if (m_GoSingleReward != null)
        {
            // Scales x and y from 0.1 to 1 over 0.5 s with overshoot easing; z stays at 1.
            m_GoSingleReward.transform.localScale = new Vector3(0.1f, 0.1f, 1f);

            Hashtable hsTween = new Hashtable();
            hsTween["time"] = 0.5f;
            hsTween["easetype"] = iTween.EaseType.easeOutBack;
            hsTween["x"] = 1;
            hsTween["y"] = 1;
            // iTween calls PrepareShowNext by name on this object when the tween ends, so renaming
            // that method breaks the chain into ShowNext.
            hsTween.Add("oncomplete", "PrepareShowNext");
            hsTween.Add("oncompletetarget", this.gameObject);
            iTween.ScaleTo(m_GoSingleReward, hsTween);
        }
    }

    private void PrepareShowNext()
    {
        m_fCountDown = 2f;
        m_bShowNext = true;
    }

    private void ShowNext()
    {
        m_RewardItem.gameObject.SetActive(false);
        m_GoSingleReward.transform.localScale = new Vector3(0.001f, 0.001f, 1f);

        // Exactly one reward sends ShowOneReward; any other count, including 0, sends
        // ShowTenReward.
        if (m_nRewardCount == 1)
        {// 单次抽奖
            m_FsmRewardCtrl.SendEvent("ShowOneReward");
        }
        else
        {// 十连抽
            m_FsmRewardCtrl.SendEvent("ShowTenReward");
        }
    }

    /// <summary>
    /// Restores the back button and click blocker that ClearReward turned off.
    /// </summary>
    private void ShowEnd()
    {
        m_BtnBack.gameObject.SetActive(true);
        m_BtnMsgBlock.enabled = true;
    }

    // 魔法阵返回按钮
    private void OnClickBackBtn()
    {
        // Cleared before deactivation so the next opening starts from the hidden state.
        ClearReward();
        m_Control.ShowMainUI();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// level indexes the effect array directly; InitReward passes 0 when an advanced prize is among
    /// the rewards, else 1.
    /// </summary>
    private void PlayEffect(GameObject[] effect, byte level)
    {
        // An index past the end of the array plays no effect, but the countdown below is still
        // set.
        if (level >= 0 && level < effect.Length)
        {
            GameObject goEffect = effect[level];
            if (goEffect != null)
            {
                goEffect.SetActive(true);
            }
        }

        // Level 1 waits 0.1 s before ShowFirst and any other level waits 1 s; for example, level 0
        // plays effect[0] and delays the pop-up by a second.
        if (level == 1)
        {
            m_fCountDown = 0.1f;
        }
        else
        {
            m_fCountDown = 1f;
        }
    }
}
