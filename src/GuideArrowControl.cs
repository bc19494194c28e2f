/*
 * Places a guide arrow on a target UI node when GUIDEARROW_SHOW carries an Info_GuideArrow, and
 * takes it back on GUIDEARROW_HIDE. Attach reparents the arrow under the target and picks a
 * sprite, a tween end and a label side for the direction. It then has GuideBlockControl mask the
 * screen outside the target, or drop the mask. Dettach undoes the reparenting and the layer change
 * and hides the mask, so the two calls bracket one guide step.
 */
using UnityEngine;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Common;

public class GuideArrowControl : MonoBehaviour
{
	[SerializeField]
	private Transform m_ArrowTrans;

	[SerializeField]
	private UISprite m_ArrowSpriteLR;
	[SerializeField]
	private UISprite m_ArrowSpriteTtoB;
	[SerializeField]
	private UISprite m_ArrowSpriteBtoT;

	[SerializeField]
	private Transform m_TransArrowGroup;

	[SerializeField]
	private TweenPosition m_ArrowTween;

	[SerializeField]
	private UILabel m_LabelTips;

	[SerializeField]
	private UISprite m_SpriteBg;

	[SerializeField]
	private UISprite m_SpriteNPC;

	void Awake()
	{
		GlobalFunc.SetFont(gameObject);

		// 默认隐藏引导箭头
		m_ArrowTrans.gameObject.SetActive(false);

		// Listeners live from Awake to OnDestroy, so messages still reach this component while the
		// arrow object is inactive.
		Messenger<object>.AddListener("GUIDEARROW_SHOW", OnShow);
		Messenger.AddListener("GUIDEARROW_HIDE", Dettach);

		// 添加忽略目标
		NGUIMath.AddIgnoreWidget(m_ArrowSpriteLR);
		NGUIMath.AddIgnoreWidget(m_ArrowSpriteTtoB);
		NGUIMath.AddIgnoreWidget(m_ArrowSpriteBtoT);
		NGUIMath.AddIgnoreWidget(m_LabelTips);
		NGUIMath.AddIgnoreWidget(m_SpriteBg);
		NGUIMath.AddIgnoreWidget(m_SpriteNPC);
	}

	void OnDestroy()
	{
		Messenger<object>.RemoveListener("GUIDEARROW_SHOW", OnShow);
		Messenger.RemoveListener("GUIDEARROW_HIDE", Dettach);

		// 移除忽略目标
		NGUIMath.RemoveIgnoreWidget(m_ArrowSpriteLR);
		NGUIMath.RemoveIgnoreWidget(m_ArrowSpriteTtoB);
		NGUIMath.RemoveIgnoreWidget(m_ArrowSpriteBtoT);
		NGUIMath.RemoveIgnoreWidget(m_LabelTips);
		NGUIMath.RemoveIgnoreWidget(m_SpriteBg);
		NGUIMath.RemoveIgnoreWidget(m_SpriteNPC);
	}

	#region Event Functions

	private void OnShow(object obj)
	{
		// Payloads that are not an Info_GuideArrow are ignored.
		Info_GuideArrow info = obj as Info_GuideArrow;
		if (info != null)
			Attach(info.mArrowNode, info.mArrowDir, info.m_Camera, info.mDockTL, info.mDockBR, info.mArrowLayer);
	}

	#endregion

