/*
 * Runs a paged guide window. Next and Back move a clamped step index, and each move refreshes the
 * button visibility, the page label and then the shown step node. Showing a step also places the
 * text node and drives two GuideCatWalkUI_Mode children, one set up as infinite mode and one as
 * mask mode. Both modes are reset on every step but 6, and their playback starts on steps 2, 3 and
 * 5. Closing releases both modes and switches back to the world scene, carrying the
 * GuideSwitchInfo captured when the window was shown.
 */
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Common;

//////////////////////////////////////////////////////////////////////////
/// 引导界面接口
//////////////////////////////////////////////////////////////////////////
public class GuideCatWalkUI_Ctrl : UIWnd
{
    [SerializeField,SetProperty("模式说明节点")]
    private GameObject m_objTxtNode;
	[SerializeField,SetProperty("退出按钮")]
	private GameObject m_btnBack;
	[SerializeField,SetProperty("开始按钮")]
	private GameObject m_btnNext;
	[SerializeField,SetProperty("4个说明界面")]
	private GameObject[] m_arrStepNode;
	[SerializeField,SetProperty("文字页数")]
	private UILabel m_txtPage;
    [SerializeField,SetProperty("无极模式")]
    private GuideCatWalkUI_Mode m_GuideModeInfinite;
    [SerializeField,SetProperty("面具模式")]
    private GuideCatWalkUI_Mode m_GuideModeMask;
	[SerializeField,SetProperty("无极界面文字节点位置")]
	private Vector3 m_v3TxtNodeInMode = Vector3.zero;
	[SerializeField,SetProperty("主题赞界面文字节点位置")]
	private Vector3 m_v3TxtNodeInZan = Vector3.zero;

    /// <summary>
    /// -1 means no step node has been shown yet, so ShowStep skips hiding a previous node on its
    /// first call.
    /// </summary>
    private int m_nShowingIndex = -1;	// 当前显示的步骤序号(0-基数)
	private int m_nStepIndex;		// 上面的算法优化后的临时序号(0-MAX)

    private GuideSwitchInfo m_SecondFlagData;

    public override UIFlag UIID { get { return UIFlag.ui_guidecatwalk; } }

    // Use this for initialization
    void Start()
	{
        m_GuideModeInfinite.gameObject.SetActive(false);
        m_GuideModeInfinite.InitModeInfinite();
        m_GuideModeMask.gameObject.SetActive(false);
        m_GuideModeMask.InitModeMask();
        // The step index starts at 0, so Back decrements it to -1, clamps it back to 0 and shows
        // the first step with its buttons and page label.
        OnClickBack();
	}

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null)
        {
            // Stays null if ExData is not a GuideSwitchInfo; whatever is stored here is passed on
            // unchanged when closing.
            m_SecondFlagData = wndData.ExData as GuideSwitchInfo;
        }
    }

	// 点击下一步
	private void OnClickNext()
	{
		m_nStepIndex++;
		int nMaxIndex = m_arrStepNode.Length - 1;
		if (m_nStepIndex > nMaxIndex)
		{
			m_nStepIndex = nMaxIndex;
		}

		RefreshBtnState();
		RefreshPage();
		ShowStep();
	}

    // 点击返回
    private void OnClickBack()
    {
        m_nStepIndex--;
        if (m_nStepIndex < 0)
        {
            m_nStepIndex = 0;
        }

        RefreshBtnState();
        RefreshPage();
        ShowStep();
    }

    // 切换说明界面
	private void ShowStep()
	{
		if ((m_nStepIndex < 0) || (m_nStepIndex >= m_arrStepNode.Length))
		{
			Debug.LogError("GuideCatWalkUI_Ctrl ShowStep, m_nStepIndex out of range. index = " + m_nStepIndex);
			return;
		}

		if (m_arrStepNode[m_nStepIndex] == null)
		{
			Debug.LogError("GuideCatWalkUI_Ctrl ShowStep, m_arrStepNode[m_nStepIndex] can not be null. index = " + m_nStepIndex);
			return;
		}

		m_arrStepNode[m_nStepIndex].SetActive(true);

		if (m_nShowingIndex != -1)
		{
			m_arrStepNode[m_nShowingIndex].SetActive(false);
		}

        m_nShowingIndex = m_nStepIndex;

        // 无极节奏
        if (m_nShowingIndex >= 0 && m_nShowingIndex <= 6)
		{
			m_objTxtNode.transform.localPosition = m_v3TxtNodeInMode;
		}
		else
		{
			m_objTxtNode.transform.localPosition = m_v3TxtNodeInZan;
		}

        // Step 6 skips the reset, so the mask mode started on step 5 keeps its state and stays
        // active.
        if (m_nShowingIndex != 6)
        {
            ResetStepMode();
        }

        // After the reset both modes are inactive, so only the one matching the step range is
        // turned back on; steps 7 and up show neither.
        if (m_nShowingIndex >= 0 && m_nShowingIndex <= 3)
        {
            m_GuideModeInfinite.gameObject.SetActive(true);
        }
        else if (m_nShowingIndex >= 4 && m_nShowingIndex <= 6)
        {
            m_GuideModeMask.gameObject.SetActive(true);
        }

        switch (m_nShowingIndex)
        {
            // 无极特色
            case 2:
                m_GuideModeInfinite.PlayCursor(true);
                m_GuideModeInfinite.PlayScreenLight();
                break;

            // 无极模式
            case 3:
                m_GuideModeInfinite.Play();
                break;

            // 面具模式
            case 5:
                m_GuideModeMask.Play();
                break;

        }
    }

    // 重置无极模式和面具模式的引导
    private void ResetStepMode()
    {
        m_GuideModeInfinite.Stop();
        m_GuideModeInfinite.ResetAllItem();
        m_GuideModeInfinite.gameObject.SetActive(false);
        m_GuideModeMask.Stop();
        m_GuideModeMask.ResetAllItem();
        m_GuideModeMask.gameObject.SetActive(false);
    }

    // 刷新按钮状态
    private void RefreshBtnState()
	{
		// Only the button at the reached end is touched here; e.g. moving from step 1 to 0 hides
		// Back and leaves Next as it was.
		if (m_nStepIndex == 0)
		{
			m_btnBack.SetActive(false);
		}
		else if (m_nStepIndex == (m_arrStepNode.Length - 1))
		{
			m_btnNext.SetActive(false);
		}
		else
		{
			m_btnBack.SetActive(true);
			m_btnNext.SetActive(true);
		}
	}

	// 更新页码
	private void RefreshPage()
	{
		if (m_txtPage != null)
		{
			// Shows a one-based page, e.g. index 2 with 8 step nodes gives "3/8".
			m_txtPage.text = (m_nStepIndex + 1).ToString() + "/" + m_arrStepNode.Length;
		}
		else
		{
			Debug.LogError("GuideCatWalkUI_Ctrl RefreshPage, m_txtPage can not be null.");
		}
	}

	private void OnClickClose()
	{
        // 释放数据引用
        m_GuideModeInfinite.ReleaseMode();
        m_GuideModeMask.ReleaseMode();

        BackToWorldData backToWorldData = new BackToWorldData();
        backToWorldData.m_SecondFlagToWorld = m_SecondFlagData;
        SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_world, backToWorldData));
	}
}
