/*
 * Wraps one AssetBundleLoader and one ObjectPoolManager behind static calls that load assets from
 * bundles and create or recycle game objects. Initialize must run first, because most loading
 * wrappers use assetBundleLoader without a null check. Each Create method first asks the pool for
 * an object under a pool type and a uint key, which is either a table refID or the xxHash of the
 * resource name. On a miss it loads the prefab from a bundle and instantiates it. The matching
 * Destroy method returns the object to the pool under the same key, and the Async variants
 * register a bundle load with ResourceManager and instantiate in its callback. A separate pair of
 * static fields throttles Resources.UnloadUnusedAssets by how much allocated memory has grown.
 */
using Core;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using System.Text;
using xxHashSharp;
using UnityEngine.Profiling;
using QuavaRix.Blueprint;

public static class ResourceHelper
{
    /// <summary>
    /// Created once by Initialize and never cleared, since Uninitialize only tears down the pool,
    /// so a later Initialize reuses the same loader.
    /// </summary>
    static private AssetBundleLoader assetBundleLoader;
    /// <summary>
    /// Set by Initialize and cleared by Uninitialize. The Free, Compact, Stop and IsActive paths
    /// check it for null, while LoadPool and PrintObjectPoolStats use it directly and need
    /// Initialize to have run.
    /// </summary>
    static private ObjectPoolManager objectPoolManager;
    /// <summary>
    /// Holds the last Resources.UnloadUnusedAssets operation. While it is not done,
    /// UnloadUnusedAssets returns at once, so only one purge runs at a time.
    /// </summary>
    static public AsyncOperation purgeAsyncOp = null;
    /// <summary>
    /// Baseline of total allocated bytes used by UnloadUnusedAssets. Zero means no baseline yet. It
    /// is set on the first call and refreshed after every purge finishes.
    /// </summary>
    static public long allocatedMemSize = 0;

    /// <summary>
    /// Can be called more than once. The loader is only built when missing, and the pool object is
    /// reused by name when one is found.
    /// </summary>
    static public void Initialize()
    {
        if (assetBundleLoader == null)
        {
            GameObject go = new GameObject("Asset Bundle Loader");
            assetBundleLoader = GOHelper.GetComponent<AssetBundleLoader>(go);
            assetBundleLoader.name = "Asset Bundle Loader";
        }

        // GameObject.Find only returns active objects, so a pool object deactivated by
        // Uninitialize is not found here and a new one is built.
        GameObject goObjectPool = GameObject.Find("Object Pool");
        // If an "Object Pool" object already exists, objectPoolManager is taken from it when unset.
        if (goObjectPool == null)
        {
            // A fresh pool object always replaces objectPoolManager, even if the field still
            // refers to a component on an object that is being destroyed.
            goObjectPool = new GameObject("Object Pool");
            objectPoolManager = goObjectPool.AddComponent<ObjectPoolManager>();
        }
        else if (objectPoolManager == null)
        {
            objectPoolManager = GOHelper.GetComponent<ObjectPoolManager>(goObjectPool);
        }
    }

    /// <summary>
    /// Destroy only takes effect at the end of the frame. Deactivating first hides the pool at
    /// once, and also keeps GameObject.Find in Initialize from picking it up again within the same
    /// frame.
    /// </summary>
    static public void Uninitialize()
    {
        if (objectPoolManager != null)
        {
            objectPoolManager.gameObject.SetActive(false);
            UnityEngine.Object.Destroy(objectPoolManager.gameObject);
            // Clearing the field is what makes FreePool skip pooling and CompactObjectPool and
            // IsObjectPoolingActive see no pool after teardown.
            objectPoolManager = null;
        }
    }


    /// <summary>
    /// 에셋번들로더 리턴.
    /// </summary>
    static public AssetBundleLoader GetAssetBundleLoader()
    {
        return assetBundleLoader;
    }

    static public void SetAssetBundleUrls(List<string> assetAddrs)
    {
        assetBundleLoader.SetAssetBundleUrls(assetAddrs);
    }

    /// <summary>
    /// 모든 에셋번들이 로드되었는지 여부.
    /// </summary>
    static public bool IsFullAssetsLoaded()
    {
        return assetBundleLoader.IsFullAssetsLoaded();
    }

    ///<summary>
    /// 에셋번들 번호 가져오기
    ///</summary>
    static public int GetBundleNumber(E_BUNDLE_TYPE bundleType, string resourceName)
    {
        return assetBundleLoader.GetBundleNumber(bundleType, resourceName);
    }

    /// <summary>
    /// 에셋번들에 리소스가 있는 지 검사
    /// </summary>
    static public bool Contains(E_BUNDLE_TYPE bundleType, int bundleNumber, string resourceName)
    {
        return assetBundleLoader.Contains(bundleType, bundleNumber, resourceName);
    }

    /// <summary>
    /// 에셋번들에서 리소스를 로드
    /// </summary>
    static public UnityEngine.Object Load(E_BUNDLE_TYPE bundleType, int bundleNumber, string resourceName, Type assetType)
    {
        return assetBundleLoader.Load(bundleType, bundleNumber, resourceName, assetType);
    }
    static public AsyncOperation LoadAsync(E_BUNDLE_TYPE bundleType, int bundleNumber, string resourceName, Type assetType)
    {
        return assetBundleLoader.LoadAsync(bundleType, bundleNumber, resourceName, assetType);
    }
    static public GameObject LoadPrefab(E_BUNDLE_TYPE bundleType, int bundleNumber, string resourceName)
    {
        return assetBundleLoader.Load(bundleType, bundleNumber, resourceName, typeof(GameObject)) as GameObject;
    }

