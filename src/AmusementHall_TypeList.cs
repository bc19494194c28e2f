/*
 * Fills the create-room grid with the scenes a player may pick. Awake sets the grid offset and
 * attaches the create panel and the drag panel in that order, and the items read them by index.
 * InitTypeList clears the grid, resets scrolling and adds one entry per allowed scene, while
 * ClearTypeList leaves the grid empty.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Amusement;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.ThemeCheck;
using PrideLor.Client.Common;

public class AmusementHall_TypeList : MonoBehaviour
{
    [SerializeField] AmusementHall_Create m_Control;
    [SerializeField] UIDraggablePanel m_DragPanel;
    [SerializeField] UIDraggableGrid m_TypeGrid;
    [SerializeField] Vector3 m_Shifting = Vector3.zero;

    void Awake()
    {
        m_TypeGrid.InitOffset(m_Shifting);
        m_TypeGrid.AttachData(m_Control);
        m_TypeGrid.AttachData(m_DragPanel);
    }

    public void InitTypeList()
    {
        m_TypeGrid.ClearData();
        m_TypeGrid.RefreshGrid();
        m_DragPanel.ResetPosition();
        List<AmusementSceneData> amusementList = GetAmusementSceneList();
        for (int i = 0; i < amusementList.Count; ++i)
        {
            m_TypeGrid.AddData(amusementList[i]);
        }
        m_TypeGrid.RefreshGrid();
    }

    /// <summary>
    /// Theme scenes are kept only when the player has at least one CreateRoom power, and they are
    /// placed before common scenes, with each group in manager order. Example: scenes A (theme), B
    /// and C (theme) give A, C, B with the power, or B alone without it. The result is written back
    /// into the list object returned by the manager.
    /// </summary>
    List<AmusementSceneData> GetAmusementSceneList()
    {
        List<AmusementSceneData> tempAmusementList = AmusementMgr.GetAllAmusementSceneList();
        List<AmusementSceneData> commonAmusementList = new List<AmusementSceneData>();
        List<AmusementSceneData> themeAmusementList = new List<AmusementSceneData>();
        AmusementSceneData sceneData = null;
        AmusementThemeCheck themeCheck = new AmusementThemeCheck();
        for (int i = 0, count = tempAmusementList.Count; i < count; ++i)
        {
            sceneData = tempAmusementList[i];
            if (themeCheck.IsThemeScene(sceneData.m_SceneID))
            {
                if (themeCheck.GetHasPowerCount(EClothEffectPower.CreateRoom) > 0)
                {
                    themeAmusementList.Add(sceneData);
                }
            }
            else
            {
                commonAmusementList.Add(sceneData);
            }
        }
        tempAmusementList.Clear();
        tempAmusementList.AddRange(themeAmusementList);
        tempAmusementList.AddRange(commonAmusementList);
        return tempAmusementList;
    }

    public void ClearTypeList()
    {
        m_TypeGrid.ClearData();
        m_TypeGrid.RefreshGrid();
        m_DragPanel.ResetPosition();
    }
}
