/*
 * Fills one row of the medal-obtaining list and starts a claim from it. InitGettingItem takes a
 * MedalConditionInfo and its MedalInfo. From them it builds the title, the progress and condition
 * texts with joined item or cloth-effect names, the progress slider and the claim button.
 * OnClickEvent asks for a yes/no confirmation, using a replace warning when the slot for this
 * medal's type already holds a medal. On yes, DoGetMedal sends the claim and waits for
 * MSG_S2C_GET_MEDAL, whose reply MedalUI_GettingMedal handles.
 */
using UnityEngine;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Cloth;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;


public class MedalUI_GettingMedalItem : MonoBehaviour {
	
	[SerializeField]
    private MedalGlodIcon m_medalIcon;
	[SerializeField]
	private UILabel m_txtTitle;
	[SerializeField]
	private UILabel m_txtCurrent;
	[SerializeField]
	private UILabel m_txtCondition;
	
	[SerializeField]
	private UISlider m_processCondition;
	
	[SerializeField]
	private UIImageButton m_btnGet;
	[SerializeField]
	private UILabel m_txtGet;

    /// <summary>
    /// Set by InitGettingItem; OnClickEvent refuses to act while either this or m_curMedalInfo is
    /// null, and FreeResources clears only this one.
    /// </summary>
    private MedalConditionInfo m_nCurInfo;
    private MedalInfo m_curMedalInfo;

