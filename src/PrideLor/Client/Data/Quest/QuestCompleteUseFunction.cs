/*
 * Describes a condition of using some in-game function a number of times. Load reads a one-byte
 * function code, a ushort required count and an int parameter, in that order. GetFunctionName maps
 * the function code to a display name taken from a lazily created, process-wide table of tip
 * strings. GetCompleteString combines that name, the quest item's current progress for that
 * function and the required count into one line, and function codes without a case give an empty
 * name.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

namespace PrideLor.Client.Data.Quest
{
    public class QuestCompleteUseFunction : IQuestComplete
    {
        /// <summary>
        /// Nested cache of display names; each field is fetched from SystemTips once, when the
        /// first instance is built, so tips loaded or changed later are not seen.
        /// </summary>
        private class ConstString
        {
            /// <summary>
            /// Keys are Quest_cs_ plus the field suffix; adding a function needs a field here and a
            /// matching case in GetFunctionName.
            /// </summary>
            public string cs_ChangeName = SystemTips.GetTipsContent("Quest_cs_ChangeName");
            public string cs_ChangeDescribe = SystemTips.GetTipsContent("Quest_cs_ChangeDescribe");
            public string cs_ChangeTitle = SystemTips.GetTipsContent("Quest_cs_ChangeTitle");
            public string cs_ChangeSpecialTitle = SystemTips.GetTipsContent("Quest_cs_ChangeSpecialTitle");
            public string cs_BuyItem = SystemTips.GetTipsContent("Quest_cs_BuyItem");
            public string cs_UseLucky = SystemTips.GetTipsContent("Quest_cs_UseLucky");
            public string cs_ChargeTurntable = SystemTips.GetTipsContent("Quest_cs_ChargeTurntable");
            public string cs_TenLucky = SystemTips.GetTipsContent("Quest_cs_TenLucky");
            /// <summary>
            /// Field initializers run in declaration order when the constructor executes, so all 38
            /// lookups happen together.
            /// </summary>
            public string cs_SaveImage = SystemTips.GetTipsContent("Quest_cs_SaveImage");
            public string cs_ReceiveVIP = SystemTips.GetTipsContent("Quest_cs_ReceiveVIP");
            public string cs_CreateRoom = SystemTips.GetTipsContent("Quest_cs_CreateRoom");
            public string cs_PhotographSingle = SystemTips.GetTipsContent("Quest_cs_PhotographSingle");
            public string cs_PhotographLover = SystemTips.GetTipsContent("Quest_cs_PhotographLover");
            public string cs_PhotographMuti = SystemTips.GetTipsContent("Quest_cs_PhotographMuti");
            public string cs_SharePhoto = SystemTips.GetTipsContent("Quest_cs_SharePhoto");
            public string cs_PhotographSuccess = SystemTips.GetTipsContent("Quest_cs_PhotographSuccess");
            public string cs_UploadPhotograph = SystemTips.GetTipsContent("Quest_cs_UploadPhotograph");
            public string cs_SendDanceRequire = SystemTips.GetTipsContent("Quest_cs_SendDanceRequire");
            public string cs_RewardSevenDay = SystemTips.GetTipsContent("Quest_cs_RewardSevenDay");
            public string cs_RewardCheckIn = SystemTips.GetTipsContent("Quest_cs_RewardCheckIn");
            public string cs_RewardReCheckIn = SystemTips.GetTipsContent("Quest_cs_RewardReCheckIn");
            public string cs_OpenMall = SystemTips.GetTipsContent("Quest_cs_OpenMall");
            public string cs_AddFriend = SystemTips.GetTipsContent("Quest_cs_AddFriend");
            public string cs_WatchGuideTradition = SystemTips.GetTipsContent("Quest_cs_WatchGuideTradition");
            public string cs_WatchGuideOsu = SystemTips.GetTipsContent("Quest_cs_WatchGuideOsu");
            public string cs_WatchGuideRhythm = SystemTips.GetTipsContent("Quest_cs_WatchGuideRhythm");
            public string cs_WatchGuideADB = SystemTips.GetTipsContent("Quest_cs_WatchGuideADB");
            public string cs_WatchGuideRainBow = SystemTips.GetTipsContent("Quest_cs_WatchGuideRainBow");
            public string cs_WatchGuideSuperOsu = SystemTips.GetTipsContent("Quest_cs_WatchGuideSuperOsu");
            public string cs_OpenClothEffect = SystemTips.GetTipsContent("Quest_cs_OpenClothEffect");
            public string cs_ClothEffectReplace = SystemTips.GetTipsContent("Quest_cs_ClothEffectReplace");
            public string cs_ClothEffectLevelUp = SystemTips.GetTipsContent("Quest_cs_ClothEffectLevelUp");
            /// <summary>
            /// The four magic lamp guide fields are declared room, multi, single, shop, while the
            /// switch lists shop before single; only the field each case returns matters, not this
            /// order.
            /// </summary>
            public string cs_MagicLampRoomGuide = SystemTips.GetTipsContent("Quest_cs_MagicLampRoomGuide");
            public string cs_MagicLampMultiGuide = SystemTips.GetTipsContent("Quest_cs_MagicLampMultiGuide");
            public string cs_MagicLampSingleGuide = SystemTips.GetTipsContent("Quest_cs_MagicLampSingleGuide");
            public string cs_MagicLampShopGuide = SystemTips.GetTipsContent("Quest_cs_MagicLampShopGuide");
            public string cs_MagicArray = SystemTips.GetTipsContent("Quest_cs_MagicArray");
            public string cs_NewFunctions = SystemTips.GetTipsContent("Quest_cs_NewFunctions");

            public ConstString()
            { }

            /// <summary>
            /// Null until Instance is first read.
            /// </summary>
            private static ConstString mInstance = null;
            public static ConstString Instance
            {
                get
                {
                    // Builds the table on first access, which is when every SystemTips lookup
                    // above runs.
                    if(mInstance == null)
                    {
                        mInstance = new ConstString();
                    }

                    return mInstance;
                }
            }
        }

        /// <summary>
        /// Set from one byte in Load, so data can only supply codes 0 to 255, though the setter
        /// accepts any enum value.
        /// </summary>
        private CompleteUseFunction m_Function;

        /// <summary>
        /// Required number of uses, shown as the last format argument.
        /// </summary>
        private ushort m_Times;

        /// <summary>
        /// Extra integer read last in Load and exposed through Param.
        /// </summary>
        private int m_Param;

        public QuestCompleteUseFunction()
        { }

        /// <summary>
        /// Factory entry; the returned instance holds function code 0 and counts of 0 until Load
        /// runs.
        /// </summary>
        public static IQuestComplete Create()
        {
            return new QuestCompleteUseFunction();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_UseFunction;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // The field order byte, ushort, int must match the data; reading any one with the
            // wrong width shifts every later field.
            byte nFunctionID = xFs.ReadByte();
            // The cast does not check the code; an undefined value is kept and later falls through
            // to an empty name.
            m_Function = (CompleteUseFunction)(nFunctionID); 
            m_Times = xFs.ReadUShort();
            m_Param = xFs.ReadInt(); 
        }

        /// <summary>
        /// Setting Function changes both the displayed name and the progress index used by
        /// GetCompleteString.
        /// </summary>
        public CompleteUseFunction Function
        {
            get
            {
                return m_Function;
            }
            set
            {
                m_Function = value;
            }
        }

        public ushort Times
        {
            get
            {
                return m_Times;
            }
            set
            {
                m_Times = value;
            }
        }

        public int Param
        {
            get
            {
                return m_Param;
            }
            set
            {
                m_Param = value;
            }
        }

        /// <summary>
        /// Lookup with no side effect other than creating the string table on the first call.
        /// </summary>
        public string GetFunctionName()
        {
            // Each case returns the matching cached tip; e.g. UF_AddFriend returns the text stored
            // under Quest_cs_AddFriend.
            switch(m_Function)
            {
                case CompleteUseFunction.UF_ChangeName:
                    return ConstString.Instance.cs_ChangeName;

                case CompleteUseFunction.UF_ChangeDescribe:
                    return ConstString.Instance.cs_ChangeDescribe;

                case CompleteUseFunction.UF_ChangeTitle:
                    return ConstString.Instance.cs_ChangeTitle;

                case CompleteUseFunction.UF_ChangeSpecialTitle:
                    return ConstString.Instance.cs_ChangeSpecialTitle;

                case CompleteUseFunction.UF_BuyItem:
                    return ConstString.Instance.cs_BuyItem;

                case CompleteUseFunction.UF_UseLucky:
                    return ConstString.Instance.cs_UseLucky;

                case CompleteUseFunction.UF_ChargeTurntable:
                    return ConstString.Instance.cs_ChargeTurntable;

                case CompleteUseFunction.UF_TenLucky:
                    return ConstString.Instance.cs_TenLucky;

                case CompleteUseFunction.UF_SaveImage:
                    return ConstString.Instance.cs_SaveImage;

                case CompleteUseFunction.UF_ReceiveVIP:
                    return ConstString.Instance.cs_ReceiveVIP;

                case CompleteUseFunction.UF_CreateRoom:
                    return ConstString.Instance.cs_CreateRoom;

                case CompleteUseFunction.UF_PhotographSingle:
                    return ConstString.Instance.cs_PhotographSingle;

                case CompleteUseFunction.UF_PhotographLover:
                    return ConstString.Instance.cs_PhotographLover;

                case CompleteUseFunction.UF_PhotographMuti:
                    return ConstString.Instance.cs_PhotographMuti;

                case CompleteUseFunction.UF_SharePhoto:
                    return ConstString.Instance.cs_SharePhoto;

                case CompleteUseFunction.UF_PhotographSuccess:
                    return ConstString.Instance.cs_PhotographSuccess;

                case CompleteUseFunction.UF_UploadPhotograph:
                    return ConstString.Instance.cs_UploadPhotograph;

                case CompleteUseFunction.UF_SendDanceRequire:
                    return ConstString.Instance.cs_SendDanceRequire;

                case CompleteUseFunction.UF_RewardSevenDay:
                    return ConstString.Instance.cs_RewardSevenDay;

                case CompleteUseFunction.UF_RewardCheckIn:
                    return ConstString.Instance.cs_RewardCheckIn;

                case CompleteUseFunction.UF_RewardReCheckIn:
                    return ConstString.Instance.cs_RewardReCheckIn;

                case CompleteUseFunction.UF_OpenMall:
                    return ConstString.Instance.cs_OpenMall;

                case CompleteUseFunction.UF_AddFriend:
                    return ConstString.Instance.cs_AddFriend;

                case CompleteUseFunction.UF_WatchGuideTradition:
                    return ConstString.Instance.cs_WatchGuideTradition;

                case CompleteUseFunction.UF_WatchGuideOsu:
                    return ConstString.Instance.cs_WatchGuideOsu;

                case CompleteUseFunction.UF_WatchGuideRhythm:
                    return ConstString.Instance.cs_WatchGuideRhythm;

                case CompleteUseFunction.UF_WatchGuideADB:
                    return ConstString.Instance.cs_WatchGuideADB;

                case CompleteUseFunction.UF_WatchGuideRainBow:
                    return ConstString.Instance.cs_WatchGuideRainBow;

                case CompleteUseFunction.UF_WatchGuideSuperOsu:
                    return ConstString.Instance.cs_WatchGuideSuperOsu;

                case CompleteUseFunction.UF_OpenClothEffect:
                    return ConstString.Instance.cs_OpenClothEffect;

                case CompleteUseFunction.UF_ClothEffectReplace:
                    return ConstString.Instance.cs_ClothEffectReplace;

                case CompleteUseFunction.UF_ClothEffectLevelUp:
                    return ConstString.Instance.cs_ClothEffectLevelUp;

                case CompleteUseFunction.UF_MagicLampRoomGuide:
                    return ConstString.Instance.cs_MagicLampRoomGuide;

                case CompleteUseFunction.UF_MagicLampMultiGuide:
                    return ConstString.Instance.cs_MagicLampMultiGuide;

                case CompleteUseFunction.UF_MagicLampShopGuide:
                    return ConstString.Instance.cs_MagicLampShopGuide;

                case CompleteUseFunction.UF_MagicLampSingleGuide:
                    return ConstString.Instance.cs_MagicLampSingleGuide;

                // Two guide names differ from their fields: UF_MagicArrayGuide maps to
                // cs_MagicArray and UF_NewFunctionGuide to cs_NewFunctions.
                case CompleteUseFunction.UF_MagicArrayGuide:
                    return ConstString.Instance.cs_MagicArray;

                case CompleteUseFunction.UF_NewFunctionGuide:
                    return ConstString.Instance.cs_NewFunctions;
            }

            // Reached for any code not listed above, which leaves the name argument in the
            // completion text empty.
            return string.Empty;
        }

        /// <summary>
        /// item supplies only the current count; the name and the requirement come from this
        /// condition.
        /// </summary>
        public override string GetCompleteString(QuestItem item)
        {
            // The function code, narrowed to a byte, doubles as the index into the quest item's
            // target times, so each function tracks its own progress; e.g. UF_AddFriend's code
            // selects that slot, which is shown against Times.
            return string.Format(CompleteString.Instance.cs_UseFunction, GetFunctionName(), item.GetTargetTimes((byte)Function), Times);
        }
    }
}
