/*
 * Shows one goods entry in the mall shopping cart: its name, icon, the purchasable price options
 * as checkbox rows, and the price in M coin, gold and bound M coin. A list host first calls
 * OnCellCreate to hand over the CartControl and drag panel, then OnCellShow, which runs Init. Init
 * fills the labels, builds the price options in InitLabels, restores the checked row and prices
 * it. CalculatePrice splits the chosen price into original, actual and VIP GoodsPrice values by
 * pay type, then draws the VIP one next to currency icons. Checkbox changes and delete clicks call
 * back into CartControl so it can recompute the cart total.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Tips;
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.Experience;
using static PrideLor.Client.Data.StaticData;

public class CartUnit :MonoBehaviour
{
    /// <summary>
    /// A price held as three separate currency amounts (M coin, gold, bound M coin, as named by the
    /// tip keys used in ToText), plus a flag marking it as a rebated price.
    /// </summary>
    public class GoodsPrice : IPayInfo
    {
        private uint priceM;
        private uint priceG;
        private uint priceMbind;
        private bool rebate;

        /// <summary>
        /// Leaves every amount at zero, so an unpriced unit renders as "0".
        /// </summary>
        public GoodsPrice()
        {

        }

        public GoodsPrice(uint m, uint g, uint mbind)
        {
            this.priceM = m;
            this.priceG = g;
            this.priceMbind = mbind;
        }

        /// <summary>
        /// Only this overload sets the rebate flag; the other constructors leave it false.
        /// </summary>
        public GoodsPrice(uint m, uint g, uint mbind,bool r)
        {
            this.priceM = m;
            this.priceG = g;
            this.priceMbind = mbind;
            this.rebate = r;
        }

        public bool IsRebate
        {
             get
             {
                 return rebate;
             }
        }

        public uint PriceM
        {
            get { return this.priceM; }
        }

        /// <summary>
        /// A stored gold amount of uint.MaxValue reads as 0 through this property. The
        /// string-building methods read the field directly.
        /// </summary>
        public uint PriceG
        {
            get { return this.priceG == uint.MaxValue ? 0 : this.priceG; }
        }

        public uint PriceMbind
        {
            get { return this.priceMbind; }
        }


        /// <summary>
        /// Concatenates each nonzero amount followed by its localized currency word, in the order
        /// M, bound M, gold; all-zero input gives an empty string.
        /// </summary>
        public string ToText()
        {
            string goodsPriceString = string.Empty;
            if (this.priceM > 0)
            {
                goodsPriceString += this.priceM + SystemTips.GetTipsContent("Goods_Mcoin");
            }

            if (this.priceMbind > 0)
            {
                goodsPriceString += this.priceMbind + SystemTips.GetTipsContent("Goods_MbindCoin");
            }

            if (this.priceG > 0)
            {
                goodsPriceString += this.priceG + SystemTips.GetTipsContent("Goods_Gold");
            }

            return goodsPriceString;
        }

        /// <summary>
        /// Writes the amounts into the label and moves each currency sprite into a gap of spaces
        /// left after its number. length is the running width of everything placed so far, so each
        /// sprite lands at the label's x plus length minus half its own gap, which is the centre of
        /// that gap. Sprites for zero amounts are hidden, and an all-zero price prints "0".
        /// </summary>
        public void ToText(UILabel label, UIFont font, UISprite mbSprite, UISprite mbbindSprte, UISprite glodSprite, float spriteScale)
        {
            Vector3 labelLocalPos = label.cachedTransform.localPosition;

            // The label position is used only as the base for the sprite positions, so it takes
            // the sprites' z to keep them in the same depth plane.
            labelLocalPos.z = mbSprite.cachedTransform.localPosition.z;

            string priceString = string.Empty;
            float length = 0f;
            string blankTxt = string.Empty;
            float priceTxtLength = 0f;
            float spriteLength = 0f;
            bool isEmpty = true;
            if (this.priceM > 0u)
            {
                isEmpty = false;
                // Gap width for each of the three currencies is measured from the gold sprite's x
                // scale times spriteScale.
                ParseText(out blankTxt, out priceTxtLength, out spriteLength, this.priceM, label, glodSprite.transform.localScale.x * spriteScale);
                priceString += this.priceM + blankTxt;
                length += priceTxtLength + spriteLength;
                Vector3 scLocalPos = labelLocalPos;
                mbSprite.gameObject.SetActive(true);
                scLocalPos.x += length - spriteLength / 2;
                mbSprite.cachedTransform.localPosition = scLocalPos;
            }
            else
            {
                mbSprite.gameObject.SetActive(false);
            }
            if (this.priceMbind > 0u)
            {
                isEmpty = false;
                ParseText(out blankTxt, out priceTxtLength, out spriteLength, this.priceMbind, label, glodSprite.cachedTransform.localScale.x * spriteScale);
                priceString += this.priceMbind + blankTxt;
                length += priceTxtLength + spriteLength;
                Vector3 scLocalPos = labelLocalPos;
                mbbindSprte.gameObject.SetActive(true);
                scLocalPos.x += length - spriteLength / 2;
                mbbindSprte.cachedTransform.localPosition = scLocalPos;
            }
            else
            {
                mbbindSprte.gameObject.SetActive(false);
            }
            if (this.priceG > 0u)
            {
                isEmpty = false;
                ParseText(out blankTxt, out priceTxtLength, out spriteLength, this.priceG, label, glodSprite.cachedTransform.localScale.x * spriteScale);
                priceString += this.priceG + blankTxt;
                length += priceTxtLength + spriteLength;
                Vector3 scLocalPos = labelLocalPos;
                glodSprite.gameObject.SetActive(true);
                scLocalPos.x += length - spriteLength / 2;
                glodSprite.cachedTransform.localPosition = scLocalPos;
            }
            else
            {
                glodSprite.gameObject.SetActive(false);
            }
            if (isEmpty)
            {
                priceString = "0";
            }
            label.text = priceString;
        }

        /// <summary>
        /// Measures the printed width of the number and builds a run of spaces about as wide as an
        /// icon. Outputs are reset first, so a null label or font, or a zero price, returns an
        /// empty gap and zero widths.
        /// </summary>
        private void ParseText(out string blankTxt, out float priceTxtLength, out float spriteLength, float priceCoin, UILabel label, float spriteScale)
        {
            blankTxt = string.Empty;
            priceTxtLength = 0f;
            spriteLength = 0f;
            if (label == null || label.font == null)
            {
                Debug.LogError("CartUnit ParseText error, label or font or can not be null.");
                return;
            }
            if (priceCoin > 0.0f)
            {
                float ScaleX = label.cachedTransform.localScale.x;
                string blank = " ";
                // Font sizes are in the label's unscaled units, so the width is multiplied by the
                // label's x scale to get local width.
                priceTxtLength = label.font.CalculatePrintedSize(priceCoin.ToString(), label.supportEncoding, label.symbolStyle).x * ScaleX;
                float lengthToEnd = 0;
                // Converts the target icon width into unscaled font units so it can be compared
                // with the raw width of a space.
                float widthThreshold = spriteScale / ScaleX;
                float blankLength = label.font.CalculatePrintedSize(blank, label.supportEncoding, label.symbolStyle).x;
                // Adds spaces while their total stays within the threshold. Example: threshold
                // 1.5, space width 0.4 gives totals 0.4, 0.8, 1.2 (kept) and 1.6 (stop), so three
                // spaces and spriteLength = 1.2 * label scale.
                while (true)
                {
                    lengthToEnd += blankLength;
                    if (lengthToEnd > widthThreshold)
                    {
                        break;
                    }
                    else
                    {
                        blankTxt += blank;
                        spriteLength += blankLength * ScaleX;
                    }
                }
            }
            else
            {
                Debug.LogWarning("CartUnit parseText warning,price coin can not be 0.");
            }
        }

        /// <summary>
        /// Shows the sum of all three amounts as a single M coin figure using only the M sprite. It
        /// returns the text and does not set it on the label. With a zero sum it returns an empty
        /// string and leaves the sprite as it was.
        /// </summary>
        public string ToTextOnlyM(UILabel label, UISprite mbSprite, float spriteScale)
        {
            float mCionPrice = this.priceM + this.priceG + this.priceMbind;
            Vector3 labelLocalPos = label.cachedTransform.localPosition;
            labelLocalPos.z = mbSprite.cachedTransform.localPosition.z;
            string mPriceString = string.Empty;
            string blankTxt = string.Empty;
            float priceTxtLength = 0f;
            float spriteLength = 0f;
            if (mCionPrice > 0.0f)
            {
                ParseText(out blankTxt, out priceTxtLength, out spriteLength, mCionPrice, label, mbSprite.cachedTransform.localScale.x * spriteScale);
                mPriceString = mPriceString + mCionPrice + blankTxt;
                Vector3 scLocalPos = labelLocalPos;
                mbSprite.gameObject.SetActive(true);
                // The number is the only thing before the sprite here, so the offset is the number
                // width plus half the gap.
                scLocalPos.x += priceTxtLength + spriteLength / 2;
                mbSprite.cachedTransform.localPosition = scLocalPos;
            }
            return mPriceString;
        }

        /// <summary>
        /// Adds field by field into a new price. Gold goes through PriceG, so a uint.MaxValue gold
        /// amount counts as 0. The rebate flag is not carried into the result.
        /// </summary>
        public static GoodsPrice operator +(GoodsPrice l, GoodsPrice r)
        {
            return new GoodsPrice(l.priceM + r.priceM, l.PriceG + r.PriceG, l.PriceMbind + r.PriceMbind);
        }
    }

    /// <summary>
    /// Set in OnCellCreate from the host's attach data; Init, checkbox and delete handlers all call
    /// into it.
    /// </summary>
    private CartControl cartCtl;
    [SerializeField]
    private UITexture goodsIcon;
    [SerializeField]
    private GameObject m_LoadingTexture;
    [SerializeField]
    private UISprite tagIcon;
    [SerializeField]
    private UILabel goodsName;
    [SerializeField]
    private UILabel actualPrice;
    [SerializeField]
    private UILabel originPrice;
    [SerializeField]
    private GameObject m_NoneRes;

    [SerializeField]
    private UISprite m_iconMB;
    [SerializeField]
    private UISprite m_iconMBbind;
    [SerializeField]
    private UISprite m_iconGlodCoin;

    [SerializeField]
    private UIClothEffectSign m_EffectSign;
    [SerializeField]
    private UIDragPanelContents m_DragContent;

    private MallGood m_mallGoods;
    /// <summary>
    /// Maximum number of price rows shown for normal options; the experience option may add one
    /// more row.
    /// </summary>
    private int labelCount = 3;
    /// <summary>
    /// Number of entries of m_ListCartPrice that are actually shown. Row i of m_ListCartGoodsPrice
    /// shows entry i, so both lists are read with the same index.
    /// </summary>
    private int actualCount;
    /// <summary>
    /// Option captions from MallUtil.GetNumsLabel, looked up by CartPrice.m_Index (0 to 3 for the
    /// price tiers, 4 for the experience option).
    /// </summary>
    private List<string> numbersLabel = new List<string>();

    /// <summary>
    /// One purchasable option: which caption to show, the sell index written back into the goods
    /// when chosen, and its price.
    /// </summary>
    private class CartPrice
    {
        public int m_Index;
        public int m_SellIndex;
        public uint m_Price;
    }

    [SerializeField]
    private List<CartGoodsPrice> m_ListCartGoodsPrice = new List<CartGoodsPrice>();
    private List<CartPrice> m_ListCartPrice = new List<CartPrice>();

    private uint nActualPrice = 0;
    private uint nOriginPrice = 0;
    private uint nCouponPrice = 0;

    /// <summary>
    /// Rebuilt by CalculatePrice. When the pay type matches no branch, the values from the previous
    /// call, or these zero defaults, remain.
    /// </summary>
    private GoodsPrice vipGP = new GoodsPrice();
    private GoodsPrice actualGP = new GoodsPrice();
    private GoodsPrice originGP = new GoodsPrice();

    /// <summary>
    /// Reads through m_mallGoods, so this and the other goods properties need Init to have run with
    /// non-null goods.
    /// </summary>
    public CItemInfo itemInfo
    {
        get { return m_mallGoods.m_ItemInfo; }
    }

    public uint GoodsId
    {
        get { return this.m_mallGoods.m_nType; }
    }

    public uint SellIndex
    {
        // Holds the sell index of the checked option once CalculatePrice has written it back.
        get { return this.m_mallGoods.m_nIndexInMap; }
    }

    public uint Rebate
    {
        get { return this.m_mallGoods.m_nDiscount; }
    }

    public uint CouponRate
    {
        get { return this.m_mallGoods.m_nUseChangePercent; }
    }

    public GoodsPrice OriginGoodsPrice
    {
        get { return this.originGP; }
    }

    public GoodsPrice ActualGoodsPrice
    {
        get { return this.actualGP; }
    }

    public GoodsPrice VIPGoodsPrice
    {
        get { return this.vipGP; }
    }

    /// <summary>
    /// Starts from CartControl's card state in Init, then InitLabels narrows it to this item.
    /// </summary>
    private bool m_HasExperienceCard = false;

    void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    /// <summary>
    /// checkedType is used as a row position; values past the last row are ignored. Only sets the
    /// checkbox on and does not recalculate.
    /// </summary>
    public void ResetCheckedPrice(byte checkedType)
    {
        if (m_ListCartGoodsPrice != null &&
            checkedType < m_ListCartGoodsPrice.Count)
        {
            m_ListCartGoodsPrice[checkedType].CheckBoxPrice.isChecked = true;
        }
    }

    /// <summary>
    /// Callback for the asynchronous icon load. The loading placeholder is hidden whether or not a
    /// texture was found.
    /// </summary>
    private void LoadIconFinish(string strKey)
    {
        Texture tex = IconLoader.GetTexture(strKey);
        if (tex != null)
        {
            goodsIcon.mainTexture = tex;
            goodsIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(tex);
        }
        else
        {
            Debug.LogError("CartUnit Init,There is no texture : " + strKey);
        }
        EnableLoadingTexture(false);
    }

    /// <summary>
    /// Null goods skip all label and icon setup, but still update the missing-resource marker, the
    /// cloth effect and the registration with CartControl.
    /// </summary>
    public void Init(MallGood mallGoods)
    {
        bool isActivate = true;
        m_HasExperienceCard = this.cartCtl.HasExpericeCard;

        if (mallGoods != null)
        {
            // Empties the name and both price labels before new data is applied, because cells are
            // reused for different goods.
            Clear();
            this.m_mallGoods = mallGoods;
            // Coupon use is switched on for every goods placed in a cart unit; MallUtil.IsCoupon
            // may depend on this when pricing.
            m_mallGoods.m_bUseCoupon = true;

            goodsName.text = itemInfo.m_strName;

            InitLabels();

            MallUtil.SetTagIconForGoods(m_mallGoods, tagIcon, false);

            // 加载Icon
            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(itemInfo.m_strIcon, LoadIconFinish);

            // For the New package type, clothing not flagged as new is treated as having no local
            // resources, and m_NoneRes is shown over it.
            if (CommonValue.s_PackageType == Package_Type.New && itemInfo.IsCloth())
            {
                if (!itemInfo.m_bIsNew)
                {
                    isActivate = false;
                }
            }
        }

        if (m_NoneRes != null)
        {
            m_NoneRes.SetActive(!isActivate);
        }
        this.RefreshClothEffect(mallGoods);
        if (this.cartCtl != null)
        {
            this.cartCtl.AddToCartUnitDic(this);
        }
    }

    /// <summary>
    /// Releases the icon texture under the same key used to load it in Init. A unit disabled before
    /// any Init only logs an error.
    /// </summary>
    public void ReleaseCartTexture()
    {
        if (m_mallGoods == null || m_mallGoods.m_ItemInfo == null)
        {
            Debug.LogError("CartUnit ReleaseCartTexture, m_mallGoods can not be null.");
            return;
        }
        if (m_EffectSign != null)
        {
            this.m_EffectSign.Hide();
        }
        IconLoader.ReleaseTexture(m_mallGoods.m_ItemInfo.m_strIcon, null);
    }

    void OnDisable()
    {
        ReleaseCartTexture();
    }

    void Clear()
    {
        goodsName.text = string.Empty;
        actualPrice.text = string.Empty;
        originPrice.text = string.Empty;
    }
        

    /// <summary>
    /// Builds the option list, shows one checkbox row per option and hides the rest, then restores
    /// the saved choice and prices it. The row widgets must number at least actualCount.
    /// </summary>
    void InitLabels()
    {
        ConfigNumbersLabel();
        m_ListCartPrice.Clear();

        bool CardExperience = false;
        if (itemInfo != null &&
            itemInfo.IsCloth() &&
            SystemManager.SysMgr.IsExperienceClothType(itemInfo.m_anType[2]))
        {
            CardExperience = true;
        }

        // The experience option needs all three: a card reported by CartControl, clothing whose
        // third type value is an experience cloth type, and a used count below the configured
        // maximum.
        m_HasExperienceCard &= CardExperience;
        m_HasExperienceCard &= ExperienceData.m_ExperienceCardInfo.m_HasUsedTime < SystemManager.SysMgr.m_ExperienceMaxUsedTime;

        if (m_HasExperienceCard)
        {
            //默认体验无痕途径加入购物车
            AddCartPrice(4, 100, 0);
        }

        if (m_mallGoods != null)
        {
            // Tiers with price 0 are skipped, so a row's position need not equal its tier.
            // Example: only m_nPrice and m_nPrice2 set gives rows 0 and 1 holding tiers 0 and 2.
            if (m_mallGoods.m_nPrice > 0)
            {
                AddCartPrice(0, 0, m_mallGoods.m_nPrice);
            }

            if (m_mallGoods.m_nPrice1 > 0)
            {
                AddCartPrice(1, 1, m_mallGoods.m_nPrice1);
            }

            if (m_mallGoods.m_nPrice2 > 0)
            {
                AddCartPrice(2, 2, m_mallGoods.m_nPrice2);
            }

            if (m_mallGoods.m_nPrice3 > 0)
            {
                AddCartPrice(3, 3, m_mallGoods.m_nPrice3);
            }

            actualCount = m_ListCartPrice.Count;

            // Caps the visible rows. Example: experience card plus four priced tiers gives five
            // options, capped to four, so tier 3 is not shown.
            if (m_HasExperienceCard)
            {
                if (actualCount > labelCount + 1)
                {
                    actualCount = labelCount + 1;
                }
            }
            else
            {
                if (actualCount > labelCount)
                {
                    actualCount = labelCount;
                }
            }

            CartPrice cartPrice = null;
            for (int i = 0; i < actualCount; i++)
            {
                cartPrice = m_ListCartPrice[i];
                m_ListCartGoodsPrice[i].gameObject.SetActive(true);
                m_ListCartGoodsPrice[i].LabelPrice.text = numbersLabel[cartPrice.m_Index];
                m_ListCartGoodsPrice[i].LabelPriceChoosed.text = numbersLabel[cartPrice.m_Index];
            }

            for (int i = actualCount; i < m_ListCartGoodsPrice.Count; i++)
            {
                m_ListCartGoodsPrice[i].gameObject.SetActive(false);
            }

            // Restore the stored choice before pricing, because CalculatePrice prices the first
            // checked visible row.
            ResetCheckedPrice(m_mallGoods.m_CheckedPrice);
            CalculatePrice();
        }
    }

    void AddCartPrice(int index, int sellIndex, uint price)
    {
        CartPrice tempCartPrice = new CartPrice();
        tempCartPrice.m_Index = index;
        tempCartPrice.m_SellIndex = sellIndex;
        tempCartPrice.m_Price = price;
        m_ListCartPrice.Add(tempCartPrice);
    }

    /// <summary>
    /// Uses the first checked visible row: reports its price type to CartControl, prices it, and
    /// stores the option's sell index in the goods (100 for the experience option). If no row is
    /// checked, nothing changes.
    /// </summary>
    void CalculatePrice()
    {
        for (int i = 0; i < this.actualCount; i++)
        {
            if (m_ListCartGoodsPrice[i].CheckBoxPrice.isChecked)
            {
                GetCheckedType(m_ListCartGoodsPrice[i].PriceType);
                CalculatePrice(m_ListCartPrice[i].m_Price);
                m_mallGoods.m_nIndexInMap = (byte)m_ListCartPrice[i].m_SellIndex;
                break;
            }
        }
    }

    /// <summary>
    /// Only notifies CartControl when the row's price type differs from the one stored in the
    /// goods; nothing is returned.
    /// </summary>
    void GetCheckedType(byte priceType)
    {
        if (m_mallGoods != null && m_mallGoods.m_CheckedPrice != priceType)
        {
            this.cartCtl.SetPriceChecked(m_mallGoods.m_nType, priceType);            
        }
    }

    /// <summary>
    /// Fills originGP, actualGP and vipGP for one tier price. Branches are tested in order: coupon,
    /// M coin only, all gold, all bound M. Only the VIP price is drawn, on the actualPrice label.
    /// </summary>
    void CalculatePrice(uint priceM)
    {
        // Without a main player or role attributes, the VIP discount is 100 percent, so the VIP
        // price equals the base price.
        uint vipDisCount = 100;
        if (CommonLogicData.MainPlayer != null &&
            CommonLogicData.MainPlayer.RoleAttr != null)
        {
            vipDisCount = CommonLogicData.MainPlayer.RoleAttr.VIPMallDiscount;
        }

        // Integer math truncates: 199 at 90 gives 17910 / 100 = 179.
        uint vipPriceM = priceM * vipDisCount / 100;//VIP价格=原价*vipDisCount%

        this.nActualPrice = priceM;
        this.nOriginPrice = priceM;
        this.nCouponPrice = priceM;

        if (MallUtil.IsCoupon(m_mallGoods))
        {
            // The coupon share is paid in gold and the remainder in bound M. For example, 200 at a
            // 30% rate gives 60 gold and 140 bound M. The original price is split the same way,
            // so its parts add up to the full 200.
            this.nCouponPrice = (uint)(this.nActualPrice * this.CouponRate / 100.0f);
            this.nActualPrice = this.nActualPrice - this.nCouponPrice;
            this.actualGP = new GoodsPrice(0, this.nCouponPrice, this.nActualPrice);
            this.originGP = new GoodsPrice(0, this.nCouponPrice, this.nOriginPrice - this.nCouponPrice);
            // The VIP price is split with the same coupon rate. Example: VIP 180 at 30% gives 54
            // gold and 126 bound M.
            uint vipCouponPriceM = (uint)(vipPriceM * this.CouponRate / 100.0f);
            vipPriceM -= vipCouponPriceM;
            this.vipGP = new GoodsPrice(0, vipCouponPriceM, vipPriceM);
        }
        else if (MallUtil.IsOnlyM(m_mallGoods))
        {
            if (MallUtil.IsRebate(m_mallGoods))
            {
                // The rebate is a percentage of the price, truncated. Example: 200 at 75 gives
                // 150; a VIP price of 180 gives 135. The original price stays undiscounted.
                this.nActualPrice = (uint)(this.nActualPrice * this.Rebate / 100.0f);
                this.actualGP = new GoodsPrice(this.nActualPrice, 0, 0, MallUtil.IsRebate(m_mallGoods));
                this.originGP = new GoodsPrice(this.nOriginPrice, 0, 0, MallUtil.IsRebate(m_mallGoods));
                vipPriceM = (uint)(vipPriceM * this.Rebate / 100.0f);
                this.vipGP = new GoodsPrice(vipPriceM, 0, 0, MallUtil.IsRebate(m_mallGoods));
            }
            else
            {
                this.actualGP = new GoodsPrice(this.nActualPrice, 0, 0);
                this.originGP = new GoodsPrice(this.nOriginPrice, 0, 0);
                this.vipGP = new GoodsPrice(vipPriceM, 0, 0);
            }
        }
        else if (MallUtil.CanUseAllGoldCoin(m_mallGoods))
        {
            if (MallUtil.IsRebate(m_mallGoods))
            {
                this.nActualPrice = (uint)(this.nActualPrice * this.Rebate / 100.0f);
                this.actualGP = new GoodsPrice(0, this.nActualPrice, 0, MallUtil.IsRebate(m_mallGoods));
                this.originGP = new GoodsPrice(0, this.nOriginPrice, 0, MallUtil.IsRebate(m_mallGoods));
                vipPriceM = (uint)(vipPriceM * this.Rebate / 100.0f);
                this.vipGP = new GoodsPrice(0, vipPriceM, 0, MallUtil.IsRebate(m_mallGoods));
            }
            else
            { 
                this.actualGP = new GoodsPrice(0, this.nActualPrice, 0);
                this.originGP = new GoodsPrice(0, this.nOriginPrice, 0);
                this.vipGP = new GoodsPrice(0, vipPriceM, 0);
            }
        }
        else if (MallUtil.CanUseAllMBbind(m_mallGoods))
        {
            if (MallUtil.IsRebate(m_mallGoods))
            {
                this.nActualPrice = (uint)(this.nActualPrice * this.Rebate / 100.0f);
                this.actualGP = new GoodsPrice(0, 0, this.nActualPrice, MallUtil.IsRebate(m_mallGoods));
                this.originGP = new GoodsPrice(0, 0, this.nOriginPrice, MallUtil.IsRebate(m_mallGoods));
                vipPriceM = (uint)(vipPriceM * this.Rebate / 100.0f);
                this.vipGP = new GoodsPrice(0, 0, vipPriceM, MallUtil.IsRebate(m_mallGoods));
            }
            else
            {
                this.actualGP = new GoodsPrice(0, 0, this.nActualPrice);
                this.originGP = new GoodsPrice(0, 0, this.nOriginPrice);
                this.vipGP = new GoodsPrice(0, 0, vipPriceM);
            }
        }
        else
        {
            Debug.LogError("UnKnown pay type in cartUnit,MallGood id=" + this.m_mallGoods.m_nType);
        }
        // Only the VIP price is drawn; the originPrice label is not written here, and 1.5 scales
        // the icon gap.
        this.vipGP.ToText(actualPrice, actualPrice.font,m_iconMB,m_iconMBbind,m_iconGlodCoin, 1.5f);

    }

    /// <summary>
    /// Runs when this row's activation state changes. Only activation reprices the unit and then
    /// asks CartControl to recompute the cart total.
    /// </summary>
    void OnActivate(bool activatied)
    {
        if (activatied)
        {
            CalculatePrice();
            this.cartCtl.Calculate();
        }
    }

    /// <summary>
    /// Removes the goods by its type id, then recomputes the total. The order matters so the
    /// deleted goods is left out of the total.
    /// </summary>
    void OnClickDelete()
    {
        this.cartCtl.DeleteCartGoods(this.GoodsId);
        this.cartCtl.Calculate();
    }

    void ConfigNumbersLabel()
    {
        // Captions depend on the goods, so they are reloaded each time InitLabels runs.
        numbersLabel = MallUtil.GetNumsLabel(m_mallGoods);
    }

    //刷新时装效果图标
    void RefreshClothEffect(MallGood mallGood)
    {
        if (this.m_EffectSign != null &&
            mallGood != null)
        {
            CItemInfo item = mallGood.m_ItemInfo;
            m_EffectSign.Show(item);
        }
    }

    void OnCellAdd()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    /// <summary>
    /// The host's attach data must hold the CartControl at index 0 and the draggable panel at index
    /// 1; other types fail the casts.
    /// </summary>
    void OnCellCreate(List<object> attachData)
    {
        this.cartCtl = (CartControl)attachData[0];
        UIDraggablePanel dragpanel = (UIDraggablePanel)attachData[1];

        m_DragContent.draggablePanel = dragpanel;
    }
    /// <summary>
    /// Cell refresh entry point; a null payload leaves the unit showing its previous goods.
    /// </summary>
    void OnCellShow(object refreshData)
    {
        MallGood mallGood = (MallGood)refreshData;
        if (mallGood != null)
        {
            Init(mallGood);
        }
    }
    
}
