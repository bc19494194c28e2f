/*
 * Takes a new role name from the input and sends a rename request when the main player holds an
 * item of type 31003. Empty input shows an OK tip instead. If the item is missing, a yes/no box
 * offers to open the mall cart with that item.
 */
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Player;
using UnityEngine;
using PrideLor.Client.Data.Tips;

public class PersonalBoard_ChangeName : MonoBehaviour
{
    #region 编辑器参数
    [SerializeField]
    private UIInput m_InputName;  //玩家的名字
    #endregion

    // 初始化修改名字
    public void InitChangeName()
    {
        m_InputName.text = string.Empty;
    }

    // 取消修改名字
    private void OnClickCancelBtn()
    {
        gameObject.SetActive(false);
    }

    // 点击确定改名
    private void OnClickConfirmBtn()
    {
        // Null or empty text stops before the player lookup.
        if (!string.IsNullOrEmpty(m_InputName.text))
        {
            PlayerBase curPlayer = CommonLogicData.MainPlayer;

            if (curPlayer != null)
            {
                // The item's presence is the only check; the request carries just the typed name.
                CItemBase curItem = curPlayer.RoleItem.GetItemByType(31003u);
                if (curItem != null)
                {
                    PrideLor.Client.Network.NetworkMgr.SendMsg(new GameMsg_C2S_ChangeRoleName() { m_strRoleName = m_InputName.text });
                }
                else
                {
                    // The item id travels as the yes-callback argument and is cast back in
                    // OnGotoMallCart.
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("World_NoChangeNameCard"),
                        SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, 31003u, null, null);
                }
            }
            else
            {
                Debug.LogError("PersonalBoard_Information OnChangeName, NewPlayer can not be null.");
            }
        }
        else
        {
            string tipDesc = SystemTips.GetTipsContent("CreateRole_EmptyNick");
            TipsBoxMgr.ShowOKTipsBox(tipDesc, null);
        }
    }

    private void OnGotoMallCart(object idObj)
    {
        // The cast needs a boxed uint, which the only caller supplies as 31003u.
        uint nSelectId = (uint)idObj;
        CartControl.CallMallCart(CartControl.CartType.CARD, new System.Collections.Generic.List<uint> { nSelectId });
    }
}
