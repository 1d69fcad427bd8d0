/*
 * Runs a slide-out popup where the player's avatar can change hairstyle, hair hue and brightness,
 * face, and skin color, previewing each choice on the character and totaling the heart and crystal
 * cost. Start snapshots the avatar's appearance and builds the selectable lists from the blueprint
 * tables, and OnUpdateView rebuilds the hair tab's layout. Each selection handler sets a current
 * index, moves the highlight, reapplies the part to the character and recomputes the price and the
 * submit button state. Grid slots are named with two-digit indices, which the handlers parse back
 * into list indices. Submit sends outfit packets only when they are affordable, and Close restores
 * the snapshot.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using QuavaRix.Blueprint;


public class BeautyShopWidget : PopupBaseSlideH
{
    public GameObject itemSlotPrefab;
    public GameObject colorSlotPrefab;
    public UITable uiTable;
    public TButtonEnabler button;

    /// <summary>
    /// Index of the open tab, which is also the child name under uiTable: "0" holds the hair views
    /// and "1" the face views.
    /// </summary>
    private int currentPartIndex;

    /// <summary>
    /// Hair equipment the avatar may pick, in table iteration order; a slot named "03" stands for
    /// hairs[3].
    /// </summary>
    private List<Equipment> hairs = new List<Equipment>();
    /// <summary>
    /// Only the records flagged PureHue, one slot each in the hue grid, sorted by descending
    /// HueSortKey.
    /// </summary>
    private List<HairColor> hues = new List<HairColor>();
    /// <summary>
    /// Every hair color grouped by HueGroup, each list sorted by descending SortKey;
    /// currentBrightnessIndex indexes the list for the current hue's group.
    /// </summary>
    private Dictionary<int, List<HairColor>> hairColorPresets = new Dictionary<int, List<HairColor>>();

    private List<Equipment> faces = new List<Equipment>();
    /// <summary>
    /// Skin colors flagged for the shop, in table iteration order.
    /// </summary>
    private List<SkinColor> faceColorPresets = new List<SkinColor>();

    /// <summary>
    /// Indices matching the avatar's look when the popup opened; UpdatePrice compares them with the
    /// current indices to decide what is charged and whether submit is enabled.
    /// </summary>
    private int resetHairIndex;
    private int resetHueIndex;
    private int resetBrightnessIndex;

    private int currentHairIndex;
    private int currentHueIndex;
    private int currentBrightnessIndex;
    /// <summary>
    /// Set to -1 to force the next UpdateHairColor call to rebuild the brightness grid, since no
    /// real index equals -1.
    /// </summary>
    private int prevHueIndex = -1;
    private int prevBrightnessIndex = -1;

    private int resetFaceIndex;
    private int resetFaceColorIndex;

    private int currentFaceIndex;
    private int currentFaceColorIndex;
    private int prevFaceColorIndex = -1;

    /// <summary>
    /// avatarData is the live avatar that the previews change; originalAppearence is a separate
    /// copy used to restore on close and to decide which packets SendPacket needs.
    /// </summary>
    private MyAvatarData avatarData;
    private AvatarAppearenceData originalAppearence;

    /// <summary>
    /// Totals written by UpdatePrice and checked again in OnClickSubmit.
    /// </summary>
    private int heart;
    private int crystal;

    /// <summary>
    /// Local y positions of a tab frame's top and bottom edges when it is collapsed and when it is
    /// expanded.
    /// </summary>
    const int topShrinked = 24;
    const int topExpanded = 185;
    const int bottomShrinked = -20;
    const int bottomExpanded = -185;

    /// <summary>
    /// Set only by ChangeHairPart when it unequips a head accessory, and nothing shown clears it,
    /// so SendPacket then also sends the removal.
    /// </summary>
    private bool removeHeadAcc = false;

    /// <summary>
    /// Slot background sprite names: the first is for items already bought, the second for items
    /// not owned.
    /// </summary>
    const string haveItemBG = "StitchBoxGreen";
    const string noItemBG = "StitchBoxBrown";

    /// <summary>
    /// UpdateDataSource has to fill the lists before any layout method runs, because those methods
    /// index hairs, hues and the presets directly.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        SetupViewTransform(transform.Find("Child"));

        UpdateDataSource();
    }

    protected override void OnUpdateView()
    {
        ResetLayout();
    }

    /// <summary>
    /// Captures the avatar and snapshots its appearance, then filters the equipment and color
    /// tables into the lists, and finally computes the reset indices and copies them into the
    /// current indices.
    /// </summary>
    private void UpdateDataSource()
    {
        avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
        originalAppearence = new AvatarAppearenceData();
        originalAppearence.CopyFrom(avatarData.Appearence);

        hairs.Clear();
        faces.Clear();

        foreach (var pair in BlueprintStorage.Instance.Tables.Equipment.Records)
        {
            // Keeps only items offered in at least one of the two shops whose level and gender
            // limits the avatar meets.
            if (pair.Value.BeautyShop == 0 && pair.Value.MagicShop == 0)
                continue;
            if (avatarData.Level < pair.Value.LevLimit)
                continue;
            if (pair.Value.Gender != Gender.Both && avatarData.Appearence.Gender != pair.Value.Gender)
                continue;

            if (pair.Value.Socket == Socket.Hair)
            {
                hairs.Add(pair.Value);
            }
            else if (pair.Value.Socket == Socket.Face)
            {
                faces.Add(pair.Value);
            }
        }

        hues.Clear();
        hairColorPresets.Clear();
        foreach (var pair in BlueprintStorage.Instance.Tables.HairColor.Records)
        {
            var hairColorRef = pair.Value;
            var hueGroup = hairColorRef.HueGroup;
            List<HairColor> colorGroup;
            // The first record of a hue group creates that group's list, so every HueGroup seen
            // gets exactly one list.
            if (!hairColorPresets.TryGetValue(hueGroup, out colorGroup))
            {
                colorGroup = new List<HairColor>();
                hairColorPresets.Add(hueGroup, colorGroup);
            }

            colorGroup.Add(hairColorRef);

            if (hairColorRef.PureHue)
            {
                hues.Add(hairColorRef);
            }
        }
        // The comparison returns obj2 minus obj1, so higher keys come first. For keys 3 and 7 with
        // obj1 = 3, it returns 4, which places 3 after 7.
        hues.Sort((obj1, obj2) => { return obj2.HueSortKey - obj1.HueSortKey; });
        foreach (var colorPair in hairColorPresets)
        {
            colorPair.Value.Sort((obj1, obj2) => { return obj2.SortKey - obj1.SortKey; });
        }

        // FindIndex returns -1 when the equipped hair is not in the list, and Mathf.Max turns that
        // into 0, so the first hair becomes the reset choice. This needs hairs to be non-empty for
        // later indexing.
        resetHairIndex = Mathf.Max(hairs.FindIndex(obj => obj.ID == avatarData.Appearence.Outfit[Socket.Hair].ID), 0);

        var currentHairColorRef = BlueprintStorage.Instance.Tables.HairColor[avatarData.Appearence.HairColorRefID];
        // The hue is matched by group rather than by ID, because the equipped color may be a
        // non-pure shade whose group still has a pure-hue slot.
        resetHueIndex = Mathf.Max(hues.FindIndex(obj => obj.HueGroup == currentHairColorRef.HueGroup), 0);
        // The exact color's position inside its group's sorted list; it falls back to 0 if the
        // color is not found there.
        resetBrightnessIndex = Mathf.Max(hairColorPresets[hues[resetHueIndex].HueGroup].FindIndex(obj => obj.ID == currentHairColorRef.ID), 0);

        faceColorPresets.Clear();
        foreach (var pair in BlueprintStorage.Instance.Tables.SkinColor.Records)
        {
            if (pair.Value.Shop)
            {
                faceColorPresets.Add(pair.Value);
            }
        }

        resetFaceIndex = Mathf.Max(faces.FindIndex(obj => obj.ID == avatarData.Appearence.Outfit[Socket.Face].ID), 0);
        resetFaceColorIndex = Mathf.Max(faceColorPresets.FindIndex(obj => obj.ID == avatarData.Appearence.SkinColorRefID), 0);

        currentHairIndex = resetHairIndex;
        currentHueIndex = resetHueIndex;
        currentBrightnessIndex = resetBrightnessIndex;

        currentFaceIndex = resetFaceIndex;
        currentFaceColorIndex = resetFaceColorIndex;
    }

    /// <summary>
    /// Returns the position of the hue's own pure record inside its group. For a group sorted as
    /// [A, B(pure), C], picking that hue sets the brightness to 1.
    /// </summary>
    private int GetInitialHairBrightness(int hueIndex)
    {
        var hairColorRef = hues[hueIndex];

        return Mathf.Max(hairColorPresets[hairColorRef.HueGroup].FindIndex(obj => obj.ID == hairColorRef.ID), 0);
    }

    /// <summary>
    /// Opens the hair tab, which builds its grids, and then clears the prev indices so both Update
    /// methods refresh their highlights before the price is recomputed.
    /// </summary>
    private void ResetLayout()
    {
        ActivatePart(0);

        prevHueIndex = -1;
        prevBrightnessIndex = -1;
        UpdateHairColor();

        prevFaceColorIndex = -1;
        UpdateFaceColor();

        UpdatePrice();
    }

    /// <summary>
    /// Reuses existing slot children by their "D2" name (for example, i = 7 becomes "07") and
    /// creates missing ones from the prefab, so rebuilding never duplicates slots.
    /// </summary>
    private void ResetLayoutHair()
    {
        var grids = uiTable.transform.Find("0/View/Item/Panel/Grids");
        for (int i = 0; i < hairs.Count; ++i)
        {
            var hairSocket = hairs[i];

            var slot = grids.FindChild(i.ToString("D2"));
            if (slot == null)
            {
                slot = NGUITools.AddChild(grids.gameObject, itemSlotPrefab).transform;
            }
            slot.name = i.ToString("D2");

            var icon = slot.FindChild("Icon").GetComponent<UITexture>();
            icon.mainTexture = ResourceHelper.GetHairTexture(hairSocket.BundleNumber, hairSocket.Name);

            var selected = slot.FindChild("Selected");
            selected.gameObject.SetActive(currentHairIndex == i);

            var bg = slot.FindChild("BG");
            // The background shows whether this hair is already in the bought list.
            bg.GetComponent<UISprite>().spriteName = ManagerBase<DataManager>.Instance.GetMyAvatar().OutfitBeautyBoughtList.Contains(hairSocket.ID)
                ? haveItemBG
                : noItemBG;
            UIEventTrigger trigger = bg.GetComponent<UIEventTrigger>();
            // Binds the handler by method name with the slot's GameObject as its argument, so
            // OnSelectHair can read the index from the slot name. EventDelegate.Set replaces
            // earlier delegates, so reused slots do not stack handlers.
            EventDelegate eventDelegate = new EventDelegate(this, "OnSelectHair");
            eventDelegate.parameters[0] = new EventDelegate.Parameter { obj = slot.gameObject, field = "gameObject" };
            EventDelegate.Set(trigger.onClick, eventDelegate);
        }
        // Asks the grid to lay out its children again after slots were added or renamed.
        grids.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Builds one swatch per pure hue. All hue highlights start hidden, and no method shown turns
    /// them on.
    /// </summary>
    private void ResetLayoutHairHue()
    {
        var grids = uiTable.transform.Find("0/View/Color/Panel/Grids");
        for (int i = 0; i < hues.Count; ++i)
        {
            var hairColorRef = hues[i];

            var color = grids.FindChild(i.ToString("D2"));
            if (color == null)
            {
                color = NGUITools.AddChild(grids.gameObject, colorSlotPrefab).transform;
            }
            color.name = i.ToString("D2");

            var colorSlot = color.GetComponent<UISprite>();
            colorSlot.color = hairColorRef.GUIColor.ToUnityRGB();

            var selected = color.Find("Selected");
            selected.gameObject.SetActive(false);

            UIEventTrigger trigger = color.GetComponent<UIEventTrigger>();
            EventDelegate eventDelegate = new EventDelegate(this, "OnSelectHairHue");
            eventDelegate.parameters[0] = new EventDelegate.Parameter { obj = color.gameObject, field = "gameObject" };
            EventDelegate.Set(trigger.onClick, eventDelegate);
        }
        grids.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Builds the brightness swatches for the current hue's group. Groups differ in size, so slots
    /// left over from a larger group are hidden afterwards.
    /// </summary>
    private void ResetLayoutHairBrightness()
    {
        var grids = uiTable.transform.Find("0/View/Bright/Panel/Grids");
        var currentHairColorPreset = hairColorPresets[hues[currentHueIndex].HueGroup];
        for (int i = 0; i < currentHairColorPreset.Count; ++i)
        {
            var hairColorRef = currentHairColorPreset[i];

            var color = grids.FindChild(i.ToString("D2"));
            if (color == null)
            {
                color = NGUITools.AddChild(grids.gameObject, colorSlotPrefab).transform;
            }
            color.name = i.ToString("D2");

            var colorSlot = color.GetComponent<UISprite>();
            colorSlot.color = hairColorRef.GUIColor.ToUnityRGB();

            var selected = color.transform.Find("Selected");
            selected.gameObject.SetActive(currentBrightnessIndex == i);
            // Reactivated because a previous rebuild for a smaller group may have hidden this
            // slot.
            color.gameObject.SetActive(true);

            UIEventTrigger trigger = color.GetComponent<UIEventTrigger>();
            EventDelegate eventDelegate = new EventDelegate(this, "OnSelectHairBrightness");
            eventDelegate.parameters[0] = new EventDelegate.Parameter { obj = color.gameObject, field = "gameObject" };
            EventDelegate.Set(trigger.onClick, eventDelegate);
        }
        foreach (Transform child in grids)
        {
            // Hides every child whose numeric name is past the end of this group. For example,
            // with a group of 3, slots "03" and above are hidden. This relies on all children
            // having numeric names.
            if (int.Parse(child.name) >= currentHairColorPreset.Count)
            {
                child.gameObject.SetActive(false);
            }
        }
        grids.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// A hue change rebuilds the whole brightness grid, while a brightness-only change just moves
    /// the highlight; the prev values are then updated so repeated calls do nothing.
    /// </summary>
    private void UpdateHairColor()
    {
        if (prevHueIndex != currentHueIndex)
        {
            ResetLayoutHairBrightness();
        }
        else if (prevBrightnessIndex != currentBrightnessIndex)
        {
            var index = currentBrightnessIndex.ToString("D2");
            foreach (Transform color in uiTable.transform.Find("0/View/Bright/Panel/Grids"))
            {
                var selected = color.transform.Find("Selected");
                selected.gameObject.SetActive(index == color.name);
            }
        }

        prevHueIndex = currentHueIndex;
        prevBrightnessIndex = currentBrightnessIndex;
    }

    /// <summary>
    /// Builds the face tab's item grid the same way as the hair grid, with OnSelectFace as the
    /// click handler.
    /// </summary>
    private void ResetLayoutFace()
    {
        var grids = uiTable.transform.Find("1/View/Item/Panel/Grids");
        for (int i = 0; i < faces.Count; ++i)
        {
            var faceSocket = faces[i];

            var slot = grids.FindChild(i.ToString("D2"));
            if (slot == null)
            {
                slot = NGUITools.AddChild(grids.gameObject, itemSlotPrefab).transform;
            }
            slot.name = i.ToString("D2");

            var icon = slot.FindChild("Icon").GetComponent<UITexture>();
            icon.mainTexture = ResourceHelper.GetFaceTexture(faceSocket.BundleNumber, faceSocket.Name);

            var selected = slot.FindChild("Selected");
            selected.gameObject.SetActive(currentFaceIndex == i);

            var bg = slot.FindChild("BG");
            bg.GetComponent<UISprite>().spriteName = ManagerBase<DataManager>.Instance.GetMyAvatar().OutfitBeautyBoughtList.Contains(faceSocket.ID)
                ? haveItemBG
                : noItemBG;
            UIEventTrigger trigger = bg.GetComponent<UIEventTrigger>();
            EventDelegate eventDelegate = new EventDelegate(this, "OnSelectFace");
            eventDelegate.parameters[0] = new EventDelegate.Parameter { obj = slot.gameObject, field = "gameObject" };
            EventDelegate.Set(trigger.onClick, eventDelegate);
        }
        grids.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Builds the skin color swatches and highlights the current one; OnSelectFaceColor receives
    /// the clicked swatch.
    /// </summary>
    private void ResetLayoutFaceColor()
    {
        var grids = uiTable.transform.Find("1/View/Color/Panel/Grids");
        for (int i = 0; i < faceColorPresets.Count; ++i)
        {
            var faceColorRef = faceColorPresets[i];

            var color = grids.FindChild(i.ToString("D2"));
            if (color == null)
            {
                color = NGUITools.AddChild(grids.gameObject, colorSlotPrefab).transform;
            }
            color.name = i.ToString("D2");

            var colorSlot = color.GetComponent<UISprite>();
            colorSlot.color = faceColorRef.GUIColor.ToUnityRGB();

            var selected = color.Find("Selected");
            selected.gameObject.SetActive(currentFaceColorIndex == i);

            UIEventTrigger trigger = color.GetComponent<UIEventTrigger>();
            EventDelegate eventDelegate = new EventDelegate(this, "OnSelectFaceColor");
            eventDelegate.parameters[0] = new EventDelegate.Parameter { obj = color.gameObject, field = "gameObject" };
            EventDelegate.Set(trigger.onClick, eventDelegate);
        }
        grids.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Moves the skin color highlight by comparing the slot names with the "D2" form of the current
    /// index.
    /// </summary>
    private void UpdateFaceColor()
    {
        if (prevFaceColorIndex != currentFaceColorIndex)
        {
            var index = currentFaceColorIndex.ToString("D2");
            foreach (Transform color in uiTable.transform.Find("1/View/Color/Panel/Grids"))
            {
                var selected = color.transform.Find("Selected");
                selected.gameObject.SetActive(index == color.name);
            }
        }

        prevFaceColorIndex = currentFaceColorIndex;
    }

    /// <summary>
    /// Items cost their display price only if they differ from the opening choice and are not
    /// already bought, while colors cost whenever they differ, whatever is owned. For example, a
    /// new unowned hair with heart 50 plus a changed shade with heart 10 gives heart = 60.
    /// </summary>
    private void UpdatePrice()
    {
        this.heart = 0;
        this.crystal = 0;

        if (resetHairIndex != currentHairIndex)
        {
            if (!ManagerBase<DataManager>.Instance.GetMyAvatar().OutfitBeautyBoughtList.Contains(hairs[currentHairIndex].ID))
            {
                this.heart += hairs[currentHairIndex].DisplayShopHeart;
                this.crystal += hairs[currentHairIndex].DisplayShopCrystal;
            }
        }

        // Hair color counts as changed if either the hue or the brightness index moved, even when
        // the pair maps back to an equivalent shade.
        if (resetHueIndex != currentHueIndex || resetBrightnessIndex != currentBrightnessIndex)
        {
            var hairColorRef = hairColorPresets[hues[currentHueIndex].HueGroup][currentBrightnessIndex];
            this.heart += hairColorRef.PriceHeart;
            this.crystal += hairColorRef.PriceCrystal;
        }

        if (resetFaceIndex != currentFaceIndex)
        {
            if (!ManagerBase<DataManager>.Instance.GetMyAvatar().OutfitBeautyBoughtList.Contains(faces[currentFaceIndex].ID))
            {
                this.heart += faces[currentFaceIndex].DisplayShopHeart;
                this.crystal += faces[currentFaceIndex].DisplayShopCrystal;
            }
        }

        if (resetFaceColorIndex != currentFaceColorIndex)
        {
            var skinColorRef = faceColorPresets[currentFaceColorIndex];
            this.heart += skinColorRef.PriceHeart;
            this.crystal += skinColorRef.PriceCrystal;
        }

        var priceTransform = viewTransform.Find("Price");
        var crystalPriceTransform = priceTransform.Find("Crystal");
        var heartPriceTransform = priceTransform.Find("Heart");

        // Each label turns red when the avatar's balance is below that total.
        crystalPriceTransform.gameObject.SetActive(true);
        crystalPriceTransform.Find("Label").GetComponent<UILabel>().text = crystal.ToNumberString();
        crystalPriceTransform.Find("Label").GetComponent<UILabel>().color = this.avatarData.Money.Crystal >= crystal ? Color.white : Color.red;

        heartPriceTransform.gameObject.SetActive(true);
        heartPriceTransform.Find("Label").GetComponent<UILabel>().text = heart.ToNumberString();
        heartPriceTransform.Find("Label").GetComponent<UILabel>().color = this.avatarData.Money.Heart >= heart ? Color.white : Color.red;

        // Submit is enabled only when both totals are affordable and at least one index differs
        // from its reset value.
        button.enableButton =
            avatarData.Money.Heart >= heart
            && avatarData.Money.Crystal >= crystal
            && (currentHairIndex != resetHairIndex
                 || currentHueIndex != resetHueIndex
                 || currentBrightnessIndex != resetBrightnessIndex
                 || currentFaceIndex != resetFaceIndex
                 || currentFaceColorIndex != resetFaceColorIndex
            );

        // The crystal label was just activated, so this effectively enables double-click only when
        // some crystals are charged; otherwise the button is forced out of that state.
        GOHelper.GetComponent<TDoubleClickButton>(button.gameObject).enabled =
            crystalPriceTransform.gameObject.activeSelf && crystal != 0;

        if (!GOHelper.GetComponent<TDoubleClickButton>(button.gameObject).enabled)
        {
            TDoubleClickButton.ForceDisable(button.gameObject);
        }
    }

    /// <summary>
    /// Clicks are ignored while the popup is not expanded. The slot name, such as "05", gives the
    /// new hair index.
    /// </summary>
    public void OnSelectHair(GameObject selected)
    {
        if (!IsExpanded())
            return;

        var index = int.Parse(selected.name);
        if (index != currentHairIndex)
        {
            currentHairIndex = index;
            UpdateHairColor();

            ChangeHairPart();
            UpdatePrice();

            // Moves the hair highlight to the slot whose name matches the clicked one.
            foreach (Transform transform in uiTable.transform.Find("0/View/Item/Panel/Grids"))
            {
                var selectedControl = transform.Find("Selected");
                selectedControl.gameObject.SetActive(selected.name == transform.name);
            }
        }
    }

    /// <summary>
    /// A new hue resets the brightness to that hue's own shade. UpdateHairColor then sees the hue
    /// change and rebuilds the brightness grid for the new group.
    /// </summary>
    public void OnSelectHairHue(GameObject selected)
    {
        if (!IsExpanded())
            return;

        var index = int.Parse(selected.name);
        if (index != currentHueIndex)
        {
            currentHueIndex = index;
            currentBrightnessIndex = GetInitialHairBrightness(currentHueIndex);

            UpdateHairColor();

            ChangeHairPart();
            UpdatePrice();
        }
    }

    /// <summary>
    /// Only the shade within the current hue group changes; the highlight moves and the hair is
    /// re-tinted.
    /// </summary>
    public void OnSelectHairBrightness(GameObject selected)
    {
        if (!IsExpanded())
            return;

        var index = int.Parse(selected.name);
        if (index != currentBrightnessIndex)
        {
            currentBrightnessIndex = index;

            UpdateHairColor();

            ChangeHairPart();
            UpdatePrice();
        }
    }

    /// <summary>
    /// Stores the face index, reapplies the face with the current skin color, reprices, and moves
    /// the face highlight.
    /// </summary>
    public void OnSelectFace(GameObject selected)
    {
        if (!IsExpanded())
            return;

        var index = int.Parse(selected.name);
        if (index != currentFaceIndex)
        {
            currentFaceIndex = index;

            UpdateFaceColor();

            ChangeFacePart();
            UpdatePrice();

            foreach (Transform transform in uiTable.transform.Find("1/View/Item/Panel/Grids"))
            {
                var selectedControl = transform.Find("Selected");
                selectedControl.gameObject.SetActive(selected.name == transform.name);
            }
        }
    }

    /// <summary>
    /// A skin color change is reapplied through ChangeFacePart, which tints both the face and the
    /// body.
    /// </summary>
    public void OnSelectFaceColor(GameObject selected)
    {
        if (!IsExpanded())
            return;

        var index = int.Parse(selected.name);
        if (index != currentFaceColorIndex)
        {
            currentFaceColorIndex = index;

            UpdateFaceColor();

            ChangeFacePart();
            UpdatePrice();
        }
    }

    /// <summary>
    /// Resolves the chosen shade and previews the hair on the character. A visible head accessory
    /// whose ClearParts include Head_Accessory is unequipped locally first and remembered for
    /// SendPacket.
    /// </summary>
    private void ChangeHairPart()
    {
        var hairColorRef = hairColorPresets[hues[currentHueIndex].HueGroup][currentBrightnessIndex];

        var currentHeadacc = avatarData.Appearence.GetVisibleEquippment(Socket.HeadAcc);
        if (currentHeadacc != null
            && (currentHeadacc.ClearParts & ClearPart.Head_Accessory) == ClearPart.Head_Accessory)
        {
            removeHeadAcc = true;
            CharacterHelper.UnequipItem(avatarData, currentHeadacc.ID, false);
        }

        // The hair is applied only when the appearance reports it as equippable; otherwise the
        // preview keeps the previous hair.
        if (avatarData.Appearence.CanEquippable(hairs[currentHairIndex]))
        {
            CharacterHelper.ChangeHairAndHairColor(avatarData.Character, hairs[currentHairIndex].ID, hairColorRef.ColorR, hairColorRef.ColorG, hairColorRef.ColorB, hairColorRef.RimColor, hairColorRef.RimPower);
        }
    }

    /// <summary>
    /// Applies the face and reapplies the currently equipped body outfit with the same skin color,
    /// so the face and body tints match.
    /// </summary>
    private void ChangeFacePart()
    {
        var skinColorRef = faceColorPresets[currentFaceColorIndex];
        CharacterHelper.ChangeOutfit(avatarData.Character, faces[currentFaceIndex].ID, skinColorRef.BaseColor.ToUnityRGB(), skinColorRef.RimColor.ToUnityRGB(), skinColorRef.RimPower);

        CharacterHelper.ChangeOutfit(avatarData.Character, avatarData.Appearence.Outfit[Socket.Body].ID, skinColorRef.BaseColor.ToUnityRGB(), skinColorRef.RimColor.ToUnityRGB(), skinColorRef.RimPower);
    }

    /// <summary>
    /// Re-checks the balance against the last computed totals. The popup returns to the basic UI
    /// state whether or not anything was sent.
    /// </summary>
    public void OnClickSubmit()
    {
        if (!IsExpanded())
            return;

        if (avatarData.Money.Heart >= heart
            && avatarData.Money.Crystal >= crystal)
        {
            SendPacket();
        }
        
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    /// <summary>
    /// Sends the head accessory removal first if one was unequipped, and sends the replace packet
    /// only when the hair, hair color, face or skin color differs from the snapshot. The sound
    /// plays in either case.
    /// </summary>
    private void SendPacket()
    {
        if (removeHeadAcc)
        {
            NetworkHelper.SendOutfitRemove(Socket.HeadAcc);
        }

        var hairColor = hairColorPresets[hues[currentHueIndex].HueGroup][currentBrightnessIndex].ID;
        var color = faceColorPresets[currentFaceColorIndex].ID;

        if (originalAppearence.Outfit[Socket.Hair].ID != hairs[currentHairIndex].ID
                || originalAppearence.HairColorRefID != hairColor
                || originalAppearence.Outfit[Socket.Face].ID != faces[currentFaceIndex].ID
                || originalAppearence.SkinColorRefID != color)
        {
            NetworkHelper.SendOutfitBeautyReplace(faces[currentFaceIndex].ID, color, hairs[currentHairIndex].ID, hairColor);
        }

        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Avatar-MakeOver", 0.7f, false);
    }

    /// <summary>
    /// Copies the snapshot back into the live appearance and reapplies the outfit to the character,
    /// undoing every preview.
    /// </summary>
    public void OnClickClose()
    {
        if (!IsExpanded())
            return;

        avatarData.Appearence.CopyFrom(originalAppearence);
        CharacterHelper.ApplyOutfit(avatarData.Appearence, avatarData.Character, Socket.Undefined);

        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    /// <summary>
    /// Going back behaves exactly like the close button.
    /// </summary>
    void OnNavigateBack()
    {
        OnClickClose();
    }

    /// <summary>
    /// The tab's name is its part index; clicking the tab that is already open does nothing.
    /// </summary>
    public void OnClickPart(GameObject tab)
    {
        var tabIndex = int.Parse(tab.name);
        if (currentPartIndex == tabIndex)
            return;

        DeactivatePart(currentPartIndex);
        ActivatePart(tabIndex);
    }

    /// <summary>
    /// Hides the tab's view and moves its frame edges to the collapsed positions.
    /// </summary>
    private void DeactivatePart(int tabIndex)
    {
        var transform = uiTable.transform.Find(tabIndex.ToString());
        transform.FindChild("View").gameObject.SetActive(false);
        transform.Find("Frame/Top").localPosition = new Vector3(0, topShrinked, 0);
        transform.Find("Frame/Bottom").localPosition = new Vector3(0, bottomShrinked, 0);
    }

    /// <summary>
    /// Collapses whichever tab is open first, because ResetLayout calls this directly without going
    /// through OnClickPart. It then expands the new tab and records it as current.
    /// </summary>
    private void ActivatePart(int tabIndex)
    {
        DeactivatePart(currentPartIndex);

        var transform = uiTable.transform.Find(tabIndex.ToString());
        transform.FindChild("View").gameObject.SetActive(true);
        transform.Find("Frame/Top").localPosition = new Vector3(0, topExpanded, 0);
        transform.Find("Frame/Bottom").localPosition = new Vector3(0, bottomExpanded, 0);
        currentPartIndex = tabIndex;

        var item = transform.Find("View/Item");
        var color = transform.Find("View/Color");
        var bright = transform.Find("View/Bright");

        // Scroll views stop clamping their content while the grids are rebuilt, which avoids
        // clamping against half-built layouts, and resume clamping afterwards. The face tab has no
        // Bright view, hence the null check.
        item.Find("Panel").GetComponent<UIScrollView>().restrictWithinPanel = false;
        color.Find("Panel").GetComponent<UIScrollView>().restrictWithinPanel = false;
        if (bright != null)
        {
            bright.Find("Panel").GetComponent<UIScrollView>().restrictWithinPanel = false;
        }

        // Index 0 rebuilds the three hair grids and index 1 rebuilds the two face grids; any other
        // index only expands the frame.
        switch (currentPartIndex)
        {
            case 0:
                ResetLayoutHair();
                ResetLayoutHairHue();
                ResetLayoutHairBrightness();
                break;
            case 1:
                ResetLayoutFace();
                ResetLayoutFaceColor();
                break;
        }

        item.Find("Panel").GetComponent<UIScrollView>().restrictWithinPanel = true;
        color.Find("Panel").GetComponent<UIScrollView>().restrictWithinPanel = true;
        if (bright != null)
        {
            bright.Find("Panel").GetComponent<UIScrollView>().restrictWithinPanel = true;
        }

        // Lays out the tabs again so the collapsed and expanded frames stack correctly.
        uiTable.Reposition();
    }
}
