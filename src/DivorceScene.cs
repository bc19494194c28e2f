/*
 * Replays a recorded divorce history as a scripted scene. IEPlayerEnterScene moves the male,
 * female and, when needed, third player onto stand objects, loads the clips each recorded action
 * needs, hides the main player, queues every action and plays the first one.
 * CheckNextDivorceAction takes one action, writes its date and chat text into PlayMaker FSM
 * variables, and sends an event named after the action type and the acting side. Once the queue is
 * empty, it starts leaving the divorce room. ReleaseAllAnimation and OnDestroy undo the loading
 * and hiding.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using PrideLor.Client.Network.Divorce;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Divorce;

public class DivorceScene : IDivorceScene
{
    DivorceSceneBehaviour m_Scene;
    /// <summary>
    /// The PlayMaker state machine that plays each action. CheckNextDivorceAction drives it through
    /// FSM variables and named events.
    /// </summary>
    PlayMakerFSM m_DivorceFSM;

    /// <summary>
    /// Animation components of the three stand objects. LoadAnimation adds clips to them under the
    /// FSM event names.
    /// </summary>
    Animation m_BoyAni;
    Animation m_GirlAni;
    Animation m_ThirdAni;

    /// <summary>
    /// Stays true during a run of consecutive chat actions. Every non-chat action clears it, so
    /// "chatcam" is true only for the first chat in a run.
    /// </summary>
    bool m_IsTalking = false;

    /// <summary>
    /// Filled by CollectAllDivorceAction and drained by one item on each CheckNextDivorceAction
    /// call.
    /// </summary>
    Queue<DivorceActionInfo> m_DivorceActionQue = new Queue<DivorceActionInfo>();
    /// <summary>
    /// Names of clips loaded through AnimationLoader, kept so ReleaseAllAnimation can remove and
    /// release them. A name is added each time LoadAnimation loads it, so the same name can appear
    /// more than once.
    /// </summary>
    List<string> m_AniNameList = new List<string>();

    void Awake()
    {
        // Needs DivorceSceneBehaviour on the same object. All three stand transforms are read
        // without null checks.
        m_Scene = this.GetComponent<DivorceSceneBehaviour>();
        if (m_Scene != null)
        {
            m_DivorceFSM = m_Scene.DivorceCtrlFSM;
            m_BoyAni = m_Scene.StandBoyPlayer.GetComponent<Animation>();
            m_GirlAni = m_Scene.StandGirlPlayer.GetComponent<Animation>();
            m_ThirdAni = m_Scene.StandThirdPlayer.GetComponent<Animation>();
        }
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Makes the main player visible again after IEPlayerEnterScene hid it. Clears queued
        // actions and the talking flag, then drops every reference.
        PlayerBase gtMainPlayer = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
        if (gtMainPlayer != null)
        {
            gtMainPlayer.IsToShow = true;
        }
        m_DivorceActionQue.Clear();
        m_IsTalking = false;
        m_Scene = null;
        m_DivorceFSM = null;
        m_BoyAni = null;
        m_GirlAni = null;
        m_ThirdAni = null;
    }
    void CollectAllDivorceAction()
    {
        // Appends to the queue rather than replacing it, so calling this twice before the queue
        // drains would queue every action twice.
        for (int i = 0; i < DivorceData.m_AllDivorceActList.Count; ++i)
        {
            m_DivorceActionQue.Enqueue(DivorceData.m_AllDivorceActList[i]);
        }
    }

    /// <summary>
    /// Each call plays at most one action. In this class the only call is the one made at the end
    /// of IEPlayerEnterScene.
    /// </summary>
    void CheckNextDivorceAction()
    {
        DivorceActionInfo actionInfo;
        if (m_DivorceActionQue.Count > 0)
        {
            // A null entry is consumed without sending any FSM event, so that call neither plays
            // anything nor reaches the quit branch.
            actionInfo = m_DivorceActionQue.Dequeue();
            if (actionInfo != null)
            {
                string stateName = string.Empty;
                // The action date is treated as seconds from 1970 and shown as a 24-hour clock,
                // for example 14:05.
                string dateStr = CommonFunc.GetDateTimeByUnsignedInt32From1970(actionInfo.m_ActionDate).ToString("yyyy-MM-dd HH:mm");
                // The FSM string "t" receives the formatted date for every non-null action,
                // including actions of unknown type.
                m_DivorceFSM.FsmVariables.GetFsmString("t").Value = dateStr;

                switch (actionInfo.m_ActionType)
                {
                    case (byte)DivorceActionType.NormalChat://{聊天}
                        // Example: for the actions chat, chat, gift, chat, "chatcam" is set to
                        // true, false, then the gift clears the flag, then true.
                        if (!m_IsTalking)
                        {
                            m_IsTalking = true;
                            m_DivorceFSM.FsmVariables.GetFsmBool("chatcam").Value = true;
                        }
                        else
                        {
                            m_DivorceFSM.FsmVariables.GetFsmBool("chatcam").Value = false;
                        }
                        // Both checks call GetSexType again. If the result is neither Male nor
                        // Female, stateName stays empty, "s2" is left unchanged, and an empty
                        // event is still sent below.
                        if (GetSexType((Sex_Type)actionInfo.m_SenderSex, actionInfo.m_SenderID) == Sex_Type.Male)
                        {
                            stateName = "ChatBoy";
                            m_DivorceFSM.FsmVariables.GetFsmString("s2").Value = actionInfo.m_Content;
                        }
                        if (GetSexType((Sex_Type)actionInfo.m_SenderSex, actionInfo.m_SenderID) == Sex_Type.Female)
                        {
                            stateName = "ChatGirl";
                            m_DivorceFSM.FsmVariables.GetFsmString("s2").Value = actionInfo.m_Content;
                        }
                        break;
                    case (byte)DivorceActionType.SendGift://{送礼}
                        m_IsTalking = false;
                        if (GetSexType((Sex_Type)actionInfo.m_SenderSex, actionInfo.m_SenderID) == Sex_Type.Male)
                        {
                            stateName = "GiftBoy";
                        }
                        if (GetSexType((Sex_Type)actionInfo.m_SenderSex, actionInfo.m_SenderID) == Sex_Type.Female)
                        {
                            stateName = "GiftGirl";
                        }
                        break;
                    case (byte)DivorceActionType.RequestDivorce://{申请离婚}
                        m_IsTalking = false;
                        if (GetSexType((Sex_Type)actionInfo.m_SenderSex, actionInfo.m_SenderID) == Sex_Type.Male)
                        {
                            stateName = "RequestDivorceBoy";
                        }
                        if (GetSexType((Sex_Type)actionInfo.m_SenderSex, actionInfo.m_SenderID) == Sex_Type.Female)
                        {
                            stateName = "RequestDivorceGirl";
                        }
                        break;
                    case (byte)DivorceActionType.CancelDivorce://{取消离婚}
                        m_IsTalking = false;
                        if (GetSexType((Sex_Type)actionInfo.m_SenderSex, actionInfo.m_SenderID) == Sex_Type.Male)
                        {
                            stateName = "CancelDivorceBoy";
                        }
                        if (GetSexType((Sex_Type)actionInfo.m_SenderSex, actionInfo.m_SenderID) == Sex_Type.Female)
                        {
                            stateName = "CancelDivorceGirl";
                        }
                        break;
                    case (byte)DivorceActionType.AgreeDivorce://{同意离婚}
                        m_IsTalking = false;
                        if (GetSexType((Sex_Type)actionInfo.m_SenderSex, actionInfo.m_SenderID) == Sex_Type.Male)
                        {
                            stateName = "AgreeDivorceBoy";
                        }
                        if (GetSexType((Sex_Type)actionInfo.m_SenderSex, actionInfo.m_SenderID) == Sex_Type.Female)
                        {
                            stateName = "AgreeDivorceGirl";
                        }
                        break;
                    case (byte)DivorceActionType.CompulsoryDivorce://{强制离婚}
                        m_IsTalking = false;
                        if (GetSexType((Sex_Type)actionInfo.m_SenderSex, actionInfo.m_SenderID) == Sex_Type.Male)
                        {
                            stateName = "CompulsoryDivorceBoy";
                        }
                        if (GetSexType((Sex_Type)actionInfo.m_SenderSex, actionInfo.m_SenderID) == Sex_Type.Female)
                        {
                            stateName = "CompulsoryDivorceGirl";
                        }
                        break;
                    case (byte)DivorceActionType.MarryWithOther://{与别人结婚}
                        m_IsTalking = false;
                        if (GetSexType((Sex_Type)actionInfo.m_SenderSex, actionInfo.m_SenderID) == Sex_Type.Male)
                        {
                            stateName = "MarryWithOtherBoy";
                        }
                        if (GetSexType((Sex_Type)actionInfo.m_SenderSex, actionInfo.m_SenderID) == Sex_Type.Female)
                        {
                            stateName = "MarryWithOtherGirl";
                        }
                        break;
                    case (byte)DivorceActionType.DivorceFinished://{离婚已完成}
                        // DivorceFinished sends the MarryWithOther state names, which matches the
                        // clips LoadDivorceAnimation registers for this type.
                        m_IsTalking = false;
                        if (GetSexType((Sex_Type)actionInfo.m_SenderSex, actionInfo.m_SenderID) == Sex_Type.Male)
                        {
                            stateName = "MarryWithOtherBoy";
                        }
                        if (GetSexType((Sex_Type)actionInfo.m_SenderSex, actionInfo.m_SenderID) == Sex_Type.Female)
                        {
                            stateName = "MarryWithOtherGirl";
                        }
                        break;
                    default:
                        // An unknown type clears the talking flag, logs the error, and still sends
                        // an event with an empty name.
                        m_IsTalking = false;
                        Debug.Log("Divorce Action Type Error");
                        break;
                }
                m_DivorceFSM.SendEvent(stateName);
            }
        }
        else
        {
            // The quit coroutine runs on the shared MainCoroutine runner, not on this component,
            // so destroying this object does not stop it.
            MainCoroutine.mainCoroutine.StartCoroutine(DivorceData.QuitDivorceRoom());
        }
    }

    /// <summary>
    /// While DivorceData.m_SmallRoleId is non-zero, the recorded sex is ignored. The role with that
    /// ID acts as Female and any other ID acts as Male; for example, with m_SmallRoleId 5, sender 5
    /// maps to Female and sender 9 maps to Male. With m_SmallRoleId 0, the recorded sex is returned
    /// unchanged. The same mapping is used for loading clips and for choosing FSM events, so the
    /// two always agree.
    /// </summary>
    Sex_Type GetSexType(Sex_Type sexType, uint roleId)
    {
        if (DivorceData.m_SmallRoleId != 0)
        {
            //如果是小的角色ID，调换性别进行动作
            if (roleId == DivorceData.m_SmallRoleId)
            {
                sexType = Sex_Type.Female;
            }
            else
            {
                sexType = Sex_Type.Male;
            }
        }
        return sexType;
    }

    /// <summary>
    /// For each recorded action, picks up to three clip names from the action type and the sender's
    /// effective sex. Each clip is loaded onto the matching stand's Animation under the FSM state
    /// name. Actions are handled in list order, one clip at a time, and each load finishes before
    /// the next one starts.
    /// </summary>
    IEnumerator LoadDivorceAnimation()
    {
        IEnumerator itor = null;
        List<DivorceActionInfo> actionInfoList = DivorceData.m_AllDivorceActList;
        int infoCount = actionInfoList.Count;
        for (int i = 0; i < infoCount; ++i)
        {
            DivorceActionInfo info = actionInfoList[i];
            if (info != null)
            {
                string boyClipName = string.Empty;
                string girlClipName = string.Empty;
                string thirdClipName = string.Empty;
                string newName = string.Empty;

                // An unknown action type, or a sex other than Male or Female, leaves every name
                // empty, so nothing is loaded for that entry.
                if (info.m_ActionType == (byte)DivorceActionType.NormalChat)
                {
                    //聊天
                    if (GetSexType((Sex_Type)info.m_SenderSex, info.m_SenderID) == Sex_Type.Male)
                    {
                        boyClipName = "LH_B_DUIHUA02";
                        girlClipName = "LH_G_DUIHUA02";
                        newName = "ChatBoy";
                    }
                    if (GetSexType((Sex_Type)info.m_SenderSex, info.m_SenderID) == Sex_Type.Female)
                    {
                        boyClipName = "LH_B_DUIHUA03";
                        girlClipName = "LH_G_DUIHUA03";
                        newName = "ChatGirl";
                    }
                }
                else if (info.m_ActionType == (byte)DivorceActionType.SendGift)
                {
                    //送礼
                    if (GetSexType((Sex_Type)info.m_SenderSex, info.m_SenderID) == Sex_Type.Male)
                    {
                        boyClipName = "LH_B_SONGLI";
                        girlClipName = "LH_G_SONGLI";
                        newName = "GiftBoy";
                    }
                    if (GetSexType((Sex_Type)info.m_SenderSex, info.m_SenderID) == Sex_Type.Female)
                    {
                        // For a female sender the boy and girl clip names are swapped compared
                        // with the male case. CancelDivorce and AgreeDivorce use the same clips
                        // for both senders.
                        boyClipName = "LH_G_SONGLI";
                        girlClipName = "LH_B_SONGLI";
                        newName = "GiftGirl";
                    }
                }
                else if (info.m_ActionType == (byte)DivorceActionType.RequestDivorce)
                {
                    //申请离婚
                    if (GetSexType((Sex_Type)info.m_SenderSex, info.m_SenderID) == Sex_Type.Male)
                    {
                        boyClipName = "LH_B_QIANZI";
                        girlClipName = "LIHUN_STAND_G";
                        newName = "RequestDivorceBoy";
                    }
                    if (GetSexType((Sex_Type)info.m_SenderSex, info.m_SenderID) == Sex_Type.Female)
                    {
                        boyClipName = "LIHUN_STAND_B";
                        girlClipName = "LH_G_QIANZI";
                        newName = "RequestDivorceGirl";
                    }
                }
                else if (info.m_ActionType == (byte)DivorceActionType.CancelDivorce)
                {
                    //取消离婚
                    if (GetSexType((Sex_Type)info.m_SenderSex, info.m_SenderID) == Sex_Type.Male)
                    {
                        boyClipName = "LH_B_FUHE";
                        girlClipName = "LH_G_FUHE";
                        newName = "CancelDivorceBoy";
                    }
                    if (GetSexType((Sex_Type)info.m_SenderSex, info.m_SenderID) == Sex_Type.Female)
                    {
                        boyClipName = "LH_B_FUHE";
                        girlClipName = "LH_G_FUHE";
                        newName = "CancelDivorceGirl";
                    }
                }
                else if (info.m_ActionType == (byte)DivorceActionType.AgreeDivorce)
                {
                    //同意离婚
                    if (GetSexType((Sex_Type)info.m_SenderSex, info.m_SenderID) == Sex_Type.Male)
                    {
                        boyClipName = "LH_B_JIESHU";
                        girlClipName = "LH_G_JIESHU";
                        newName = "AgreeDivorceBoy";
                    }
                    if (GetSexType((Sex_Type)info.m_SenderSex, info.m_SenderID) == Sex_Type.Female)
                    {
                        boyClipName = "LH_B_JIESHU";
                        girlClipName = "LH_G_JIESHU";
                        newName = "AgreeDivorceGirl";
                    }
                }
                else if (info.m_ActionType == (byte)DivorceActionType.CompulsoryDivorce)
                {
                    //强制离婚
                    if (GetSexType((Sex_Type)info.m_SenderSex, info.m_SenderID) == Sex_Type.Male)
                    {
                        boyClipName = "LH_B_QIANGZHI";
                        girlClipName = "LH_G_QIANGZHI";
                        newName = "CompulsoryDivorceBoy";
                    }
                    if (GetSexType((Sex_Type)info.m_SenderSex, info.m_SenderID) == Sex_Type.Female)
                    {
                        boyClipName = "LH_G_QIANGZHI";
                        girlClipName = "LH_B_QIANGZHI";
                        newName = "CompulsoryDivorceGirl";
                    }
                }
                else if (info.m_ActionType == (byte)DivorceActionType.MarryWithOther)
                {
                    //结婚
                    if (GetSexType((Sex_Type)info.m_SenderSex, info.m_SenderID) == Sex_Type.Male)
                    {
                        // Only MarryWithOther and DivorceFinished set a clip for the third stand.
                        boyClipName = "LH_SHENMINAN_B";
                        girlClipName = "LIHUN_STAND_G";
                        thirdClipName = "LH_SHENMINAN_G";
                        newName = "MarryWithOtherBoy";
                    }
                    if (GetSexType((Sex_Type)info.m_SenderSex, info.m_SenderID) == Sex_Type.Female)
                    {
                        boyClipName = "LIHUN_STAND_B";
                        girlClipName = "LH_SHENMINV_G";
                        thirdClipName = "LH_SHENMINV_B";
                        newName = "MarryWithOtherGirl";
                    }
                }
                else if (info.m_ActionType == (byte)DivorceActionType.DivorceFinished)
                {
                    //离婚完成
                    if (GetSexType((Sex_Type)info.m_SenderSex, info.m_SenderID) == Sex_Type.Male)
                    {
                        boyClipName = "LH_SHENMINAN_B";
                        girlClipName = "LIHUN_STAND_G";
                        thirdClipName = "LH_SHENMINAN_G";
                        newName = "MarryWithOtherBoy";
                    }
                    if (GetSexType((Sex_Type)info.m_SenderSex, info.m_SenderID) == Sex_Type.Female)
                    {
                        boyClipName = "LIHUN_STAND_B";
                        girlClipName = "LH_SHENMINV_G";
                        thirdClipName = "LH_SHENMINV_B";
                        newName = "MarryWithOtherGirl";
                    }
                }

                // All three stands receive their clips under the same newName; for example, for
                // "GiftBoy" the boy stand and the girl stand each hold their own clip with that
                // name.
                if (!String.IsNullOrEmpty(boyClipName))
                {
                    itor = LoadAnimation(m_BoyAni, boyClipName, newName);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                if (!String.IsNullOrEmpty(girlClipName))
                {
                    itor = LoadAnimation(m_GirlAni, girlClipName, newName);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                if (!String.IsNullOrEmpty(thirdClipName))
                {
                    itor = LoadAnimation(m_ThirdAni, thirdClipName, newName);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
            else
            {
                Debug.LogError("DivorceScene LoadDivorceAnimation failed.DivorceActionInfo can not be null.");
            }
        }
    }

    IEnumerator LoadAnimation(Animation ani, String clipName, String newName)
    {
        // Skips loading when ani is null or already holds a clip registered under clipName.
        if (ani != null && ani.GetClip(clipName) == null)
        {
            IEnumerator itor = AnimationLoader.LoadSingleAnimation(clipName);
            while (itor.MoveNext())
            {
                yield return null;
            }
            // The name is recorded even when GetAnimationClip returns null, so ReleaseAllAnimation
            // still releases it from the loader.
            m_AniNameList.Add(clipName);
            AnimationClip aniClip = AnimationLoader.GetAnimationClip(clipName);
            if (aniClip != null)
            {
                ani.AddClip(aniClip, newName);
            }
        }
    }

    /// <summary>
    /// Looks up the clip by clipName, then removes and destroys it if it is found. The loader entry
    /// is released even when ani is null or no clip matches.
    /// </summary>
    void DestroyClip(Animation ani, string clipName)
    {
        if (ani != null)
        {
            AnimationClip tmpClip = ani.GetClip(clipName);
            if (tmpClip != null)
            {
                ani.RemoveClip(tmpClip);
                Destroy(tmpClip);
            }
        }
        AnimationLoader.ReleaseSingleAnimation(clipName);
    }
    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        // Order matters: players are placed first, then clips are loaded, then the main player is
        // hidden. Only after that are the actions queued and the first one played, so the FSM gets
        // no event before the clips are on the stands.
        IEnumerator itor = null;
        // DivorceData.m_MalePlayer is dereferenced without a null check. Only its m_Player is
        // checked, through the PlayerBase cast.
        PlayerBase malePlayer = DivorceData.m_MalePlayer.m_Player as PlayerBase;
        if (malePlayer != null)
        {
            Transform standTran = m_Scene.StandBoyPlayer;
            // The style is set even when the stand transform is missing and the player is not
            // placed.
            if (bNewStyle)
            {
                malePlayer.CurrentStyle = PlayerStyleType.Divorce;
            }
            if (standTran != null)
            {
                standTran.gameObject.SetActive(true);
                // As for every stand, DestroyPlayer starts only after ReplacePlayer has completed.
                itor = DivorceData.ReplacePlayer(malePlayer, standTran.gameObject, PhysicsType.Player);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                //删除，为了不影响现在的问题
                itor = DivorceData.DestroyPlayer(DivorceData.m_MalePlayer);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        PlayerBase femalePlayer = DivorceData.m_FemalePlayer.m_Player as PlayerBase;
        if (femalePlayer != null)
        {
            Transform standTran = m_Scene.StandGirlPlayer;
            if (bNewStyle)
            {
                femalePlayer.CurrentStyle = PlayerStyleType.Divorce;
            }
            
            if (standTran != null)
            {
                standTran.gameObject.SetActive(true);
                itor = DivorceData.ReplacePlayer(femalePlayer, standTran.gameObject, PhysicsType.Player);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                //删除，为了不影响现在的问题
                itor = DivorceData.DestroyPlayer(DivorceData.m_FemalePlayer);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        // The third stand is filled only when m_NeedThirdPlayer is set. Otherwise its object is
        // left untouched.
        if (DivorceData.m_NeedThirdPlayer)
        {
            PlayerBase thirdPlayer = DivorceData.m_ThirdPlayer.m_Player as PlayerBase;
            if (thirdPlayer != null)
            {
                Transform standTran = m_Scene.StandThirdPlayer;
                if (bNewStyle)
                {
                    thirdPlayer.CurrentStyle = PlayerStyleType.Divorce;
                }
                if (standTran != null)
                {
                    standTran.gameObject.SetActive(true);
                    itor = DivorceData.ReplacePlayer(thirdPlayer, standTran.gameObject, PhysicsType.Player);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    //删除，为了不影响现在的问题
                    itor = DivorceData.DestroyPlayer(DivorceData.m_ThirdPlayer);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }

        itor = LoadDivorceAnimation();
        while (itor.MoveNext())
        {
            yield return null;
        }
        //设置主角色不显示
        PlayerBase gtMainPlayer = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
        if (gtMainPlayer != null)
        {
            // Unlike the ceremony scene, this hides the main player without checking RoleAttr, and
            // OnDestroy mirrors that when showing it again.
            gtMainPlayer.IsToShow = false;
        }
        //修改UI字体
        if (m_Scene.UIRoot != null)
        {
            GlobalFunc.SetFont(m_Scene.UIRoot);
        }

        // The queue is filled only after all clips are loaded, then the first action plays at
        // once.
        CollectAllDivorceAction();
        CheckNextDivorceAction();
    }
    /// <summary>
    /// Stops the boy and girl animations and passes every recorded name to DestroyClip for each of
    /// them. Each name therefore reaches the loader's release once per stand, or twice per recorded
    /// entry. The list is cleared afterwards, so a second call only stops the animations.
    /// </summary>
    public override void ReleaseAllAnimation()
    {
        if (m_BoyAni != null)
        {
            m_BoyAni.Stop();
            for (int i = 0, j = m_AniNameList.Count; i < j; ++i)
            {
                DestroyClip(m_BoyAni, m_AniNameList[i]);
            }
        }
        if (m_GirlAni != null)
        {
            m_GirlAni.Stop();
            for (int i = 0, j = m_AniNameList.Count; i < j; ++i)
            {
                DestroyClip(m_GirlAni, m_AniNameList[i]);
            }
        }
        m_AniNameList.Clear();
    }
}
