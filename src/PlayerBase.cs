/*
 * Keeps a player's appearance as data: item types per cloth slot, effect ids per slot, per-slot
 * visibility flags and a vehicle id. Each Load, Unload and Revert coroutine only edits these
 * tables and then yields once, so it does nothing until the caller iterates it (StartCoroutine or
 * MoveNext). CreatePhysics builds the body once, fills the slot tables from the role's equipped
 * items through RevertBodyAsync, applies IsToShow, adds a name title and then calls the style's
 * OnBodyCreated. CurrentStyle swaps one PlayerStyle component at a time, picking its type from
 * s_StyleTypes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network.Item;

/// <summary>
/// A player shown in a scene or a screen: its attributes and items, its body (a blank
/// placeholder where no model file exists), what it wears per cloth slot, its style (how it acts
/// in the current scene), its clips, layer and visibility.
/// </summary>
public partial class PlayerBase : MonoBehaviour
{
    /// <summary>
    /// Maps each style value to the component type that CurrentStyle adds; a value missing here
    /// leaves the player with no style component.
    /// </summary>
    private static readonly Dictionary<PlayerStyleType, Type> s_StyleTypes = new Dictionary<PlayerStyleType, Type>
    {
        { PlayerStyleType.World, typeof(PlayerWorldStyle) },
        { PlayerStyleType.Stage, typeof(PlayerStageStyle) },
        { PlayerStyleType.Guide, typeof(PlayerGuideStyle) },
        { PlayerStyleType.WeddingOut, typeof(PlayerWeddingOutStyle) },
        { PlayerStyleType.Amusement, typeof(PlayerAmusementStyle) },
        { PlayerStyleType.Encounter, typeof(PlayerEncounterStyle) },
        { PlayerStyleType.Divorce, typeof(PlayerDivorceStyle) },
        { PlayerStyleType.CeremonyOut, typeof(PlayerCeremonyOutStyle) },
        { PlayerStyleType.Handbook, typeof(PlayerHandbookStyle) },
        { PlayerStyleType.Create, typeof(PlayerCreateStyle) },
        { PlayerStyleType.BigMamaPlayer, typeof(PlayerBigMamaPlayerStyle) },
        { PlayerStyleType.BigMamaNpc, typeof(PlayerBigMamaNpcStyle) },
        { PlayerStyleType.StarShowHeadline, typeof(PrideLor.Client.Logic.Role.PlayerStarShowHeadlineStyle) },
        { PlayerStyleType.StarShowAgent, typeof(PrideLor.Client.Logic.Role.PlayerStarShowAgentStyle) },
        { PlayerStyleType.Studio, typeof(PlayerStudioStyle) },
    };

    private PlayerAttr m_RoleAttr = new PlayerAttr();
    private PlayerItem m_RoleItem = new PlayerItem();
    /// <summary>
    /// Stays null unless a gene packet was read or it was set from outside.
    /// </summary>
    private PlayerGene m_RoleGene = null;
    private PlayerStyle m_RoleStyle = null;
    private PlayerStyleType m_CurrentStyle = PlayerStyleType.None;
    private GameObject m_RoleBody = null;
    private PlayerAnimation m_RoleAni = null;
    private GameObject m_UIRoleCamera = null;
    private bool m_IsToShow = true;
    private bool m_IgnoreSync = false;
    private Transform m_CachedTransform = null;
    /// <summary>
    /// Slot to item type worn there; a missing key means the slot is bare, and GetBodyPart then
    /// returns 0.
    /// </summary>
    private Dictionary<ItemCloth_Type, uint> m_BodyParts = new Dictionary<ItemCloth_Type, uint>();
    /// <summary>
    /// Holds entries only for slots passed to SetBodyPartState; a slot without an entry counts as
    /// shown.
    /// </summary>
    private Dictionary<ItemCloth_Type, bool> m_BodyPartShown = new Dictionary<ItemCloth_Type, bool>();
    private Dictionary<ItemCloth_Type, uint> m_ClothEffects = new Dictionary<ItemCloth_Type, uint>();
    private uint m_VehicleID = 0;
    private bool m_ShowVehicle = true;
    /// <summary>
    /// Becomes true on the first set of PlayerMoveType and is never cleared here, so from then on
    /// the style's move type is ignored.
    /// </summary>
    private bool m_HasMoveType = false;
    private PlayerMoveType m_PlayerMoveType = PlayerMoveType.Walk;
    private PlayerMovementMotor m_MovementMotor = null;

    public GameLayer m_CurrentPlayerLayer = GameLayer.Player;

    public PlayerAttr RoleAttr
    {
        get { return m_RoleAttr; }
        set { m_RoleAttr = value; }
    }

    public PlayerItem RoleItem
    {
        get { return m_RoleItem; }
        set { m_RoleItem = value; }
    }

    public PlayerGene RoleGene
    {
        get { return m_RoleGene; }
        set { m_RoleGene = value; }
    }

    public Transform cachedTransform
    {
        get
        {
            // Looks the transform up once and reuses it on later calls.
            if (m_CachedTransform == null)
            {
                m_CachedTransform = transform;
            }
            return m_CachedTransform;
        }
    }

    /// <summary>
    /// Setting a body (one made elsewhere) gives it a new clip set.
    /// </summary>
    public GameObject RoleBody
    {
        get { return m_RoleBody; }
        set
        {
            m_RoleBody = value;
            // Each new body gets a fresh PlayerAnimation wrapping it, and a null body leaves no
            // clip set.
            m_RoleAni = value != null ? new PlayerAnimation(value) : null;
        }
    }

    public PlayerAnimation RoleAni
    {
        get { return m_RoleAni; }
    }

    public bool BodyCreated
    {
        get { return m_RoleBody != null; }
    }

    public PlayerStyle RoleStyle
    {
        get { return m_RoleStyle; }
    }

    /// <summary>
    /// Setting a style replaces the style component: the old one removes its clips and goes.
    /// </summary>
    public PlayerStyleType CurrentStyle
    {
        get { return m_CurrentStyle; }
        set
        {
            // Re-setting the same style is a no-op only while a component exists; with the same
            // value but no component, the component is added again.
            if (m_CurrentStyle == value && m_RoleStyle != null)
            {
                return;
            }
            if (m_RoleStyle != null)
            {
                m_RoleStyle.BeRemoved();
                // Removed at once rather than at frame end, so the old and new style components
                // never sit on the object together.
                DestroyImmediate(m_RoleStyle);
                m_RoleStyle = null;
            }
            m_CurrentStyle = value;
            Type styleType;
            if (value != PlayerStyleType.None && s_StyleTypes.TryGetValue(value, out styleType))
            {
                // On an active object, AddComponent runs the new style's Awake right away, and its
                // OnAwake adds clips at once when the body already exists.
                m_RoleStyle = gameObject.AddComponent(styleType) as PlayerStyle;
            }
        }
    }

    /// <summary>
    /// How the player moves (walk, run, ...): what was set, else what its style uses.
    /// </summary>
    public PlayerMoveType PlayerMoveType
    {
        get
        {
            if (m_HasMoveType)
            {
                return m_PlayerMoveType;
            }
            // With nothing set, a Stage style yields its StyleMoveType, and with no style the
            // answer is Walk.
            return m_RoleStyle != null ? m_RoleStyle.StyleMoveType : PlayerMoveType.Walk;
        }
        set
        {
            m_PlayerMoveType = value;
            m_HasMoveType = true;
        }
    }

    public PlayerMovementMotor MovementMotor
    {
        get
        {
            if (m_MovementMotor == null)
            {
                // If no motor is found the field stays null and the lookup is repeated on the next
                // call.
                m_MovementMotor = GetComponent<PlayerMovementMotor>();
            }
            return m_MovementMotor;
        }
        set { m_MovementMotor = value; }
    }

    public PlayerTitle RoleTitle
    {
        // Searched on every call; CreatePhysics relies on it to avoid adding a second title.
        get { return GetComponentInChildren<PlayerTitle>(); }
    }

    public bool IsToShow
    {
        get { return m_IsToShow; }
        set
        {
            m_IsToShow = value;
            // With no body yet only the flag is kept; CreatePhysics applies it once the body
            // exists.
            if (m_RoleBody != null)
            {
                m_RoleBody.SetActive(value);
            }
        }
    }

    public bool IgnoreSync
    {
        get { return m_IgnoreSync; }
        set { m_IgnoreSync = value; }
    }

    public GameObject UIRoleCamera
    {
        get { return m_UIRoleCamera; }
    }

    /// <summary>
    /// The item type worn in a cloth slot of the body (0 when the slot is bare).
    /// </summary>
    public uint GetBodyPart(ItemCloth_Type clothType)
    {
        uint itemType;
        // TryGetValue leaves itemType at 0 when the slot has no entry, which is how a bare slot
        // reads as 0.
        m_BodyParts.TryGetValue(clothType, out itemType);
        return itemType;
    }

    public bool IsBodyPartShown(ItemCloth_Type clothType)
    {
        bool shown;
        // True when there is no entry or the entry is true, so only an explicit
        // SetBodyPartState(false) hides a slot.
        return !m_BodyPartShown.TryGetValue(clothType, out shown) || shown;
    }

    public uint CurrentVehicleID
    {
        // Hiding keeps m_VehicleID, so ShowVehicle(true) brings back the same id without reloading
        // it.
        get { return m_ShowVehicle ? m_VehicleID : 0; }
    }

    /// <summary>
    /// Builds the body (a copy of the player skeleton, as a part player's; a blank model where no
    /// file exists) with the clothes the role wears, then lets the style add its clips.
    /// </summary>
    public IEnumerator CreatePhysics()
    {
        return CreatePhysics(false);
    }

    public IEnumerator CreatePhysics(bool isMainPlayer)
    {
        // The body is built only once; later calls keep it and only redress it.
        if (m_RoleBody == null)
        {
            // Each player gets its own copy of the shared bone prefab, placed at the player's
            // local origin.
            m_RoleBody = (GameObject)Instantiate(PrideLor.Client.Loader.BoneLoader.GetPlayerBone());
            m_RoleBody.name = "RoleBody";
            m_RoleBody.transform.parent = cachedTransform;
            m_RoleBody.transform.localPosition = Vector3.zero;
            m_RoleAni = new PlayerAnimation(m_RoleBody);
        }
        // Runs the revert inline, stepping it with MoveNext and yielding one frame per step, so
        // the slot tables are full before the body is shown.
        IEnumerator itor = RevertBodyAsync(false);
        while (itor.MoveNext())
        {
            yield return null;
        }
        m_RoleBody.SetActive(m_IsToShow);
        // A title is added only when none exists below the player and the common prefab is
        // present.
        if (RoleTitle == null && CommonUI.PlayerTitle != null)
        {
            // The name title over the body is a copy of the common title prefab, owned by this player.
            GameObject titleObj = (GameObject)Instantiate(CommonUI.PlayerTitle.gameObject);
            titleObj.transform.parent = cachedTransform;
            PlayerTitle title = titleObj.GetComponent<PlayerTitle>();
            title.OwnPlayer = this;
            title.SetPlayerName(m_RoleAttr.RoleName, isMainPlayer);
        }
        if (m_RoleStyle != null)
        {
            // Called last, so the style adds its clips to a body that is already dressed and
            // active.
            m_RoleStyle.OnBodyCreated();
        }
    }

    public IEnumerator CreateMainPlayerPhysics(PlayerStyleType style)
    {
        // The style is set before the body is built, so its clips come from the OnBodyCreated call
        // at the end of CreatePhysics.
        CurrentStyle = style;
        return CreatePhysics(true);
    }

    /// <summary>
    /// Puts a cloth on a slot of the body; what the slot showed before is replaced.
    /// </summary>
    public IEnumerator LoadBodyPartAsync(uint itemType, ItemCloth_Type clothType, string resName)
    {
        // Returns the iterator unstarted; nothing changes until the caller runs it.
        return LoadBodyPartAsync(itemType, clothType, resName, null, true);
    }

    public IEnumerator LoadBodyPartAsync(uint itemType, ItemCloth_Type clothType, string resName, List<ItemCloth_Type> excludeTypes)
    {
        return LoadBodyPartAsync(itemType, clothType, resName, excludeTypes, true);
    }

    public IEnumerator LoadBodyPartAsync(uint itemType, ItemCloth_Type clothType, string resName, List<ItemCloth_Type> excludeTypes, bool unloadExclude)
    {
        // Excluded slots are emptied only when unloadExclude is true; otherwise they keep their
        // items beside the new one.
        if (excludeTypes != null && unloadExclude)
        {
            for (int i = 0; i < excludeTypes.Count; i++)
            {
                m_BodyParts.Remove(excludeTypes[i]);
            }
        }
        // Overwrites whatever item the slot held, so loading item 5 into a slot holding 3 leaves
        // 5.
        m_BodyParts[clothType] = itemType;
        yield return null;
    }

    public IEnumerator UnloadBodyPartAsync(ItemCloth_Type clothType)
    {
        return UnloadBodyPartAsync(clothType, true, true);
    }

    public IEnumerator UnloadBodyPartAsync(ItemCloth_Type clothType, bool loadDefault)
    {
        return UnloadBodyPartAsync(clothType, loadDefault, true);
    }

    /// <summary>
    /// Takes off every slot that shows the given item (a badge fills several), each showing the
    /// role's default cloth again.
    /// </summary>
    public IEnumerator UnloadBodyPartAsync(uint itemType)
    {
        // The matching slots are gathered first because the unload below edits m_BodyParts, which
        // would break a live enumeration of the same dictionary.
        List<ItemCloth_Type> parts = new List<ItemCloth_Type>();
        foreach (KeyValuePair<ItemCloth_Type, uint> kv in m_BodyParts)
        {
            if (kv.Value == itemType)
            {
                parts.Add(kv.Key);
            }
        }
        for (int i = 0; i < parts.Count; i++)
        {
            IEnumerator itor = UnloadBodyPartAsync(parts[i], true, true);
            while (itor.MoveNext())
            {
                // Passes the inner coroutine's yields through, so the caller sees one step per
                // slot taken off.
                yield return itor.Current;
            }
        }
    }

    /// <summary>
    /// Takes a cloth off the body; with loadDefault the slot shows the role's default cloth.
    /// </summary>
    public IEnumerator UnloadBodyPartAsync(ItemCloth_Type clothType, bool loadDefault, bool refresh)
    {
        // The slot's effect goes with its cloth, even when a default cloth then refills the slot.
        m_BodyParts.Remove(clothType);
        m_ClothEffects.Remove(clothType);
        if (loadDefault && m_RoleItem != null)
        {
            // Without a default equip for the slot, or without its item info, the slot stays bare.
            CEquipItem def = m_RoleItem.GetDefaultEquip(clothType);
            if (def != null && def.ItemInfo != null)
            {
                m_BodyParts[clothType] = def.ItemInfo.m_nType;
            }
        }
        yield return null;
    }

    /// <summary>
    /// Dresses the body in what the role wears again, dropping what was only tried on.
    /// </summary>
    public IEnumerator RevertBodyAsync()
    {
        return RevertBodyAsync(true);
    }

    public IEnumerator RevertBodyAsync(bool refresh)
    {
        // Clearing first drops anything only tried on, so only slots with an equipped item are
        // filled again.
        m_BodyParts.Clear();
        m_ClothEffects.Clear();
        if (m_RoleItem != null)
        {
            // Walks each slot value from Hair up to, but not including, Max in enum order.
            for (ItemCloth_Type slot = ItemCloth_Type.ItemCloth_Type_Hair; slot < ItemCloth_Type.ItemCloth_Type_Max; slot++)
            {
                CEquipItem equip = m_RoleItem.GetRelatedEquip(slot);
                if (equip != null && equip.ItemInfo != null)
                {
                    m_BodyParts[slot] = equip.ItemInfo.m_nType;
                    // An effect id of 0 means no effect, so no entry is made.
                    if (equip.m_EffectId != 0)
                    {
                        m_ClothEffects[slot] = equip.m_EffectId;
                    }
                }
            }
        }
        yield return null;
    }

    /// <summary>
    /// Same as RevertBodyAsync(false).
    /// </summary>
    public IEnumerator ReverBodyToNormalImageAsync()
    {
        return RevertBodyAsync(false);
    }

    public void SetBodyPartState(ItemCloth_Type clothType, bool show)
    {
        m_BodyPartShown[clothType] = show;
    }

    public IEnumerator LoadClothEffect(uint effectId, ItemCloth_Type clothType)
    {
        return LoadClothEffect(effectId, clothType, 0);
    }

    public IEnumerator LoadClothEffect(uint effectId, ItemCloth_Type clothType, byte clothColor)
    {
        // Loading effect 0 works like unloading, removing the slot's entry instead of storing a 0.
        if (effectId != 0)
        {
            m_ClothEffects[clothType] = effectId;
        }
        else
        {
            m_ClothEffects.Remove(clothType);
        }
        yield return null;
    }

    public IEnumerator UnloadClothEffect(ItemCloth_Type clothType)
    {
        m_ClothEffects.Remove(clothType);
        yield return null;
    }

    public uint GetClothEffect(ItemCloth_Type clothType)
    {
        uint effectId;
        m_ClothEffects.TryGetValue(clothType, out effectId);
        return effectId;
    }

    public IEnumerator RevertClothEffectAsync()
    {
        // Rebuilds both the cloth and effect tables from the equipped items, so any cloth that was
        // only tried on is dropped as well.
        IEnumerator itor = RevertBodyAsync(false);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public IEnumerator RevertEffectAsync(bool refresh)
    {
        yield return null;
    }

    public IEnumerator LoadVehicleAsync(uint vehicleID, bool refresh)
    {
        m_VehicleID = vehicleID;
        yield return null;
    }

    public IEnumerator UnloadVehicleAsync(bool refresh)
    {
        m_VehicleID = 0;
        yield return null;
    }

    public IEnumerator RevertVehicleAsync(bool refresh)
    {
        // Returns to the vehicle in the role's attributes, or 0 when there are no attributes.
        m_VehicleID = m_RoleAttr != null ? m_RoleAttr.VehicleID : 0;
        yield return null;
    }

    public void ShowVehicle(bool show)
    {
        m_ShowVehicle = show;
    }

    /// <summary>
    /// Moves the player and its children to a layer (NONE keeps the current one).
    /// </summary>
    public void ChangeCurrentLayer(GameLayer layer, GameLayer titleLayer)
    {
        // Only a real layer changes anything; m_CurrentPlayerLayer and the object layers keep
        // their old values for NONE.
        if (layer != GameLayer.NONE)
        {
            m_CurrentPlayerLayer = layer;
            SetLayer(cachedTransform, (int)layer);
        }
    }

    /// <summary>
    /// Recursive, so every descendant at any depth gets the layer, titles and cameras below the
    /// player included.
    /// </summary>
    private static void SetLayer(Transform trans, int layer)
    {
        trans.gameObject.layer = layer;
        for (int i = 0; i < trans.childCount; i++)
        {
            SetLayer(trans.GetChild(i), layer);
        }
    }

    public void CreateUIRoleCamera(Vector3 topLeft, Vector3 bottomRight, Camera ca)
    {
        // Only one camera is made; later calls while it exists change nothing.
        if (m_UIRoleCamera == null)
        {
            m_UIRoleCamera = new GameObject("UIBodyCamera");
            m_UIRoleCamera.transform.parent = cachedTransform;
            m_UIRoleCamera.AddComponent<Camera>();
        }
    }

    public void DestroyUIRoleCamera()
    {
        if (m_UIRoleCamera != null)
        {
            // Destroy acts at frame end, but the field is cleared now so a new camera can be
            // created at once.
            Destroy(m_UIRoleCamera);
            m_UIRoleCamera = null;
        }
    }

    /// <summary>
    /// Takes the player out of the scene; its object is gone when the coroutine has run.
    /// </summary>
    public IEnumerator DestroyPlayer()
    {
        if (m_RoleStyle != null)
        {
            // The style removes its clips before the object goes, while the body still exists.
            m_RoleStyle.BeRemoved();
        }
        // Destroy is deferred to the end of the frame, so the object is gone only after this
        // coroutine step.
        Destroy(gameObject);
        yield return null;
    }

    public void DestroyPlayerImmediate()
    {
        if (m_RoleStyle != null)
        {
            m_RoleStyle.BeRemoved();
        }
        // Destroys at once, for callers that cannot wait a frame.
        DestroyImmediate(gameObject);
    }
}