    #region general methods

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }
	
	public void InitGettingItem(MedalConditionInfo mci){
		m_nCurInfo = mci;
		// If the medal info is missing, none of the row's texts, slider or button change, and the
		// click is later refused.
		m_curMedalInfo = MedalData.GetMedalInfo(m_nCurInfo.m_nRewardMedalID);
		if(m_curMedalInfo != null) {
			MedalConditionType conditionType = MedalData.SwitchConditionType(m_nCurInfo.m_nConditionType);
			
			m_txtTitle.text = m_curMedalInfo.m_strName;
			string itemListName = string.Empty;
			// Names are joined in list order, each followed by the "ItemCombine" tip text; IDs
			// with no item data are logged and left out.
			if(conditionType == MedalConditionType.BuyItem){
				for(int i = 0;i < m_nCurInfo.m_listItemID.Count;i++){
					CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID(m_nCurInfo.m_listItemID[i]);
					if(itemInfo != null) {
						itemListName += itemInfo.m_strName;
						itemListName +=	SystemTips.GetTipsContent("ItemCombine");
					} else {
						Debug.LogError("Medal_GettingItem InitGettingItem,CItemInfo == null,ID = " + m_nCurInfo.m_listItemID[i]);
					}
				}
			} else if(conditionType == MedalConditionType.ClothEffect){
				for(int i = 0;i < m_nCurInfo.m_listItemID.Count;i++){
					// The null checks sit inside the loop, so each ID logs when the effect data is
					// absent.
					if(StaticData.EffectInfoMgr == null) {
						Debug.Log("MedalUI_GettingMedalItem InitGettingItem,StaticData.EffectInfoMgr == null");
					} else if(StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr == null) {
						Debug.Log("MedalUI_GettingMedalItem InitGettingItem,StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr == null");
					} else {
						ClothEffectInfo ceInfo = StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(m_nCurInfo.m_listItemID[i]);
						if(ceInfo != null) {
							itemListName += ceInfo.m_EffectName;
							itemListName +=	SystemTips.GetTipsContent("ItemCombine");
						} else {
							Debug.LogError("Medal_GettingItem InitGettingItem,ClothEffectInfo == null,ID = " + m_nCurInfo.m_listItemID[i]);
						}
					}
				}
			}
			if(!string.IsNullOrEmpty(itemListName)){
				// Drops the last character of the joined text, which ends with the separator added
				// after the final name.
				itemListName = itemListName.Substring(0,itemListName.Length - 1);
			}
			
			// Both tip keys end in the numeric condition type; type 2, for example, reads
			// "Medal_ConCur2". Current progress fills this text, and the total plus the joined
			// names fill the condition text.
			m_txtCurrent.text = SystemTips.GetTipsContent("Medal_ConCur" + m_nCurInfo.m_nConditionType,"",
					m_nCurInfo.m_nCurProgress.ToString());
			m_txtCondition.text = SystemTips.GetTipsContent("Medal_Condition" + m_nCurInfo.m_nConditionType,"",
					m_nCurInfo.m_nTotalProtgress.ToString(),itemListName);
			
			float sliderProcess = 0;
			// Rank rows are all or nothing: current 3 of total 10 gives 1, current 0 gives 0, and
			// current 12 gives 0. Other types use the ratio: 3 of 4 gives 0.75, and a total of 0
			// gives 0.
			if(conditionType == MedalConditionType.Rank){
				if(m_nCurInfo.m_nCurProgress <= m_nCurInfo.m_nTotalProtgress && m_nCurInfo.m_nCurProgress != 0){
					sliderProcess = 1;
				} else {
					sliderProcess = 0;
				}
			} else {
				if(m_nCurInfo.m_nTotalProtgress != 0) {
					sliderProcess = (float)m_nCurInfo.m_nCurProgress / (float)m_nCurInfo.m_nTotalProtgress;
				}
			}
			
			m_processCondition.sliderValue = sliderProcess;
			// The claim button is enabled only at a full slider, a ratio above 1 included, and
			// only while the reward has not been claimed.
			if(sliderProcess >= 1.0f && !mci.m_isHaveGot) {
				m_btnGet.isEnabled = true;
			} else {
				m_btnGet.isEnabled = false;
			}
			string txtGet = string.Empty;
			if(mci.m_isHaveGot) {
				txtGet = "Recruit_Reward_Button_HaveReward";
			} else {
				txtGet = "Recruit_Reward_Button_Reward";
			}
			m_txtGet.text = SystemTips.GetTipsContent(txtGet);
			m_medalIcon.InitIcon(m_curMedalInfo);
		} else {
			Debug.LogError("Medal_GettingItem InitGettingItem,MedalInfo can not be null, ID = " + m_nCurInfo.m_nRewardMedalID);
		}
	}
	
	public void OnClickEvent(){
		if(m_nCurInfo == null) {
			Debug.LogError("Medal_GettingItem OnClickEvent,m_nCurInfo can not be null.");
			return;
		}
		if(m_curMedalInfo == null) {
			Debug.LogError("Medal_GettingItem OnClickEvent,m_curMedalInfo can not be null.");
			return;
		}

        // A nonzero medal ID in this medal's type slot means the slot is in use, so the replace
        // warning is shown instead.
        if (MedalData.GetMedalIDOnUsingPos((byte)(m_curMedalInfo.m_nType)) != 0)
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Medal_ReplaceCheckEquipPos"), new CallBKNoData(DoGetMedal), null);
        }
        else
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Medal_EquipCheck"), new CallBKNoData(DoGetMedal), null);
        }
	}

	public void DoGetMedal() {
		GameMsg_C2S_Medal_GetConditionReward gameMsgGetMedalChoose = new GameMsg_C2S_Medal_GetConditionReward();
		gameMsgGetMedalChoose.m_nConditionID = m_nCurInfo.m_nConditionID;
		PlayerBase curPlayer = CommonLogicData.MainPlayer;
		if(curPlayer != null) {
			// Without a main player, the scene ID keeps its default and the claim is still sent.
			gameMsgGetMedalChoose.m_nSceneID = (byte)curPlayer.CurrentStyle;
		} else {
			Debug.LogError("MedalUI_GettingMedalItem DoGetMedal, NewPlayer can not be null.");
		}
		NetworkMgr.SendMsg(gameMsgGetMedalChoose);
		MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GET_MEDAL);
	}
	
	public void FreeResources() {
		m_nCurInfo = null;
		// Clears the condition reference so clicks are refused, and releases the icon.
		m_medalIcon.FreeResources();
	}

    #endregion
}
