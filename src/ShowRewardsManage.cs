/*
 * Queues window-show requests per UI flag and releases them one at a time from a tick. RegistUI
 * adds an entry to the flag's list. Every tenth frame, ShowUI takes the entry at the end of each
 * flag's list, once that window is neither caching nor showing. It then either opens the window or
 * posts the entry to the message box. Flags whose lists become empty are removed after the pass.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.MsgBox;

/// <summary>
/// Holds one pending request: the window data, and the message-box details used when it goes to the
/// box instead of opening directly.
/// </summary>
class QueueInfo
{
    public object m_ObjData = null;
    public bool m_IsAddToBox = false;
    public MsgBoxInfoType m_BoxMsgType;
    public string m_ContentInBox = string.Empty;
    public FunctionType m_FunctionType;
}

/// <summary>
/// 注册需要等待显示的界面
/// </summary>
public class ShowRewardsManage
{
    static Dictionary<UIFlag, List<QueueInfo>> m_UICacheMap = new Dictionary<UIFlag, List<QueueInfo>>();

    public static void RegistUI(UIFlag uiflag, FunctionType functionType, object wndData, bool addtoMsgBox, MsgBoxInfoType boxInfoType, string content)
    {
        if (!m_UICacheMap.ContainsKey(uiflag))
            m_UICacheMap.Add(uiflag, new List<QueueInfo>());

        QueueInfo queueInfo = new QueueInfo();
        queueInfo.m_ObjData = wndData;
        queueInfo.m_IsAddToBox = addtoMsgBox;
        queueInfo.m_BoxMsgType = boxInfoType;
        queueInfo.m_ContentInBox = content;
        queueInfo.m_FunctionType = functionType;

        List<QueueInfo> infoList = m_UICacheMap[uiflag];
        // A new entry goes just before the first entry with the same FunctionType, or at index 0
        // if there is none. ShowUI takes from the end, so [C(f2), B(f1), A(f1)] plus D(f1) gives
        // [C, D, B, A], and A, B, D leave before C.
        bool Inert = false;
        for (int i = 0; i < infoList.Count; i++)
        {
            if (infoList[i].m_FunctionType == functionType)
            {
                infoList.Insert(i, queueInfo);
                Inert = true;
                break;
            }
        }
        if (!Inert)
        {
            infoList.Insert(0, queueInfo);
        }
    }

    public static void ShowUI(float elapsedTime)
    {
        // Work runs only every tenth frame, so at most one entry per flag leaves in each ten
        // frames.
        if (Time.frameCount % 10 == 0)
        {
            if (m_UICacheMap.Count > 0)
            {
                // Emptied flags are collected and removed after the loop, because a Dictionary
                // cannot change while its keys are being enumerated.
                List<UIFlag> uIFlags = new List<UIFlag>();
                foreach (UIFlag id in m_UICacheMap.Keys)
                {
                    List<QueueInfo> infoList = m_UICacheMap[id];
                    int count = infoList.Count;
                    if (count > 0 && !UIMgr.IsUICaching(id) && !UIMgr.IsUIShowing(id))
                    {//队列中存在需要等待显示的界面，并且该界面还未打开
                        QueueInfo info = infoList[count - 1];
                        if (info.m_IsAddToBox)
                        {//需要添加到消息栏
                            // Message-box entries are handed off without opening the window, so
                            // the flag's next entry can leave on the following tick.
                            MsgBoxData.AddMsg(info.m_BoxMsgType, id, info.m_ObjData, info.m_ContentInBox);
                        }
                        else
                        {
                            UIMgr.ShowUISync(id, info.m_ObjData);
                        }
  
                        infoList.Remove(info);
                        if (infoList.Count == 0)
                        {
                            uIFlags.Add(id);
                        }  
                    }
                }

                for (int i = 0; i < uIFlags.Count; i++)
                {
                    UIFlag flag = uIFlags[i];
                    // The count is checked again before removal, so the flag is removed only while
                    // its list is still empty.
                    if (m_UICacheMap.ContainsKey(flag) && m_UICacheMap[flag].Count == 0)
                        m_UICacheMap.Remove(flag);
                }
            }
        }
    }
}