    /// <summary>
    /// 리소스를 로드해서 인스턴스를 생성
    /// </summary>
    static public GameObject SpawnPrefab(E_BUNDLE_TYPE bundleType, string resourceName, Transform parent = null)
    {
        // Forwards with bundle number -1 to the overload below.
        return SpawnPrefab(bundleType, -1, resourceName, parent);
    }
    /// <summary>
    /// Returns null when the prefab cannot be loaded. Otherwise the instance is not pooled, and the
    /// caller owns it.
    /// </summary>
    static public GameObject SpawnPrefab(E_BUNDLE_TYPE bundleType, int bundleNumber, string resourceName, Transform parent = null)
    {
        GameObject prefab = LoadPrefab(bundleType, bundleNumber, resourceName);
        if (prefab == null)
            return null;
        else
        {
            GameObject go = UnityEngine.Object.Instantiate(prefab);
            // Setting transform.parent keeps the world position from Instantiate, so ResetLocal
            // runs afterwards on the transform in its final hierarchy.
            if (parent != null)
                go.transform.parent = parent;
            go.transform.ResetLocal();
            return go;
        }
    }

    /// <summary>
    /// Returns the ResourceManager operation ID when async loading is supported, or 0 when the
    /// object was made synchronously. In the synchronous branch loadHandler has already run before
    /// this returns.
    /// </summary>
    static public long SpawnPrefabAsync(E_BUNDLE_TYPE bundleType, int bundleNumber, string resourceName, Transform parent, Core.Action<GameObject> loadHandler)
    {
        long asyncOpID = 0;

        if (GameConfig.IsSupportedAsyncLoading())
        {
            AsyncOperation asyncOp = LoadAsync(bundleType, bundleNumber, resourceName, typeof(GameObject));

            // The callback captures parent and loadHandler and runs when the bundle load
            // completes. It builds the instance the same way as the synchronous branch.
            asyncOpID = ResourceManager.Instance.AddAsyncOperation(asyncOp,
                                                                   delegate (long opID, object prefab)
                                                                   {
                                                                       GameObject go = UnityEngine.Object.Instantiate(prefab as GameObject);
                                                                       if (parent != null)
                                                                           go.transform.parent = parent;
                                                                       go.transform.ResetLocal();

                                                                       loadHandler(go);
                                                                   });
        }
        else
        {
            GameObject prefab = LoadPrefab(bundleType, bundleNumber, resourceName);
            GameObject go = UnityEngine.Object.Instantiate(prefab);
            if (parent != null)
                go.transform.parent = parent;
            go.transform.ResetLocal();

            loadHandler(go);
        }

        return asyncOpID;
    }

    /// <summary>
    /// 에셋번들에서 path에 있는 리소스를 모두 로드
    /// </summary>
    static public List<UnityEngine.Object> LoadAll(E_BUNDLE_TYPE bundleType, string resourcePath, Type assetType)
    {
        return assetBundleLoader.LoadAll(bundleType, resourcePath, assetType);
    }

    /// <summary>
    /// 번들의 에셋을 다 언로드 합니다.
    /// </summary>
    /// <param name="includeLoadedObjects">
    /// 로드된 오브젝트도 언로드 합니다.즉 씬에 로드된 오브젝트가 인스턴트이며 같이 언로드 됩니다.
    /// </param>
    static public void UnloadAll(E_BUNDLE_TYPE bundleType, int bundleNumber, bool includeLoadedObjects)
    {
        assetBundleLoader.UnloadAll(bundleType, bundleNumber, includeLoadedObjects);
    }

    /// <summary>
    /// Hashes the UTF-8 bytes of the name with xxHash into a uint pool key. Null or empty names
    /// give 0. Callers that cast the result to int and back keep the same bits in the default
    /// unchecked context. For example, 0x80000001 becomes -2147483647 as an int and 0x80000001
    /// again as a uint.
    /// </summary>
    static public uint GetResourceHash(string resName)
    {
        if (string.IsNullOrEmpty(resName))
            return 0;

        byte[] source = Encoding.UTF8.GetBytes(resName);
        return xxHash.CalculateHash(source);
    }

    /// <summary>
    /// 객체풀에서 데이타를 로드.
    /// </summary>
    static public GameObject LoadPool(E_POOL_TYPE poolType, int refID)
    {
        // A refID of 0 means there is no pool key. Returning null sends the Create paths straight
        // to a bundle load.
        if (refID == 0)
            return null;

        return objectPoolManager.Load(poolType, (uint)refID);
    }

    /// <summary>
    /// Unlike the refID overload, an empty name is not filtered here. Its hash of 0 is passed to
    /// the pool as a key.
    /// </summary>
    static public GameObject LoadPool(E_POOL_TYPE poolType, string resName)
    {
        return objectPoolManager.Load(poolType, GetResourceHash(resName));
    }

    /// <summary>
    /// 객체풀에 데이타를 저장.
    /// </summary>
    static public void FreePool(E_POOL_TYPE poolType, int refID, GameObject obj)
    {
        // With no usable key the object cannot be pooled, so it is destroyed instead. The key must
        // be the same refID that was passed to the matching Create call for the object to be found
        // again.
        if (refID == 0)
        {
            UnityEngine.Object.Destroy(obj);
            return;
        }

        // After Uninitialize there is no pool, and the object is left as it is rather than
        // destroyed.
        if (objectPoolManager == null)
            return;

        objectPoolManager.Free(poolType, (uint)refID, obj);
    }

    /// <summary>
    /// Hashes the name the same way as LoadPool(string), so an object freed under a name is found
    /// again by a load with that same name.
    /// </summary>
    static public void FreePool(E_POOL_TYPE poolType, string resName, GameObject obj)
    {
        // An empty name would hash to 0, so the object is destroyed rather than pooled.
        if(string.IsNullOrEmpty(resName))
        {
            UnityEngine.Object.Destroy(obj);
            return;
        }

        if (objectPoolManager == null)
            return;

        objectPoolManager.Free(poolType, GetResourceHash(resName), obj);
    }

    static public void CompactObjectPool()
    {
        if (objectPoolManager != null)
            objectPoolManager.Compact();
    }

    static public void ScheduledCompactObjectPool()
    {
        if (objectPoolManager != null)
            objectPoolManager.ScheduledCompact();
    }

    static public void StopObjectPooling()
    {
        if (objectPoolManager != null)
            objectPoolManager.Stop();
    }

    static public bool IsObjectPoolingActive()
    {
        return objectPoolManager != null && objectPoolManager.IsPoolingActive();
    }

