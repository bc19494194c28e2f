/*
 * Drives the lantern piece exchange panel: it fills the piece list, shows the selected piece's
 * icon, held and demanded counts, currency cost and first reward, and sends an exchange request.
 * LanternPieceList builds one LanternPieceItem per entry in LanternData.m_ListPiece, and checking
 * an item passes that piece's index to CheckPieceItem. The index is kept in m_nCurPieceIndex and
 * read again by RefreshPieceList and DoExchange. The previously requested icon is released before
 * a new one is requested. An exchange goes out only after the player confirms a yes/no box.
 */
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Common;
using UnityEngine;
using static PrideLor.Client.Data.StaticData;

/// <summary>
/// 奇幻孔明灯碎片结构信息
/// </summary>
public class LanternPiece : MonoBehaviour
{
    [SerializeField]
    private LanternPieceList m_PieceList;
    [SerializeField]
    private GlobUI_GoodsItem m_MoneyItem;
    [SerializeField]
    private GlobUI_GoodsItem m_RewardItem;
    [SerializeField]
    private UITexture m_SpritePieceIcon;
    [SerializeField]
    private GameObject m_LoadingTexture;
    [SerializeField]
    private UILabel m_LabelPieceName;
    [SerializeField]
    private UILabel m_LabelPieceCount;
    [SerializeField]
    private UILabel m_LabelMoneyCount;
    [SerializeField]
    private UIImageButton m_BtnExchange;

    /// <summary>
    /// Index of the selected piece, as used by LanternData.GetPieceInfoByIndex; DoExchange also
    /// sends it as the reward index.
    /// </summary>
    private uint m_nCurPieceIndex;
    /// <summary>
    /// Last info found for the selected index; OnClickExchangeBtn stops early while it is null.
    /// </summary>
    private LanternPieceInfo m_PieceInfo;
    /// <summary>
    /// Key of the icon currently requested from IconLoader; empty means there is nothing to
    /// release.
    /// </summary>
    private string m_strCurPieceIconName = string.Empty;
    /// <summary>
    /// 奇幻灯视图初始化碎片列表
    /// </summary>
    public void InitPieceList()
    {
        // The list is rebuilt first. With zero pieces nothing gets selected, so the exchange
        // button and the buttons on the money and reward items, where present, are disabled.
        m_PieceList.InitPieceList();
        if (LanternData.m_ListPiece.Count == 0)
        {
            m_BtnExchange.isEnabled = false;
            UIImageButton tempImg = m_MoneyItem.gameObject.GetComponent<UIImageButton>();
            if (tempImg != null)
            {
                tempImg.isEnabled = false;
            }
            tempImg = m_RewardItem.gameObject.GetComponent<UIImageButton>();
            if (tempImg != null)
            {
                tempImg.isEnabled = false;
            }
        }
    }

    /// <summary>
    /// 刷新碎片视图显示
    /// </summary>
    public void RefreshPieceList()
    {
        // Re-reads the info for the kept index so that changed counts in LanternData are shown; an
        // index with no info leaves the view as it was.
        LanternPieceInfo tempInfo = LanternData.GetPieceInfoByIndex(m_nCurPieceIndex);
        if (tempInfo != null)
        {
            m_PieceInfo = tempInfo;
            SetPieceDetialInfo(m_PieceInfo);
        }
    }

    /// <summary>
    /// 选择碎片
    /// </summary>
    /// <param name="index"></param>
    public void CheckPieceItem(uint index)
    {
        // The index is stored even when no info is found, so a later refresh or exchange still
        // uses it.
        m_nCurPieceIndex = index;
        LanternPieceInfo tempInfo = LanternData.GetPieceInfoByIndex(index);
        if (tempInfo != null)
        {
            m_PieceInfo = tempInfo;
            StopCoroutine("SetPieceDetialInfo");
            StartCoroutine("SetPieceDetialInfo", tempInfo);
        }
    }

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    /// <summary>
    /// Callback from IconLoader with the loaded key; the icon is scaled and shown only when a
    /// texture exists, and the loading indicator is hidden either way.
    /// </summary>
    private void LoadIconFinish(string strKey)
    {
        Texture iconTexture = IconLoader.GetTexture(strKey);
        if (iconTexture != null)
        {
            m_SpritePieceIcon.mainTexture = iconTexture;
            m_SpritePieceIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(iconTexture);
            m_SpritePieceIcon.gameObject.SetActive(true);
        }
        else
        {
            Debug.Log("Lantern Piece Atlas not Exist : " + strKey);
        }
        EnableLoadingTexture(false);
    }

