/*
 * Runs a character-creation screen. It builds hair-color and skin-color lists from blueprint
 * tables, caches hair, face and body equipment per gender, and picks a random look. It shows that
 * look on the player character and lets the user change each part through three tabs of clickable
 * grids. Reset must run first: it sets up the character, refills the caches for the chosen gender,
 * randomizes and opens tab 0. Choices are kept as indices into the current gender's lists plus two
 * color references. ApplyPart records each equipped item in equippedParts, which OnClickGameStart
 * reads to build the outfit it sends for registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using Core;
using Blueprint = QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

public class AvatarMaker : MonoBehaviour
{
    /// <summary>
    /// Pairs an equipment record with the SortKey from its AvatarMakeItem row.
    /// </summary>
    public struct PartItem
    {
        public Equipment itemRef;
        public short sortKey;
    }

    public Gender gender = Gender.Female;
    public GameObject itemSlotPrefab;
    public GameObject colorSlotPrefab;
    public Transform genderButtons;
    public TButtonEnabler btnOKEnabler;
    public UITable table;
    public ParticleSystem randomPS;

    /// <summary>
    /// Per-gender caches keyed by socket; CachePartsData only ever fills the Hair, Face and Body
    /// keys.
    /// </summary>
    Dictionary<Blueprint.Socket, List<PartItem>> femaleParts = new Dictionary<Blueprint.Socket, List<PartItem>>();
    Dictionary<Blueprint.Socket, List<PartItem>> maleParts = new Dictionary<Blueprint.Socket, List<PartItem>>();
    /// <summary>
    /// Per-gender body items grouped by the suffix of their name that starts at the last
    /// underscore; one group becomes one cloth slot.
    /// </summary>
    Dictionary<String, List<PartItem>> femaleClothes = new Dictionary<String, List<PartItem>>();
    Dictionary<String, List<PartItem>> maleClothes = new Dictionary<String, List<PartItem>>();
    /// <summary>
    /// These point into the female or male caches for the current gender; clothKeys fixes an order
    /// for the cloth groups so a slot index maps to one group.
    /// </summary>
    List<PartItem> hairParts;
    List<PartItem> faceParts;
    Dictionary<string, List<PartItem>> clothParts;
    List<string> clothKeys;
    /// <summary>
    /// Filled in Awake: hair colors flagged AvatarMaker sorted by descending hue, skin colors
    /// flagged Shop in table order.
    /// </summary>
    List<HairColor> hairColors = new List<HairColor>();
    List<SkinColor> skinColors = new List<SkinColor>();

    int hairIndex;
    int faceIndex;
    /// <summary>
    /// Indexes clothKeys, so it selects a group, not a single body item.
    /// </summary>
    int clothIndex;
    HairColor hairColorRef;
    SkinColor skinColorRef;
    Transform itemSlots;
    Transform colorSlots;
    /// <summary>
    /// Open tab index: 0 hair, 1 face, 2 cloth. It is also the tab's child name under table.
    /// </summary>
    int currentPartIndex;
    /// <summary>
    /// Last item applied per socket; read by OnClickGameStart.
    /// </summary>
    Dictionary<Socket, Equipment> equippedParts = new Dictionary<Socket, Equipment>();
    AvatarAppearenceData appearence = new AvatarAppearenceData();

    /// <summary>
    /// Sent with the registration: Outfit while the look comes only from randomization, None once
    /// the user picks anything by hand.
    /// </summary>
    AvatarRegisterRandomType randomType = AvatarRegisterRandomType.Outfit;

    public void Awake()
    {
        randomType = AvatarRegisterRandomType.Outfit;

        hairColors.Clear();
        foreach (KeyValuePair<int, HairColor> item in BlueprintStorage.Instance.Tables.HairColor.Records)
        {
            if (item.Value.AvatarMaker)
            {
                hairColors.Add(item.Value);
            }
        }

        // Subtracting obj1's key from obj2's sorts descending: keys 10 and 30 put the 30 color
        // first.
        hairColors.Sort(delegate(HairColor obj1, HairColor obj2) { return obj2.HueSortKey - obj1.HueSortKey; });

        skinColors.Clear();
        foreach (KeyValuePair<int, SkinColor> item in BlueprintStorage.Instance.Tables.SkinColor.Records)
        {
            if (item.Value.Shop)
            {
                skinColors.Add(item.Value);
            }
        }

        // Runs every time the component wakes, before any avatar is built.
        ManagerBase<DataManager>.Instance.DeleteSavedUserData();
    }

    /// <summary>
    /// if default gender is required
    /// </summary>
    public void Reset(Gender gender)
    {
        randomType = AvatarRegisterRandomType.Outfit;

        appearence.Initialize();

        // Undefined falls back to Female, so CachePartsData only ever sees Female or Male.
        if (gender == Gender.Undefined)
            this.gender = Gender.Female;
        else
            this.gender = gender;

        PlayerCharacter pc = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        pc.isOutdoor = true;
        pc.useGravity = false;
        pc.ImmediatePartsLoading = true;
        // The field is passed here, so an undefined gender sets up the bones as Female too.
        pc.InitBones("human", this.gender);
        pc.InitAnimation("human_select");
        pc.ForceUpdatePhysics();

        // hairColors must be non-empty here. SelectRandomParts overwrites all of these straight
        // away.
        hairIndex = faceIndex = clothIndex = 0;
        hairColorRef = hairColors[0];

        // Order matters. The caches must point at the new gender before the random pick, and the
        // tab is built afterwards so its Selected markers show the random indices.
        CachePartsData();
        SelectRandomParts();
        ActivatePart(0);

        btnOKEnabler.enableButton = true;

        UpdateGenderButtons();

        // Restarts the 15-second idle timer that Update uses for the welcome animation.
        lastUpdated = Time.time;
    }

    void AddCloth(Dictionary<String, List<PartItem>> clothes, PartItem part)
    {
        // Keeps the name from the last underscore on, so "body_a_01" gives "_01". A name without
        // an underscore makes LastIndexOf return -1 and Substring throw.
        string key = part.itemRef.Name.Substring(part.itemRef.Name.LastIndexOf('_'));
        List<PartItem> list = null;
        if (!clothes.TryGetValue(key, out list))
        {
            list = new List<PartItem>();
            clothes.Add(key, list);
        }

        list.Add(part);
    }

    void CachePartsData()
    {
        // Lists are recreated on each call, so repeated Resets don't pile up duplicates.
        femaleParts.Clear();
        femaleParts.Add(Socket.Hair, new List<PartItem>());
        femaleParts.Add(Socket.Face, new List<PartItem>());
        femaleParts.Add(Socket.Body, new List<PartItem>());

        maleParts.Clear();
        maleParts.Add(Socket.Hair, new List<PartItem>());
        maleParts.Add(Socket.Face, new List<PartItem>());
        maleParts.Add(Socket.Body, new List<PartItem>());

        femaleClothes.Clear();
        maleClothes.Clear();

        foreach (KeyValuePair<int, AvatarMakeItem> item in BlueprintStorage.Instance.Tables.AvatarMakeItem.Records)
        {
            // The AvatarMakeItem key doubles as the Equipment ID; a null lookup is logged and
            // skipped.
            Equipment equipment = BlueprintStorage.Instance.Tables.Equipment[item.Key];
            if (equipment == null)
            {
                DCon.LogWarning("item not found: ItemRefID=" + item.Key);
                continue;
            }

            // Only Hair, Face and Body pass, which keeps the socket indexing below within the
            // three keys added above.
            switch (equipment.Socket)
            {
                case Socket.Hair:
                case Socket.Face:
                case Socket.Body:
                    break;

                default:
                    continue;
            }

            // A Both item goes into both genders' caches, as the same Equipment in two separate
            // PartItem copies.
            if (item.Value.Gender == Gender.Female || item.Value.Gender == Gender.Both)
            {
                PartItem part = new PartItem() { itemRef = equipment, sortKey = item.Value.SortKey };
                femaleParts[equipment.Socket].Add(part);

                if (equipment.Socket == Socket.Body)
                    AddCloth(femaleClothes, part);
            }

            if (item.Value.Gender == Gender.Male || item.Value.Gender == Gender.Both)
            {
                PartItem part = new PartItem() { itemRef = equipment, sortKey = item.Value.SortKey };
                maleParts[equipment.Socket].Add(part);

                if (equipment.Socket == Socket.Body)
                    AddCloth(maleClothes, part);
            }
        }

        // Anything other than Female uses the male lists.
        hairParts = gender == Gender.Female ? femaleParts[Socket.Hair] : maleParts[Socket.Hair];
        faceParts = gender == Gender.Female ? femaleParts[Socket.Face] : maleParts[Socket.Face];
        clothParts = gender == Gender.Female ? femaleClothes : maleClothes;
        // Keys are copied in dictionary enumeration order; ResetLayoutCloth and OnSelectCloth rely
        // on this same list for slot index to group.
        clothKeys = new List<string>(gender == Gender.Female ? femaleClothes.Keys : maleClothes.Keys);
    }

    void SelectRandomParts()
    {
        // Random.Range with ints excludes the upper bound, so each list must be non-empty or the
        // indexing throws.
        hairIndex = UnityEngine.Random.Range(0, hairParts.Count);
        // The color is picked before ApplyPart because ApplyPart reads hairColorRef, and likewise
        // skinColorRef for the face.
        hairColorRef = hairColors[UnityEngine.Random.Range(0, hairColors.Count)];
        ApplyPart(hairParts[hairIndex].itemRef);

        faceIndex = UnityEngine.Random.Range(0, faceParts.Count);
        skinColorRef = skinColors[UnityEngine.Random.Range(0, skinColors.Count)];
        ApplyPart(faceParts[faceIndex].itemRef);

        // Picks a random group, then a random item inside it. A group of 3 gives an item index of
        // 0 to 2, but clothIndex records only the group.
        clothIndex = UnityEngine.Random.Range(0, clothKeys.Count);
        int i = clothParts[clothKeys[clothIndex]].Count;
        ApplyPart(clothParts[clothKeys[clothIndex]][UnityEngine.Random.Range(0, i)].itemRef);

        // Stop and Clear before Play restart the effect from scratch, even if it is still running.
        randomPS.Stop();
        randomPS.Clear();
        randomPS.Play();

        PlayAnim();
    }

    /// <summary>
    /// Records the item, then updates the appearance data and the live character: hair goes through
    /// the hair-and-color call, while face and body re-apply the whole outfit with the current skin
    /// color.
    /// </summary>
    void ApplyPart(Equipment equipmentRef)
    {
        Socket Socket = equipmentRef.Socket;
        // Recorded even when there is no character, so registration still has the choice.
        equippedParts[Socket] = equipmentRef;

        PlayerCharacter pc = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        if (pc != null)
        {
            if (Socket == Socket.Hair)
            {
                appearence.SetEquipment(equipmentRef);
                appearence.SetHairColor(hairColorRef.ID);
                // The hair mesh and color change only if the appearance data allows the item;
                // equippedParts keeps it either way.
                if (appearence.CanEquippable(equipmentRef))
                {
                    CharacterHelper.ChangeHairAndHairColor(pc, equipmentRef.ID, hairColorRef.ColorR, hairColorRef.ColorG, hairColorRef.ColorB, hairColorRef.RimColor, hairColorRef.RimPower);
                }
            }
            else
            {
                appearence.SetEquipment(equipmentRef);
                // Skin color goes with every face or body change, so skinColorRef must already be
                // set. SelectRandomParts applies the face before the body for this.
                appearence.SetSkinColor(skinColorRef.ID);

                CharacterHelper.ApplyOutfit(appearence, pc);
            }
        }

        // Any change pushes the idle welcome animation back by another 15 seconds.
        lastUpdated = Time.time;
    }

    void PlayAnim()
    {
        PlayerCharacter pc = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        pc.ChangeState(new CharacterStateChangePart(), true);
        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Avatar-MakeOver", 0.7f, false);
    }

    float lastUpdated;

    void Update()
    {
        // After 15 seconds with no part change the welcome animation plays, and the timer is reset
        // so it repeats every 15 idle seconds.
        if (Time.time - lastUpdated > 15f)
        {
            lastUpdated = Time.time;
            PlayAnimWelcome();
        }

        // Forces the OK button on every frame.
        btnOKEnabler.enableButton = true;
    }

    void PlayAnimWelcome()
    {
        PlayerCharacter pc = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        pc.ChangeState(new CharacterStateWelcome(), false);
    }

    public void OnRandom()
    {
        // Randomizing marks the look as random again and rebuilds the open tab so its markers
        // follow the new indices.
        randomType = AvatarRegisterRandomType.Outfit;

        SelectRandomParts();
        ActivatePart(currentPartIndex);
    }

    public void OnClickGameStart(GameObject button)
    {
        AvatarOutfit outfit = new AvatarOutfit();
        // All three sockets must be in equippedParts, which SelectRandomParts ensures after Reset,
        // or the lookup throws.
        outfit.FaceRef = equippedParts[Socket.Face].ID;
        outfit.HairRef = equippedParts[Socket.Hair].ID;
        outfit.HairColorRef = hairColorRef.ID;
        outfit.SkinColorRef = skinColorRef.ID;
        outfit.BodyRef = equippedParts[Socket.Body].ID;
        // Accessories are always sent as 0.
        outfit.BodyAccRef = 0;
        outfit.HeadAccRef = 0;
        TWaitSprite uiWait = button.GetComponent<TWaitSprite>();
        uiWait.Play();
        ManagerBase<InputManager>.Instance.Disable2DInput();
        // Only whole hours of the local UTC offset are kept: +05:30 gives 5.
        short tzoffset = (short)DateTimeOffset.Now.Offset.Hours;
        // Input stays disabled and the wait sprite spins until this callback runs.
        NetworkHelper.SendAvatarRegister(GameManager.Account.UserID, gender, outfit, tzoffset, this.randomType, ManagerBase<NetworkManager>.Instance.GetAuthContext(), delegate()
        {
            uiWait.Stop();
            ManagerBase<InputManager>.Instance.Enable2DInput();
        });
    }
    public void OnClickMale()
    {
        // Switching gender is a full Reset: everything is re-randomized and tab 0 reopens.
        Reset(Gender.Male);
    }
    public void OnClickFemale()
    {
        Reset(Gender.Female);
    }

    void UpdateGenderButtons()
    {
        // Each gender button has a Checked and an Off child, shown opposite to each other.
        genderButtons.Find("Male/Checked").gameObject.SetActive(gender == Gender.Male);
        genderButtons.Find("Male/Off").gameObject.SetActive(gender != Gender.Male);
        genderButtons.Find("Female/Checked").gameObject.SetActive(gender == Gender.Female);
        genderButtons.Find("Female/Off").gameObject.SetActive(gender != Gender.Female);
    }

    void ResetLayoutHair()
    {
        // Hair, face and cloth share the item grid of the open tab; old slots are destroyed first.
        Transform slotBase = itemSlots.Find("Panel/Grids");
        NGUITools.DestroyChildren(slotBase);
        for (int i = 0; i < hairParts.Count; i++)
        {
            PartItem part = hairParts[i];
            GameObject go = NGUITools.AddChild(slotBase.gameObject, itemSlotPrefab);
            // Slots are named by two-digit index, such as "03". The select handlers parse this
            // back and compare names to move the Selected marker.
            go.name = i.ToString("D2");

            go.transform.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetHairTexture(part.itemRef.BundleNumber, part.itemRef.Name);
            go.transform.FindChild("Selected").gameObject.SetActive(hairIndex == i);

            UIEventTrigger trigger = go.transform.FindChild("BG").GetComponent<UIEventTrigger>();
            EventDelegate onClickDelegate = new EventDelegate(this, "OnSelectHair");
            // Binds the slot's own GameObject as the handler argument so the handler knows which
            // slot was clicked.
            onClickDelegate.parameters[0] = new EventDelegate.Parameter { obj = go, field = "gameObject" };
            EventDelegate.Set(trigger.onClick, onClickDelegate);
        }

        // Asks the grid to lay its new children out.
        slotBase.GetComponent<UIGrid>().repositionNow = true;
    }

    void ResetLayoutHairHue()
    {
        // A tab without a View/Color child has no color grid.
        if (colorSlots == null)
            return;

        Transform slotBase = colorSlots.Find("Panel/Grids");
        NGUITools.DestroyChildren(slotBase);
        for (int i = 0; i < hairColors.Count; i++)
        {
            HairColor hairColor = hairColors[i];
            GameObject go = NGUITools.AddChild(slotBase.gameObject, colorSlotPrefab);
            go.name = i.ToString("D2");

            go.GetComponent<UISprite>().color = hairColor.GUIColor.ToUnityRGB();
            // Color markers all start off, so the current color isn't shown as selected when the
            // grid is rebuilt.
            go.transform.Find("Selected").gameObject.SetActive(false);

            // Color slots take clicks on their root, while item slots use their BG child.
            UIEventTrigger trigger = go.GetComponent<UIEventTrigger>();
            EventDelegate onClickDelegate = new EventDelegate(this, "OnSelectHairHue");
            onClickDelegate.parameters[0] = new EventDelegate.Parameter { obj = go, field = "gameObject" };
            EventDelegate.Set(trigger.onClick, onClickDelegate);
        }

        slotBase.GetComponent<UIGrid>().repositionNow = true;
    }

    void ResetLayoutFace()
    {
        Transform slotBase = itemSlots.Find("Panel/Grids");
        NGUITools.DestroyChildren(slotBase);
        for (int i = 0; i < faceParts.Count; i++)
        {
            PartItem part = faceParts[i];
            GameObject go = NGUITools.AddChild(slotBase.gameObject, itemSlotPrefab);
            go.name = i.ToString("D2");

            go.transform.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetFaceTexture(part.itemRef.BundleNumber, part.itemRef.Name);
            go.transform.FindChild("Selected").gameObject.SetActive(faceIndex == i);

            UIEventTrigger trigger = go.transform.FindChild("BG").GetComponent<UIEventTrigger>();
            EventDelegate onClickDelegate = new EventDelegate(this, "OnSelectFace");
            onClickDelegate.parameters[0] = new EventDelegate.Parameter { obj = go, field = "gameObject" };
            EventDelegate.Set(trigger.onClick, onClickDelegate);
        }

        slotBase.GetComponent<UIGrid>().repositionNow = true;
    }
    void ResetLayoutSkinColor()
    {
        if (colorSlots == null)
            return;

        Transform slotBase = colorSlots.Find("Panel/Grids");
        NGUITools.DestroyChildren(slotBase);
        for (int i = 0; i < skinColors.Count; i++)
        {
            SkinColor skinColor = skinColors[i];
            GameObject go = NGUITools.AddChild(slotBase.gameObject, colorSlotPrefab);
            go.name = i.ToString("D2");

            go.GetComponent<UISprite>().color = skinColor.GUIColor.ToUnityRGB();
            go.transform.Find("Selected").gameObject.SetActive(false);

            UIEventTrigger trigger = go.GetComponent<UIEventTrigger>();
            EventDelegate onClickDelegate = new EventDelegate(this, "OnSelectSkinColor");
            onClickDelegate.parameters[0] = new EventDelegate.Parameter { obj = go, field = "gameObject" };
            EventDelegate.Set(trigger.onClick, onClickDelegate);
        }

        slotBase.GetComponent<UIGrid>().repositionNow = true;
    }

    void ResetLayoutCloth()
    {
        Transform slotBase = itemSlots.Find("Panel/Grids");
        NGUITools.DestroyChildren(slotBase);
        // clothParts and clothKeys have the same count; each slot shows the icon of its group's
        // first item.
        for (int i = 0; i < clothParts.Count; i++)
        {
            List<PartItem> part = clothParts[clothKeys[i]];
            GameObject go = NGUITools.AddChild(slotBase.gameObject, itemSlotPrefab);
            go.name = i.ToString("D2");

            go.transform.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetEquipmentIconTextureByName(part[0].itemRef.BundleNumber, part[0].itemRef.Name);
            go.transform.FindChild("Selected").gameObject.SetActive(clothIndex == i);

            UIEventTrigger trigger = go.transform.FindChild("BG").GetComponent<UIEventTrigger>();
            EventDelegate onClickDelegate = new EventDelegate(this, "OnSelectCloth");
            onClickDelegate.parameters[0] = new EventDelegate.Parameter { obj = go, field = "gameObject" };
            EventDelegate.Set(trigger.onClick, onClickDelegate);
        }

        slotBase.GetComponent<UIGrid>().repositionNow = true;
    }

    public void OnSelectHair(GameObject selected)
    {
        // Clicking the slot that is already selected changes nothing visible, but it still marks
        // the look as chosen by hand.
        int index = int.Parse(selected.name);
        if (index != hairIndex)
        {
            hairIndex = index;
            ApplyPart(hairParts[hairIndex].itemRef);
            PlayAnim();

            foreach (Transform t in itemSlots.Find("Panel/Grids"))
            {
                Transform go = t.transform.Find("Selected");
                go.gameObject.SetActive(selected.name == t.name);
            }
        }

        randomType = AvatarRegisterRandomType.None;
    }

    public void OnSelectHairHue(GameObject selected)
    {
        int index = int.Parse(selected.name);
        // Compares color references rather than indices.
        if (hairColorRef != hairColors[index])
        {
            hairColorRef = hairColors[index];
            // Re-applies the current hair so the new color shows.
            ApplyPart(hairParts[hairIndex].itemRef);
            PlayAnim();

            if (colorSlots != null)
            {
                foreach (Transform t in colorSlots.Find("Panel/Grids"))
                {
                    Transform go = t.transform.Find("Selected");
                    go.gameObject.SetActive(selected.name == t.name);
                }
            }
        }

        randomType = AvatarRegisterRandomType.None;
    }

    public void OnSelectFace(GameObject selected)
    {
        int index = int.Parse(selected.name);
        if (index != faceIndex)
        {
            faceIndex = index;
            ApplyPart(faceParts[faceIndex].itemRef);
            PlayAnim();

            foreach (Transform t in itemSlots.Find("Panel/Grids"))
            {
                Transform go = t.transform.Find("Selected");
                go.gameObject.SetActive(selected.name == t.name);
            }
        }

        randomType = AvatarRegisterRandomType.None;
    }
    public void OnSelectSkinColor(GameObject selected)
    {
        int index = int.Parse(selected.name);
        if (skinColorRef != skinColors[index])
        {
            skinColorRef = skinColors[index];
            // Skin color takes effect by re-applying the current face, which re-applies the whole
            // outfit.
            ApplyPart(faceParts[faceIndex].itemRef);
            PlayAnim();

            if (colorSlots != null)
            {
                foreach (Transform t in colorSlots.Find("Panel/Grids"))
                {
                    Transform go = t.transform.Find("Selected");
                    go.gameObject.SetActive(selected.name == t.name);
                }
            }
        }

        randomType = AvatarRegisterRandomType.None;
    }

    public void OnSelectCloth(GameObject selected)
    {
        int index = int.Parse(selected.name);
        if (index != clothIndex)
        {
            clothIndex = index;
            // Picking a group by hand always equips its first item, whatever item randomization
            // chose inside it.
            ApplyPart(clothParts[clothKeys[clothIndex]][0].itemRef);
            PlayAnim();

            foreach (Transform t in itemSlots.Find("Panel/Grids"))
            {
                Transform go = t.transform.Find("Selected");
                go.gameObject.SetActive(selected.name == t.name);
            }
        }

        randomType = AvatarRegisterRandomType.None;
    }

    public void OnClickPart(GameObject tab)
    {
        // The tab's name is its index, and ActivatePart finds it under table by the same string.
        int index = int.Parse(tab.name);
        if (currentPartIndex != index)
        {
            DeactivatePart(currentPartIndex);
            ActivatePart(index);
        }
    }

    /// <summary>
    /// Local y offsets of a tab frame's top and bottom edges when collapsed or expanded.
    /// </summary>
    const int topShrinked = 24;
    const int topExpanded = 140;
    const int bottomShrinked = -20;
    const int bottomExpanded = -140;

    void DeactivatePart(int tabIndex)
    {
        Transform tab = table.transform.Find(tabIndex.ToString());
        tab.FindChild("View").gameObject.SetActive(false);
        tab.Find("Frame/Top").localPosition = new Vector3(0, topShrinked, 0);
        tab.Find("Frame/Bottom").localPosition = new Vector3(0, bottomShrinked, 0);
    }
    void ActivatePart(int tabIndex)
    {
        // Collapses the previous tab itself, so callers don't have to; on a re-activation it
        // collapses the same tab, which is then expanded again.
        DeactivatePart(currentPartIndex);

        Transform tab = table.transform.Find(tabIndex.ToString());
        tab.FindChild("View").gameObject.SetActive(true);
        tab.Find("Frame/Top").localPosition = new Vector3(0, topExpanded, 0);
        tab.Find("Frame/Bottom").localPosition = new Vector3(0, bottomExpanded, 0);
        currentPartIndex = tabIndex;

        itemSlots = tab.Find("View/Item");
        colorSlots = tab.Find("View/Color");
        // Scroll restriction is off while slots are rebuilt and back on afterwards.
        itemSlots.Find("Panel").GetComponent<UIScrollView>().restrictWithinPanel = false;
        if (colorSlots != null)
            colorSlots.Find("Panel").GetComponent<UIScrollView>().restrictWithinPanel = false;

        // Maps each tab to its grids: face and skin color share tab 1, and cloth has no color
        // grid.
        switch (currentPartIndex)
        {
            case 0: ResetLayoutHair(); ResetLayoutHairHue(); break;
            case 1: ResetLayoutFace(); ResetLayoutSkinColor(); break;
            case 2: ResetLayoutCloth(); break;
        }

        itemSlots.Find("Panel").GetComponent<UIScrollView>().restrictWithinPanel = true;
        if (colorSlots != null)
            colorSlots.Find("Panel").GetComponent<UIScrollView>().restrictWithinPanel = true;

        // Re-lays the table, since the expanded tab changed size.
        table.Reposition();
    }

    public void OnClickConnect()
    {
        // The as cast yields null if the widget shown isn't an AccountWidget.
        AccountWidget uiAccount = ManagerBase<WidgetManager>.Instance.ShowWidget("Account Widget") as AccountWidget;
        uiAccount.state = global::AccountWidget.AccountWidgetState.Connect;
    }
}