    static public void PrintObjectPoolStats()
    {
        // Needs Initialize to have run, since there is no null check on the pool manager.
        objectPoolManager.PrintStats();
    }

    /// <summary>
    /// 사용하지 않는 리소스를 메모리에서 내려준다.
    /// </summary>
    static public void UnloadUnusedAssets(bool forced)
    {
        //------------------------------------------------------------
        // 리소스 비동기 해제 중이라면 기다립니다.
        if (purgeAsyncOp != null && !purgeAsyncOp.isDone)
            return;

        long evalMemSize = (long)Profiler.GetTotalAllocatedMemory();
        if (allocatedMemSize == 0)
            allocatedMemSize = evalMemSize;

        if (forced || allocatedMemSize + 15 * 1024 * 1024 < evalMemSize)
        {
            // The operation is stored before the coroutine starts, so calls made during the purge
            // hit the isDone guard above and return.
            purgeAsyncOp = Resources.UnloadUnusedAssets();
            // The wait runs as a coroutine on GameManager.GameMain, so that object must exist and
            // be active for the baseline to be refreshed.
            GameManager.GameMain.StartCoroutine(WaitForPurgeUnusedAssets(purgeAsyncOp, forced, allocatedMemSize, evalMemSize));
        }
    }

    /// <summary>
    /// Polls once per frame until the purge finishes. It then makes the post-purge allocation the
    /// new baseline, so the next purge waits for another 15 MiB of growth.
    /// </summary>
    static private IEnumerator WaitForPurgeUnusedAssets(AsyncOperation asyncOp, bool forced, long prevMemSize, long evalMemSize)
    {
        while (asyncOp != null && !asyncOp.isDone)
            yield return null;

        allocatedMemSize = (long)Profiler.GetTotalAllocatedMemory();
    }

    #region Resources
    //----------------------------------------
    // Resources
    //----------------------------------------
    static public UIAtlas GetUIAtlas(string atlasName)
    {
        // Loads from a Resources folder rather than a bundle. Returns null when no prefab exists,
        // and GetComponent also yields null when the prefab has no UIAtlas.
        GameObject goAtlas = Resources.Load("Atlases/" + atlasName, typeof(GameObject)) as GameObject;

        if (goAtlas == null)
            return null;

        return goAtlas.GetComponent<UIAtlas>();
    }

    /// <summary>
    /// Each getter in this group prefixes a folder to the name and loads from the GUITex bundle.
    /// The bundle number, 0 or -1, differs by folder, and a missing or wrongly typed asset gives
    /// null through the as cast.
    /// </summary>
    static public Texture GetEmotionTexture(string textureName)
    {
        return Load(E_BUNDLE_TYPE.GUITex, 0, "Emotion/" + textureName, typeof(Texture)) as Texture;
    }

    static public Sprite GetEmotionSprite(string textureName)
    {
        // Same path as GetEmotionTexture, but requests a Sprite, so the same asset name can be
        // read as either type.
        return Load(E_BUNDLE_TYPE.GUITex, 0, "Emotion/" + textureName, typeof(Sprite)) as Sprite;
    }

    static public Texture GetActionButtonTexture(string textureName)
    {
        return Load(E_BUNDLE_TYPE.GUITex, -1, "ActionButton/" + textureName, typeof(Texture)) as Texture;
    }

    static public Texture GetMiscTexture(string textureName)
    {
        return Load(E_BUNDLE_TYPE.GUITex, -1, "Misc/" + textureName, typeof(Texture)) as Texture;
    }

    static public Texture GetQuestInfoTexture(string textureName)
    {
        return Load(E_BUNDLE_TYPE.GUITex, -1, "QuestInfo/" + textureName, typeof(Texture)) as Texture;
    }

    static public Texture GetBingoIconTexture(string textureName)
    {
        return Load(E_BUNDLE_TYPE.GUITex, 0, "Bingo/" + textureName, typeof(Texture)) as Texture;
    }

    static public Texture GetDwellerIconTexture(string textureName)
    {
        return Load(E_BUNDLE_TYPE.GUITex, 0, "NpcIllu/" + textureName, typeof(Texture)) as Texture;
    }

    static public Texture GetNpcIconTexture(string textureName)
    {
        return Load(E_BUNDLE_TYPE.GUITex, -1, "NpcFace/" + textureName, typeof(Texture)) as Texture;
    }

    static public Texture Get3DCharacterBGTexture(string textureName)
    {
        return Load(E_BUNDLE_TYPE.GUITex, -1, "CharacterBg/" + textureName, typeof(Texture)) as Texture;
    }

    static public Texture GetAchievementTexture(string textureName)
    {
        return Load(E_BUNDLE_TYPE.GUITex, -1, "Achievement/" + textureName, typeof(Texture)) as Texture;
    }

    static public Texture GetPropStoreThemeTexture(string textureName)
    {
        return Load(E_BUNDLE_TYPE.GUITex, 0, "Proptheme/" + textureName, typeof(Texture)) as Texture;
    }

    static public Texture GetSkillTexture(string textureName)
    {
        return Load(E_BUNDLE_TYPE.GUITex, -1, "Skill/" + textureName, typeof(Texture)) as Texture;
    }

    /// <summary>
    /// The FAQ folder is the only GUITex lookup here whose bundle number comes from the caller.
    /// </summary>
    static public Texture GetFAQTexture(int bundleNumber, string textureName)
    {
        return Load(E_BUNDLE_TYPE.GUITex, bundleNumber, "Faq/" + textureName, typeof(Texture)) as Texture;
    }

    /// <summary>
    /// Item icons sit at the root of the GUITexItem bundle with no folder prefix. A miss is logged
    /// as a warning and returns null.
    /// </summary>
    static public Texture GetItemIconTextureByName(string itemName)
    {
        Texture texture = Load(E_BUNDLE_TYPE.GUITexItem, -1, itemName, typeof(Texture)) as Texture;
        if (texture == null)
        {
            DCon.LogWarning("Cannot find item icon texture: Name=" + itemName);
            return null;
        }
        return texture;
    }

