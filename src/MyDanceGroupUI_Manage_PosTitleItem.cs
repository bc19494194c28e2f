/*
 * Holds one position level set in the inspector and, when SetPosTitle is called, shows that
 * level's title from MyDanceGroupData.
 */
using UnityEngine;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Common;

public class MyDanceGroupUI_Manage_PosTitleItem : MonoBehaviour
{
    [SerializeField]
    private UILabel         m_PosTitle;
    [SerializeField]
    private PositionLev     m_Position;

    public PositionLev Position
    {
        get
        {
            return m_Position;
        }
    }

    public void SetPosTitle()
    {
        m_PosTitle.text = MyDanceGroupData.GetPositionTitle((byte)m_Position);
    }
}
