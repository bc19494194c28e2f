using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;

/// <summary>
/// Create-role style: the role stands idle, and greets once when it is selected.
/// </summary>
public class PlayerCreateStyle : PlayerStyle
{
    #region

    public override PlayerStyleType StyleType
    {
        get
        {
            return PlayerStyleType.Create;
        }
    }

    public override bool NeedChatBubble
    {
        get
        {
            return false;
        }
    }

    public override bool CanMove
    {
        get
        {
            return false;
        }
    }

    private string Stand
    {
        get
        {
            return "CreateStand";
        }
    }

    private string Hello
    {
        get
        {
            return "CreateHello";
        }
    }

    #endregion

    public override void OnAwake()
    {
        // If the body already exists the clips are added now; otherwise OnBodyCreated adds them.
        if (this.OwnerPlayer.BodyCreated)
        {
            OnBodyCreated();
        }
    }

    public override void OnBodyCreated()
    {
        base.OnBodyCreated();
        InitAnimation();
    }

    private void InitAnimation()
    {
        if (OwnerAni != null)
        {
            bool isBoy = OwnerPlayer.RoleAttr.IsBoy;
            OwnerAni.AddClip(AnimationLoader.GetAnimationClip(isBoy ? AnimationLoader.StandWorldBoy : AnimationLoader.StandWorldGirl),
                Stand, WrapMode.Loop, 0);
            OwnerAni.AddClip(AnimationLoader.GetAnimationClip(isBoy ? AnimationLoader.HelloBoy : AnimationLoader.HelloGirl),
                Hello, WrapMode.Once, 1);
            OwnerAni.CrossFade(Stand);
        }
    }

    /// <summary>
    /// The selected role greets once and then stands again; the other one just stands.
    /// </summary>
    public void OnSelectPlayer(bool selected)
    {
        if (OwnerAni == null)
        {
            return;
        }
        if (selected)
        {
            OwnerAni.CrossFade(Hello);
            OwnerAni.CrossFadeQueued(Stand);
        }
        else
        {
            OwnerAni.CrossFade(Stand);
        }
    }

    public override void BeRemoved()
    {
        base.BeRemoved();
        if (OwnerAni != null)
        {
            OwnerAni.DestroyClip(Stand);
            OwnerAni.DestroyClip(Hello);
        }
    }
}