	private void Attach(Transform arrowNode, GuideArrowDir arrowDir, Camera cam, Transform dockTL, Transform dockBR, GameLayer arrowLayer)
	{
		// A direction matching none of the four branches below still shows the arrow, with
		// sprites, tween end and label position as an earlier call left them.
		m_ArrowTrans.gameObject.SetActive(true);

		// 设置到目标节点下
		m_ArrowTrans.parent = arrowNode;
		m_ArrowTrans.localPosition = new Vector3(0f, 0f, -10f);
		m_ArrowTrans.localRotation = Quaternion.Euler(0, 0, 0);
		m_ArrowTrans.localScale = Vector3.one;

		//设置引导方向
		if (arrowDir == GuideArrowDir.L2R)
		{
			// One sprite serves both horizontal directions. L2R turns the group 180 degrees about
			// Y to mirror it, sends the tween to x = -20 and moves the label to x = 30, the side
			// opposite to every other direction.
			m_ArrowSpriteLR.gameObject.SetActive(true);
			m_ArrowSpriteTtoB.gameObject.SetActive(false);
			m_ArrowSpriteBtoT.gameObject.SetActive(false);
			m_TransArrowGroup.localRotation = Quaternion.Euler(0, -180, 0);
			m_ArrowTween.to = new Vector3(-20f, 0f, -10f);

			Vector3 pos = m_LabelTips.cachedTransform.localPosition;
			pos.x = 30f;
			m_LabelTips.cachedTransform.localPosition = pos;
		}
		else if (arrowDir == GuideArrowDir.R2L)
		{
			m_ArrowSpriteLR.gameObject.SetActive(true);
			m_ArrowSpriteTtoB.gameObject.SetActive(false);
			m_ArrowSpriteBtoT.gameObject.SetActive(false);
			// Each non-L2R branch sets rotation back to zero because an earlier L2R call leaves
			// the group turned.
			m_TransArrowGroup.localRotation = Quaternion.Euler(0, 0, 0);
			m_ArrowTween.to = new Vector3(20f, 0f, -10f);

			Vector3 pos = m_LabelTips.cachedTransform.localPosition;
			pos.x = -30;
			m_LabelTips.cachedTransform.localPosition = pos;
		}
		else if (arrowDir == GuideArrowDir.T2B)
		{
			m_ArrowSpriteLR.gameObject.SetActive(false);
			m_ArrowSpriteTtoB.gameObject.SetActive(true);
			m_ArrowSpriteBtoT.gameObject.SetActive(false);
			m_TransArrowGroup.localRotation = Quaternion.Euler(0, 0, 0);
			m_ArrowTween.to = new Vector3(0f, 20f, -10f);

			Vector3 pos = m_LabelTips.cachedTransform.localPosition;
			pos.x = -30;
			m_LabelTips.cachedTransform.localPosition = pos;
		}
		else if (arrowDir == GuideArrowDir.B2T)
		{
			m_ArrowSpriteLR.gameObject.SetActive(false);
			m_ArrowSpriteTtoB.gameObject.SetActive(false);
			m_ArrowSpriteBtoT.gameObject.SetActive(true);
			m_TransArrowGroup.localRotation = Quaternion.Euler(0, 0, 0);
			m_ArrowTween.to = new Vector3(0f, -20f, -10f);

			Vector3 pos = m_LabelTips.cachedTransform.localPosition;
			pos.x = -30;
			m_LabelTips.cachedTransform.localPosition = pos;
		}

		// 从头播放TweenPosition
		m_ArrowTween.Reset();

		// With blocking on, the mask is shown only if the camera and both corners are given;
		// otherwise it stays as it was. With blocking off, a mask from an earlier step is hidden.
		if (NewGuideData.m_GuideBlocking)
		{
			// 展示引导箭头之前，设置引导块将其他非目标区域内的UI屏蔽
			if (cam != null && dockTL != null && dockBR != null)
			{
				// 获取目标区左上和右下两个顶点的屏幕坐标
				Vector3 screenTL = cam.WorldToScreenPoint(dockTL.position);
				Vector3 screenBR = cam.WorldToScreenPoint(dockBR.position);
				GuideBlockControl.ShowBlock(screenTL, screenBR);
			}
		}
		else
		{
			GuideBlockControl.HideBlock();
		}

		// 设置图层
		CommonFunc.SetLayer(m_ArrowTrans.gameObject, arrowLayer);
	}

	private void Dettach()
	{
		// An arrow already under this object is left as it is, while the mask is hidden either
		// way.
		if (m_ArrowTrans.parent != transform)
		{
			// 转回到当前节点下
			m_ArrowTrans.parent = transform;
			m_ArrowTrans.localPosition = Vector3.zero;
			m_ArrowTrans.localRotation = Quaternion.Euler(0, 0, 0);
			m_ArrowTrans.localScale = Vector3.one;

			CommonFunc.SetLayer(m_ArrowTrans.gameObject, GameLayer.UI);

			m_ArrowTrans.gameObject.SetActive(false);
		}

		GuideBlockControl.HideBlock();
	}
}
