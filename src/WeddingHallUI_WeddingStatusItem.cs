/*
 * Shows one line of the wedding status list: the groom and bride names, plus a status text taken
 * from system tips. All four labels are coloured by whether the wedding is still running.
 * SetRankInfo stores the record and the option list, and OnClickShowOption opens that list at this
 * item's position for the stored record.
 */
using PrideLor.Client.Network.Wedding;
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data;


    public class WeddingHallUI_WeddingStatusItem : DragpanelItem
    {
        [SerializeField]
        private UILabel m_LabGroom = null;
        [SerializeField]
        private UILabel m_LabBride = null;
        [SerializeField]
        private UILabel m_LabEnd = null;        //结婚(婚嫁)状态
        [SerializeField]
        private UILabel m_LabAnd = null;        //只显示文本“与”
        private WeddingStatusItemInfo m_reocrdItem;
        private WeddingHallUI_WeddingOptionList m_optionList;
        [SerializeField]
        private Color m_FinishWeddingColor = Color.white;  // 婚礼结束时字体的颜色
        [SerializeField]
        private Color m_StartWeddingColor = Color.white;   // 婚礼进行中字体的颜色

        // Use this for initialization
        void Start()
        {
            GlobalFunc.SetFont(gameObject);
        }

        public void SetRankInfo(WeddingStatusItemInfo itemInfo, WeddingHallUI_WeddingOptionList m_optionList)
        {
            m_reocrdItem = itemInfo;
            // The parameter shares the field's name, so this. is needed to store it; without it
            // the field would stay null and clicks would do nothing.
            this.m_optionList = m_optionList;
            m_LabGroom.text = itemInfo.m_strGroomName;
            m_LabBride.text = itemInfo.m_strBrideName;


            if (itemInfo.m_bIsRunning)
            {
                m_LabEnd.text = SystemTips.GetTipsContent("StartWedding");
                SetLabelColor(m_StartWeddingColor);
            }
            else
            {
                m_LabEnd.text = SystemTips.GetTipsContent("FinishWedding");
                SetLabelColor(m_FinishWeddingColor);
            }
        }

        private void SetLabelColor(Color color)
        {
            m_LabGroom.color = color;
            m_LabBride.color = color;
            m_LabEnd.color = color;
            m_LabAnd.color = color;
        }

        //点击，显示下拉菜单
        private void OnClickShowOption()
        {
            // Nothing happens until SetRankInfo has supplied an option list.
            if (m_optionList != null)
                m_optionList.ShowOption(transform, m_reocrdItem);
        }
    }
