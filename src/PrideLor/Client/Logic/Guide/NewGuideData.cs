/*
 * Holds the state of the new player guide, which follows one quest at a time. SetNewGuideStep
 * copies the step, parameters, blocking flag and tips from the quest's guide document.
 * CheckNewGuideStep then tracks that quest's state and marks the step complete once it reaches
 * QuestSubState.COMPLETED. InitUnlockDic reads the current step and quest state to decide the
 * locks, so it reflects only a step set before it runs. The start and end dialogs are both built
 * from the stored guide document and opened through UIMgr.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Quest;

namespace PrideLor.Client.Logic.Guide
{
    /// <summary>
    /// State of the quest-driven new player guide: the quest that carries the current guide step,
    /// its state, and the dialog flags the screens share.
    /// </summary>
    public class NewGuideData
    {
        public static NewGuideStep m_CurrentGuideStep = NewGuideStep.None;
        public static NewGuideStep m_TempGuideStep = NewGuideStep.None;
        public static ushort m_GuideQuestID = 0;
        public static byte m_GuideQuestState = 0;
        public static int m_GuideQuestParam = 0;
        public static string m_GuideQuestParam2 = string.Empty;
        /// <summary>
        /// Copied from guide.GuideIsForce.
        /// </summary>
        public static bool m_GuideBlocking = false;
        public static string m_GuideTips = string.Empty;
        public static CQuestDocGuide m_CurQuestDocGuide = null;

        public static bool m_GuideStepComplete = false;
        public static bool m_HasShowDialog = false;
        public static bool m_InShowDialog = false;
        public static bool m_NeedShowEndDialog = false;
        public static bool m_IsTryOnCloth = false;

        private static bool m_NeedShowUnlockTips = false;
        /// <summary>
        /// Filled only by InitUnlockDic. Until then it is empty, and GetUnlockState reports every
        /// type as unlocked.
        /// </summary>
        private static Dictionary<UnlockFuncType, bool> m_UnlockDic = new Dictionary<UnlockFuncType, bool>();
        /// <summary>
        /// One entry per target, in the order AddFunctionPos received them.
        /// </summary>
        private static List<Vector3> m_FunctionPos = new List<Vector3>();

        public static bool NeedShowUnlockTips
        {
            get { return m_NeedShowUnlockTips; }
            set { m_NeedShowUnlockTips = value; }
        }

        /// <summary>
        /// Takes the guide of a quest; a newly accepted quest shows its start dialog again.
        /// </summary>
        public static void SetNewGuideStep(ushort questID, byte state, CQuestDocGuide guide, bool isNewAccept)
        {
            // A null guide leaves every field as it was, including the previous quest's step.
            if (guide == null)
            {
                return;
            }

            m_CurQuestDocGuide = guide;
            m_GuideQuestID = questID;
            m_GuideQuestState = state;
            m_CurrentGuideStep = (NewGuideStep)guide.GuideStep;
            m_TempGuideStep = m_CurrentGuideStep;
            m_GuideQuestParam = guide.GuideParam;
            m_GuideQuestParam2 = guide.GuideParam2;
            m_GuideBlocking = guide.GuideIsForce;
            m_GuideTips = guide.GuideTips;
            m_GuideStepComplete = false;
            // The end dialog is pending only when the document has end content.
            m_NeedShowEndDialog = !string.IsNullOrEmpty(guide.GuideEndNPCContent);
            // For a quest that is not newly accepted, m_HasShowDialog keeps its value, so a dialog
            // already shown is not shown again.
            if (isNewAccept)
            {
                m_HasShowDialog = false;
            }
        }

        /// <summary>
        /// Follows the state of the guide quest; a completed quest completes the step.
        /// </summary>
        public static void CheckNewGuideStep(ushort questID, byte state)
        {
            // Quest ID 0 means no guide quest, so an update for it never matches, even while
            // m_GuideQuestID is still 0.
            if (questID == 0 || questID != m_GuideQuestID)
            {
                return;
            }

            m_GuideQuestState = state;
            // Every state at or above COMPLETED counts as done. m_HasShowDialog is reset so a
            // dialog can show again for the finished step.
            if (state >= QuestSubState.COMPLETED)
            {
                m_GuideStepComplete = true;
                m_TempGuideStep = m_CurrentGuideStep;
                m_HasShowDialog = false;
            }
        }

        public static void ClearNewGuideStep()
        {
            m_CurrentGuideStep = NewGuideStep.None;
            m_TempGuideStep = NewGuideStep.None;
            m_GuideQuestID = 0;
            m_GuideQuestState = 0;
            m_GuideQuestParam = 0;
            m_GuideQuestParam2 = string.Empty;
            m_GuideBlocking = false;
            m_GuideTips = string.Empty;
            m_CurQuestDocGuide = null;
            m_GuideStepComplete = false;
            m_HasShowDialog = false;
            m_InShowDialog = false;
            m_NeedShowEndDialog = false;
            m_IsTryOnCloth = false;
        }

        /// <summary>
        /// Functions are locked only while the guide quest that introduces them is running.
        /// </summary>
        public static void InitUnlockDic()
        {
            m_UnlockDic.Clear();
            // First unlocks every type strictly between None and Max.
            for (UnlockFuncType type = UnlockFuncType.None + 1; type < UnlockFuncType.Max; ++type)
            {
                m_UnlockDic[type] = true;
            }
            // MagicArray is the only type ever locked, and only while the step is GuideMagicArray
            // and the quest is below COMPLETED.
            if (m_GuideQuestState < QuestSubState.COMPLETED && m_CurrentGuideStep == NewGuideStep.GuideMagicArray)
            {
                m_UnlockDic[UnlockFuncType.MagicArray] = false;
            }
        }

        public static bool GetUnlockState(UnlockFuncType type)
        {
            bool unlock = true;
            // A type missing from the dictionary counts as unlocked.
            if (m_UnlockDic.TryGetValue(type, out unlock))
            {
                return unlock;
            }
            return true;
        }

        /// <summary>
        /// Keeps the screen positions of the world screen function buttons for the guide arrow.
        /// </summary>
        public static void AddFunctionPos(Transform[] targets, Camera camera)
        {
            // Cleared first, so null arguments leave the list empty.
            m_FunctionPos.Clear();
            if (targets == null || camera == null)
            {
                return;
            }
            for (int i = 0; i < targets.Length; ++i)
            {
                // A null target gets Vector3.zero, which keeps each position at the same index as
                // its target.
                m_FunctionPos.Add(targets[i] != null ? camera.WorldToScreenPoint(targets[i].position) : Vector3.zero);
            }
        }

        public static void ShowQuestStartDialog()
        {
            if (m_CurQuestDocGuide == null || string.IsNullOrEmpty(m_CurQuestDocGuide.GuideStartNPCContent))
            {
                return;
            }
            ShowDialog(m_CurQuestDocGuide.GuideStartNPCImage, m_CurQuestDocGuide.GuideStartNPCContent);
        }

        public static void ShowQuestEndDialog()
        {
            if (m_CurQuestDocGuide == null || string.IsNullOrEmpty(m_CurQuestDocGuide.GuideEndNPCContent))
            {
                return;
            }
            // The pending flag is cleared only when there is end content to show.
            m_NeedShowEndDialog = false;
            ShowDialog(m_CurQuestDocGuide.GuideEndNPCImage, m_CurQuestDocGuide.GuideEndNPCContent);
        }

        private static void ShowDialog(string image, string content)
        {
            GuideDialogInfo info = new GuideDialogInfo();
            info.m_strNPCImage = image;
            info.m_strNPCContent = content;
            // The dialog info is passed to the guide dialog window as its open parameter.
            UIMgr.ShowUISync(UIFlag.ui_guidedialog, info);
        }
    }
}
