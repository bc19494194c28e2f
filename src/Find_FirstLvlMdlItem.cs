/*
 * Serves as a clickable list entry. SetItem stores a byte index, a display name and the owning
 * list. The click handler casts the index to FindFriendType and passes it to that list, and does
 * nothing until SetItem has run.
 */
using PrideLor.Client.Logic.Friend;
using UnityEngine;

public class Find_FirstLvlMdlItem: MonoBehaviour
{
    [SerializeField]
    private UILabel m_ItemLabel;

    private byte m_showIndex;
    private Find_FirstLvlMdlList find_modelList;
    void Start()
    {
        GlobalFunc.SetFont (gameObject);
    }
    public void SetItem(byte index,string name,Find_FirstLvlMdlList find_modelList)
    {
        m_showIndex = index;
        m_ItemLabel.text = name;
        this.find_modelList = find_modelList;
    }



    private void OnChangeClickEvent(GameObject obj)
    {
        if (find_modelList != null)
        {
            find_modelList.SetShowType((FindFriendType)m_showIndex);
        }
    }
}