    static public Texture GetEventTicketTexture(string itemName, int bundleNumber)
    {
        Texture texture = Load(E_BUNDLE_TYPE.GUITexItem, bundleNumber, itemName, typeof(Texture)) as Texture;
        if (texture == null)
        {
            DCon.LogWarning("Cannot find Event Ticket texture: Name=" + itemName);
            return null;
        }
        return texture;
    }

    /// <summary>
    /// The icon getters from here to GetFurnitureIconTextureByName share one pattern. They read
    /// "Icons/" plus the name from the bundle type for that kind of object, with the caller's
    /// bundle number, and log a warning on a miss.
    /// </summary>
    static public Texture GetBuildingExteriorIconTextureByName(int bundleNumber, string itemName)
    {
        Texture texture = Load(E_BUNDLE_TYPE.BuildingExterior, bundleNumber, "Icons/" + itemName, typeof(Texture)) as Texture;
        if (texture == null)
        {
            DCon.LogWarning("Cannot find building icon texture: Name=" + itemName);
            return null;
        }

        return texture;
    }

    static public Texture GetPropIconTextureByName(int bundleNumber, string itemName)
    {
        Texture texture = Load(E_BUNDLE_TYPE.Prop, bundleNumber, "Icons/" + itemName, typeof(Texture)) as Texture;
        if (texture == null)
        {
            DCon.LogWarning("Cannot find prop icon texture: Name=" + itemName);
            return null;
        }
        return texture;
    }

    static public Texture GetFieldDecoIconTextureByName(int bundleNumber, string itemName)
    {
        Texture texture = Load(E_BUNDLE_TYPE.FieldDeco, bundleNumber, "Icons/" + itemName, typeof(Texture)) as Texture;
        if (texture == null)
        {
            DCon.LogWarning("Cannot find field deco icon texture: Name=" + itemName);
            return null;
        }
        return texture;
    }

    static public Texture GetFactoryIconTextureByName(int bundleNumber, string itemName)
    {
        Texture texture = Load(E_BUNDLE_TYPE.Factory, bundleNumber, "Icons/" + itemName, typeof(Texture)) as Texture;
        if (texture == null)
        {
            DCon.LogWarning("Cannot find factory icon texture: Name=" + itemName);
            return null;
        }
        return texture;
    }

    static public Texture GetEquipmentIconTextureByName(int bundleNumber, string itemName)
    {
        Texture texture = Load(E_BUNDLE_TYPE.CharacterEquipment, bundleNumber, "Icons/" + itemName, typeof(Texture)) as Texture;
        if (texture == null)
        {
            DCon.LogWarning("Cannot find equipment icon texture: Name=" + itemName);
            return null;
        }
        return texture;
    }

    static public Texture GetFurnitureIconTextureByName(int bundleNumber, string itemName)
    {
        Texture texture = Load(E_BUNDLE_TYPE.Furniture, bundleNumber, "Icons/" + itemName, typeof(Texture)) as Texture;
        if (texture == null)
        {
            DCon.LogWarning("Cannot find furniture icon texture: Name=" + itemName);
            return null;
        }
        return texture;
    }

    /// <summary>
    /// Fixed fallback icon returned by the ById getters below when their table has no row for the
    /// id.
    /// </summary>
    static public Texture GetMissingItemIconTexture()
    {
        return Load(E_BUNDLE_TYPE.GUITexItem, -1, "QuestInfo_001", typeof(Texture)) as Texture;
    }

    static public Texture GetStuffIconTextureById(int refID)
    {
        // Only a null row falls back to the missing icon. What the table indexer does for an id it
        // does not hold depends on the table type.
        Stuff stuffRef = BlueprintStorage.Instance.Tables.Stuff[refID];

        if (stuffRef != null)
            return GetItemIconTextureByName(stuffRef.Name);

        return GetMissingItemIconTexture();
    }

    static public Texture GetTicketIconTextureByTicketRef(Ticket ticketRef)
    {
        // Dweller tickets use the NPC face icons from GUITex. Every other ticket type uses the
        // item icon bundle under the ticket's name.
        if (ticketRef.Type == TicketType.Dweller)
            return GetNpcIconTexture(ticketRef.Name);
        else
            return GetItemIconTextureByName(ticketRef.Name);
    }

    static public Texture GetTicketIconTextureById(int ticketRefID)
    {
        return GetTicketIconTextureByTicketRef(BlueprintStorage.Instance.Tables.Ticket[ticketRefID]);
    }

    static public Texture GetFieldDecoIconTextureById(int refID)
    {
        // Field decoration icons are looked up by the row's Exterior value and bundle number, not
        // by its Name.
        Artifact fieldDecoRef = BlueprintStorage.Instance.Tables.Artifact[refID];

        if (fieldDecoRef != null)
            return GetFieldDecoIconTextureByName(fieldDecoRef.BundleNumber, fieldDecoRef.Exterior);

        return GetMissingItemIconTexture();
    }

    static public Texture GetSpecialtyTextureById(int refID)
    {
        Specialty specialtyRef = BlueprintStorage.Instance.Tables.Specialty[refID];

        // Specialty rows are drawn from the FieldDeco icon bundle as well, using the Exterior
        // value.
        if (specialtyRef != null)
            return GetFieldDecoIconTextureByName(specialtyRef.BundleNumber, specialtyRef.Exterior);

        return GetMissingItemIconTexture();
    }

    static public Texture GetEquipmentIconTextureById(int refID)
    {
        Equipment equipmentRef = BlueprintStorage.Instance.Tables.Equipment[refID];

        if (equipmentRef != null)
            return GetEquipmentIconTextureByName(equipmentRef.BundleNumber, equipmentRef.Name);

        return GetMissingItemIconTexture();
    }

    static public Texture GetFurnitureIconTextureById(int refID)
    {
        Furniture furnitureRef = BlueprintStorage.Instance.Tables.Furniture[refID];

        if (furnitureRef != null)
            return GetFurnitureIconTextureByName(furnitureRef.BundleNumber, furnitureRef.Name);

        return GetMissingItemIconTexture();
    }

