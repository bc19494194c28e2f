/*
 * Shows one selected good's name and tier label in a row, set one frame after Init starts; Start
 * applies the shared font.
 */
using System.Collections;
using UnityEngine;
using PrideLor.Client.Network.Mall;

public class RowGoods : MonoBehaviour
{
	[SerializeField]
	private UILabel goodsName;
	[SerializeField]
	private UILabel number;
	
	public IEnumerator Init(MallGood goods)
	{
		yield return null;
		goodsName.text = goods.m_ItemInfo.m_strName;	
		number.text = MallUtil.GetStrSelIndex(goods);
	}
	
	void Start ()
	{
		GlobalFunc.SetFont(gameObject);
	}
}
