/*
 * Holds a carousel indicator's checkbox and the picture index that the spot list gives it.
 */
using UnityEngine;

public class LanternPictureSpotItem : MonoBehaviour
{
	[SerializeField] private UICheckboxExtern       m_Checkbox;
	
	private int                                     m_nSpotIndex;
	
	public UICheckboxExtern PicSpotRadio
	{
		get { return m_Checkbox; }
	}
	
	public int PicSpotIndex
	{
		get { return m_nSpotIndex; }
	}
	
	//设置指示点对应的图片Index
	public void SetPicSpotIndex(int index)
	{
		m_nSpotIndex = index;
	}
}