    private void SetPieceDetialInfo(LanternPieceInfo tempInfo)
    {
        if (tempInfo == null)
        {
            Debug.Log("Set Piece Detial Info Error: tempInfo is null");
            return;
        }
        string strAtlasName = string.Empty;
        uint nHaveCount = 0;
        bool isEnoughPiece = true;

        // A previously requested icon is hidden and released before the new one is requested; the
        // field is emptied before the release call.
        if (!string.IsNullOrEmpty(m_strCurPieceIconName))
        {
            //此处不用释放图片，因为新的Icon会覆盖旧的
            m_SpritePieceIcon.gameObject.SetActive(false);

            string name = m_strCurPieceIconName;
            m_strCurPieceIconName = string.Empty;
            IconLoader.ReleaseTexture(name, LoadIconFinish);
        }
        // The loading indicator stays on until LoadIconFinish runs.
        if (!string.IsNullOrEmpty(tempInfo.m_PieceAtlasName))
        {
            m_strCurPieceIconName = tempInfo.m_PieceIconName;
            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(m_strCurPieceIconName, LoadIconFinish);
        }

        m_LabelPieceName.text = tempInfo.m_PieceName;
        // isEnoughPiece starts true and either check below can turn it false, so the exchange
        // button ends up enabled only when both the piece count and the money pass. Example: 3
        // held of 5 demanded picks the Lantern_Count tip and disables the button.
        if (tempInfo.m_PieceCount >= tempInfo.m_PieceDemanded)
        {
            strAtlasName = "Lantern_Count_Enough";
        }
        else
        {
            strAtlasName = "Lantern_Count";
            isEnoughPiece = false;
        }
        // The tip arguments are an empty first entry, then the held and demanded counts.
        m_LabelPieceCount.text = SystemTips.GetTipsContent
            (strAtlasName, new string[] { string.Empty, tempInfo.m_PieceCount.ToString(), tempInfo.m_PieceDemanded.ToString() });
        
        #region 兑换所需货币处理
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleAttr != null)
        {
            // The money type chooses both how the cost is shown and which balance is compared: 1
            // reads Pt, 3 reads PtBind, 2 reads Money. Any other type, or a missing player, leaves
            // the held amount at 0, so the check below passes only when the cost is 0.
            if (tempInfo.m_MoneyType == 1)//1.mcoin
            {
                m_MoneyItem.InitMcoin(tempInfo.m_MoneyCount);
                nHaveCount = player.RoleAttr.Pt;
            }
            else if (tempInfo.m_MoneyType == 3)//3.mbindcoin
            {
                m_MoneyItem.InitMbindcoin(tempInfo.m_MoneyCount);
                nHaveCount = player.RoleAttr.PtBind;
            }
            else if (tempInfo.m_MoneyType == 2)//2.dcoin
            {
                m_MoneyItem.InitMoney(tempInfo.m_MoneyCount);
                nHaveCount = player.RoleAttr.Money;
            }
        }
        else
        {
            Debug.LogError("LanternPiece SetPieceDetialInfo, PlayerBase can not be null.");
        }
        #endregion

        if (nHaveCount >= tempInfo.m_MoneyCount)
        {
            strAtlasName = "Lantern_Count_Enough";
        }
        else
        {
            strAtlasName = "Lantern_Count";
            isEnoughPiece = false;
        }
        m_LabelMoneyCount.text = SystemTips.GetTipsContent
            (strAtlasName, new string[] { string.Empty, nHaveCount.ToString(), tempInfo.m_MoneyCount.ToString() });