    static public Texture GetHairTexture(int bundleNumber, string textureName)
    {
        return Load(E_BUNDLE_TYPE.CharacterHairParts, bundleNumber, "Icons/" + textureName, typeof(Texture)) as Texture;
    }

    static public Texture GetFaceTexture(int bundleNumber, string textureName)
    {
        return Load(E_BUNDLE_TYPE.CharacterFaceParts, bundleNumber, "Icons/" + textureName, typeof(Texture)) as Texture;
    }

    static public Texture GetFishIconTexture(string textureName)
    {
        return Load(E_BUNDLE_TYPE.Animal, 0, "Icons/" + textureName, typeof(Texture)) as Texture;
    }

    /// <summary>
    /// loading.txt is a JSON object whose ImageCount must be stored as a string. A JSON number
    /// would make the as cast yield null and int.Parse throw. Random.Range with ints excludes the
    /// upper bound, so an ImageCount of "5" picks loading_00 to loading_04. The {0:00} format pads
    /// to two digits.
    /// </summary>
    static public Texture GetBuiltInLoadingTexture()
    {
        TextAsset ta = Load(E_BUNDLE_TYPE.GUITexFullscreen, -1, "loading.txt", typeof(TextAsset)) as TextAsset;
        Dictionary<string, object> jsonObj = Json.Deserialize(ta.text) as Dictionary<string, object>;
        int imgCount = int.Parse(jsonObj["ImageCount"] as string);

        return Load(E_BUNDLE_TYPE.GUITexFullscreen, -1, string.Format("loading_{0:00}", UnityEngine.Random.Range(0, imgCount)), typeof(Texture)) as Texture;
    }

    /// <summary>
    /// Same scheme as GetBuiltInLoadingTexture, but read from bundle 0 under a folder named by the
    /// current locale's Lang. Path.Combine joins the parts with the platform's directory separator.
    /// Returns null when that language has no loading.txt.
    /// </summary>
    static public Texture GetLoadingTexture()
    {
        string playerLang = Locale.Current.Lang;

        TextAsset ta = Load(E_BUNDLE_TYPE.GUITexFullscreen, 0, Path.Combine(playerLang, "loading.txt"), typeof(TextAsset)) as TextAsset;
        if (ta == null)
            return null;

        Dictionary<string, object> jsonObj = Json.Deserialize(ta.text) as Dictionary<string, object>;
        int imgCount = int.Parse(jsonObj["ImageCount"] as string);

        return Load(E_BUNDLE_TYPE.GUITexFullscreen, 0, Path.Combine(playerLang, string.Format("loading_{0:00}", UnityEngine.Random.Range(0, imgCount))), typeof(Texture)) as Texture;
    }
    #endregion


    #region Asset Bundles
    //----------------------------------------
    // Asset Bundles
    //----------------------------------------
    public enum TouchAnimType
    {
        None,
        Outdoor,
        OutdoorSmall,
        Indoor
    }
    /// <summary>
    /// Transform.Find without a slash searches only direct children, so the "DRT" object must be an
    /// immediate child of target. The clip is added only when none exists under that name, so
    /// repeated calls do not stack clips. Returns null when there is no such child.
    /// </summary>
    static public Animation AddTouchAnim(GameObject target, bool small = false)
    {
        Transform t = target.transform.Find("DRT");
        if (t != null)
        {
            Animation anim = GOHelper.GetComponent<Animation>(t.gameObject);
            anim.cullingType = AnimationCullingType.BasedOnRenderers;
            anim.playAutomatically = false;
            // The small variant is stored under the same clip name, so callers play
            // "SelectTarget_Focus" whichever size was chosen.
            if (anim.GetClip("SelectTarget_Focus") == null)
                anim.AddClip(Resources.Load(small ? "Animations/SelectTarget_FocusSmall" : "Animations/SelectTarget_Focus", typeof(AnimationClip)) as AnimationClip, "SelectTarget_Focus");
            return anim;
        }
        return null;
    }

    /// <summary>
    /// Stores the indoor clip under the shared name "SelectTarget_Focus". Because of the GetClip
    /// check, whichever variant was added first to a given object stays.
    /// </summary>
    static public Animation AddTouchIndoorAnim(GameObject target)
    {
        Transform t = target.transform.Find("DRT");
        if (t != null)
        {
            Animation anim = GOHelper.GetComponent<Animation>(t.gameObject);
            anim.cullingType = AnimationCullingType.BasedOnRenderers;
            anim.playAutomatically = false;
            if (anim.GetClip("SelectTarget_Focus") == null)
                anim.AddClip(Resources.Load("Animations/SelectTarget_FocusIndoor", typeof(AnimationClip)) as AnimationClip, "SelectTarget_Focus");
            return anim;
        }
        return null;
    }

    /// <summary>
    /// Tries the pool under refID first. On a miss it instantiates the bundle prefab and renames it
    /// to resName, replacing the "(Clone)" suffix Unity adds. Pooled objects keep whatever name
    /// they had. A null parent moves the object to the scene root. Returns null and logs an error
    /// when neither source yields an object.
    /// </summary>
    static public GameObject CreatePrefabInstance(E_POOL_TYPE poolType, E_BUNDLE_TYPE bundleType, int bundleNumber, int refID, string resName, Transform parent)
    {
        GameObject go = LoadPool(poolType, refID);
        if (go == null)
        {
            UnityEngine.Object asset = Load(bundleType, bundleNumber, resName, typeof(GameObject));
            if (asset != null)
            {
                go = UnityEngine.Object.Instantiate(asset) as GameObject;
                go.name = resName;
            }
        }
        if (go == null)
        {
            DCon.LogError("Can't create object : " + bundleType.ToString() + ", " + bundleNumber + ", " + resName);
            return null;
        }

        go.transform.parent = parent;
        go.transform.ResetLocal();
        return go;
    }

