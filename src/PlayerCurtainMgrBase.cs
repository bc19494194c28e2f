/*
 * Base controller for a curtain that covers a player between a start message and an end message.
 * Init stores the player and layer and registers OnStart and OnEnd under the names the subclass
 * returns. The PrepareCurtain coroutine then loads the gender-specific prefab over several frames
 * and calls OnPrepreEx, where the subclass shown calls InitCurtainGo. OnStart hides five body
 * parts, shows the curtain and plays close_curtain, while OnEnd plays the gender clip and OnAniEnd
 * is the subclass hook for restoring state. OnHide removes the listeners and undoes the rest.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
/// <summary>
/// 角色幕布控制基类，需要继承并实现OnStartEx，OnStopEx
/// </summary>
public class PlayerCurtainMgrBase
{
    //开始消息定义
    public virtual string StartMessengerDef
    {
        get
        {
            return "";
        }
    }
    //结束消息定义
    public virtual string EndMessengerDef
    {
        get
        {
            return "";
        }

    }
    //开启Player碰撞盒
    public virtual bool EnableCollider
    {
        get
        {
            return false;
        }
    }

    #region 成员变量
    //是否展开
    protected bool mInShowCurtain = false;
    //幕布
    protected GameObject mCurtain = null;
    //开启幕布需要控制的角色对象
    protected PlayerBase mPlayer = null;
    //幕布动画组件 
    protected Animation mCurtainAni = null;
    //幕布控制器
    protected IPlayerCurtainCtrl mCurtainCtrl = null;
	//幕布动画名称
	protected string mCloseCurtain = "close_curtain";
	//幕布预设名称
	protected string mCurPrefabName = string.Empty;
	//幕布层级
	protected GameLayer mLayer = GameLayer.NONE;
	#endregion

    #region public接口
	//初始化
	public void Init(PlayerBase player,GameLayer layer)
	{
		mPlayer = player;
		mLayer = layer;

		// The listener names are read from the virtual properties at this moment, so they must
		// stay the same for RemvemeMessenger to remove them later.
		AddMessenger();
	}
    public void OnHide()
    {
		OnHideEx();
        StopCurtainAni();
        RemvemeMessenger();
        ReleaseCurtainGo();
        if (mPlayer != null)
        {
            SetPlayerPartState(mPlayer, true);
        }
        mPlayer = null;
        ReleaseCurtain();
    }
    public virtual void OnAniEnd()
    { 
    }
    //子类处理
    protected virtual void OnHideEx()
    { 
    }
    /// <summary>
    /// LoadPrefabSync is stepped to completion, yielding one frame per step. With no player nothing
    /// is loaded, mCurPrefabName keeps its old value, and OnPrepreEx still runs.
    /// </summary>
    public IEnumerator PrepareCurtain()
    {

        if (mPlayer != null)
        {
			mCurPrefabName = GetCurtainPrefabName();

            IEnumerator itor = PrefabLoader.LoadPrefabSync(mCurPrefabName, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
            // Clears the show flag and makes the hideable parts visible before the subclass sets
            // the curtain up.
            mInShowCurtain = false;
			SetPlayerPartState(mPlayer, true);
        }
       OnPrepreEx();
    }
    //子类处理
    protected virtual void OnPrepreEx()
    { 
    }

    //初始化幕布
    protected void InitCurtainGo()
    {
        // Builds the curtain only once; later calls keep the existing instance until it is
        // cleared. mPlayer must be non-null here, because RoleAttr is read without a check.
        if (mCurtain == null)
        {
			Object prefab = PrefabLoader.GetPrefab(mCurPrefabName);

			if(prefab!=null)
			{
		        mCurtain = GameObject.Instantiate(prefab) as GameObject;
                mCurtainAni = mCurtain.animation;
				Vector3 curtainScale = Vector3.one;
				if(mPlayer.RoleAttr!=null && mPlayer.RoleAttr.IsBoy)
				{
					//男性的幕布放大
					curtainScale = curtainScale*1.058f;
				}
				// For a boy, (1,1,1) becomes (1.058,1.058,1.058); a girl's curtain keeps scale 1.
				mCurtain.transform.localScale = curtainScale;
		        mCurtainCtrl = mCurtain.GetComponent<IPlayerCurtainCtrl>();
                
				CommonFunc.SetLayer(mCurtain, mLayer, true, GameLayer.NONE);
				
				if (mCurtainCtrl != null)
				{
					mCurtainCtrl.Init(this);
				}
				
		        if (mCurtainAni != null)
				{
					AnimationClip clip = mCurtainAni.GetClip(GetAniClipName());
					if(clip!=null)
					{
						// The gender clip is added again under the name close_curtain, so OnStart
						// plays this copy while OnEnd plays the original clip.
						mCurtainAni.AddClip(clip,mCloseCurtain,WrapMode.Once,2);
					}
					// Turning off automatic play keeps the curtain still until OnStart plays it.
					mCurtainAni.playAutomatically = false;
					
				}
				
				//添加事件
				if (CommonLogicData.UnityLogic != null)
				{
					string clipName = GetAniClipName();
					// Registers OnAniLoopEnd on the gender clip for the curtain object; the call
					// is made whether or not the curtain has an Animation component.
					CommonLogicData.UnityLogic.AddAnimationEvent(clipName, mCurtainAni, mCurtain, mCurtain, "OnAniLoopEnd");
				}

			}

        }
    }
    //清除幕布
    protected void ReleaseCurtainGo()
    {
        if (mCurtain != null)
        {
            GameObject.Destroy(mCurtain);
 
        }
        // The references are cleared even when the instance was already gone, so the null checks
        // elsewhere skip the curtain.
        mCurtain = null;
        mCurtainAni = null;
        mCurtainCtrl = null;
    }
    //消息检查
    protected virtual bool CheckMessenger(object param)
    {
        // The base rejects every message; subclasses decide which parameter belongs to their
        // player.
        return false;
    }
    protected void SetCurtainState(bool show)
    {
        if (mCurtain != null)
        {
            mCurtain.SetActive(show);
        }
    }
    #endregion

    #region 基础流程
    //添加消息监听
    private void AddMessenger()
    {
        Messenger<object>.AddListener(StartMessengerDef,OnStart);
        Messenger<object>.AddListener(EndMessengerDef,OnEnd);
    }
    protected void RemvemeMessenger()
    {
        Messenger<object>.RemoveListener(StartMessengerDef, OnStart);
        Messenger<object>.RemoveListener(EndMessengerDef, OnEnd);
    }
    //停止幕布动画
    protected void StopCurtainAni()
    {
        if (mPlayer != null)
        {
            // DontRequireReceiver means nothing fails when no component on the player handles
            // OnOutCurtain.
            mPlayer.SendMessage("OnOutCurtain", SendMessageOptions.DontRequireReceiver);
        }
    }
    //替换角色部分显示状态
    protected void SetPlayerPartState(PlayerBase player, bool show)
    {
		
        if (player != null)
        {
            //翅膀
            player.SetBodyPartState(ItemCloth_Type.ItemCloth_Type_Wing, show);
            //裙子
            player.SetBodyPartState(ItemCloth_Type.ItemCloth_Type_Hip, show);
            //左手
            player.SetBodyPartState(ItemCloth_Type.ItemCloth_Type_LeftHand, show);
            //右手
            player.SetBodyPartState(ItemCloth_Type.ItemCloth_Type_RightHand, show);
            //披肩
            player.SetBodyPartState(ItemCloth_Type.ItemCloth_Type_Shoulders, show);
        }
    }
    protected void ReleaseCurtain()
    {
		//创建幕布会加载
		if(!string.IsNullOrEmpty(mCurPrefabName))
		{
			PrefabLoader.ReleasePrefab(mCurPrefabName);
		}
		mCurPrefabName = string.Empty;
    }

    //处理开启关闭消息
    protected virtual void OnStartEx()
    {
    }
    #endregion
    private string GetCurtainPrefabName()
    {
        if (mPlayer != null && mPlayer.RoleAttr != null && mPlayer.RoleAttr.IsBoy)
        {
            return "pr_curtain_boy";
        }
        return "pr_curtain_girl";
    }
    private string GetAniClipName()
    {
        if (mPlayer != null && mPlayer.RoleAttr != null && mPlayer.RoleAttr.IsBoy)
        {
            return "gengyishi_boy";
        }
        return "gengyishi_girl";
    }
    private bool HasVehicle()
    {
        // A player whose vehicle object exists never gets the curtain shown or the reopening
        // animation played.
        bool check = false;
        if (mPlayer != null)
        {
            GameObject vehicle = mPlayer.GetVehicleMainGo();
            if (vehicle != null)
            {
                check = true;
            }
        }
        return check;
    }
    private void OnStart(object param)
    {
        // The show sequence runs only for the first start while not shown; repeated start messages
        // just keep mInShowCurtain true. OnStartEx runs before the curtain is activated, so the
        // subclass can place it first.
        if (CheckMessenger(param) && !HasVehicle())
        {
            if (!mInShowCurtain)
            {
                OnStartEx();
                SetCurtainState(true);
                SetPlayerPartState(mPlayer, false);
                if (mCurtainAni != null)
                {
                    mCurtainAni.Play(mCloseCurtain);
                }

                if (mPlayer != null)
                {
                    mPlayer.SendMessage("OnInCurtain", SendMessageOptions.DontRequireReceiver);
                }
            }
            mInShowCurtain = true;
        }
		
    }

    private void OnEnd(object param)
    {

        if (CheckMessenger(param) && mInShowCurtain)
        {
            // The flag is cleared even when the player has a vehicle, so a later start can show
            // the curtain again; only the animation is skipped then.
            mInShowCurtain = false;
            
            if (!HasVehicle())
            {
                if (mCurtainAni != null)
                {
					
					string aniName = GetAniClipName();
                    if (mCurtainAni.isPlaying)
                    {
                        // Stops whatever clip is running, such as close_curtain, before the gender
                        // clip plays.
                        mCurtainAni.Stop();
                    }
                    mCurtainAni.Play(aniName);
                }
            }
        }
    }

}
