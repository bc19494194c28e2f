/*
 * Lets the player donate three kinds of items to the dance group. InitContribute reads the owned
 * counts, prefills each input with its full amount and enables the button. OnStartInputNum flags
 * the focused input, and Update calls OnFinishInput once that input loses focus. OnFinishInput
 * reclamps the values through CheckContributeBtn. The button sends the last parsed amounts through
 * m_Control and hides the dialog.
 */
using System;
using UnityEngine;
using PrideLor.Client.Logic;

public class MyDanceGroupUI_Contribute : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Control m_Control;
    [SerializeField]
    private UILabel m_MaxResA; //可贡献资源A数量
    [SerializeField]
    private UILabel m_MaxResB; //可贡献资源B数量
    [SerializeField]
    private UILabel m_MaxResC; //可贡献资源C数量
    [SerializeField]
    private UIInput m_ConResA; //贡献资源输入
    [SerializeField]
    private UIInput m_ConResB; 
    [SerializeField]
    private UIInput m_ConResC;
    [SerializeField]
    private UIImageButton m_ContributeBtn; //贡献按钮
    [SerializeField]
    private GlobUI_GoodsItem m_ResAIcon;  //显示资源A
    [SerializeField]
    private GlobUI_GoodsItem m_ResBIcon; //显示资源B
    [SerializeField]
    private GlobUI_GoodsItem m_ResCIcon; //显示资源C
    [SerializeField]
    private UILabel m_ExtraA; //额外加成A
    [SerializeField]
    private UILabel m_ExtraB; //额外加成B
    [SerializeField]
    private UILabel m_ExtraC; //额外加成C

    /// <summary>
    /// Parsed and clamped amounts, written only by CheckContributeBtn, and these are what get sent.
    /// </summary>
    private UInt32 m_resA; //贡献资源A
    private UInt32 m_resB;//贡献资源B
    private UInt32 m_resC;//贡献资源C
    private UInt32 m_totalResA; //总资源A
    private UInt32 m_totalResB; //总资源B
    private UInt32 m_totalResC; //总资源C
    /// <summary>
    /// Set when the input gains focus and cleared by Update once focus leaves.
    /// </summary>
    private bool m_HasInputA;
    private bool m_HasInputB;
    private bool m_HasInputC;
    

    //初始化界面
    public void InitContribute()
    {
        SetResIcon();
        PlayerBase player = CommonLogicData.MainPlayer;
        // Without a player, the totals keep their earlier values, which start at zero.
        if (player != null)
        {
            m_totalResA = player.RoleItem.GetAllItemTotalCount(31012); //资源A ID
            m_totalResB = player.RoleItem.GetAllItemTotalCount(31013); //资源B ID
            m_totalResC = player.RoleItem.GetAllItemTotalCount(31014); //资源C ID
            m_MaxResA.text = "/" + m_totalResA.ToString();
            m_ConResA.text = m_totalResA.ToString();
            m_MaxResB.text = "/" + m_totalResB.ToString();
            m_ConResB.text = m_totalResB.ToString();
            m_MaxResC.text = "/" + m_totalResC.ToString();
            m_ConResC.text = m_totalResC.ToString();
        }
        else
        {
            UnityEngine.Debug.LogError("MyDanceGroupUI_Contribute InitContribute, NewPlayer can not be null.");
        }

        // Computed from the prefilled full amounts, so the button starts disabled only when all
        // three totals are zero.
        m_ContributeBtn.isEnabled = CheckContributeBtn();
    }

    void Update()
    {
        //检查贡献区A
        if (m_HasInputA && !m_ConResA.selected)
        {
            m_HasInputA = false;
            this.OnFinishInput();
        }
        //检查贡献区B
        if (m_HasInputB && !m_ConResB.selected)
        {
            m_HasInputB = false;
            this.OnFinishInput();
        }
        //检查贡献区C
        if (m_HasInputC && !m_ConResC.selected)
        {
            m_HasInputC = false;
            this.OnFinishInput();
        }


    }

    //设置贡献资源图片
    private void SetResIcon()
    {
        m_ResAIcon.InitGlobItem(31012); //31012是ResA
        m_ResBIcon.InitGlobItem(31013); //31013是ResB
        m_ResCIcon.InitGlobItem(31014); //31014是ResC

        m_ExtraA.gameObject.SetActive(false);
        m_ExtraB.gameObject.SetActive(false);
        m_ExtraC.gameObject.SetActive(false);
    }
    
    //检查贡献按钮
    private bool CheckContributeBtn()
    {
        bool isEnable = false;
        Boolean bCheck = false;
        // Empty text becomes "0" so the parse succeeds and the box shows zero.
        if (String.IsNullOrEmpty(m_ConResA.text))
        {
            m_ConResA.text = "0";
        }
        if (String.IsNullOrEmpty(m_ConResB.text))
        {
            m_ConResB.text = "0";
        }
        if (String.IsNullOrEmpty(m_ConResC.text))
        {
            m_ConResC.text = "0";
        }

        // A failed TryParse sets the value to zero, so text such as "abc" or "-5" counts as zero
        // while the text stays. Example: with a total of 50, typing 80 gives 50 and the box is
        // rewritten to "50".
        bCheck = UInt32.TryParse(m_ConResA.text,out m_resA);
        if (bCheck)
        {
            if (m_resA > m_totalResA) 
            {
                m_resA = m_totalResA;
                m_ConResA.text = m_totalResA.ToString();
            }
        }
        bCheck = UInt32.TryParse(m_ConResB.text,out m_resB);
        if (bCheck)
        {
            if (m_resB > m_totalResB)
            {
                m_resB = m_totalResB;
                m_ConResB.text = m_totalResB.ToString();
            }
        }
        bCheck = UInt32.TryParse(m_ConResC.text,out m_resC);
        if (bCheck)
        {
            if (m_resC > m_totalResC)
            {
                m_resC = m_totalResC;
                m_ConResC.text = m_totalResC.ToString();
            }
        }
         
        // The button is enabled when any one of the amounts is above zero.
        if (m_resA > 0 || m_resB > 0 || m_resC > 0) 
        { isEnable = true; };

        return isEnable;
    }
    //开始输入数字
    private void OnStartInputNum()
    {
        // Only the first focused field in A, B, C order is flagged.
        if (m_ConResA.selected)
        { m_HasInputA = true; }
        else if (m_ConResB.selected)
        { m_HasInputB = true;}
        else if (m_ConResC.selected)
        { m_HasInputC = true; }
    }
    //完成输入数字
    private void OnFinishInput()
    {
        m_ContributeBtn.isEnabled = CheckContributeBtn();
    }

    private void OnClickContributeBtn()
    {
        // The values are the ones from the last check, not re-read from the inputs at click time.
        m_Control.RequestContributeRes(m_resA, m_resB, m_resC);
        this.gameObject.SetActive(false);
    }

    private void OnClickCloseBtn()
    {
        this.gameObject.SetActive(false);
    }
}