    /// <summary>
    /// A pooled hit calls loadHandler synchronously and returns 0. A miss returns the
    /// ResourceManager operation ID. If LoadAsync returns null, the method returns 0 and
    /// loadHandler is never called. Objects made in the callback come from the bundle, not the
    /// pool.
    /// </summary>
    static public long CreatePrefabInstanceAsync(E_POOL_TYPE poolType, E_BUNDLE_TYPE bundleType, int bundleNumber, int refID, string resName, Transform parent, GOAction<GameObject> loadHandler)
    {
        long asyncOpID = 0;

        GameObject go = LoadPool(poolType, refID);
        if (go == null)
        {
            AsyncOperation asyncOp = LoadAsync(bundleType, bundleNumber, resName, typeof(GameObject));
            if (asyncOp != null)
            {
                // 로드완료 전에 loadHandler.target이 Destroy 될 수 있음으로 Lambda 캡쳐 사용 안함
                asyncOpID = ResourceManager.Instance.AddAsyncOperation(asyncOp,
                                                                       delegate (long opID, object obj)
                                                                       {
                                                                           // Unity's == null is also true for a destroyed
                                                                           // parent, so a parent destroyed before the load
                                                                           // completes stops the instance from being created at
                                                                           // all.
                                                                           if (parent == null)
                                                                               return;

                                                                           // The same destroyed-object check is applied to the
                                                                           // handler's target, so no instance is left behind
                                                                           // for a receiver that no longer exists.
                                                                           if (loadHandler.target != null)
                                                                           {
                                                                               GameObject newGo = UnityEngine.Object.Instantiate(obj as GameObject);
                                                                               newGo.name = resName;
                                                                               newGo.transform.parent = parent;
                                                                               newGo.transform.ResetLocal();

                                                                               loadHandler.Do(newGo);
                                                                           }
                                                                       });
            }
        }
        else
        {
            go.transform.parent = parent;
            go.transform.ResetLocal();

            loadHandler.Do(go);
        }

        return asyncOpID;
    }

    /// <summary>
    /// The gender's integer value is the pool key. A gender whose value is 0 never hits the pool,
    /// because LoadPool treats 0 as no key, and it is destroyed rather than pooled on release.
    /// </summary>
    static public GameObject CreateDefaultCharacterPart(Gender gender)
    {
        GameObject parent = CreatePrefabInstance(E_POOL_TYPE.CharacterPart,
                                                 E_BUNDLE_TYPE.CharacterEquipment,
                                                 -1,
                                                 (int)gender,
                                                 "+Character",
                                                 null);
        return parent;
    }

    /// <summary>
    /// Must receive the same gender used to create the object so the pool key matches.
    /// </summary>
    static public void DestroyDefaultCharacterPart(Gender gender, GameObject gameObject)
    {
        if (gameObject != null)
            FreePool(E_POOL_TYPE.CharacterPart,
                     (int)gender,
                     gameObject);
    }

    /// <summary>
    /// The socket picks the bundle: face and hair parts have their own bundles and every other
    /// socket uses the equipment bundle. The pool key is the name hash, which DestroyCharacterPart
    /// reproduces by hashing the same name.
    /// </summary>
    static public GameObject CreateCharacterPart(Equipment equipmentRef, string resName, Transform parent)
    {
        E_BUNDLE_TYPE bundleType;

        switch (equipmentRef.Socket)
        {
            case QuavaRix.Blueprint.Socket.Face:
                bundleType = E_BUNDLE_TYPE.CharacterFaceParts;
                break;
            case QuavaRix.Blueprint.Socket.Hair:
                bundleType = E_BUNDLE_TYPE.CharacterHairParts;
                break;
            default:
                bundleType = E_BUNDLE_TYPE.CharacterEquipment;
                break;
        }

        return CreatePrefabInstance(E_POOL_TYPE.CharacterPart, bundleType, equipmentRef.BundleNumber, (int)GetResourceHash(resName), resName, parent);
    }
    /// <summary>
    /// Keep this socket-to-bundle switch identical to CreateCharacterPart, or async and sync loads
    /// of the same part would read from different bundles.
    /// </summary>
    static public long CreateCharacterPartAsync(Equipment equipmentRef, string resName, Transform parent, GOAction<GameObject> loadHandler)
    {
        E_BUNDLE_TYPE bundleType;
        switch (equipmentRef.Socket)
        {
            case QuavaRix.Blueprint.Socket.Face:
                bundleType = E_BUNDLE_TYPE.CharacterFaceParts;
                break;
            case QuavaRix.Blueprint.Socket.Hair:
                bundleType = E_BUNDLE_TYPE.CharacterHairParts;
                break;
            default:
                bundleType = E_BUNDLE_TYPE.CharacterEquipment;
                break;
        }

        return CreatePrefabInstanceAsync(E_POOL_TYPE.CharacterPart, bundleType, equipmentRef.BundleNumber, (int)GetResourceHash(resName), resName, parent, loadHandler);
    }

    static public void DestroyCharacterPart(string resName, GameObject gameObject)
    {
        if (gameObject != null)
            FreePool(E_POOL_TYPE.CharacterPart, resName, gameObject);
    }

    /// <summary>
    /// Unlike CreatePrefabInstance, neither parent nor ResetLocal is applied, and no error is
    /// logged. The caller gets null on a miss and must position the object itself.
    /// </summary>
    static public GameObject CreateCreature(int bundleNumber, string resName)
    {
        GameObject go = LoadPool(E_POOL_TYPE.Creature, resName);
        if (go == null)
        {
            UnityEngine.Object asset = Load(E_BUNDLE_TYPE.Animal, bundleNumber, resName, typeof(GameObject));
            if (asset != null)
            {
                go = UnityEngine.Object.Instantiate(asset) as GameObject;
                go.name = resName;
            }
        }

        return go;
    }

    static public void DestroyCreature(string resName, GameObject gameObject)
    {
        if (gameObject != null)
            FreePool(E_POOL_TYPE.Creature, resName, gameObject);
    }

