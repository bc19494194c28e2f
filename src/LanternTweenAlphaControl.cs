using UnityEngine;

/// <summary>
/// Wraps a fade-out on this object and registers it with the current LanternScene, which addresses
/// it by its TweenAlphaType. DoAlphaFadeOut creates the TweenAlpha on first use and replays it
/// afterwards. Enabling, disabling and ResetTweenAlpha all rewind and disable the tween, so the
/// object starts each appearance opaque.
/// </summary>
public class LanternTweenAlphaControl : MonoBehaviour
{
    [SerializeField]
    private LanternTweenAlphaType m_TweenAlphaType;

    /// <summary>
    /// Stays false until the scene's RegisterTweenAlphaControl returns true; Update retries until
    /// then.
    /// </summary>
    private bool m_bHasRegister;
    private TweenAlpha m_TweenAlpha;

    public LanternTweenAlphaType TweenAlphaType
    {
        get
        {
            return this.m_TweenAlphaType;
        }
    }

    public void DoAlphaFadeOut(GameObject eventReceiver, string funcName)
    {
        if (this.m_TweenAlpha == null)
        {
            // First use creates a 0.3-second tween to alpha 0 and explicitly sets the start to 1,
            // so the fade always begins fully opaque.
            this.m_TweenAlpha = TweenAlpha.Begin(this.gameObject, 0.3f, 0f);
            this.m_TweenAlpha.from = 1f;
            this.m_TweenAlpha.eventReceiver = eventReceiver;
            this.m_TweenAlpha.callWhenFinished = funcName;
        }
        else
        {
            // Later calls reset both ends and the finish callback, then replay forward, since
            // another caller may have set a different receiver.
            this.m_TweenAlpha.from = 1f;
            this.m_TweenAlpha.to = 0f;
            this.m_TweenAlpha.eventReceiver = eventReceiver;
            this.m_TweenAlpha.callWhenFinished = funcName;
            this.m_TweenAlpha.Play(true);
        }
    }

    public void ResetTweenAlpha()
    {
        // Does nothing while the object is inactive, because OnDisable already rewound the tween.
        if (this.gameObject.activeSelf)
        {
            if (this.m_TweenAlpha != null)
            {
                this.m_TweenAlpha.Reset();
                this.m_TweenAlpha.enabled = false;
            }
        }
    }

    private void OnEnable()
    {
        if (this.m_TweenAlpha != null)
        {
            this.m_TweenAlpha.Reset();
            this.m_TweenAlpha.enabled = false;
        }
    }

    private void OnDisable()
    {
        if (this.m_TweenAlpha != null)
        {
            this.m_TweenAlpha.Reset();
            this.m_TweenAlpha.enabled = false;
        }
    }

    private void OnDestroy()
    {
        // Deregisters by TweenAlphaType rather than by instance.
        this.DeregisterTweenAlphaControlToScene();
    }

    private void Start()
    {
        // LanternScene may be NOT exist when this gameobject start at the first time.But we use a method to forbid this problem.
        this.RegisterTweenAlphaControlToScene();
    }

    /// <summary>
    /// Registration is retried every frame, because the scene component may not exist yet when
    /// Start runs.
    /// </summary>
    private void Update()
    {
        if (!this.m_bHasRegister)
        {
            this.RegisterTweenAlphaControlToScene();
        }
    }

    private void RegisterTweenAlphaControlToScene()
    {
        if (CSceneBehaviour.Current != null)
        {
            // Registration works only when the current scene behaviour carries a LanternScene
            // component; otherwise nothing happens and the retry continues.
            LanternScene tempScene = CSceneBehaviour.Current.GetComponent<LanternScene>();
            if (tempScene != null)
            {
                this.m_bHasRegister = tempScene.RegisterTweenAlphaControl(this);
            }
        }
    }

    private void DeregisterTweenAlphaControlToScene()
    {
        if (CSceneBehaviour.Current != null)
        {
            LanternScene tempScene = CSceneBehaviour.Current.GetComponent<LanternScene>();
            if (tempScene != null)
            {
                tempScene.DeregisterTweenAlphaControl(this.m_TweenAlphaType);
            }
        }
    }
}
