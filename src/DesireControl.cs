/*
 * Shows a small wish window for one mall goods and sends a wish request for it to the server.
 * OnShow activates the window and builds a Desire from the goods, unless the goods is precious. In
 * that case a tip is shown instead and no wish is set. OnClickDesire sends the request and starts
 * a wait for the result. The result handler registered in Start shows the returned tip and always
 * closes the window.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

public class DesireControl : NetMonoBehaviour
{
    /// <summary>
    /// Wraps a goods with a count. Its properties read through the goods' item info, so the goods
    /// and item info must be non-null.
    /// </summary>
    public class Desire
    {
        private int count; // 愿望数量
        private MallGood goods; // 商品数据

        public Desire(int c, MallGood g)
        {
            this.count = c;
            this.goods = g;
        }

        public int Count
        {
            get { return this.count; }
            set
            {
                this.count = value;
            }
        }

        public string IconAtlas
        {
            get { return this.goods.m_ItemInfo.m_strAtlas; }
        }

        public string IconName
        {
            get { return this.goods.m_ItemInfo.m_strIcon; }
        }

        public string GoodsName
        {
            get { return this.goods.m_ItemInfo.m_strName; }
        }

        public uint GoodsId
        {
            get { return this.goods.m_nType; }
        }
    }

    [SerializeField]
    private UILabel desireCount;
    [SerializeField]
    private GlobUI_GoodsItem mGlobUI_GoodsPrefab;

    private Desire desire;

    public void Init()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// The window is activated before the checks in InitWnd, so a precious goods leaves it visible
    /// while the tip box is shown.
    /// </summary>
    public void OnShow(MallGood good)
    {
        this.gameObject.SetActive(true);
        this.InitWnd(good);
    }

    /// <summary>
    /// Clearing desire makes a later wish click do nothing until the window is shown again with
    /// valid goods.
    /// </summary>
    public void OnHide()
    {
        this.desire = null;
        this.gameObject.SetActive(false);
    }

    void InitWnd(MallGood good)
    {
        MallGood wish = good;

        if (wish != null)
        {
            if (wish.IsPrecious)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mall_Can_Not_Make_Wish"));
                return;
            }

            // The count always starts at 0 and is only displayed.
            this.desire = new Desire(0, wish);
            this.InitResource();
            this.desireCount.text = desire.Count.ToString();
        }
    }

    void Start()
    {
        base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_DESIRERESULT, this.OnDesireResult);
    }

    void InitResource()
    {
        mGlobUI_GoodsPrefab.InitGlobItem(desire.GoodsId);
    }

    void OnClickClose()
    {
        CloseWindow();
    }

    /// <summary>
    /// Sends only the goods type id; the window stays open until the result message arrives.
    /// </summary>
    void OnClickDesire()
    {
        if (desire == null) return;

        GameMsg_C2S_MallDesire msg = new GameMsg_C2S_MallDesire();
        msg.nTypeID = desire.GoodsId;
        NetworkMgr.SendMsg(msg);

        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MALL_DESIRERESULT);
    }

    void CloseWindow()
    {
        OnHide();
    }

    /// <summary>
    /// The server's strReturn is used as a tip key. The window closes whether or not a typed result
    /// was received.
    /// </summary>
    void OnDesireResult(GameMsgBase msg)
    {
        if (msg == null) return;

        GameMsg_S2C_MallDesireResult res = msg as GameMsg_S2C_MallDesireResult;
        if (res != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.strReturn));
        }

        CloseWindow();
    }
}