    static public GameObject CreateAnimal(int bundleNumber, int refID, string resName, Transform parent)
    {
        // Animals are pooled by refID, so DestroyAnimal must be given the same refID for the
        // object to be reused.
        return CreatePrefabInstance(E_POOL_TYPE.Animal, E_BUNDLE_TYPE.Animal, bundleNumber, refID, resName, parent);
    }
    static public long CreateAnimalAsync(int bundleNumber, int refID, string resName, Transform parent, GOAction<GameObject> loadHandler)
    {
        return CreatePrefabInstanceAsync(E_POOL_TYPE.Animal, E_BUNDLE_TYPE.Animal, bundleNumber, refID, resName, parent, loadHandler);
    }

    static public void DestroyAnimal(int refID, GameObject gameObject)
    {
        if (gameObject != null)
            FreePool(E_POOL_TYPE.Animal, refID, gameObject);
    }

    /// <summary>
    /// Fish come from the Animal bundle but use their own Fish pool, so they never mix with animals
    /// even when refIDs coincide.
    /// </summary>
    static public GameObject CreateFish(int bundleNumber, int refID, string resName, Transform parent)
    {
        return CreatePrefabInstance(E_POOL_TYPE.Fish, E_BUNDLE_TYPE.Animal, bundleNumber, refID, resName, parent);
    }

    static public void DestroyFish(int refID, GameObject gameObject)
    {
        if (gameObject != null)
            FreePool(E_POOL_TYPE.Fish, refID, gameObject);
    }

    static public GameObject CreateWildObject(int bundleNumber, string resName, Transform parent)
    {
        // Wild objects are keyed by the name hash, and DestroyWildObject hashes the same name, so
        // both sides agree on the key without a table id.
        return CreatePrefabInstance(E_POOL_TYPE.WildObject, E_BUNDLE_TYPE.Prop, bundleNumber, (int)GetResourceHash(resName), resName, parent);
    }

    static public long CreateWildObjectAsync(int bundleNumber, string resName, Transform parent, GOAction<GameObject> loadHandler)
    {
        return CreatePrefabInstanceAsync(E_POOL_TYPE.WildObject, E_BUNDLE_TYPE.Prop, bundleNumber, (int)GetResourceHash(resName), resName, parent, loadHandler);
    }

    static public void DestroyWildObject(string resName, GameObject gameObject)
    {
        if (gameObject != null)
            FreePool(E_POOL_TYPE.WildObject, resName, gameObject);
    }

    static public GameObject CreateSite(int refID, string resName, Transform parent)
    {
        // Sites always load with bundle number -1, whatever bundle the caller might have in mind.
        return CreatePrefabInstance(E_POOL_TYPE.Site, E_BUNDLE_TYPE.Prop, -1, refID, resName, parent);
    }

    static public long CreateSiteAsync(int refID, string resName, Transform parent, GOAction<GameObject> loadHandler)
    {
        return CreatePrefabInstanceAsync(E_POOL_TYPE.Site, E_BUNDLE_TYPE.Prop, -1, refID, resName, parent, loadHandler);
    }

    static public void DestroySite(int refID, GameObject gameObject)
    {
        if (gameObject != null)
            FreePool(E_POOL_TYPE.Site, refID, gameObject);
    }

    static public GameObject CreateTree(int bundleNumber, int refID, string resName, Transform parent)
    {
        return CreatePrefabInstance(E_POOL_TYPE.Tree, E_BUNDLE_TYPE.Prop, bundleNumber, refID, resName, parent);
    }

    static public long CreateTreeAsync(int bundleNumber, int refID, string resName, Transform parent, GOAction<GameObject> loadHandler)
    {
        return CreatePrefabInstanceAsync(E_POOL_TYPE.Tree, E_BUNDLE_TYPE.Prop, bundleNumber, refID, resName, parent, loadHandler);
    }

    static public void DestroyTree(int refID, GameObject gameObject)
    {
        if (gameObject != null)
            FreePool(E_POOL_TYPE.Tree, refID, gameObject);
    }

    static public GameObject CreateFarm(int refID, string resName, Transform parent)
    {
        // Farms load with bundle number -1, like sites.
        return CreatePrefabInstance(E_POOL_TYPE.Farm, E_BUNDLE_TYPE.Prop, -1, refID, resName, parent);
    }

    static public void DestroyFarm(int refID, GameObject gameObject)
    {
        if (gameObject != null)
            FreePool(E_POOL_TYPE.Farm, refID, gameObject);
    }

    static public GameObject CreateCrop(int bundleNumber, int refID, string resName, Transform parent)
    {
        return CreatePrefabInstance(E_POOL_TYPE.Crop, E_BUNDLE_TYPE.Prop, bundleNumber, refID, resName, parent);
    }

    static public long CreateCropAsync(int bundleNumber, int refID, string resName, Transform parent, GOAction<GameObject> loadHandler)
    {
        return CreatePrefabInstanceAsync(E_POOL_TYPE.Crop, E_BUNDLE_TYPE.Prop, bundleNumber, refID, resName, parent, loadHandler);
    }

    static public void DestroyCrop(int refID, GameObject gameObject)
    {
        if (gameObject != null)
            FreePool(E_POOL_TYPE.Crop, refID, gameObject);
    }

    static public GameObject CreateRanch(int bundleNumber, int refID, string resName, Transform parent)
    {
        return CreatePrefabInstance(E_POOL_TYPE.Ranch, E_BUNDLE_TYPE.Prop, bundleNumber, refID, resName, parent);
    }

    static public void DestroyRanch(int refID, GameObject gameObject)
    {
        if (gameObject != null)
            FreePool(E_POOL_TYPE.Ranch, refID, gameObject);
    }

    static public GameObject CreateFactory(int bundleNumber, int refID, string resName, Transform parent)
    {
        return CreatePrefabInstance(E_POOL_TYPE.Factory, E_BUNDLE_TYPE.Factory, bundleNumber, refID, resName, parent);
    }

    static public long CreateFactoryAsync(int bundleNumber, int refID, string resName, Transform parent, GOAction<GameObject> loadHandler)
    {
        return CreatePrefabInstanceAsync(E_POOL_TYPE.Factory, E_BUNDLE_TYPE.Factory, bundleNumber, refID, resName, parent, loadHandler);
    }

