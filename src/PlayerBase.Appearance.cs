/*
 * Holds a player's appearance state and the objects that scenes and screens hang on it. The pivot
 * and the bone component are made the first time they are read, and the pivot reads RoleBone while
 * it is being built. Effects and the vehicle are empty child objects found by name under the
 * player, so their names work as keys. Screen cameras are kept by name in a dictionary: one call
 * creates or reuses a camera, others show, hide or destroy it. The overloads of CreatePhysics and
 * the UI role camera pass on to the shorter forms; the extra arguments change nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Role;

/// <summary>
/// A player's titles, pivots, bones, size, gene effects, VIP marks, the cameras that show it in
/// screens and the rest of what scenes and screens ask of it.
/// </summary>
public partial class PlayerBase
{
    /// <summary>
    /// Child object names; HasVIPEnterRoomEffect and the stage effect check find these children by
    /// name, so the names must stay the same where they are created and where they are looked up.
    /// </summary>
    private const string VIPEnterRoomEffectName = "VIPEnterRoomEffect";
    private const string StageEffectName = "DefaultStageEffect";
    private const string TransitionAniName = "TransitionAni";

    private PlayerTitleSystem m_RoleTitleSystem = new PlayerTitleSystem();
    private PlayerTransform m_RoleTransform = new PlayerTransform();
    private PlayerPivot m_RolePivot = null;
    private PlayerBone m_RoleBone = null;
    /// <summary>
    /// Scene size and the scale set by code, kept apart; the body's scale is their product
    /// (BodyScale).
    /// </summary>
    private float m_BodySize = 1f;
    private float m_BodyScale = 1f;
    /// <summary>
    /// Gene id to its two params, stored as x and y.
    /// </summary>
    private Dictionary<ushort, Vector2> m_EffectParts = new Dictionary<ushort, Vector2>();
    /// <summary>
    /// Camera objects by name; an entry can hold a destroyed object, so each lookup also checks for
    /// null.
    /// </summary>
    private Dictionary<string, GameObject> m_UICameras = new Dictionary<string, GameObject>();
    private bool m_RoleCameraWide = false;
    private bool m_ShowClothEffect = true;
    private bool m_ShowTransformCloth = true;
    private bool m_UseLightProbe = true;

    public PlayerTitleSystem RoleTitleSystem
    {
        get { return m_RoleTitleSystem; }
    }

    public PlayerTransform RoleTransform
    {
        get { return m_RoleTransform; }
    }

    /// <summary>
    /// The pivots over the body that name boards, bubbles and effects hang on; made with the
    /// first read.
    /// </summary>
    public PlayerPivot RolePivot
    {
        get
        {
            if (m_RolePivot == null)
            {
                // While there is no body, the pivots go by the player's own transform.
                Transform body = m_RoleBody != null ? m_RoleBody.transform : cachedTransform;
                GameObject go = new GameObject("RolePivot");
                go.transform.parent = cachedTransform;
                m_RolePivot = go.AddComponent<PlayerPivot>();
                // Reading RoleBone here can add the PlayerBone component as a side effect.
                m_RolePivot.AwakeEx(body, m_CurrentPlayerLayer, RoleBone.m_RootBone);
            }
            return m_RolePivot;
        }
    }

    /// <summary>
    /// The body's bones; the root is the body (the player while it has none).
    /// </summary>
    public PlayerBone RoleBone
    {
        get
        {
            if (m_RoleBone == null)
            {
                m_RoleBone = GetComponent<PlayerBone>();
                if (m_RoleBone == null)
                {
                    m_RoleBone = gameObject.AddComponent<PlayerBone>();
                }
            }
            // The root is filled only while unset, so a root chosen before the body existed stays
            // the player's transform.
            if (m_RoleBone.m_RootBone == null)
            {
                m_RoleBone.m_RootBone = m_RoleBody != null ? m_RoleBody.transform : cachedTransform;
            }
            return m_RoleBone;
        }
    }

    public Vector3 RootBonePos
    {
        // Reading this can add the PlayerBone component.
        get { return RoleBone.m_RootBone.position; }
    }

    public float BodyScale
    {
        // For example, size 1.2 and scale 0.5 give 0.6.
        get { return m_BodySize * m_BodyScale; }
    }

    public bool ShowClothEffects
    {
        get { return m_ShowClothEffect; }
    }

    public bool ShowTransformCloth
    {
        get { return m_ShowTransformCloth; }
    }

    public bool UseLightProbe
    {
        get { return m_UseLightProbe; }
    }

    public IEnumerator CreatePhysics(bool isMainPlayer, PhysicsType physicsType)
    {
        // physicsType is ignored.
        return CreatePhysics(isMainPlayer);
    }

    public IEnumerator CreatePhysics(bool isMainPlayer, PhysicsType physicsType, uint npcID)
    {
        // physicsType and npcID are ignored.
        return CreatePhysics(isMainPlayer);
    }

    /// <summary>
    /// Builds the body dressed in the given clothes (slot to cloth resource) instead of the
    /// role's items.
    /// </summary>
    public IEnumerator CreatePhysics(bool isMainPlayer, Dictionary<ItemCloth_Type, string> cloths)
    {
        IEnumerator itor = CreatePhysics(isMainPlayer);
        // Each inner step is turned into one frame of yield return null, so values yielded inside
        // are not passed to Unity. The body is finished before any cloth is loaded.
        while (itor.MoveNext())
        {
            yield return null;
        }
        if (cloths != null)
        {
            foreach (KeyValuePair<ItemCloth_Type, string> cloth in cloths)
            {
                // Clothes load one after another, in the dictionary's order.
                itor = LoadBodyPartAsync(GetBodyPart(cloth.Key), cloth.Key, cloth.Value);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// Body size of the scene (1 normal), kept under the scale set by SetBodyScale.
    /// </summary>
    public void InitBodySize(float size)
    {
        m_BodySize = size;
        ApplyBodyScale();
    }

    public void SetBodyScale(float scale)
    {
        m_BodyScale = scale;
        ApplyBodyScale();
    }

    public void ChangeBodySizeScale(float scale)
    {
        // Same as SetBodyScale.
        SetBodyScale(scale);
    }

    private void ApplyBodyScale()
    {
        // Without a body the values are only stored; they reach the body when InitBodySize or
        // SetBodyScale is next called.
        if (m_RoleBody != null)
        {
            m_RoleBody.transform.localScale = Vector3.one * BodyScale;
        }
    }

    /// <summary>
    /// Takes a cloth off its slot, leaving it bare (no default cloth).
    /// </summary>
    public void TakeOffClothOnly(ItemCloth_Type clothType)
    {
        // Both the part and its effect go, so the slot has neither.
        m_BodyParts.Remove(clothType);
        m_ClothEffects.Remove(clothType);
    }

    /// <summary>
    /// Whether the clothes of the role's transform show (false shows its own clothes).
    /// </summary>
    public void ChangeClothToTransform(bool toTransform)
    {
        // Only the flag changes; ShowTransformCloth reports it.
        m_ShowTransformCloth = toTransform;
    }

    /// <summary>
    /// Follows the light effect setting: cloth effects show or not.
    /// </summary>
    public void ChangeClothEffect()
    {
        ChangeClothEffect(PlayerSetting.ShowLightEffect);
    }

    public void ChangeClothEffect(bool show)
    {
        // Only the flag changes; ShowClothEffects reports it.
        m_ShowClothEffect = show;
    }

    /// <summary>
    /// Adds the effect of a gene (its params) to the body.
    /// </summary>
    public void AddEffectPartSync(ushort geneID, int param1, int param2, bool refresh)
    {
        // refresh is ignored; adding the same gene again replaces its params.
        m_EffectParts[geneID] = new Vector2(param1, param2);
    }

    public IEnumerator UnloadEffectPartAsync(ushort geneID, bool refresh)
    {
        // The entry is gone before the first step, and the enumerator ends after one frame.
        m_EffectParts.Remove(geneID);
        yield return null;
    }

    public bool HasEffectPart(ushort geneID)
    {
        return m_EffectParts.ContainsKey(geneID);
    }

    public void EnableLightProb(bool enable)
    {
        m_UseLightProbe = enable;
    }

    public GameObject GetVehicleMainGo()
    {
        // No vehicle id means no vehicle object, even if a Vehicle child is left.
        if (CurrentVehicleID == 0)
        {
            return null;
        }
        // An empty Vehicle child at the player's origin is made once and then reused.
        Transform vehicle = cachedTransform.Find("Vehicle");
        if (vehicle == null)
        {
            GameObject go = new GameObject("Vehicle");
            go.transform.parent = cachedTransform;
            go.transform.localPosition = Vector3.zero;
            vehicle = go.transform;
        }
        return vehicle.gameObject;
    }

    /// <summary>
    /// Plays the clip of a curtain change, when the body has one.
    /// </summary>
    public void PlayTransitionAni()
    {
        if (m_RoleAni != null)
        {
            // PlayerAnimation ignores a name with no clip, so a body without this clip shows no
            // change.
            m_RoleAni.CrossFade(TransitionAniName);
        }
    }

    public void ShowTitle(bool show)
    {
        PlayerTitle title = RoleTitle;
        if (title != null)
        {
            title.EnableTitle(show);
        }
    }

    public void HideChatBubble()
    {
        // Finds the first bubble in active objects under the player, or on the player itself.
        ChatBubble bubble = GetComponentInChildren<ChatBubble>();
        if (bubble != null)
        {
            bubble.HideChatBubble();
        }
    }

    public void SetRoleAttrVIPInfo(bool isVIP, ushort vipLevel)
    {
        if (m_RoleAttr != null)
        {
            // Stores the values only; RefreshVIPIcon reads them, so call it afterwards to change
            // the title.
            m_RoleAttr.IsVIP = isVIP;
            m_RoleAttr.VIPLevel = vipLevel;
        }
    }

    public void RefreshVIPIcon()
    {
        PlayerTitle title = RoleTitle;
        if (title != null && m_RoleAttr != null)
        {
            title.SetVIPIcon(m_RoleAttr.IsVIP, m_RoleAttr.VIPLevel);
        }
    }

    public void RefreshVIPAnimation()
    {
        if (m_RoleStyle != null)
        {
            m_RoleStyle.RefreshVIPAnimation();
        }
    }

    public bool HasVIPEnterRoomEffect
    {
        // Transform.Find with a plain name looks at direct children only.
        get { return cachedTransform.Find(VIPEnterRoomEffectName) != null; }
    }

    /// <summary>
    /// The effect a VIP player makes entering a room (a blank effect object where no art exists).
    /// </summary>
    public void LoadVIPEnterRoomEffect()
    {
        // Non-VIP players get nothing, and a second call adds no second child.
        if (m_RoleAttr != null && m_RoleAttr.IsVIP && !HasVIPEnterRoomEffect)
        {
            AddChild(VIPEnterRoomEffectName);
        }
    }

    public void UnloadVIPEnterRoomEffect()
    {
        RemoveChild(VIPEnterRoomEffectName);
    }

    public void AttachDefaultEffectForStage()
    {
        // Adds at most one stage effect child.
        if (cachedTransform.Find(StageEffectName) == null)
        {
            AddChild(StageEffectName);
        }
    }

    public void DettachDefaultEffectForStage()
    {
        RemoveChild(StageEffectName);
    }

    private GameObject AddChild(string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = cachedTransform;
        go.transform.localPosition = Vector3.zero;
        // The child gets the player's current layer, so cameras that cull by layer show it with
        // the player.
        go.layer = (int)m_CurrentPlayerLayer;
        return go;
    }

    private void RemoveChild(string name)
    {
        Transform child = cachedTransform.Find(name);
        if (child != null)
        {
            // Destroy only takes effect at the end of the frame; unparenting first makes Find fail
            // at once, so HasVIPEnterRoomEffect is false right away and a new effect can be added
            // in the same frame.
            child.parent = null;
            Destroy(child.gameObject);
        }
    }

    public IEnumerator DestroyPlayerDelay(float delay)
    {
        // Waits by Time.time, so the delay follows the time scale; a delay of 0 or less destroys
        // on the first step.
        float end = Time.time + delay;
        while (Time.time < end)
        {
            yield return null;
        }
        IEnumerator itor = DestroyPlayer();
        while (itor.MoveNext())
        {
            // DestroyPlayer is driven one step per frame, the same way as in CreatePhysics.
            yield return null;
        }
    }

    public void CreateUIRoleCamera(Vector3 topLeft, Vector3 bottomRight, Camera ca, CameraLevel level)
    {
        // level is ignored.
        CreateUIRoleCamera(topLeft, bottomRight, ca);
    }

    public void CreateUIRoleCamera(Vector3 topLeft, Vector3 bottomRight, Camera ca, GameLayer layer)
    {
        CreateUIRoleCamera(topLeft, bottomRight, ca);
        // The layer changes after the camera exists.
        ChangeCurrentLayer(layer, GameLayer.NONE);
    }

    public void CreateUIRoleCamera(Vector3 topLeft, Vector3 bottomRight, Camera ca, CameraLevel level, GameLayer layer)
    {
        // level is ignored.
        CreateUIRoleCamera(topLeft, bottomRight, ca, layer);
    }

    /// <summary>
    /// Wide (true) frames the player with its vehicle, narrow the player alone.
    /// </summary>
    public void ChangeRoleCameraField(bool wide)
    {
        // The flag is stored even with no role camera; field of view is 30 degrees wide and 20
        // narrow.
        m_RoleCameraWide = wide;
        if (m_UIRoleCamera != null)
        {
            Camera camera = m_UIRoleCamera.GetComponent<Camera>();
            if (camera != null)
            {
                camera.fieldOfView = wide ? 30f : 20f;
            }
        }
    }

    public bool IsRoleCameraWide
    {
        get { return m_RoleCameraWide; }
    }

    public Camera GetUICamera(string name)
    {
        GameObject go;
        // Unknown names and destroyed cameras both give null.
        return m_UICameras.TryGetValue(name, out go) && go != null ? go.GetComponent<Camera>() : null;
    }

    /// <summary>
    /// A camera under the player that shows it in a screen rectangle, one per name.
    /// </summary>
    private Camera CreateNamedCamera(string name, Vector3 topLeft, Vector3 bottomRight, Camera ca)
    {
        GameObject go;
        // A destroyed camera under the same name is replaced by a new one.
        if (!m_UICameras.TryGetValue(name, out go) || go == null)
        {
            go = new GameObject(name);
            go.transform.parent = cachedTransform;
            go.AddComponent<Camera>();
            m_UICameras[name] = go;
        }
        // Reactivates a camera hidden by ShowNamedCamera.
        go.SetActive(true);
        Camera camera = go.GetComponent<Camera>();
        if (ca != null)
        {
            Vector3 tl = ca.WorldToViewportPoint(topLeft);
            Vector3 br = ca.WorldToViewportPoint(bottomRight);
            // Viewport corners give the rect: top-left (0.2, 0.8) and bottom-right (0.6, 0.3) give
            // x 0.2, y 0.3, width 0.4, height 0.5. With no ca the rect stays as it was.
            camera.rect = new Rect(tl.x, br.y, br.x - tl.x, tl.y - br.y);
        }
        return camera;
    }

    private void ShowNamedCamera(string name, bool show)
    {
        GameObject go;
        if (m_UICameras.TryGetValue(name, out go) && go != null)
        {
            go.SetActive(show);
        }
    }

    private void DestroyNamedCamera(string name)
    {
        GameObject go;
        if (m_UICameras.TryGetValue(name, out go))
        {
            // The name is removed even when its object was already destroyed.
            m_UICameras.Remove(name);
            if (go != null)
            {
                Destroy(go);
            }
        }
    }

    public void CreateUIFaceCamera(Vector3 topLeft, Vector3 bottomRight, Camera ca)
    {
        CreateNamedCamera("UIFaceCamera", topLeft, bottomRight, ca);
    }

    public void UpdateUIFaceCamera(Vector3 topLeft, Vector3 bottomRight, Camera ca)
    {
        // Same as creating: it reuses the existing camera and sets its rect again.
        CreateNamedCamera("UIFaceCamera", topLeft, bottomRight, ca);
    }

    public void ShowUIFaceCamera()
    {
        ShowNamedCamera("UIFaceCamera", true);
    }

    public void HideUIFaceCamera()
    {
        ShowNamedCamera("UIFaceCamera", false);
    }

    public void DestroyUIFaceCamera()
    {
        DestroyNamedCamera("UIFaceCamera");
    }

    /// <summary>
    /// The face of one of a couple; side (1 right, -1 left) turns it towards the other.
    /// </summary>
    public void CreateUICoupleFaceCamera(Vector3 topLeft, Vector3 bottomRight, Camera ca, int side, bool isMain)
    {
        Camera camera = CreateNamedCamera("UICoupleFaceCamera", topLeft, bottomRight, ca);
        // side 1 turns the camera 15 degrees, side -1 turns it -15 degrees, about the vertical
        // axis.
        camera.transform.localRotation = Quaternion.Euler(0f, side * 15f, 0f);
    }

    public void DestroyUICoupleFaceCamera()
    {
        DestroyNamedCamera("UICoupleFaceCamera");
    }

    /// <summary>
    /// The upper body, turned by angle degrees.
    /// </summary>
    public void CreateUIHalfBodyCamera(Vector3 topLeft, Vector3 bottomRight, Camera ca, float angle)
    {
        Camera camera = CreateNamedCamera("UIHalfBodyCamera", topLeft, bottomRight, ca);
        // The angle is set on every call, including when the camera is reused.
        camera.transform.localRotation = Quaternion.Euler(0f, angle, 0f);
    }

    public void DestroyUIHalfBodyCamera()
    {
        DestroyNamedCamera("UIHalfBodyCamera");
    }

    public Camera CreateUIBustCamera(Vector3 topLeft, Vector3 bottomRight, Camera ca)
    {
        return CreateNamedCamera("UIBustCamera", topLeft, bottomRight, ca);
    }

    public void DestroyUIBustCamera()
    {
        DestroyNamedCamera("UIBustCamera");
    }

    public void CreateCeremonyRoleCamera(Vector3 topLeft, Vector3 bottomRight, Camera ca, CameraLevel level)
    {
        // level is ignored.
        CreateNamedCamera("CeremonyRoleCamera", topLeft, bottomRight, ca);
    }

    public void DestroyCeremonyRoleCamera()
    {
        DestroyNamedCamera("CeremonyRoleCamera");
    }
}