        #region 兑换奖励处理
        // The reward slot stays hidden unless the first reward entry exists and is not null; only
        // that first entry is shown.
        m_RewardItem.gameObject.SetActive(false);
        RewardItemElem tempItem = null;
        if (tempInfo.m_ListRewardItem.Count > 0 && tempInfo.m_ListRewardItem[0] != null)
        {
            tempItem = tempInfo.m_ListRewardItem[0];
            m_RewardItem.gameObject.SetActive(true);
            m_RewardItem.InitGlobItem(tempItem.m_nItemID, tempItem.m_nCount, tempItem.m_nMatune);
        }
        #endregion
        m_BtnExchange.isEnabled = isEnoughPiece;
    }

    /// <summary>
    /// Checks run in order, pieces and then money, each stopping with an OK box that names what is
    /// short. The confirmation box appears only when a first reward exists; without one the click
    /// does nothing further.
    /// </summary>
    private void OnClickExchangeBtn()
    {
        if (m_PieceInfo == null)
        {
            Debug.Log("On Click Exchange Btn Error: m_PieceInfo is null");
            return;
        }
        string strContent = string.Empty;
        string strPieceName = string.Empty;
        string strMoneyName = string.Empty;
        uint nHaveMoney = 0;

        strPieceName = m_PieceInfo.m_PieceName;
        if (m_PieceInfo.m_PieceCount < m_PieceInfo.m_PieceDemanded)
        {
            strContent = SystemTips.GetTipsContent("Lantern_ShortOfPiece", new string[] { string.Empty, strPieceName });
            TipsBoxMgr.ShowOKTipsBox(strContent);
            return;
        }

        // Same money type mapping as in SetPieceDetialInfo, here also taking the display name of
        // the currency.
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleAttr != null)
        {
            if (m_PieceInfo.m_MoneyType == 1)//1.mcoin
            {
                strMoneyName = SystemTips.GetTipsContent("Goods_Mcoin");
                nHaveMoney = player.RoleAttr.Pt;
            }
            else if (m_PieceInfo.m_MoneyType == 3)//3.mbindcoin
            {
                strMoneyName = SystemTips.GetTipsContent("Goods_MbindCoin");
                nHaveMoney = player.RoleAttr.PtBind;
            }
            else if (m_PieceInfo.m_MoneyType == 2)//2.dcoin
            {
                strMoneyName = SystemTips.GetTipsContent("Goods_Gold");
                nHaveMoney = player.RoleAttr.Money;
            }
        }
        else
        {
            Debug.LogError("LanternPiece OnClickExchangeBtn, PlayerBase can not be null.");
        }

        if (nHaveMoney < m_PieceInfo.m_MoneyCount)
        {
            strContent = SystemTips.GetTipsContent("Lantern_ShortOfMoney", new string[] { string.Empty, strMoneyName });
            TipsBoxMgr.ShowOKTipsBox(strContent);
            return;
        }

        RewardItemElem tempItem = null;
        if (m_PieceInfo.m_ListRewardItem.Count > 0 && m_PieceInfo.m_ListRewardItem[0] != null)
        {
            tempItem = m_PieceInfo.m_ListRewardItem[0];
            string strRewardName = ItemDataMgr.GetItemNameAndCount(tempItem.m_nItemID, tempItem.m_nCount, tempItem.m_nMatune);
            strContent = SystemTips.GetTipsContent
                ("Lantern_ExchangePiece", new string[] { string.Empty, m_PieceInfo.m_PieceDemanded.ToString(), 
                strPieceName, m_PieceInfo.m_MoneyCount.ToString(), strMoneyName, strRewardName });
            // DoExchange runs only if the player answers yes.
            TipsBoxMgr.ShowYesNoTipsBox(strContent, DoExchange);
        }
    }

    /// <summary>
    /// Releases the shown icon the same way a new selection does, then empties the list and hides
    /// the panel.
    /// </summary>
    private void OnClickCloseBtn()
    {
        if (!string.IsNullOrEmpty(m_strCurPieceIconName))
        {
            m_SpritePieceIcon.gameObject.SetActive(false);
            string name = m_strCurPieceIconName;
            m_strCurPieceIconName = string.Empty;
            IconLoader.ReleaseTexture(name, LoadIconFinish);
        }

        m_PieceList.ClearAllItem();
        gameObject.SetActive(false);        
    }

    /// <summary>
    /// Sends the kept selection index as the reward index; the view itself is not updated here.
    /// </summary>
    private void DoExchange()
    {
        GameMsg_C2S_ExchangePieceReward pieceRewardMsg = new GameMsg_C2S_ExchangePieceReward();
        pieceRewardMsg.m_RewardIndex = m_nCurPieceIndex;
        NetworkMgr.SendMsg(pieceRewardMsg);
    }
}
