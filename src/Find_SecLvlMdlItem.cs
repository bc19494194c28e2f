/*
 * Represents one entry of a second-level search list. SetItem stores the entry's index and shows
 * its text. A click then hands the stored index back to the owning Find_SecLvlMdlList through
 * SetShowIndex.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Friend;
using HutongGames.PlayMaker;

public class Find_SecLvlMdlItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_ItemLabel;
    private byte m_showIndex;
    private Find_SecLvlMdlList find_modelList;

    #region MonoBehaviour functions
    void Start()
    {
        // Applies the shared font to this item's hierarchy when it starts.
        GlobalFunc.SetFont(gameObject);
    }
    #endregion

    public void SetItem(byte index, string name, Find_SecLvlMdlList find_modelList, FindFriendNameType type)
    {
        m_showIndex = index;
        m_ItemLabel.text = name;
        this.find_modelList = find_modelList;
    }

    private void OnChangeClickEvent(GameObject obj)
    {
        if (find_modelList != null)
        {
            find_modelList.SetShowIndex(m_showIndex);
        }
    }
}
