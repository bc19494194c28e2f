/*
 * Displays one player model built from a clothing part plus an optional cloth effect, slowly
 * spinning, and can render it into a UI viewport through its own camera. Load releases everything,
 * then loads the part synchronously. A network or missing resource is replaced by a local default,
 * and the default is attached to a lazily created skeleton. Load then starts the queued network
 * loads, whose callback later swaps in the real part, and finally loads and tints the effect.
 * m_CurrentPlayerLayer is shared by the camera, body and effect code so that every attached piece
 * lands on the layer the active camera sees.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Cloth;
using PrideLor.Client.Loader;
using UnityEngine;
using PrideLor.Client.Data.Setting;

/// <summary>
/// 单纯负责Player显示部分的逻辑,脱离Adv代码层
/// 强制转向的逻辑在类外处理
/// 贵宾引擎,跳蛋,恋人皆可用
/// </summary>
public class PartPlayer : MonoBehaviour
{
    /// <summary>
    /// Set by CreateUIRoleCamera and cleared by DestroyUIRoleCamera; while it is non-null, further
    /// CreateUIRoleCamera calls build nothing new.
    /// </summary>
    private GameObject m_UIRoleCamera;
    /// <summary>
    /// Skeleton instance; read it through RoleBody so it is created on first use.
    /// </summary>
    private GameObject m_RoleBody;
    /// <summary>
    /// Loader whose objects are attached right now; ReleaseBodyPart releases it, and a successful
    /// network load replaces it.
    /// </summary>
    private RoleBodyLoader m_RoleBodyLoader;
    /// <summary>
    /// Loader of the current cloth effect, released and cleared by ReleaseClothEffect.
    /// </summary>
    private EnchantLoader m_enchantLoader;    
    /// <summary>
    /// Objects last attached by AttachBodyToBone, kept so ReleaseBodyPart can destroy their
    /// instance materials.
    /// </summary>
    private List<GameObject> m_bodyRenderList;

    /// <summary>
    /// Layer applied to the body and effect as they attach; it switches to the UI target layer
    /// while the UI camera exists and returns to Player when the camera is destroyed.
    /// </summary>
    private GameLayer m_CurrentPlayerLayer = GameLayer.Player;

    /// <summary>
    /// Effect children moved onto bones; ChangeClothEffecColor tints them and ReleaseClothEffect
    /// destroys them together with their materials.
    /// </summary>
    List<GameObject> m_ListEnchantGO = new List<GameObject>();
    /// <summary>
    /// Every non-null material met during attachment, destroyed in ReleaseBodyPart.
    /// </summary>
    List<Material> m_ListSkinMat = new List<Material>();
    /// <summary>
    /// Light-probe setting given to renderers attached later, kept in step by EnableLightProb.
    /// </summary>
    bool m_buseLightProb = true;

    /// <summary>
    /// Network loaders still pending, at most one per cloth slot. OnLoadRoleBodyFinish accepts only
    /// loaders still in this map, so clearing it makes late results be ignored.
    /// </summary>
    private Dictionary<ItemCloth_Type, RoleBodyLoader> m_dicAsyncBodyLoader = new Dictionary<ItemCloth_Type, RoleBodyLoader>();
    /// <summary>
    /// Instantiates the player bone prefab under this object at local origin on first access; it
    /// stays null while BoneLoader has no bone.
    /// </summary>
    private GameObject RoleBody
    {
        get
        {
            if (m_RoleBody == null && BoneLoader.GetPlayerBone() != null)
            {
                m_RoleBody = Object.Instantiate(BoneLoader.GetPlayerBone()) as GameObject;
                m_RoleBody.transform.parent = transform;
                m_RoleBody.transform.localPosition = Vector3.zero;
            }
            return m_RoleBody;
        }
    }

    /// <summary>
    /// The new object starts at CommonDef.RoleHidePos and has no camera until CreateUIRoleCamera is
    /// called.
    /// </summary>
    public static PartPlayer CreatePartPlayer()
    {
        GameObject target = new GameObject
        {            
            transform = { position =CommonDef.RoleHidePos }
        };
        PartPlayer part = target.AddComponent<PartPlayer>();
        return part;
    }

    // UI界面生成UI角色展示
    public void CreateUIRoleCamera(ItemCloth_Type clothType, Vector3 topLeft, Vector3 bottomRight, Camera ca, GameLayer targetLayer)
    {
        // Uses a default field of view of 15 degrees.
        CreateUIRoleCamera(clothType, topLeft, bottomRight, ca, targetLayer, 15f);
    }

    public void CreateUIRoleCamera(ItemCloth_Type clothType, Vector3 topLeft, Vector3 bottomRight, Camera ca,
                                   GameLayer targetLayer, float fieldOfView)
    {
        // Repeated calls skip the whole setup and only turn light probes off again.
        if (m_UIRoleCamera == null)
        {
            if (ca == null)
            {
                ca = Camera.main;
            }
            m_UIRoleCamera = new GameObject("UIBodyCamera");
            Quaternion tmpRot = m_UIRoleCamera.transform.localRotation;
            tmpRot.eulerAngles = new Vector3(172.5f, 0, 180);
            m_UIRoleCamera.transform.parent = transform;
            // Camera height depends on the slot being shown, e.g. Feet puts it at 0.96 and Head at
            // 2.4, always 7.6 units out on local z.
            m_UIRoleCamera.transform.localPosition = new Vector3(0, GetUIRoleCamPosY(clothType), 7.6f);
            m_UIRoleCamera.transform.localRotation = tmpRot;
            m_UIRoleCamera.transform.localScale = Vector3.zero;
            Camera cam = m_UIRoleCamera.AddComponent<Camera>();
            // Clearing nothing keeps whatever was drawn before this camera, so the model appears
            // on top of the existing screen instead of a cleared background.
            cam.clearFlags         = CameraClearFlags.Nothing;
            cam.depth              = ca.depth;
            // Seeing only the target layer means this camera shows just the model once it is moved
            // onto that layer below.
            cam.cullingMask        = 1 << (int)targetLayer;
            cam.fieldOfView        = fieldOfView;

            CameraLevel camLevel   = new CameraLevel(CameraLevel.Default);
            cam.nearClipPlane      = camLevel.Level.x;
            cam.farClipPlane       = camLevel.Level.y;

            // 计算屏幕坐标
            Vector3 topLeftPos     = ca.WorldToScreenPoint(topLeft);
            // The viewport is normalised from screen points, whose y origin is at the bottom, so
            // the bottom-right y is the rect's origin. Example: on a 1000x800 screen, corners
            // (200,600) and (400,200) give x 0.2, y 0.25, width 0.2, height 0.5.
            Vector3 bottomRightPos = ca.WorldToScreenPoint(bottomRight);
            Rect rec = new Rect(
                topLeftPos.x / Screen.width,
                bottomRightPos.y / Screen.height,
                (bottomRightPos.x - topLeftPos.x) / Screen.width,
                (topLeftPos.y - bottomRightPos.y) / Screen.height);
            if (rec != cam.rect)
                cam.rect = rec;

            // Moves the model onto the target layer; DestroyUIRoleCamera makes the reverse call
            // with the two layers swapped.
            CommonFunc.SetLayer(gameObject, targetLayer, true, GameLayer.Player);

            // The light is a child of the camera object, so destroying the camera in
            // DestroyUIRoleCamera removes the light too; it lights only the target layer.
            GameObject goLight = new GameObject("Player_UI_LIGHT");
            Light lightShow = goLight.AddComponent<Light>();
            lightShow.type = LightType.Directional;
            lightShow.color = Color.white;
            lightShow.intensity = 0.35f;
            lightShow.renderMode = LightRenderMode.ForcePixel;
            lightShow.cullingMask = 1 << (int)targetLayer;
            lightShow.transform.parent = m_UIRoleCamera.transform;
            lightShow.transform.localRotation = Quaternion.Euler(13.7f, 327.7f, 334.3f);
            // Recorded so later attachments use this layer and DestroyUIRoleCamera knows which
            // layer to move the model back from.
            m_CurrentPlayerLayer = targetLayer;
        }
        // Light probes stay off while the model is shown through the UI camera;
        // DestroyUIRoleCamera turns them back on.
        EnableLightProb(false);
    }

    //销毁UI界面中UI角色
    public void DestroyUIRoleCamera()
    {
        if (m_UIRoleCamera != null)
        {
            Destroy(m_UIRoleCamera);
            m_UIRoleCamera = null;

            // m_CurrentPlayerLayer still holds the UI layer here, which is the layer being left.
            CommonFunc.SetLayer(gameObject, GameLayer.Player, true, m_CurrentPlayerLayer);
            m_CurrentPlayerLayer = GameLayer.Player;
        }
        // Runs even when no camera existed, so light probes always end up on.
        EnableLightProb(true);
    }

    // 法阵必须和模型一起加载
    public IEnumerator Load(uint colorId, string partResName, ItemCloth_Type clothType, uint effectId, bool isBoy)
    {
        // Pending loaders are dropped first so a download started by an earlier Load cannot
        // replace the new part. Release also destroys the UI camera, so CreateUIRoleCamera must be
        // called after Load finishes.
        ReleaseLoadingBodyLoader();
        Release();
        // The inner coroutines are stepped by hand, one frame per step; whatever they yield is
        // replaced by null, so a wait object inside them lasts only one frame.
        IEnumerator itor = LoadBodyPart(partResName, clothType, isBoy);
        while(itor.MoveNext()) yield return null;

        itor = LoadClothEffect(effectId);
        while (itor.MoveNext()) yield return null;

        // Tinting must come after LoadClothEffect, which is what fills m_ListEnchantGO.
        ChangeClothEffecColor(m_ListEnchantGO, colorId);
    }

    public void DestroyPlayer()
    {
        ReleaseLoadingBodyLoader();

        Release();

        // Pending loaders and model resources are freed before the object goes away, so no
        // download callback reaches a destroyed component.
        Destroy(gameObject);
    }

    // 强制释放所有模型相关的内存资源
    public void Release()
    {
        // Order matters: the camera goes first so the model returns to the Player layer, then the
        // body part and the effect are released.
        DestroyUIRoleCamera();

        ReleaseBodyPart();

        ReleaseClothEffect();
    }

    public void ReleaseLoadingBodyLoader()
    {
        // Each pending loader is released and the map cleared, so OnLoadRoleBodyFinish ignores any
        // of them that still reports back.
        foreach (KeyValuePair<ItemCloth_Type, RoleBodyLoader> kvp in m_dicAsyncBodyLoader)
        {
            if (kvp.Value != null)
            {
                kvp.Value.Release();
            }
        }
        m_dicAsyncBodyLoader.Clear();
    }

    // 开始下载装备等其他时装资源
    private void StartDownLoadCloth()
    {
        //锁定列表防止迭代错误
        List<RoleBodyLoader> roleBodyLoaders = new List<RoleBodyLoader>();
        // The loaders are copied before starting, because a callback can run GetRoleBodyLoader
        // again and change the dictionary while it is being iterated. They stay tracked until they finish.
        foreach (KeyValuePair<ItemCloth_Type, RoleBodyLoader> kvp in m_dicAsyncBodyLoader)
        {
            roleBodyLoaders.Add(kvp.Value);
        }

        for (int i = 0; i < roleBodyLoaders.Count; ++i)
        {
            if (roleBodyLoaders[i] != null)
            {
                // Each loader reports to OnLoadRoleBodyFinish, which removes it from the map
                // whether it succeeds or fails.
                roleBodyLoaders[i].LoadBodyAsync(OnLoadRoleBodyFinish);
            }
        }
    }

    // 加载皮肤/装备/时装完成
    private void OnLoadRoleBodyFinish(RoleBodyLoader roleBodyLoader, bool isLoadSuc)
    {
        // The slot is found by reference. A loader that was released, or replaced in its slot by
        // GetRoleBodyLoader, is no longer in the map, and its result is ignored.
        ItemCloth_Type? trackedType = null;
        foreach (KeyValuePair<ItemCloth_Type, RoleBodyLoader> kvp in m_dicAsyncBodyLoader)
        {
            if (kvp.Value == roleBodyLoader)
            {
                trackedType = kvp.Key;
            }
        }
        if (trackedType == null)
        {
            return;
        }
        m_dicAsyncBodyLoader.Remove(trackedType.Value);
        if (isLoadSuc)
        {
            // On success the whole current part, usually the default shown meanwhile, is released
            // and the downloaded one attached. On failure the default stays.
            ReleaseBodyPart();
            m_RoleBodyLoader = roleBodyLoader;
            AttachBodyToBone(m_RoleBodyLoader);
        }
    }

    IEnumerator LoadBodyPart(string partResName, ItemCloth_Type clothType, bool isBoy)
    {
        // May return a default loader instead of the requested one, or null when no default exists
        // locally; AttachBodyToBone does nothing for null.
        m_RoleBodyLoader = GetRoleBodyLoader(partResName, clothType, null, isBoy);
        if (m_RoleBodyLoader != null)
        {
            IEnumerator itor = m_RoleBodyLoader.LoadBodySync();
            while (itor.MoveNext()) yield return null;
        }
        AttachBodyToBone(m_RoleBodyLoader);
        // Downloads start only after the default is attached, so a finished download replaces it
        // rather than being replaced.
        StartDownLoadCloth();
    }
    
    // 释放模型相关资源
    private void ReleaseBodyPart()
    {
        // Reading renderer.materials yields per-renderer instance copies, which are destroyed here
        // before the loader is released.
        if (m_bodyRenderList != null)
        {
            for (int i = 0; i < m_bodyRenderList.Count; i++)
            {
                GameObject item = m_bodyRenderList[i];
                if (item != null && item.renderer != null)
                {
                    SkinnedMeshRenderer renderItem = item.renderer as SkinnedMeshRenderer;
                    foreach (Material mat in renderItem.materials)
                    {
                        if (mat != null)
                        {
                            Object.Destroy(mat);
                        }
                    }
                }
            }
        }

        for (int i = 0; i < m_ListSkinMat.Count; i++)
        {
            if (m_ListSkinMat[i] != null)
            {
                Object.Destroy(m_ListSkinMat[i]);
            }
        }

        if (m_RoleBodyLoader != null)
        {
            m_RoleBodyLoader.Release();
        }

        m_ListSkinMat.Clear();
        m_bodyRenderList = null;
        m_RoleBodyLoader = null;
    }

    // 释放挂在模型身上的附带品资源
    void ReleaseClothEffect()
    {
        // Each effect child's materials are destroyed before the child itself; a null child is
        // skipped.
        for (int i = 0; i < m_ListEnchantGO.Count; ++i)
        {
            GameObject item = m_ListEnchantGO[i];
            if (item != null)
            {
                Renderer[] pRenderers = item.GetComponentsInChildren<Renderer>();
                for (int i1 = 0; i1 < pRenderers.Length; i1++)
                {
                    if (null != pRenderers[i1].material)
                        Object.Destroy(pRenderers[i1].material);
                }
                Object.Destroy(item);
            }
        }

        if (m_enchantLoader != null)
        {
            m_enchantLoader.Release();
        }

        m_ListEnchantGO.Clear();
        m_enchantLoader = null;
    }

    IEnumerator LoadClothEffect(uint effectId)
    {
        // An unknown effect id loads nothing and leaves m_ListEnchantGO empty, so the later tint
        // does nothing.
        ClothEffectInfo effectInfo = StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(effectId);
        if (effectInfo != null)
        {

            // The loader must be initialised with the resource name before _LoadClothEffect calls
            // Load on it.
            m_enchantLoader = EnchantLoader.GetEnchantLoader();                       
            IEnumerator itor = m_enchantLoader.InitLoader(effectInfo.m_ResourceName);
            while (itor.MoveNext())
                yield return null;

            itor = _LoadClothEffect(m_enchantLoader, effectInfo.m_ResourceName);
            while (itor.MoveNext())
                yield return null;
        }
    }

    
    // 获得摄像机展示时与头顶的高度
    private float GetUIRoleCamPosY(ItemCloth_Type clothType)
    {
        // Slots not listed here use the Body height, 2.1.
        if (clothType == ItemCloth_Type.ItemCloth_Type_Head)
        {
            return 2.4f;
        }
        else if (clothType == ItemCloth_Type.ItemCloth_Type_Body)
        {
            return 2.1f;
        }
        else if (clothType == ItemCloth_Type.ItemCloth_Type_Leg)
        {
            return 1.7f;
        }
        else if (clothType == ItemCloth_Type.ItemCloth_Type_Feet)
        {
            return 0.96f;
        }
        return 2.1f;
    }

    // 加载装备附带的法阵或特效
    IEnumerator _LoadClothEffect(EnchantLoader enchantLoader, string effectName)
    {
        // After the load, the main object is copied, its children are moved onto skeleton bones
        // with the same names, and the emptied copy is destroyed.
        IEnumerator loader = enchantLoader.Load();
        while (loader.MoveNext())
            yield return null;
        
        // 挂接法阵
        GameObject effectRoot = null;
        
        GameObject effect = enchantLoader.GetMainGameObject();
        if (effect != null)
        {
            effectRoot = GameObject.Instantiate(effect) as GameObject;
        }

        if (effect != null)
        {
            // Layer is set before children move, so they keep the current player layer.
            CommonFunc.SetLayer(effectRoot, m_CurrentPlayerLayer, true);
            // Iterating from the last child keeps indices valid, because each reparented child
            // leaves effectRoot and lowers childCount. Children without a matching bone stay under
            // effectRoot and are destroyed with it, although they were added to m_ListEnchantGO.
            for (int i = effectRoot.transform.childCount - 1; i >= 0; --i)
            {
                Transform child = effectRoot.transform.GetChild(i);
                Transform bone = RoleBody.transform.Find(child.name);
                m_ListEnchantGO.Add(child.gameObject);

                // 如果hierachy中的节点找到，挂接的义父上。
                if (bone != null)
                {
                    child.transform.parent = bone;
                    child.transform.localPosition = Vector3.zero;
                    // Local transform is reset so the effect sits exactly on the bone.
                    child.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    child.transform.localScale = Vector3.one;
                }
            }
            if (effectRoot != null)
                Object.Destroy(effectRoot);
        }
        else
        {
            Debug.LogError("Get EnchantEffect Error,effectName is : " + effectName);
        }
    }

    private bool CheckHasLocalRes(string strFileName)
    {
        bool bRet = true;
        // Returns false only when the file is neither on disk under MaterialDir nor reported by
        // GlobalFunc.ExistInFile for InMaterialDir.
        if (!System.IO.File.Exists(CommonValue.MaterialDir + strFileName) &&
            !GlobalFunc.ExistInFile(CommonValue.InMaterialDir, strFileName))
        {
            bRet = false;
        }

        return bRet;
    }

    /// <summary>
    /// Returns null when the slot has no default name or the default resource is not present
    /// locally.
    /// </summary>
    private RoleBodyLoader GetDefaultRoleBodyLoader(ItemCloth_Type Type, bool isBoy)
    {
        string strDefaultRes = GetDefaultRes(Type, isBoy);
        if (string.IsNullOrEmpty(strDefaultRes) || !CheckHasLocalRes(strDefaultRes))
        {
            return null;
        }

        return RoleBodyLoader.GetRoleBodyLoader(strDefaultRes, Type, null, string.Empty);
    }


    /// <summary>
    /// Returns the loader to use now. A network loader is queued under its slot, replacing any
    /// earlier queued one, and the slot's default is returned instead. A local file that is missing
    /// also falls back to the default.
    /// </summary>
    private RoleBodyLoader GetRoleBodyLoader(string strFileName, ItemCloth_Type Type, ItemCloth_Type[] excludeTypes, bool isBoy)
    {
        RoleBodyLoader loader = RoleBodyLoader.GetRoleBodyLoader(strFileName, Type, excludeTypes, string.Empty);
        // 若是网络资源，则异步下载，使用默认资源
        if (loader.IsNetLoad)
        {
            if (m_dicAsyncBodyLoader.ContainsKey(Type))
            {
                m_dicAsyncBodyLoader.Remove(Type);
            }
            m_dicAsyncBodyLoader.Add(Type, loader);
            return GetDefaultRoleBodyLoader(Type, isBoy);
        }

        // 若是本地资源，则检查是否存在。如果本地不存在，则使用默认资源
        if (!CheckHasLocalRes(strFileName))
        {
            loader = GetDefaultRoleBodyLoader(Type, isBoy);
        }
        
        return loader;
    }

    /// <summary>
    /// Maps each slot to its default-equipment key for the sex; unmapped slots get an empty string,
    /// which makes GetDefaultRoleBodyLoader return null.
    /// </summary>
    string GetDefaultRes(ItemCloth_Type Type, bool isBoy)
    {
        if (Type == ItemCloth_Type.ItemCloth_Type_Head)
        {
            return SystemSetting.GetDefaultResEquip("hair", isBoy);
        }
        else if (Type == ItemCloth_Type.ItemCloth_Type_Face)
        {
            return SystemSetting.GetDefaultResEquip("face", isBoy);
        }
        else if (Type == ItemCloth_Type.ItemCloth_Type_Body)
        {
            return SystemSetting.GetDefaultResEquip("cloth", isBoy);
        }
        else if (Type == ItemCloth_Type.ItemCloth_Type_Gloves)
        {
            return SystemSetting.GetDefaultResEquip("gloves", isBoy);
        }
        else if (Type == ItemCloth_Type.ItemCloth_Type_Leg)
        {
            return SystemSetting.GetDefaultResEquip("leg", isBoy);
        }
        else if (Type == ItemCloth_Type.ItemCloth_Type_Cap)
        {
            return SystemSetting.GetDefaultResEquip("cap", isBoy);
        }
        else if (Type == ItemCloth_Type.ItemCloth_Type_Facial_Content)
        {
            return SystemSetting.GetDefaultResEquip("facial_content", isBoy);
        }
        else if (Type == ItemCloth_Type.ItemCloth_Type_Shoulders)
        {
            return SystemSetting.GetDefaultResEquip("shoulders", isBoy);
        }
        else if (Type == ItemCloth_Type.ItemCloth_Type_Wing)
        {
            return SystemSetting.GetDefaultResEquip("wing", isBoy);
        }
        else if (Type == ItemCloth_Type.ItemCloth_Type_LeftHand)
        {
            return SystemSetting.GetDefaultResEquip("lefthand", isBoy);
        }
        else if (Type == ItemCloth_Type.ItemCloth_Type_RightHand)
        {
            return SystemSetting.GetDefaultResEquip("righthand", isBoy);
        }
        else if (Type == ItemCloth_Type.ItemCloth_Type_Wrist)
        {
            return SystemSetting.GetDefaultResEquip("wrist", isBoy);
        }
        else if (Type == ItemCloth_Type.ItemCloth_Type_Hip)
        {
            return SystemSetting.GetDefaultResEquip("hip", isBoy);
        }
        else if (Type == ItemCloth_Type.ItemCloth_Type_Socks)
        {
            return SystemSetting.GetDefaultResEquip("socks", isBoy);
        }
        else if (Type == ItemCloth_Type.ItemCloth_Type_Feet)
        {
            return SystemSetting.GetDefaultResEquip("foot", isBoy);
        }
        else if (Type == ItemCloth_Type.ItemCloth_Type_Skin)
        {
            return SystemSetting.GetDefaultResEquip("skin", isBoy);
        }
        else if (Type == ItemCloth_Type.ItemCloth_Type_Suit)
        {
            return SystemSetting.GetDefaultResEquip("suit", isBoy);
        }
        return string.Empty;
    }

    // 绑定装备到主角色的身体节点
    void AttachBodyToBone(RoleBodyLoader bodyLoader)
    {
        if (bodyLoader != null)
        {
            Quaternion tmpRot = new Quaternion(0, 0, 0, 0);

            List<string[]> tmpBoneNames = new List<string[]>();

            // One bone-name array per renderer entry, in order; null items are skipped, so the
            // list can be shorter than the object list.
            List<object> tmpList = bodyLoader.GetBoneNames;
            if (tmpList != null)
            {

            foreach (object item in tmpList)
            {
                if (item != null)
                {
                    StringHolder val = (StringHolder)item;
                    tmpBoneNames.Add(val.content);
                }
            }
            }

            List<GameObject> bodyList = bodyLoader.GetMainGameObject;
            // Kept so ReleaseBodyPart can later destroy these objects' materials.
            m_bodyRenderList = bodyLoader.GetMainGameObject;
            int bodyRenderCount = 0;
            // Objects with a renderer are placed under the skeleton root and have their bones
            // rebound by name. Objects without one are parented to the bone sharing their name.
            for (int i = 0; i < bodyList.Count; i++)
            {
                
                GameObject item = bodyList[i];
                if (item.renderer != null)
                {
                    SkinnedMeshRenderer renderItem = item.renderer as SkinnedMeshRenderer;     
                    if (renderItem.sharedMesh != null)
                    {
                            renderItem.transform.parent = RoleBody.transform;
                            renderItem.transform.localPosition = new Vector3(0, 0, 0);
                            renderItem.transform.rotation = tmpRot;
                            // Bounds are recomputed every frame even off screen, so the skinned
                            // mesh is still drawn as the skeleton moves.
                            renderItem.updateWhenOffscreen = true;
                            renderItem.useLightProbes = m_buseLightProb;
                            renderItem.gameObject.layer = (int)m_CurrentPlayerLayer;
                        
                        if (i < tmpBoneNames.Count && tmpBoneNames[i] != null)
                        {
                            List<Transform> boneTrans = new List<Transform>();                            
                            string[] strBoneName = tmpBoneNames[bodyRenderCount];
                            int len = strBoneName.Length;
                            // Each name is looked up under the skeleton and names not found are
                            // dropped; if none are found, the renderer keeps its original bones.
                            for (int j = 0; j < len; j++)
                            {
                                if (strBoneName[j] != null)
                                {
                                    Transform bone = RoleBody.transform.Find(strBoneName[j]);
                                    if (bone)
                                    {
                                        boneTrans.Add(bone);
                                    }
                                }
                            }
                            if (boneTrans.Count > 0)
                            {
                                renderItem.bones = boneTrans.ToArray();
                            }                            
                        }
                        
                        foreach (Material mat in renderItem.materials)
                        {
                            if (mat != null)
                            {
                                // Materials whose shader name contains "Skin" get _Transparency 1.
                                // Every non-null material is recorded so ReleaseBodyPart destroys
                                // it.
                                if (mat.shader.name.Contains("Skin"))
                                {
                                    mat.SetFloat("_Transparency", 1.0f);
                                }
                                m_ListSkinMat.Add(mat);
                            }
                        }
                    }
                    else
                    {
                        // A renderer with no mesh is still moved under the skeleton but hidden.
                        renderItem.transform.parent = RoleBody.transform;
                        renderItem.gameObject.SetActive(false);
                    }
                    // Counts renderer entries only, so objects without a renderer do not advance
                    // it.
                    bodyRenderCount++;
                }
                else
                {
                    // Objects without a renderer are parented to the same-named bone with a reset
                    // local transform; if no such bone exists they stay where the loader left
                    // them.
                    Transform bone = RoleBody.transform.Find(item.name);
                    // 如果hierachy中的节点找到，挂接的义父上。
                    if (null != bone)
                    {
                        item.transform.parent = bone;
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        item.transform.localScale = Vector3.one;
                        CommonFunc.SetLayer(item, m_CurrentPlayerLayer);
                    }
                }
            }
        }
    }

    // UI层手持道具或者未进恋爱界面时，使用LightProb效果更好
    private void EnableLightProb(bool bEnable)
    {
        // Inactive renderers are included; the stored flag makes parts attached later follow the
        // same setting.
        SkinnedMeshRenderer[] smr_array = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        int len = smr_array.Length;
        for (int i = 0; i < len; i++)
        {
            SkinnedMeshRenderer smr = smr_array[i];
            if (smr != null)
            {
                smr.useLightProbes = bEnable;
            }
            else
            {
                Debug.LogError("NewPlayer EnableLightProb failed.SkinnedMeshRenderer can not be null.");
            }
        }
        m_buseLightProb = bEnable;
    } 

    void ChangeClothEffecColor(List<GameObject> effect, uint colorId)
    {
        // An unknown colorId yields 0, which is still written as the hue.
        uint mapValue = GetClothEffectColorValue(colorId);
        for (int i = 0; i < effect.Count; i++)
        {
            Renderer[] rs = effect[i].GetComponentsInChildren<Renderer>();
            for (int j = 0; j < rs.Length; j++)
            {
                // Reading .material creates per-renderer copies; ReleaseClothEffect destroys them.
                Material mat = rs[j].material;
                if (mat != null && mat.shader.name.Contains("Particle Color Hue Control"))
                {
                    mat.SetFloat("_Hue", mapValue);
                }
            }
        }
    }

    uint GetClothEffectColorValue(uint colorId)
    {
        ClothEffectColorInfo info = StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectColorInfo(colorId);
        if (info != null)
        {
            return info.m_ColorValue;
        }
        return 0;
    }

    void Update()
    {
        // Spins 25 degrees per second about local up, one full turn every 14.4 seconds; reading
        // RoleBody also creates the skeleton once the bone prefab becomes available.
        if (RoleBody != null)
            RoleBody.transform.Rotate(Vector3.up, 25.0f * Time.deltaTime, Space.Self);
    }
}
