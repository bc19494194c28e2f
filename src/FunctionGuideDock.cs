/*
 * Inspector-configured anchor that forwards a guide request to the shared FunctionGuide with this
 * dock's settings, choosing the call by its show type. The normal dialog passes only the tips and
 * offset. The arrow dialog adds the target, direction, layer and blocking flag. The finger and
 * long-press modes also pass screen-space corners of the TL and BR transforms.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Guide;

/// <summary>
/// 功能引导挂载点
/// </summary>
public class FunctionGuideDock : MonoBehaviour {

	public FunctionGuideShowType m_GuideDockType;       
	public Transform m_TransGuideArrow;                 //引导箭头指向的控件
	public GuideArrowDir m_ArrowDir = GuideArrowDir.None; 	//长按、点击引导的方向
	public GameLayer m_ArrowLayer = GameLayer.NONE;     //箭头应该指向的层，我们做服务器指定
	public Camera m_Camera;                             //计算UI屏幕坐标
	public Transform m_TransTL;                         //左上角
	public Transform m_TransBR;                         //右下角

	/// <summary>
	/// Only the arrow dialog call receives this flag.
	/// </summary>
	public bool m_ShowBloking = true;        //控制是否显示引导背景
	public Vector3 m_Offset = Vector3.zero;  //偏移量
	public bool m_UseOwnOffset = false;      //使用自身指定的偏移量
	
	public void ShowGuide (string tips, bool canStop, IFunctionHandler handler = null, string addTxt = null)
	{
		
		// A type other than the four checked here still computes corners, then shows nothing.
		if (m_GuideDockType == FunctionGuideShowType.DialogNormal)
		{
			DynamicPrefabMgr.Instance.FunctionGuide.ShowGuide (tips, canStop, handler, addTxt, m_UseOwnOffset, m_Offset);
			
		}else
			
			if (m_GuideDockType == FunctionGuideShowType.DialogWithArrow)
		{
			DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithArrow (tips, canStop, handler, m_TransGuideArrow, m_ArrowDir, m_ArrowLayer, addTxt, m_UseOwnOffset, m_Offset, m_ShowBloking);
			
		}else
		{
			// Corners stay at the screen origin when the camera or a corner transform is missing.
			Vector3 tl = Vector3.zero;
			Vector3 br = Vector3.zero;
			
			// WorldToScreenPoint returns pixel coordinates, with z as the distance from the
			// camera.
			if (m_Camera != null)
			{
				if (m_TransTL != null)
					tl = m_Camera.WorldToScreenPoint (m_TransTL.position);
				if (m_TransBR != null)
					br = m_Camera.WorldToScreenPoint (m_TransBR.position);
			}
			
			//出现提示框
			if (m_GuideDockType == FunctionGuideShowType.DialogWithFinger)
			{
				DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithFinger (tips, canStop, handler, m_TransGuideArrow, tl, br, m_ArrowDir, m_ArrowLayer, m_UseOwnOffset, m_Offset);
				
			}else 
				if(m_GuideDockType == FunctionGuideShowType.DialogWithLongPress)
			{
				
				DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithLongPress (tips, canStop, handler, m_TransGuideArrow, tl, br, m_ArrowDir, m_ArrowLayer, m_UseOwnOffset, m_Offset);
			}
			
		}
		
	}
}