    static public void DestroyFactory(int refID, GameObject gameObject)
    {
        if (gameObject != null)
            FreePool(E_POOL_TYPE.Factory, refID, gameObject);
    }

    static public GameObject CreateFloorTile(int bundleNumber, int refID, string resName, Transform parent)
    {
        // Floor tiles have their own FloorTile pool but load from the FieldDeco bundle.
        return CreatePrefabInstance(E_POOL_TYPE.FloorTile, E_BUNDLE_TYPE.FieldDeco, bundleNumber, refID, resName, parent);
    }

    static public GameObject CreateFieldDeco(int bundleNumber, int refID, string resName, Transform parent)
    {
        // FieldDeco, Letter, Package, Posy, Furniture and Scaffolding all share E_POOL_TYPE.Prop.
        // A refID used by more than one of them maps to the same pool key, and LoadPool can hand
        // back an object of the other kind.
        return CreatePrefabInstance(E_POOL_TYPE.Prop, E_BUNDLE_TYPE.FieldDeco, bundleNumber, refID, resName, parent);
    }

    static public long CreateFieldDecoAsync(int bundleNumber, int refID, string resName, Transform parent, GOAction<GameObject> loadHandler)
    {
        return CreatePrefabInstanceAsync(E_POOL_TYPE.Prop, E_BUNDLE_TYPE.FieldDeco, bundleNumber, refID, resName, parent, loadHandler);
    }

    static public void DestroyFieldDeco(int refID, GameObject gameObject)
    {
        if (gameObject != null)
            FreePool(E_POOL_TYPE.Prop, refID, gameObject);
    }

    static public GameObject CreateLetter(int refID, string resName, Transform parent)
    {
        // Letters, packages and posies all load from Prop bundle number 0 and are pooled by refID.
        return CreatePrefabInstance(E_POOL_TYPE.Prop, E_BUNDLE_TYPE.Prop, 0, refID, resName, parent);
    }

    static public void DestroyLetter(int refID, GameObject gameObject)
    {
        if (gameObject != null)
            FreePool(E_POOL_TYPE.Prop, refID, gameObject);
    }

    static public GameObject CreatePackage(int refID, string resName, Transform parent)
    {
        return CreatePrefabInstance(E_POOL_TYPE.Prop, E_BUNDLE_TYPE.Prop, 0, refID, resName, parent);
    }

    static public void DestroyPackage(int refID, GameObject gameObject)
    {
        if (gameObject != null)
            FreePool(E_POOL_TYPE.Prop, refID, gameObject);
    }

    static public GameObject CreatePosy(int refID, string resName, Transform parent)
    {
        return CreatePrefabInstance(E_POOL_TYPE.Prop, E_BUNDLE_TYPE.Prop, 0, refID, resName, parent);
    }

    static public void DestroyPosy(int refID, GameObject gameObject)
    {
        if (gameObject != null)
            FreePool(E_POOL_TYPE.Prop, refID, gameObject);
    }

    static public GameObject CreateFurniture(int bundleNumber, int refID, string resName, Transform parent = null)
    {
        return CreatePrefabInstance(E_POOL_TYPE.Prop, E_BUNDLE_TYPE.Furniture, bundleNumber, refID, resName, parent);
    }

    static public void DestroyFurniture(int refID, GameObject gameObject)
    {
        if (gameObject != null)
            FreePool(E_POOL_TYPE.Prop, refID, gameObject);
    }

    static public GameObject CreateBuilding(int bundleNumber, string resName, Transform parent)
    {
        // Buildings are keyed by the name hash cast to int. CreatePrefabInstance casts it back to
        // uint, so hashes above int.MaxValue reach the pool unchanged.
        return CreatePrefabInstance(E_POOL_TYPE.Building,
                                    E_BUNDLE_TYPE.BuildingExterior,
                                    bundleNumber,
                                    (int)GetResourceHash(resName), resName, parent);
    }

    static public long CreateBuildingAsync(int bundleNumber, string resName, Transform parent, GOAction<GameObject> loadHandler)
    {
        return CreatePrefabInstanceAsync(E_POOL_TYPE.Building,
                                         E_BUNDLE_TYPE.BuildingExterior,
                                         bundleNumber,
                                         (int)GetResourceHash(resName), resName, parent, loadHandler);
    }

    static public void DestroyBuilding(string resName, GameObject gameObject)
    {
        // Rebuilds the key from the name through the same int cast, so it matches CreateBuilding
        // only when the identical resName is passed.
        if (gameObject != null)
            FreePool(E_POOL_TYPE.Building, (int)GetResourceHash(resName), gameObject);
    }

    static public GameObject CreateInterior(int bundleNumber, int refID, string resName, Transform parent = null)
    {
        // Interiors have their own pool and bundle, and parent defaults to null, so the object
        // lands at the scene root unless one is given.
        return CreatePrefabInstance(E_POOL_TYPE.Interior, E_BUNDLE_TYPE.Interior, bundleNumber, refID, resName, parent);
    }

    static public void DestroyInterior(int refID, GameObject gameObject)
    {
        if (gameObject != null)
            FreePool(E_POOL_TYPE.Interior, refID, gameObject);
    }

    static public long CreateScaffoldingAsync(int bundleNumber, int refID, string resName, Transform parent, GOAction<GameObject> loadHandler)
    {
        // Scaffolding loads from its own bundle but is pooled in the shared Prop pool under refID.
        return CreatePrefabInstanceAsync(E_POOL_TYPE.Prop, E_BUNDLE_TYPE.Scaffolding, bundleNumber, refID, resName, parent, loadHandler);
    }

    static public GameObject CreateScaffolding(int bundleNumber, int refID, string resName, Transform parent)
    {
        return CreatePrefabInstance(E_POOL_TYPE.Prop, E_BUNDLE_TYPE.Scaffolding, bundleNumber, refID, resName, parent);
    }

    static public void DestroyScaffolding(int refID, GameObject gameObject)
    {
        if (gameObject != null)
            FreePool(E_POOL_TYPE.Prop, refID, gameObject);
    }
    #endregion
}
