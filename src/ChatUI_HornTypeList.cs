/*
 * Builds the list of horn types for the chat horn picker and sets up the paged grid that shows it.
 * InitTypeList reloads the list from static data, keeping only entries that are not theme horns,
 * and then sets up the grid; grid cells read the result through HornTypeList.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Data.Transform;

public class ChatUI_HornTypeList : MonoBehaviour
{
    [SerializeField]
    private ChatUI_HornTypeCtrl m_Control;

    [SerializeField]
    private UIOverlappedGrid m_OverlappedGrid;

    List<ChatHornInfo> mHornTypeList;

    bool mHasInited;

    public List<ChatHornInfo> HornTypeList
    {
        get { return mHornTypeList; }
    }

    public ChatUI_HornTypeCtrl HornTypeCtrl
    {
        get { return m_Control; }
    }

    //传音类型选择界面初始化
    public void InitTypeList()
    {
        mHornTypeList = GetNormalHornList();
        // The grid is created once with InitGrid; later calls only re-initialize it over the newly
        // built list.
        if (!mHasInited)
        {
            mHasInited = true;
            m_OverlappedGrid.InitGrid(2);
        }
        else
        {
            m_OverlappedGrid.ReInitGrid();
        }
    }

    List<ChatHornInfo> GetNormalHornList()
    {
        List<ChatHornInfo> hornList = StaticData.EffectInfoMgr.GetAllChatHornInfo();

        List<ChatHornInfo> normalHornList = new List<ChatHornInfo>();
        CTransfomrInfoMgr transFormMgr = StaticData.TransfomrInfoMgr;
        ChatHornInfo info = null;

        for (int i = 0; i < hornList.Count; i++)
        {
            info = hornList[i];
            if (!transFormMgr.IsThemeHorn(info.m_HornType))
            {
                normalHornList.Add(info);
            }
        }

        return normalHornList;
    }
}
