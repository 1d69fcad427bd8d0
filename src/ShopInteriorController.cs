/*
 * Fills a shop interior's numbered display sockets from the building's ShopData and clears them
 * again. LoadDisplayItems, called from the constructor after Spawn, empties every slot under
 * SocketDisplay and fills each from DpItems; ChageDisplayItem does the same for one slot number.
 * LoadDisplayObject finds the slot and branches on shop type and the slot's schedule Display value
 * to the equipment, furniture or material loader. When an item is sold out, each loader shows a
 * sold-out prop, plus a buyer profile icon if there is a buyer. Those icons live in the FX group,
 * so buyerSignList tracks them by slot for destruction, and OnFree unloads everything before the
 * base cleanup.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

public class ShopInteriorController : InteriorController
{
    /// <summary>
    /// Interior record; it supplies the building ID for the ShopData lookups and the
    /// BuildingInteriorRef values behind RefId, ResName and BundleNumber.
    /// </summary>
    protected ShopInteriorData lData;

    /// <summary>
    /// Buyer profile icons keyed by slot number. They are parented to the FX group, not to the
    /// slot, so clearing a slot's children does not remove them; every unload path destroys them
    /// through this map.
    /// </summary>
    Dictionary<int, GameObject> buyerSignList = new Dictionary<int, GameObject>();

    public ShopInteriorController(ShopInteriorData lData) : base(lData.InteriorId)
    {
        this.lData = lData;
        Spawn();
        // Runs after Spawn because it reaches into the interior GameObject's SocketDisplay child.
        LoadDisplayItems();
    }

    protected override int RefId { get { return lData.BuildingInteriorRef.ID; } }

    protected override string ResName { get { return lData.BuildingInteriorRef.Interior; } }

    protected override int BundleNumber { get { return lData.BuildingInteriorRef.BundleNumber; } }

    public ShopInteriorData GetInteriorData()
    {
        return lData;
    }

    public void LoadDisplayItems()
    {
        // A building that is not ShopData leaves the displays and the expiry status untouched.
        ShopData shopData = ManagerBase<DataManager>.Instance.GetBuilding(lData.BuildingId) as ShopData;
        if (shopData == null)
        {
            return;
        }

        // With a null DpItems list the existing props are kept, and only the expiry status below
        // is refreshed.
        if (shopData.DpItems != null)
        {
            // Clearing first keeps a reload from stacking new props on top of old ones in the same
            // slot.
            UnloadDisplayItems();

            for (int i = 0; i < shopData.DpItems.Count; i++)
            {
                ShopItem dpItem = shopData.DpItems[i];
                LoadDisplayObject(dpItem);
            }
        }

        // Passes the display expiry time and the building's numeric ID to the interior object.
        interiorObject.SetShopItemStatus(shopData.DpExpireAt, (int)shopData.BuildingId.id);
    }

    /// <summary>
    /// Refreshes one slot by clearing its props and buyer icon and then reloading every DpItems
    /// entry with that SlotNo. Example: slotNo 3 clears child "3" and loads each item whose SlotNo
    /// is 3; with no such entry the slot stays empty.
    /// </summary>
    public void ChageDisplayItem(int slotNo)
    {
        GameObject gObj = GetGameObject();
        if (gObj == null)
        {
            return;
        }
        GameObject dqGroup = GOHelper.FindChild(gObj, "SocketDisplay");
        if (dqGroup == null)
        {
            return;
        }
        foreach (Transform child in dqGroup.transform)
        {
            // Every child of SocketDisplay must be named with an integer, or int.Parse throws a
            // FormatException.
            if (int.Parse(child.name) == slotNo)
            {
                UnloadDisplayObject(child);
            }
        }

        GameObject buyerSign;
        if (buyerSignList.TryGetValue(slotNo, out buyerSign))
        {
            UnityEngine.Object.Destroy(buyerSign);
            buyerSignList.Remove(slotNo);
        }

        // ShopData is fetched only after the slot is cleared, so a missing shop or a null item
        // list leaves the slot empty.
        ShopData shopData = ManagerBase<DataManager>.Instance.GetBuilding(lData.BuildingId) as ShopData;
        if (shopData == null)
        {
            return;
        }

        if (shopData.DpItems == null)
            return;

        for (int i = 0; i < shopData.DpItems.Count; i++)
        {
            ShopItem dpItem = shopData.DpItems[i];
            if (dpItem.SlotNo != slotNo)
            {
                continue;
            }
            LoadDisplayObject(dpItem);
        }
    }

    public void PlayFxDP()
    {
        if (interiorObject == null)
        {
            return;
        }
        // Plays the interior object's change effect; it does nothing while the interior is not
        // loaded.
        interiorObject.ChangeFxChange();
    }

    void UnloadDisplayItems()
    {
        GameObject gObj = GetGameObject();
        if (gObj == null)
        {
            return;
        }
        GameObject dqGroup = GOHelper.FindChild(gObj, "SocketDisplay");
        if (dqGroup == null)
        {
            return;
        }
        foreach (Transform child in dqGroup.transform)
        {
            UnloadDisplayObject(child);
        }

        // Icons are destroyed by iterating the map and are removed afterwards with Clear, because
        // removing entries inside the foreach would invalidate the enumerator.
        foreach (KeyValuePair<int, GameObject> iter in buyerSignList)
        {
            UnityEngine.Object.Destroy(iter.Value);
        }

        buyerSignList.Clear();
    }

    /// <summary>
    /// Clears one slot but keeps its reusable parts. A "Character" child stays and is told to
    /// UnLoad its equipment, a "Frame" child stays as it is, and every other child is destroyed.
    /// </summary>
    void UnloadDisplayObject(Transform child)
    {
        for (int j = 0; j < child.childCount; j++)
        {
            if (child.GetChild(j).name == "Character")
            {
                EquipParts equipParts = child.GetChild(j).GetComponent<EquipParts>();
                if (equipParts != null)
                {
                    equipParts.UnLoad();
                }
            }
            else if (child.GetChild(j).name != "Frame")
            {
                // Destroy is deferred to the end of the frame, so childCount and the child indices
                // stay valid while this loop runs.
                UnityEngine.Object.Destroy(child.GetChild(j).gameObject);
            }
        }
    }

    void LoadDisplayObject(ShopItem dpItem)
    {
        GameObject gObj = GetGameObject();
        if (gObj == null)
        {
            return;
        }
        if (dpItem == null)
        {
            return;
        }
        GameObject dqGroup = GOHelper.FindChild(gObj, "SocketDisplay");
        if (dqGroup == null)
        {
            return;
        }
        // Slots are found by the item's SlotNo used as a child name; for example, SlotNo 2 finds
        // the child named "2".
        Transform slot = dqGroup.transform.FindChild(dpItem.SlotNo.ToString());
        if (slot == null)
        {
            DCon.LogWarning("Cannot find slot " + dpItem.SlotNo.ToString());
            return;
        }
        // The schedule table is indexed by slot number, so each slot's Display value decides how
        // its item is shown.
        QuavaRix.Blueprint.ShopSchedule scheduleRef = BlueprintStorage.Instance.Tables.ShopSchedule[dpItem.SlotNo];
        if (scheduleRef == null)
        {
            return;
        }
        // The shop type is read from the building of the current world scene, not from
        // lData.BuildingId.
        ShopData shopData = ManagerBase<DataManager>.Instance.GetBuilding(ManagerBase<DataManager>.Instance.GetWorldScene().BuildingID) as ShopData;
        if (shopData.ShopRef.ShopType == QuavaRix.Blueprint.ShopType.FurnitureShop)
        {
            // In furniture shops, Display 3 or 4 swaps the material on the slot's Frame, Display 5
            // loads the _Goods prefab as a carpet, and any other value loads the normal or _dp
            // model. Shop types other than furniture and equipment load nothing.
            if (scheduleRef.Display != 3 && scheduleRef.Display != 4)
            {
                LoadDisplayFurniture(slot, dpItem, (scheduleRef.Display == 5));
            }
            else
            {
                LoadDisplayFurnitureMaterial(slot, dpItem);
            }
        }
        else if (shopData.ShopRef.ShopType == QuavaRix.Blueprint.ShopType.EquipmentShop)
        {
            LoadDisplayEquipment(slot, dpItem);
        }
    }

    void LoadDisplayEquipment(Transform slot, ShopItem dpItem)
    {
        // An ItemRef of 0 leaves the slot empty, with no touch or identity setup.
        if (slot == null || dpItem.ItemRef == 0)
        {
            return;
        }
        GameObject spawnObj = null;
        if (dpItem.State == ShopItemState.SoldOut)
        {
            // A sold-out item shows the SoldOutA01 prop in the slot instead of the item itself.
            spawnObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.Prop, 0, "SoldOutA01", slot.transform);
            if (spawnObj == null)
            {
                return;
            }
            
            // A non-zero BuyerId gets a profile icon anchored to the sold-out prop with offset 1.5
            // and stored under the slot number. With no buyer, any icon left for the slot is
            // destroyed.
            if (dpItem.BuyerId != 0)
            {
                GameObject uiGo = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_Profile", GameManager.Scene.FXGroup.transform);
                uiGo.GetComponent<UIPropProfile>().SetData(dpItem.BuyerId, spawnObj.transform, 1.5f);
                buyerSignList.Add(dpItem.SlotNo, uiGo);
            }
            else if (buyerSignList.ContainsKey(dpItem.SlotNo))
            {
                UnityEngine.Object.Destroy(buyerSignList[dpItem.SlotNo]);
                buyerSignList.Remove(dpItem.SlotNo);
            }
        }
        else
        {
            // An item in stock needs an EquipParts component already somewhere under the slot;
            // without one nothing is shown.
            EquipParts equipParts = slot.GetComponentInChildren<EquipParts>();
            if (equipParts == null)
            {
                return;
            }
            Equipment equipmentRef = BlueprintStorage.Instance.Tables.Equipment[dpItem.ItemRef];
            if (equipmentRef == null)
            {
                return;
            }
            // A BodyAcc item is shown alone as a spinning model, not worn by the character. It is
            // scaled uniformly by DpRate, raised 0.5 above the slot, and looped from 0 to 360
            // degrees around Y over 5 seconds with a fixed -90 Z tilt.
            if (equipmentRef.Socket == Socket.BodyAcc)
            {
                UnityEngine.Object obj = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterEquipment, equipmentRef.BundleNumber, equipmentRef.Name);
                if (obj != null)
                {
                    spawnObj = GameObject.Instantiate(obj) as GameObject;
                }
                if (spawnObj == null)
                    return;
                spawnObj.transform.parent = slot;
                spawnObj.transform.localPosition = new Vector3(0, 0.5f, 0);
                spawnObj.transform.localScale = new Vector3(equipmentRef.DpRate,equipmentRef.DpRate,equipmentRef.DpRate);
                spawnObj.transform.localEulerAngles = Vector3.zero;
                // A collider is needed for raycasts to hit the object once it is on the touchable
                // layer.
                if (spawnObj.GetComponent<BoxCollider>() == null)
                {
                    spawnObj.AddComponent<BoxCollider>();
                }
                spawnObj.layer = LayerDef.touchable;
                TweenRotation rot = null;
                rot = spawnObj.GetComponent<TweenRotation>();
                if (rot == null)
                {
                    rot = spawnObj.AddComponent<TweenRotation>();
                }
                rot.from = new Vector3(0, 0, -90f);
                rot.to = new Vector3(0, 360, -90f);
                rot.style = UITweener.Style.Loop;
                rot.duration = 5;
            }
            else
            {
                // Other sockets dress the slot's character, which then becomes the object that
                // receives the touch and identity components.
                spawnObj = equipParts.gameObject;
                SetEquipmentPart(equipParts, equipmentRef);
            }
        }

        // Every path that reaches here has a non-null spawnObj, because the sold-out and BodyAcc
        // branches return on a failed spawn and the character branch uses an existing object.
        ResourceHelper.AddTouchIndoorAnim(spawnObj);

        // touchable
        if (spawnObj.GetComponent<TraitTouchable>() == null)
        {
            spawnObj.AddComponent<TraitTouchable>();
        }
        // identity
        Identity identity = GOHelper.GetComponent<Identity>(spawnObj);
        // The Identity is of Display type keyed by the item's table reference, and ShopDisplay
        // records the slot, storage type, sale state and buyer.
        identity.instanceID = new InstanceID(IdentifierType.Display, dpItem.ItemRef);
        identity.refID = dpItem.ItemRef;
        // shopDisplay
        ShopDisplay shopDisplay = GOHelper.GetComponent<ShopDisplay>(spawnObj);
        shopDisplay.refId = dpItem.ItemRef;
        shopDisplay.slotNo = dpItem.SlotNo;
        shopDisplay.storageType = StorageType.Equipment;
        shopDisplay.sellingState = dpItem.State;
        shopDisplay.buyerId = dpItem.BuyerId;
        // The slot itself moves to the collision_touchable layer, separate from the touchable
        // layer on the spawned object.
        slot.gameObject.layer = LayerDef.collision_touchable;
    }

    /// <summary>
    /// Rebuilds the display character from scratch: the avatar's hair colour, skin colour entry 1
    /// and a gender-specific base cloth, face and hair. It then blanks the sockets named in
    /// ClearParts, puts the item's prefab into its socket, and calls Load.
    /// </summary>
    void SetEquipmentPart(EquipParts equipParts, Equipment equipmentRef)
    {
        HairColor hairColorRef = BlueprintStorage.Instance.Tables.HairColor[ManagerBase<DataManager>.Instance.GetMyAvatar().Appearence.HairColorRefID];
        SkinColor skinColorRef = BlueprintStorage.Instance.Tables.SkinColor[1];

        equipParts.prefabBone = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterAnimation, -1, "Bone_human");
        equipParts.partParent = equipParts.transform.Find("DRT");
        equipParts.colorHair1 = hairColorRef.ColorR.ToUnityRGB();
        equipParts.colorHair2 = hairColorRef.ColorG.ToUnityRGB();
        equipParts.colorHair3 = hairColorRef.ColorB.ToUnityRGB();
        equipParts.colorHairRim = hairColorRef.RimColor.ToUnityRGB();
        equipParts.hairRimPower = hairColorRef.RimPower;
        equipParts.colorSkinTint = skinColorRef.BaseColor.ToUnityRGB();
        equipParts.colorSkinRim = skinColorRef.RimColor.ToUnityRGB();
        equipParts.skinRimPower = skinColorRef.RimPower;

        // Items marked Gender.Both follow the player's avatar gender; otherwise the item's own
        // gender picks the base set. Example: a Both item seen by a male avatar loads entries
        // 10001, 10002 and 10000.
        Gender headGender = (equipmentRef.Gender == Gender.Both) ? ManagerBase<DataManager>.Instance.GetMyAvatar().Character.Gender : equipmentRef.Gender;
        if (headGender == Gender.Female)
        {
            Equipment baseEq = BlueprintStorage.Instance.Tables.Equipment[10004];
            equipParts.prefabCloth = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterEquipment, baseEq.BundleNumber, baseEq.Name);
            baseEq = BlueprintStorage.Instance.Tables.Equipment[10005];
            equipParts.prefabFace = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterFaceParts, baseEq.BundleNumber, baseEq.Name);
            baseEq = BlueprintStorage.Instance.Tables.Equipment[10003];
            // The hair prefab name is the base name plus "_" and the item's LinkedHairType.
            equipParts.prefabHair = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterHairParts, baseEq.BundleNumber, baseEq.Name + "_" + equipmentRef.LinkedHairType.ToString());
        }
        else
        {
            Equipment baseEq = BlueprintStorage.Instance.Tables.Equipment[10001];
            equipParts.prefabCloth = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterEquipment, baseEq.BundleNumber, baseEq.Name);
            baseEq = BlueprintStorage.Instance.Tables.Equipment[10002];
            equipParts.prefabFace = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterFaceParts, baseEq.BundleNumber, baseEq.Name);
            baseEq = BlueprintStorage.Instance.Tables.Equipment[10000];
            equipParts.prefabHair = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterHairParts, baseEq.BundleNumber, baseEq.Name + "_" + equipmentRef.LinkedHairType.ToString());
        }

        // ClearParts is a Socket bit mask, and each set bit blanks the matching prefab before the
        // item is applied. Example: Hair | HeadAcc drops the hair and the head accessory and
        // resets linkedHairType to None.
        Socket clearPart = (Socket)equipmentRef.ClearParts;

        if ((clearPart & Socket.Hair) == Socket.Hair)
        {
            equipParts.prefabHair = null;
        }
        if ((clearPart & Socket.Body) == Socket.Body)
        {
            equipParts.prefabCloth = null;
        }
        if ((clearPart & Socket.HeadAcc) == Socket.HeadAcc)
        {
            equipParts.prefabHeadAcc = null;
            equipParts.linkedHairType = LinkedHairType.None;
        }
        if ((clearPart & Socket.BodyAcc) == Socket.BodyAcc)
        {
            equipParts.prefabBodyAcc = null;
        }
        if ((clearPart & Socket.LeftHand) == Socket.LeftHand)
        {
            equipParts.prefabLHandAcc = null;
        }
        if ((clearPart & Socket.RightHand) == Socket.RightHand)
        {
            equipParts.prefabRHandAcc = null;
        }

        // If the item prefab fails to load, this returns before Load, leaving the character
        // unloaded with only its fields set.
        GameObject prefab = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterEquipment, equipmentRef.BundleNumber, equipmentRef.Name);
        if (prefab == null)
        {
            return;
        }

        // Only the Body, HeadAcc and BodyAcc sockets are filled here; any other socket loads the
        // character with its base parts alone.
        switch (equipmentRef.Socket)
        {
            case Socket.Body:
                equipParts.prefabCloth = prefab;
                equipParts.clothGrade = equipmentRef.Grade;
                break;
            case Socket.HeadAcc:
                equipParts.prefabHeadAcc = prefab;
                equipParts.linkedHairType = equipmentRef.LinkedHairType;
                break;
            case Socket.BodyAcc:
                equipParts.prefabBodyAcc = prefab;
                break;
        }

        equipParts.Load();

        SetupAnimation setupAnimation = equipParts.transform.GetComponent<SetupAnimation>();
        if (setupAnimation != null)
        {
            Animation charAnim = GOHelper.GetComponent<Animation>(equipParts.transform.Find("DRT/BONES").gameObject);
            setupAnimation.animation = charAnim;
            string gender = (headGender == Gender.Male) ? "m_" : "w_";
            // Integer Random.Range excludes its upper bound, so the pose number is 1 to 3. A
            // character whose gender is not Male plays w_pose1, w_pose2 or w_pose3.
            int animation = UnityEngine.Random.Range(1, 4);
            setupAnimation.playClip = gender + "pose" + animation.ToString();
            setupAnimation.ResetPlay();
        }
    }

    /// <summary>
    /// carpetType picks the _Goods prefab; otherwise DpPrefab chooses the _dp variant, and failing
    /// that the plain model name is used.
    /// </summary>
    void LoadDisplayFurniture(Transform slot, ShopItem dpItem, bool carpetType)
    {
        GameObject spawnObj = null;
        Furniture furnitureRef = BlueprintStorage.Instance.Tables.Furniture[dpItem.ItemRef];
        if (furnitureRef == null)
        {
            return;
        }

        UnityEngine.Object obj = null;

        if (dpItem.State == ShopItemState.SoldOut)
        {
            // The sold-out prop is instantiated without a parent and attached to the slot further
            // down, like an item model.
            obj = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.Prop, 0, "SoldOutA01");
            if (obj != null)
            {
                spawnObj = GameObject.Instantiate(obj) as GameObject;
            }
            if (spawnObj == null)
            {
                return;
            }

            if (dpItem.BuyerId != 0)
            {
                GameObject uiGo = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_Profile", GameManager.Scene.FXGroup.transform);
                uiGo.GetComponent<UIPropProfile>().SetData(dpItem.BuyerId, spawnObj.transform, 1.5f);
                buyerSignList.Add(dpItem.SlotNo, uiGo);
            }
            else if (buyerSignList.ContainsKey(dpItem.SlotNo))
            {
                UnityEngine.Object.Destroy(buyerSignList[dpItem.SlotNo]);
                buyerSignList.Remove(dpItem.SlotNo);
            }
        }
        else
        {
            if (carpetType)
            {
                obj = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.Furniture, furnitureRef.BundleNumber, furnitureRef.Name + "_Goods");
            }
            else if (furnitureRef.DpPrefab)
            {
                obj = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.Furniture, furnitureRef.BundleNumber, furnitureRef.Name + "_dp");
            }
            else
            {
                obj = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.Furniture, furnitureRef.BundleNumber, furnitureRef.Name);
            }
            if (obj != null)
            {
                spawnObj = GameObject.Instantiate(obj) as GameObject;
            }
        }
        if (spawnObj == null)
            return;
        // Whether it is the sold-out prop or the item model, the spawned object is placed at the
        // slot's origin with zero rotation.
        spawnObj.transform.parent = slot;
        spawnObj.transform.localPosition = Vector3.zero;
        spawnObj.transform.localEulerAngles = Vector3.zero;

        ResourceHelper.AddTouchIndoorAnim(spawnObj);

        if (spawnObj.gameObject.GetComponent<TraitTouchable>() == null)
        {
            spawnObj.gameObject.AddComponent<TraitTouchable>();
        }
        // identity
        Identity identity = GOHelper.GetComponent<Identity>(spawnObj.gameObject);
        identity.instanceID = new InstanceID(IdentifierType.Display, dpItem.ItemRef);
        identity.refID = dpItem.ItemRef;
        ShopDisplay shopDisplay = GOHelper.GetComponent<ShopDisplay>(spawnObj.gameObject);
        shopDisplay.refId = dpItem.ItemRef;
        shopDisplay.slotNo = dpItem.SlotNo;
        shopDisplay.storageType = StorageType.Furniture;
        shopDisplay.sellingState = dpItem.State;
        shopDisplay.buyerId = dpItem.BuyerId;
        // Unlike the equipment loader, this puts the spawned object on the touchable layer and
        // leaves the slot's layer unchanged.
        spawnObj.layer = LayerDef.touchable;
    }

    /// <summary>
    /// Material slots use the slot's Frame child as the display. An item in stock swaps the Frame
    /// material for the item's _Goods material, while a sold-out item hides Frame and shows the
    /// sold-out prop. In both cases the slot GameObject itself carries the touch, Identity and
    /// ShopDisplay components.
    /// </summary>
    void LoadDisplayFurnitureMaterial(Transform slot, ShopItem dpItem)
    {
        GameObject spawnObj = null;
        Furniture furnitureRef = BlueprintStorage.Instance.Tables.Furniture[dpItem.ItemRef];
        if (furnitureRef == null)
        {
            return;
        }
        if (dpItem.State == ShopItemState.SoldOut)
        {
            spawnObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.Prop, 0, "SoldOutA01", null);
            if (spawnObj == null)
            {
                return;
            }

            if (dpItem.BuyerId != 0)
            {
                GameObject uiGo = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_Profile", GameManager.Scene.FXGroup.transform);
                uiGo.GetComponent<UIPropProfile>().SetData(dpItem.BuyerId, spawnObj.transform, 1.5f);
                buyerSignList.Add(dpItem.SlotNo, uiGo);
            }
            else if (buyerSignList.ContainsKey(dpItem.SlotNo))
            {
                UnityEngine.Object.Destroy(buyerSignList[dpItem.SlotNo]);
                buyerSignList.Remove(dpItem.SlotNo);
            }

            ResourceHelper.AddTouchIndoorAnim(spawnObj);
            spawnObj.transform.parent = slot;
            spawnObj.transform.localPosition = Vector3.zero;
            // shopDisplay
            ShopDisplay shopDisplay = GOHelper.GetComponent<ShopDisplay>(spawnObj);
            shopDisplay.refId = dpItem.ItemRef;
            shopDisplay.slotNo = dpItem.SlotNo;
            shopDisplay.storageType = StorageType.Furniture;
            shopDisplay.sellingState = dpItem.State;
            shopDisplay.buyerId = dpItem.BuyerId;
        }
        else
        {
            Material frameMat = null;
            frameMat = ResourceHelper.Load(E_BUNDLE_TYPE.Furniture, furnitureRef.BundleNumber, furnitureRef.Name + "_Goods", typeof(Material)) as Material;
            // If the material is missing, the Frame keeps whatever material it already had.
            if (frameMat != null)
            {
                slot.FindChild("Frame").GetComponent<MeshRenderer>().material = frameMat;
            }
        }

        if (slot.gameObject.GetComponent<TraitTouchable>() == null)
        {
            slot.gameObject.AddComponent<TraitTouchable>();
        }
        // identity
        Identity identity = GOHelper.GetComponent<Identity>(slot.gameObject);
        identity.instanceID = new InstanceID(IdentifierType.Display, dpItem.ItemRef);
        identity.refID = dpItem.ItemRef;
        ShopDisplay shopDisp = GOHelper.GetComponent<ShopDisplay>(slot.gameObject);
        shopDisp.refId = dpItem.ItemRef;
        shopDisp.slotNo = dpItem.SlotNo;
        shopDisp.storageType = StorageType.Furniture;
        shopDisp.sellingState = dpItem.State;
        shopDisp.buyerId = dpItem.BuyerId;
        // Frame visibility follows the sale state, so a reload after a restock shows it again.
        slot.Find("Frame").gameObject.SetActive(dpItem.State != ShopItemState.SoldOut);
    }

    protected override void OnFree()
    {
        // Buyer icons sit outside the interior hierarchy, so they and the slot props are torn down
        // here before the base free runs.
        UnloadDisplayItems();
        base.OnFree();
    }
}
