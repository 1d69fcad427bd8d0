/*
 * Lets the player pick hair, hair color, face and skin color, previews each choice on the live
 * player character, then either sends the result through NetworkHelper or restores the original
 * look. Awake copies the avatar's appearance twice, one copy to restore and one to edit, and
 * filters the color tables. Every selection goes through ApplyPart, which updates the working
 * appearance, the live model and equippedParts, and SendOutfit later reads equippedParts and the
 * chosen colors. ActivatePart must run before any slot handler, since it sets itemSlots and
 * colorSlots and rebuilds the slot grids whose names carry the list index.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

public class AvatarChangeWidget : PopupBaseSlideH
{
	/// <summary>
	/// Pairs a hair or face equipment record with the sort key from its avatar-maker entry;
	/// CachePartsData builds one per entry and gender.
	/// </summary>
	public struct PartItem
	{
		public Equipment itemRef;
		public short sortKey;
	}

	/// <summary>
	/// Aliases of the current gender's hair and face lists in femaleParts or maleParts, reassigned
	/// by every CachePartsData call; hairIndex and faceIndex index into them.
	/// </summary>
	private List<PartItem> hairParts;
	private List<PartItem> faceParts;
	/// <summary>
	/// Colors currently chosen; ApplyPart reads them, so each must be set before the part it colors
	/// is applied.
	/// </summary>
	HairColor hairColorRef;
	SkinColor skinColorRef;

	/// <summary>
	/// Only Female selects the female lists in CachePartsData; any other value, including an
	/// Undefined taken from the appearance, selects the male ones.
	/// </summary>
	public Gender gender = Gender.Female;
	int hairIndex;
	int faceIndex;

	/// <summary>
	/// Rebuilt from scratch on every CachePartsData call, each holding exactly a Hair and a Face
	/// list.
	/// </summary>
	private Dictionary<Socket, List<PartItem>> femaleParts =
		new Dictionary<Socket, List<PartItem>>();
	private Dictionary<Socket, List<PartItem>> maleParts =
		new Dictionary<Socket, List<PartItem>>();

	private List<HairColor> hairColors = new List<HairColor>();
	private List<SkinColor> skinColors = new List<SkinColor>();

	/// <summary>
	/// Last equipment applied per socket, written even when no player character exists; SendOutfit
	/// reads the Hair and Face entries and throws if either was never applied.
	/// </summary>
	private Dictionary<Socket, Equipment> equippedParts = 
		new Dictionary<Socket, Equipment>();

    /// <summary>
    /// originalAppearence stays untouched for ResetOrgPart to restore on close, while appearence is
    /// the working copy that ApplyPart edits.
    /// </summary>
    AvatarAppearenceData originalAppearence = new AvatarAppearenceData();
    AvatarAppearenceData appearence = new AvatarAppearenceData();

    public GameObject itemSlotPrefab;
	public GameObject colorSlotPrefab;

	public Transform genderButtons;
	public TButtonEnabler btnOKEnabler;
	public UITable table;

	private Transform itemSlots;
	private Transform colorSlots;
	/// <summary>
	/// Index of the open tab, 0 for hair and 1 for face, which is also the child name of that tab
	/// under table.
	/// </summary>
	private int currentPartIndex;
	
	/// <summary>
	/// Local y offsets of a tab frame's top and bottom edges when collapsed and when expanded.
	/// </summary>
	private const int topShrinked = 24;
	private const int topExpanded = 140;
	private const int bottomShrinked = -20;
	private const int bottomExpanded = -140;

	protected override void Awake()
	{
		// Both copies come from the same avatar data, so edits to appearence leave the restore
		// copy as it was.
		originalAppearence.CopyFrom(ManagerBase<DataManager>.Instance.GetMyAvatar().Appearence);
		appearence.CopyFrom(ManagerBase<DataManager>.Instance.GetMyAvatar().Appearence);
		
		hairColors.Clear();
		foreach(KeyValuePair<int, HairColor> pair in BlueprintStorage.Instance.Tables.HairColor.Records)
		{
			if(pair.Value.AvatarMaker)
				hairColors.Add(pair.Value);
		}
		
		// Descending by SortKey: keys 3 and 7 sort as 7 then 3. Skin colors below get no sort and
		// keep table order.
		hairColors.Sort(delegate(HairColor obj1, HairColor obj2) {
		    return obj2.SortKey - obj1.SortKey;
		});
		
		skinColors.Clear();
		foreach(KeyValuePair<int, SkinColor> pair in BlueprintStorage.Instance.Tables.SkinColor.Records)
		{
			// Skin colors are filtered by the Shop flag, unlike hair colors, which use
			// AvatarMaker.
			if(pair.Value.Shop)
				skinColors.Add(pair.Value);
		}
    }

	protected override void Start()
	{
		base.Start();
		SetupViewTransform(transform.FindChild("Child"));
	}
	
	protected override void OnUpdateView()
	{
		// The current look is resolved first, then OnRandom replaces hair, face and both colors
		// with random picks and rebuilds the open tab.
		ShowCurAvatarState();
		OnRandom();
	}

	public void ShowCurAvatarState()
	{
		// This tests the field, not the appearance, so on any call where the field is already set
		// the gender comes straight from appearence.Gender.
		if (gender == Gender.Undefined)
			gender = Gender.Female;
		else
			gender = appearence.Gender;
		
		CachePartsData();

		var outfit = appearence.GetAvatarOutfit();
		// If no entry matches the outfit's hair, hairIndex keeps its previous value, which must
		// then still be in range for the new list.
		for (int i = 0; i < hairParts.Count; i++)
		{
			if (hairParts[i].itemRef.ID == outfit.HairRef)
			{
				hairIndex = i;
				break;
			}
		}
		// Assigned before ApplyPart because the hair branch there reads hairColorRef.ID and its
		// color channels.
		hairColorRef = BlueprintStorage.Instance.Tables.HairColor[appearence.HairColorRefID];
        ApplyPart(hairParts[hairIndex].itemRef);

		for (int i = 0; i < faceParts.Count; i++)
		{
			if (faceParts[i].itemRef.ID == outfit.FaceRef)
			{
				faceIndex = i;
				break;
			}
		}
		// Likewise the face branch of ApplyPart reads skinColorRef.ID.
		skinColorRef = BlueprintStorage.Instance.Tables.SkinColor[appearence.SkinColorRefID];
		ApplyPart(faceParts[faceIndex].itemRef);

        // Opens the hair tab, which rebuilds its slot grid with the resolved index marked.
        ActivatePart(0);
		
		UpdateGenderButtons();
	}
	
	public void ResetOrgPart()
	{
		// Prepares the live character and reapplies the appearance copied in Awake, discarding
		// every preview made here.
		var avatar = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		avatar.isOutdoor = ManagerBase<DataManager>.Instance.IsOutdoor();
        avatar.useGravity = true;
		avatar.ImmediatePartsLoading = true;
		avatar.ForceUpdatePhysics();

        CharacterHelper.ApplyOutfit(originalAppearence, avatar, Socket.Undefined);
	}
	
	public void Reset(Gender gender)
	{
		if (gender == Gender.Undefined)
			this.gender = Gender.Female;
		else
			this.gender = gender;
		
		var avatar = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		avatar.isOutdoor = ManagerBase<DataManager>.Instance.IsOutdoor();
		avatar.ImmediatePartsLoading = true;
		avatar.ForceUpdatePhysics();
		
		// hairColors[0] throws if no color has the AvatarMaker flag; these values are overwritten
		// at once by SelectRandomParts.
		hairIndex = faceIndex = 0;
		hairColorRef = hairColors[0];
		// The lists must be rebuilt after the gender changes, since hairParts and faceParts follow
		// the gender at call time.
		CachePartsData();
		SelectRandomParts();
		ActivatePart(0);
		UpdateGenderButtons();

	}

	private void CachePartsData()
	{
		femaleParts.Clear();
		femaleParts.Add(Socket.Hair, new List<PartItem>());
		femaleParts.Add(Socket.Face, new List<PartItem>());
			
		maleParts.Clear();
		maleParts.Add(Socket.Hair, new List<PartItem>());
		maleParts.Add(Socket.Face, new List<PartItem>());
		
		// Keys of the avatar-maker table are equipment IDs; entries without equipment are logged
		// and skipped, and only Hair and Face sockets are kept.
		foreach (KeyValuePair<int, AvatarMakeItem> pair in BlueprintStorage.Instance.Tables.AvatarMakeItem.Records)
		{
			var itemRef = BlueprintStorage.Instance.Tables.Equipment[pair.Key];
			if (null == itemRef)
			{
				DCon.LogWarning("item not found: ItemRefID="+pair.Key);
				continue;
			}
			switch(itemRef.Socket)
			{
				case Socket.Hair:
				case Socket.Face:
					break;
				default:
					continue;
			}
			// A Both entry is added to the female and the male list, so it appears under either
			// gender; lists keep table order and sortKey is stored but not applied here.
			if (pair.Value.Gender == Gender.Female || pair.Value.Gender == Gender.Both)
			{
				PartItem partItem = new PartItem(){ itemRef = itemRef, sortKey = pair.Value.SortKey };
				femaleParts[itemRef.Socket].Add(partItem);
			}
			if (pair.Value.Gender == Gender.Male || pair.Value.Gender == Gender.Both)
			{
				PartItem partItem = new PartItem(){ itemRef = itemRef, sortKey = pair.Value.SortKey };
				maleParts[itemRef.Socket].Add(partItem);
			}
		}
			
		hairParts = gender == Gender.Female ? femaleParts[Socket.Hair] : maleParts[Socket.Hair];
		faceParts = gender == Gender.Female ? femaleParts[Socket.Face] : maleParts[Socket.Face];
	}

	private void SelectRandomParts()
	{
		// Random.Range with int bounds excludes the maximum, so a list of 5 yields 0 to 4; an
		// empty list yields 0 and the indexing throws.
		hairIndex = UnityEngine.Random.Range(0, hairParts.Count);
		// The color is picked before ApplyPart so the new part is tinted with it.
		hairColorRef = hairColors[UnityEngine.Random.Range(0, hairColors.Count)];
		ApplyPart(hairParts[hairIndex].itemRef);

		faceIndex = UnityEngine.Random.Range(0, faceParts.Count);
		skinColorRef = skinColors[UnityEngine.Random.Range(0, skinColors.Count)];
		ApplyPart(faceParts[faceIndex].itemRef);

        PlayAnim();
	}

	private void ApplyPart(Equipment equipmentRef)
	{
		var socket = equipmentRef.Socket;
		// Recorded before the null check so SendOutfit still sees the choice without a character.
		equippedParts[socket] = equipmentRef;
		
		PlayerCharacter avatar = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		if (null != avatar)
		{
			if (socket == Socket.Hair)
			{
				// The appearance always takes the new hair and color, but the model changes only
				// when the working appearance accepts the item.
				appearence.SetEquipment(equipmentRef);
				appearence.SetHairColor(hairColorRef.ID);

                if(appearence.CanEquippable(equipmentRef))
				    CharacterHelper.ChangeHairAndHairColor(avatar, equipmentRef.ID, 
					                                       hairColorRef.ColorR, hairColorRef.ColorG, hairColorRef.ColorB,
					                                       hairColorRef.RimColor, hairColorRef.RimPower);
			}
			else
			{
				// Any socket other than Hair takes this branch and reapplies the whole working
				// appearance, which is how a new skin color reaches the model.
				appearence.SetEquipment(equipmentRef);
				appearence.SetSkinColor(skinColorRef.ID);

                CharacterHelper.ApplyOutfit(appearence, avatar, Socket.Undefined);
			}
		}
	}
	
	private void PlayAnim()
	{
		var avatar = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        // No null check here, unlike ApplyPart; the player character must exist.
        avatar.ChangeState(new CharacterStateChangePart(), true);
		ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Avatar-MakeOver", 0.7f);
	}
	
	public void OnRandom()
	{
		SelectRandomParts();
		// Rebuilding the open tab moves the selection markers to the new random indexes.
		ActivatePart(currentPartIndex);
	}

	public void OnClickChangeAvatar(GameObject button)
	{
		var widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Account Widget") as AccountWidget;
		widget.state = AccountWidget.AccountWidgetState.ResetConfirm;
	}
	
	public void SendOutfit()
	{
		// Both sockets must have been applied through ApplyPart, otherwise the dictionary lookup
		// throws.
		int AvatarFaceItemRefID = equippedParts[QuavaRix.Blueprint.Socket.Face].ID;		
		int AvatarCoordinationItemRefID = equippedParts[QuavaRix.Blueprint.Socket.Hair].ID;		
		int AvatarHairColorItemRefID = hairColorRef.ID;		
		int AvatarBodyColorItemRefID = skinColorRef.ID;		

        // The avatar's OutfitOriginReplaced flag picks which of the two send calls is used; both
        // take the same arguments in the same order.
        if (ManagerBase<DataManager>.Instance.GetMyAvatar().OutfitOriginReplaced)
        {
            NetworkHelper.SendOutfitOriginReplaceCrystal(gender, AvatarFaceItemRefID, AvatarBodyColorItemRefID,
				                                         AvatarCoordinationItemRefID, AvatarHairColorItemRefID);
        }
        else
        {
            NetworkHelper.SendOutfitOriginReplace(gender, AvatarFaceItemRefID, AvatarBodyColorItemRefID,
				                                  AvatarCoordinationItemRefID, AvatarHairColorItemRefID);
        }
        ManagerBase<WidgetManager>.Instance.HideWidget("Account Widget");
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}
	
	public void OnClickMale()
	{
		Reset(Gender.Male);
	}
	
	public void OnClickFemale()
	{
		Reset(Gender.Female);
	}

	private void UpdateGenderButtons()
	{
		// Each pair shows exactly one of its Checked and Off children.
		genderButtons.Find("Male/Checked").gameObject.SetActive(gender == Gender.Male);
		genderButtons.Find("Male/Off").gameObject.SetActive(gender != Gender.Male);
		genderButtons.Find("Female/Checked").gameObject.SetActive(gender == Gender.Female);
		genderButtons.Find("Female/Off").gameObject.SetActive(gender != Gender.Female);
	}

	//Hair Layout
	private void ResetLayoutHair()
	{
		// Replaces every slot in the item grid with one slot per hair part of the current gender.
		var grid = itemSlots.Find("Panel/Grids");
		NGUITools.DestroyChildren(grid);
		for (int i = 0; i < hairParts.Count; i++)
		{
			PartItem partItem = hairParts[i];
			GameObject go = NGUITools.AddChild(grid.gameObject, itemSlotPrefab);
			// Format D02 gives two-digit names, so index 3 becomes "03"; OnSelectHair parses the
			// name back into the list index, so names must stay numeric.
			go.name = i.ToString("D02");
			
			UITexture sprite = go.transform.FindChild("Icon").GetComponent<UITexture>();
			sprite.mainTexture = ResourceHelper.GetHairTexture(partItem.itemRef.BundleNumber, partItem.itemRef.Name);
			
			go.transform.FindChild("Selected").gameObject.SetActive((hairIndex == i));

            UIEventTrigger evtTrigger = go.transform.Find("BG").GetComponent<UIEventTrigger>();
            EventDelegate ed = new EventDelegate(this, "OnSelectHair");

            // The click passes the slot GameObject itself as the handler's argument.
            ed.parameters[0] = new EventDelegate.Parameter() { obj = go, field = "gameObject" };
            EventDelegate.Set(evtTrigger.onClick, ed);
		}
		// Asks the grid to lay out the new children on its next update.
		grid.GetComponent<UIGrid>().repositionNow = true;
	}

	private void ResetLayoutHairHue()
	{
		// A tab without a Color child has no color grid, so nothing is built.
		if (null == colorSlots)
			return;

		var grid = colorSlots.Find("Panel/Grids");
		NGUITools.DestroyChildren(grid);
		for (int i = 0; i < hairColors.Count; i++)
		{
			HairColor colorRef = hairColors[i];
			GameObject go = NGUITools.AddChild(grid.gameObject, colorSlotPrefab);
			go.name = i.ToString("D02");

            go.GetComponent<UISprite>().color = colorRef.GUIColor.ToUnityRGB();
            // Color markers start cleared, unlike item slots, so no color shows as selected until
            // one is clicked.
            go.transform.Find("Selected").gameObject.SetActive(false);

            UIEventTrigger evtTrigger = go.GetComponent<UIEventTrigger>();
            EventDelegate ed = new EventDelegate(this, "OnSelectHairHue");

            ed.parameters[0] = new EventDelegate.Parameter() { obj = go, field = "gameObject" };
            EventDelegate.Set(evtTrigger.onClick, ed);

		}
		grid.GetComponent<UIGrid>().repositionNow = true;
	}

	//Face Layout
	private void ResetLayoutFace()
	{
		var grid = itemSlots.Find("Panel/Grids");
		NGUITools.DestroyChildren(grid);
		for (int i = 0; i < faceParts.Count; i++)
		{
			PartItem partItem = faceParts[i];
			GameObject go = NGUITools.AddChild(grid.gameObject, itemSlotPrefab);
			go.name = i.ToString("D02");
			
			UITexture sprite = go.transform.FindChild("Icon").GetComponent<UITexture>();
			// Face icons load through GetFaceTexture from the same bundle number and name fields
			// used for hair.
			sprite.mainTexture = ResourceHelper.GetFaceTexture(partItem.itemRef.BundleNumber, partItem.itemRef.Name);
			
			go.transform.FindChild("Selected").gameObject.SetActive((faceIndex == i));
			
            UIEventTrigger evtTrigger = go.transform.Find("BG").GetComponent<UIEventTrigger>();
            EventDelegate ed = new EventDelegate(this, "OnSelectFace");

            ed.parameters[0] = new EventDelegate.Parameter() { obj = go, field = "gameObject" };
            EventDelegate.Set(evtTrigger.onClick, ed);			
		}
		grid.GetComponent<UIGrid>().repositionNow = true;
	}

	private void ResetLayoutSkinColor()
	{
		if (null == colorSlots)
			return;

		var grid = colorSlots.Find("Panel/Grids");
		NGUITools.DestroyChildren(grid);
		for (int i = 0; i < skinColors.Count; i++)
		{
			SkinColor colorRef = skinColors[i];
			GameObject go = NGUITools.AddChild(grid.gameObject, colorSlotPrefab);
			go.name = i.ToString("D02");

            go.GetComponent<UISprite>().color = colorRef.GUIColor.ToUnityRGB();
            go.transform.Find("Selected").gameObject.SetActive(false);

            UIEventTrigger evtTrigger = go.GetComponent<UIEventTrigger>();
            EventDelegate ed = new EventDelegate(this, "OnSelectSkinColor");

            ed.parameters[0] = new EventDelegate.Parameter() { obj = go, field = "gameObject" };
            EventDelegate.Set(evtTrigger.onClick, ed);
		}
		grid.GetComponent<UIGrid>().repositionNow = true;
	}

	public void OnSelectHair(GameObject selected)
	{
		// The slot name carries the index into hairParts; a non-numeric name makes int.Parse
		// throw.
		int selectedIndex = int.Parse(selected.name);
		// Clicking the already selected slot does nothing, so no animation or sound replays.
		if (hairIndex != selectedIndex)
		{
			hairIndex = selectedIndex;
			ApplyPart(hairParts[hairIndex].itemRef);
            PlayAnim();
			// Every slot under the current item grid is compared by name, so only the clicked one
			// keeps its marker.
			foreach (Transform go in itemSlots.Find("Panel/Grids"))
			{
				var checkObj = go.transform.Find("Selected");
				checkObj.gameObject.SetActive(selected.name == go.name);
			}
		}
	}

	public void OnSelectHairHue(GameObject selected)
	{
		int selectedIndex = int.Parse(selected.name);
		// Compared by reference against the list entry; on a change the current hair is reapplied
		// so ApplyPart pushes the new color.
		if (hairColorRef != hairColors[selectedIndex])
		{
			hairColorRef = hairColors[selectedIndex];
			ApplyPart(hairParts[hairIndex].itemRef);
            PlayAnim();

			if (null != colorSlots)
			{
			    foreach (Transform go in colorSlots.Find("Panel/Grids"))
			    {
					var checkObj = go.transform.Find("Selected");
					checkObj.gameObject.SetActive(selected.name == go.name);
			    }
			}
		}
	}

	public void OnSelectFace(GameObject selected)
	{
		int selectedIndex = int.Parse(selected.name);
		if (faceIndex != selectedIndex)
		{
			faceIndex = selectedIndex;
			ApplyPart(faceParts[faceIndex].itemRef);
            PlayAnim();
			foreach (Transform go in itemSlots.Find("Panel/Grids"))
			{
				var checkObj = go.transform.Find("Selected");
				checkObj.gameObject.SetActive(selected.name == go.name);
			}
		}
	}

	public void OnSelectSkinColor(GameObject selected)
	{
		int selectedIndex = int.Parse(selected.name);
		if (skinColorRef != skinColors[selectedIndex])
		{
			skinColorRef = skinColors[selectedIndex];
			// The current face is reapplied because only the non-hair branch of ApplyPart writes
			// the skin color.
			ApplyPart(faceParts[faceIndex].itemRef);
            PlayAnim();

			if (null != colorSlots)
			{
				foreach (Transform go in colorSlots.Find("Panel/Grids"))
				{
					var checkObj = go.transform.Find("Selected");
					checkObj.gameObject.SetActive(selected.name == go.name);
				}
			}
		}
	}
	
	public void OnClickPart(GameObject tab)
	{
		// Tab objects are named by their index, the same name ActivatePart and DeactivatePart look
		// up under table.
		int tabIndex = int.Parse(tab.name);
		if (currentPartIndex == tabIndex)
			return;
		DeactivatePart(currentPartIndex);
		ActivatePart(tabIndex);
	}
	
	private void DeactivatePart(int tabIndex)
	{
		var child = table.transform.Find(tabIndex.ToString());
		child.FindChild("View").gameObject.SetActive(false);
		child.Find("Frame/Top").localPosition = new Vector3(0, topShrinked, 0);
		child.Find("Frame/Bottom").localPosition = new Vector3(0, bottomShrinked, 0);
	}
	
	private void ActivatePart(int tabIndex)
	{
		// Collapses whichever tab was open, even when it is the one being opened, which is then
		// expanded again below.
		DeactivatePart(currentPartIndex);
		var child = table.transform.Find(tabIndex.ToString());
		child.FindChild("View").gameObject.SetActive(true);
		child.Find("Frame/Top").localPosition = new Vector3(0, topExpanded, 0);
		child.Find("Frame/Bottom").localPosition = new Vector3(0, bottomExpanded, 0);
		
		currentPartIndex = tabIndex;
		// These must be set before the layout methods and select handlers run, since all of them
		// search these transforms; colorSlots is null when the tab has no Color child.
		itemSlots = child.Find("View/Item");
		colorSlots = child.Find("View/Color");

        // Restriction is turned off while the grids are rebuilt and turned back on after.
        itemSlots.Find("Panel").GetComponent<UIScrollView>().restrictWithinPanel = false;
        if (null != colorSlots)
            colorSlots.Find("Panel").GetComponent<UIScrollView>().restrictWithinPanel = false;

        // Only tabs 0 and 1 build slots; any other index just opens its frame.
        switch (currentPartIndex)
		{
			case 0:
				ResetLayoutHair();
                ResetLayoutHairHue();
			    break;
			case 1:
				ResetLayoutFace();
                ResetLayoutSkinColor();
                break;
		}

        itemSlots.Find("Panel").GetComponent<UIScrollView>().restrictWithinPanel = true;
        if (null != colorSlots)
            colorSlots.Find("Panel").GetComponent<UIScrollView>().restrictWithinPanel = true;

        // Re-lays the table so neighbouring tabs follow the new frame heights.
        table.Reposition();
	}
	
	public void OnClickClose()
	{		
		// Closing restores the look from Awake and sends nothing.
		ResetOrgPart();
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	void OnNavigateBack()
	{
		OnClickClose();
	}
}
