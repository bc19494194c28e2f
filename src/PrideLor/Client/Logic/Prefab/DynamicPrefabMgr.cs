/*
 * Holds one manager per shared UI prefab behind a lazily created instance, so every screen that
 * goes through Instance talks to the same managers and therefore to the same loaded objects.
 */
namespace PrideLor.Client.Logic.Prefab
{
    /// <summary>
    /// The shared UI prefabs that any screen may call up: guide arrow, function guide,
    /// toasts, tip bubble, fairy contest score, divorce badge and unlock notices.
    /// </summary>
    public class DynamicPrefabMgr
    {
        private static DynamicPrefabMgr s_Instance = null;

        /// <summary>
        /// Creating the shown managers loads no prefab; loading waits until each one first calls
        /// ShowPrefab.
        /// </summary>
        private GuideArrowMgr m_GuideArrow = new GuideArrowMgr();
        private FunctionGuideMgr m_FunctionGuide = new FunctionGuideMgr();
        private ToastTipsMgr m_ToastTips = new ToastTipsMgr();
        private BubbleTipsMgr m_BubbleTips = new BubbleTipsMgr();
        private FairyScoreMgr m_FairyScore = new FairyScoreMgr();
        private DivorceNoticeMgr m_DivorceNotice = new DivorceNoticeMgr();
        private UnlockFuncMgr m_UnlockFuncMgr = new UnlockFuncMgr();

        public static DynamicPrefabMgr Instance
        {
            get
            {
                // The first read creates the holder together with all seven managers; later reads
                // return that same object.
                if (s_Instance == null)
                {
                    s_Instance = new DynamicPrefabMgr();
                }
                return s_Instance;
            }
        }

        public GuideArrowMgr GuideArrow
        {
            get { return m_GuideArrow; }
        }

        public FunctionGuideMgr FunctionGuide
        {
            get { return m_FunctionGuide; }
        }

        public ToastTipsMgr ToastTips
        {
            get { return m_ToastTips; }
        }

        public BubbleTipsMgr BubbleTips
        {
            get { return m_BubbleTips; }
        }

        public FairyScoreMgr FairyScore
        {
            get { return m_FairyScore; }
        }

        public DivorceNoticeMgr DivorceNotice
        {
            get { return m_DivorceNotice; }
        }

        public UnlockFuncMgr UnlockFuncMgr
        {
            get { return m_UnlockFuncMgr; }
        }
    }
}
