/*
 * Carries what one tip bubble needs: parent transform, local offset, placement and tip text, all
 * set by the constructor.
 */
using UnityEngine;

namespace PrideLor.Client.Common
{
    public class Info_Bubble
    {
		public Transform mParentNode;
		public Vector3 mBubbleLocal = Vector3.zero;
	    public BubblePos mBubblePos;
	    public string mStrTips = string.Empty;
		public Info_Bubble(Transform parentNode, Vector3 bubbleLocal, BubblePos bubblePos, string strTips)
		{
			mParentNode = parentNode;
			mBubbleLocal = bubbleLocal;
			mBubblePos = bubblePos;
			mStrTips = strTips;
		}
    }
}
