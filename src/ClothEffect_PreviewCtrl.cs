/*
 * Shows the cloth preview object and has the PartPlayer render the given cloth type through a UI
 * role camera framed between the two corner transforms. The overload without a field of view
 * passes 18. A null PartPlayer leaves everything unchanged, and Hide deactivates the object.
 */
using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// 衣装演示场景脚本
/// </summary>
public class ClothEffect_PreviewCtrl : MonoBehaviour
{

    #region 控件列表
    [SerializeField]
    Camera m_MainCamera;

    [SerializeField]
    Transform m_PlayerTL;

    [SerializeField]
    Transform m_PlayerBR;


    #endregion


    public void Show(ItemCloth_Type clothType , PartPlayer partPlayer)
    {
		Show( clothType , partPlayer , 18 );
    }

	public void Show(ItemCloth_Type clothType , PartPlayer partPlayer,float fieldOfView)
	{
		if ( partPlayer != null )
        {
            // 开启显示物体
            gameObject.SetActive(true);

            // 播放衣装
            partPlayer.CreateUIRoleCamera(clothType, m_PlayerTL.position, m_PlayerBR.position, m_MainCamera, GameLayer.UI , fieldOfView);
        }
	}



    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
