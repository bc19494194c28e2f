/*
 * Wraps one GlobUI_GoodsItem for a mail attachment and forwards the init calls to it. It can also
 * add a title effect loaded async through EffectLoader. The loaded effect is instantiated under
 * m_TitleParent on the UI layer. OnDisable destroys that instance, releases the asset, and hides
 * the title sprite.
 */
using UnityEngine;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;

public class GlobUI_GoodsItemInMail : MonoBehaviour 
{	
	[SerializeField]
	private GlobUI_GoodsItem m_GoodsItem;
	[SerializeField]
	private UISprite m_SpriteTitle = null;
	[SerializeField]
	private Transform m_TitleParent = null;
	private GameObject m_TitleGameObj = null;
	private string m_StrTitleRes = string.Empty;


	public void InitMbindcoin(int mbCoin)
	{
		m_GoodsItem.InitMbindcoin(mbCoin);
	}
	
	public void InitMoney(int money)
	{
		m_GoodsItem.InitMoney(money);
	}
	
	/// <summary>
	/// A mail attachment: item type id, count and time limit.
	/// </summary>
	public void InitData(uint itemType, ushort itemCount, int validTime)
	{
		m_GoodsItem.InitGlobItem(itemType, itemCount, validTime);
	}

	private void LoadTransformTitle (string assetName) 
	{
		m_StrTitleRes = assetName;
		EffectLoader.LoadEffectAsync(assetName, OnLoadTransformTitle);
	}
	
	private void ReleaseTransformTitle () 
	{
		if (m_TitleGameObj != null) {
			GameObject.Destroy(m_TitleGameObj);
		}
		// The asset is released only when a name was recorded, using the same callback that was
		// passed to LoadEffectAsync.
		if (!string.IsNullOrEmpty(m_StrTitleRes)) {
			EffectLoader.ReleaseEffect(m_StrTitleRes, OnLoadTransformTitle);
		}
		m_TitleGameObj = null;
		m_StrTitleRes = null;
	}

	private void OnLoadTransformTitle (string assetName) 
	{
		GameObject effect = EffectLoader.GetEffectSource(assetName);
		if (effect != null) {
			m_TitleGameObj = Instantiate (effect) as GameObject;
			m_TitleGameObj.transform.parent = m_TitleParent;
			m_TitleGameObj.transform.localScale = Vector3.one;
			// The title sits at -1 on z relative to m_TitleParent, with unit scale and the source
			// effect's rotation.
			m_TitleGameObj.transform.localPosition = new Vector3(0f, 0f, -1f);
			m_TitleGameObj.transform.localRotation = effect.transform.localRotation;
			CommonFunc.SetLayer(m_TitleGameObj, GameLayer.UI);
		}
	}

	void OnDisable () 
	{
		ReleaseTransformTitle();
		
		m_TitleGameObj = null;
		// Resets the name to empty after the release set it to null, matching the field's initial
		// value.
		m_StrTitleRes = string.Empty;
		m_SpriteTitle.gameObject.SetActive(false);
	}
}
