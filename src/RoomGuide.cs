/*
 * Runs a two-step client guide in a room. The Begin step shows a text tip, and the ClickMenu step
 * shows an arrow pointing right at the menu node. This object is passed to the function guide as
 * its handler, and OnGuideContinue and OnGuideStop are its entry points. OnGuideContinue moves one
 * step ahead only after m_WaitNextTime seconds on the current step. Any other step value detaches
 * the guide and resets the step to None. Tip text comes from SystemTips keys built from the step
 * number.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;

public class RoomGuide : MonoBehaviour, IFunctionHandler
{
    public enum RoomGuideStep : byte
    {
        None = 0,
        Begin,

        ClickMenu,

        Max,
    }

    [SerializeField] 
    private Transform m_MenuGuideNode;
    [SerializeField]
    private float m_WaitNextTime;

    private float mStartShowTime;
    private RoomGuideStep mCurStep = RoomGuideStep.None;

    public void OnGuideContinue()
    {
        RoomGuideStep nextStep = mCurStep;
        // Continue calls that come within m_WaitNextTime of the step appearing are ignored. For
        // example, with 1.5 s, a call at 1.0 s does nothing, and one at 2.0 s moves Begin to
        // ClickMenu.
        if (Time.time - mStartShowTime > m_WaitNextTime)
        {
            nextStep++;
            NoticeShowGuide(nextStep);
        }
    }

    public void OnGuideStop()
    {
        EndGuide();
    }

    public void StartGuide()
    {
        NoticeShowGuide(RoomGuideStep.Begin);
    }

    public void EndGuide()
    {
        mCurStep = RoomGuideStep.None;
        DynamicPrefabMgr.Instance.FunctionGuide.Detach();
    }

    void NoticeShowGuide(RoomGuideStep step)
    {
        // The timer restarts only when the step changes, so showing the same step again keeps its
        // first start time.
        if (mCurStep != step)
        {
            mStartShowTime = Time.time;
        }

        mCurStep = step;
        if (step == RoomGuideStep.Begin)
        {//客户端开场引导
            DynamicPrefabMgr.Instance.FunctionGuide.ShowGuide(GetGuideTips(), false, this, GetAddTxt());
            bool finish = true;
            PlayerBase player = CommonLogicData.MainPlayer;
            // Without a main player or role data, the guide counts as finished and no request is
            // sent.
            if (null != player && null != player.RoleAttr)
            {
                finish = player.RoleAttr.HasFinishGuide(GuideType.RoomGuide);
            }
            if (!finish)
            {//未完成引导
                NetworkMgr.SendMsg(new GameMsg_C2S_RequestGuideFinish { mGuideType = (uint)GuideType.RoomGuide });//告知服务器，之后所有逻辑有服务器弹出
            }
        }
        else if (mCurStep == RoomGuideStep.ClickMenu)
        {
            DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithArrow(GetGuideTips(), false, this, m_MenuGuideNode, GuideArrowDir.Right, GameLayer.UI, GetAddTxt());
        }
        else
        {//完成引导，断开链接
            EndGuide();
        }
    }

    string GetGuideTips()
    {
        int stepindex = (int)mCurStep;
        // The step number picks the tip key: Begin gives RoomGuideTips_1 and ClickMenu gives
        // RoomGuideTips_2.
        return SystemTips.GetTipsContent("RoomGuideTips_" + stepindex);
    }

    string GetAddTxt()
    {
        // Every step except ClickMenu, the last one shown, gets the continue text.
        if (mCurStep != RoomGuideStep.ClickMenu)
        {
            return SystemTips.GetTipsContent("FunctionGuide_Continue");
        }
        return SystemTips.GetTipsContent("FunctionGuide_End");
    }
}
