/*
 * Drives a curtain object around one player in a room scene, started and ended by the room enter
 * and quit equip messages. CheckMessenger filters those messages by player ID. On start the title
 * is hidden and OnInit builds, parents and hides the curtain. OnAniEnd restores the player and
 * releases the curtain. InitSceneCurtain should run first, so that the parent and look target are
 * set.
 */
using UnityEngine;

/// <summary>
/// 玩家窗口帘布管理
/// </summary>
public class PlayerSceneCurtainMgr : PlayerCurtainMgrBase
{ 
	/// <summary>
	/// Parent used in OnInit; ChangeParentNode replaces it and also reparents a curtain that
	/// already exists.
	/// </summary>
	private Transform 	mParent = null;	// 父节点
	private Transform   mLookTarget = null;

    public PlayerSceneCurtainMgr():base()
    {

    }

    public override string StartMessengerDef
    {
        get { return "ROOM_ENTER_EQUIP"; }
    }

    public override string EndMessengerDef
    {
        get {  return "ROOM_QUIT_EQUIP"; }
    }
	
	// 初始化当前
	public void InitSceneCurtain(Transform parent, Transform lookTarget)
	{
		mParent = parent;
		mLookTarget = lookTarget;
	}
	
	public void ChangeParentNode(Transform parent)
	{
		mParent = parent;
		SetParentNode(parent);
	}
	
	public override void OnAniEnd()
	{
		// Acts only when the curtain is not in its shown state: it restores the title, part state
		// and transition animation, then stops, hides and releases the curtain.
		if(mInShowCurtain == false)
		{			
		    if(mPlayer != null) mPlayer.ShowTitle(true);

			mInShowCurtain = false;			
            
            SetPlayerPartState(mPlayer, true);
			
			if(mPlayer != null) mPlayer.PlayTransitionAni();
			
			// 停止动画
			StopCurtainAni();		
			
			SetCurtainState(false);
			ReleaseCurtainGo();
		}
	}
	
	protected override bool CheckMessenger(object param) 
    {
        // Unboxing throws unless param is a boxed uint. With no player or role data the message is
        // accepted; otherwise its ID must equal this role's ID and must not be the main player's.
        uint playerID =(uint) param;
		bool bShow = true;
		if(mPlayer != null && mPlayer.RoleAttr != null)
		{
			bShow &= mPlayer.RoleAttr.RoleID == playerID;
			
			if(PrideLor.Client.Logic.CommonLogicData.MainPlayerID == playerID)
			{
				bShow = false;
			}				
		}
			
		return bShow;
	}
	
	protected override void OnStartEx()
	{
		if(mPlayer != null)
		{
			mPlayer.ShowTitle(false);
			OnInit();
		}
	}
	
	protected override void OnHideEx()
	{
		if(mPlayer != null)
		{
			mPlayer.ShowTitle(true);
		}
	}

	void OnInit()
	{
		// 初始化帘布
		InitCurtainGo();
		
		// 设置父节点
		SetParentNode(mParent);
		
		if(mCurtainCtrl != null)
		{
			// 设置LookAt目标
			mCurtainCtrl.SetLookAtTarget(mLookTarget);
		}
		
		// 设置帘布是否使用光源探针
		if(mCurtain != null)
		{
			SkinnedMeshRenderer[] renders = mCurtain.GetComponentsInChildren<SkinnedMeshRenderer>();
			for(int i = 0; i < renders.Length; ++i)
			{
				renders[i].useLightProbes = true;
			}
		}
		
		// 初始化状态
		SetCurtainState(false);
	}
	
	void SetParentNode(Transform parent)
	{
		// Without a curtain nothing happens, so the parent is only stored until OnInit. Male roles
		// get scale 1.058 on every axis, and resetting local rotation and position puts the
		// curtain at the parent's origin.
		if(mCurtain != null && parent != null)
		{
			// 设置父节点
			mCurtain.transform.parent = parent;
			// 设置缩放和坐标
			Vector3 scale = Vector3.one;
			if(mPlayer != null && mPlayer.RoleAttr != null && mPlayer.RoleAttr.IsBoy)
			{
				scale *= 1.058f;
			}
			mCurtain.transform.localScale = scale;
			mCurtain.transform.localRotation = Quaternion.identity;
			mCurtain.transform.localPosition = Vector3.zero;
		}
	}
}
