/*
 * Lets the player move clothing items between the avatar's cloth bag for the active tab's category
 * and the closet cabinet. Start caches the avatar's bag and cabinet lists. Activating a tab stores
 * curTabIndex and calls ResetLayout, which rebuilds both reuse grids from those lists and
 * recomputes bag capacity, piece count and arrow sprites. Clicking a bag or cabinet item sends a
 * move request guarded by isRequestLock, and the callback rebuilds the layout and releases the
 * lock. The Show/Hide pairs preview where a selected item would land by editing grid children
 * directly, sharing selectedItemRefID and a flag so Hide undoes what Show did.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Core;

public class ClosetCabinetWidget : PopupBaseType1 {
	/// <summary>
	/// Active tab: 0 body cloth, 1 head accessories, 2 body accessories, as mapped in ResetLayout;
	/// tab children are looked up by this number as their name.
	/// </summary>
	private int			curTabIndex;

	public 	Transform	tabs;
	public 	UIReuseGrid	uiGridCabinet;
	public	UIReuseGrid	uiGridBag;

	private List<QuavaRix.ClothBag>		clothBagList;
	private List<ClothCabinetItem>		closetCabinetList;

	private ClothBagType 			curBagType;
	/// <summary>
	/// Capacity from the blueprint of the matching bag; the bag counts as full when curBagItemCount
	/// reaches it.
	/// </summary>
	private int 					curBagCapacity;
	/// <summary>
	/// Number of cabinet cells added by the last ResetLayout, including the trailing empty cell.
	/// </summary>
	private int 					indexCabinet;
	/// <summary>
	/// Sum of ItemCount over bag entries, so stacks count per piece: entries holding 2 and 1 give
	/// 3, and with capacity 3 no cabinet item may enter.
	/// </summary>
	private int 					curBagItemCount;

	/// <summary>
	/// Counts bag entries that are not equipped, incremented in UpdateEquipCellData; it decides the
	/// right arrow sprite.
	/// </summary>
	private int 					enableMoveCabinetItemCount;
	private int 					enableMoveBagItemCount;

	/// <summary>
	/// Equipment ref of the item being previewed, set by a Show method and matched again by the
	/// paired Hide method.
	/// </summary>
	private int selectedItemRefID;
	/// <summary>
	/// These flags make Show and Hide idempotent, so a repeated Show never adds to a count twice
	/// and Hide only runs after a Show.
	/// </summary>
	private bool isShowPossibleCabinet = false;
	private bool isShowPossibleClothBag = false;

	protected override void Start () {
		
		base.Start();
		// Cleared here so the first item click can send its request.
		isRequestLock			= false;
		curBagCapacity 			= 0;
		curTabIndex 			= 0;
		curBagItemCount			= 0;
		curBagType 				= ClothBagType.Body;

		SetupViewTransform(transform.Find("Child"));
		
		// ResetLayout iterates these fields, so they must be assigned before any rebuild runs.
		clothBagList 			= ManagerBase<DataManager>.Instance.GetMyAvatar().ClothBagList;
		closetCabinetList		= ManagerBase<DataManager>.Instance.GetMyAvatar().ClothCabinetItemList;
		UpdateTabNewIcon();
	}

	/// <summary>
	/// Shows the "New" marker in each tab's Off state when the stored list of new items for that
	/// category is non-empty; a null list counts as empty. Tabs are taken here by child order 0 to
	/// 2, while the activate and deactivate methods find them by name.
	/// </summary>
	private void UpdateTabNewIcon()	{

		List<int>	bodyCloth = ManagerBase<DataManager>.Instance.GetLocal().GetListData<int>(PlayerLocalData.Key.List_NewBodyCloth);
		tabs.GetChild(0).Find("Off/New").gameObject.SetActive(bodyCloth != null && bodyCloth.Count > 0);
		
		List<int>	headAcc = ManagerBase<DataManager>.Instance.GetLocal().GetListData<int>(PlayerLocalData.Key.List_NewHeadAcc);
		tabs.GetChild(1).Find("Off/New").gameObject.SetActive(headAcc != null && headAcc.Count > 0);
		
		List<int>	bodyAcc = ManagerBase<DataManager>.Instance.GetLocal().GetListData<int>(PlayerLocalData.Key.List_NewBodyAcc);
		tabs.GetChild(2).Find("Off/New").gameObject.SetActive(bodyAcc != null && bodyAcc.Count > 0);

	}

	/// <summary>
	/// Scroll positions are reset, then the current tab is reactivated, which rebuilds both grids
	/// through ResetLayout.
	/// </summary>
	protected override void OnUpdateView() {

		uiGridCabinet.ResetPosition();
		uiGridBag.ResetPosition();
		ActivateTab(curTabIndex);
	}

	//This is not for update view
	public void ResetLayout() {

		int i;

		uiGridCabinet.ClearItem(false);
		uiGridBag.ClearItem(false);

		// Any index other than 0, 1 or 2 leaves the previous bag type in place.
		switch(curTabIndex){
			case 0:
				curBagType = ClothBagType.Body;
				break;
			case 1:
				curBagType = ClothBagType.HeadAcc;
				break;
			case 2:
				curBagType = ClothBagType.BodyAcc;
				break;
		}
		curBagItemCount = 0;

		// Every bag of the current type is processed: capacity comes from the last such bag, while
		// the piece count accumulates across all of them.
		foreach(QuavaRix.ClothBag clothBag in clothBagList) {

			if(curBagType == clothBag.ClothBagType) {

				QuavaRix.Blueprint.ClothBag tb 	= BlueprintStorage.Instance.Tables.ClothBag[clothBag.ClothBagRef];
				curBagCapacity 			= tb.Capacity;
				enableMoveCabinetItemCount = 0;
				
				int clothBagListCount	= 0;
				// A bag with no item list is treated as empty.
				if(clothBag.ItemList != null) {
					clothBagListCount 	= clothBag.ItemList.Count;
				}
				for(i = 0; i < clothBagListCount; i++)
				{
					ClothBagItem clothBagItem 	= clothBag.ItemList[i];
					// The cell index is the entry's position in the bag list; UpdateEquipCellData
					// fills its equip state and counts movable entries.
					uiGridBag.AddItem(UpdateEquipCellData(new EquipCellDataEx(i, clothBagItem)), false);
					curBagItemCount			+= clothBagItem.ItemCount;
				}
				
				// One empty cell is appended while entries are fewer than capacity. For example,
				// capacity 5 with 3 entries gives cells 0 to 2 plus empty cell 3. This compares
				// entries, whereas the left arrow compares pieces.
				if(clothBagListCount < curBagCapacity) {
					uiGridBag.AddItem(UpdateEquipCellData(new EquipCellDataEx(clothBagListCount, null)), false);
				}

			 }

		}

		// The right arrow is active when at least one bag entry is unequipped.
		viewTransform.Find("BtnRight").GetComponent<UISprite>().spriteName	= (enableMoveCabinetItemCount > 0) ? "Popup_FrameBig_InPageArrow02" : "Popup_FrameBig_InPageArrow02Off";

		// Cabinet items are filtered by the equipment Socket that matches the bag type, and
		// indices stay dense over the items shown.
		indexCabinet = 0;
		if(closetCabinetList != null) {
			foreach(ClothCabinetItem closetCabinetItem in closetCabinetList) {
				QuavaRix.Blueprint.Equipment tableItemEquipment = BlueprintStorage.Instance.Tables.Equipment[closetCabinetItem.EquipmentRef];
				
				if(curBagType == ClothBagType.Body) {
					if(tableItemEquipment.Socket == Socket.Body) {
						uiGridCabinet.AddItem(new ClosetCabinetItemData(indexCabinet, closetCabinetItem), false);
						indexCabinet++;
					}

				} else if(curBagType == ClothBagType.HeadAcc) {
					if(tableItemEquipment.Socket == Socket.HeadAcc) {
						uiGridCabinet.AddItem(new ClosetCabinetItemData(indexCabinet, closetCabinetItem), false);
						indexCabinet++;
					}

				} else if(curBagType == ClothBagType.BodyAcc) {
					if(tableItemEquipment.Socket == Socket.BodyAcc) {
						uiGridCabinet.AddItem(new ClosetCabinetItemData(indexCabinet, closetCabinetItem), false);
						indexCabinet++;
					}
				}
			}
			// When a cabinet list exists, a trailing empty cell is always added, so indexCabinet
			// is at least 1.
			uiGridCabinet.AddItem(new ClosetCabinetItemData(indexCabinet, null), false);
			indexCabinet++;
		}

		// The left arrow is active only when a cabinet list exists and the bag has room by piece
		// count: capacity 4 with 4 pieces shows the Off sprite.
		if(indexCabinet > 0 && curBagItemCount < curBagCapacity) {
			viewTransform.Find("BtnLeft").GetComponent<UISprite>().spriteName = "Popup_FrameBig_InPageArrow01";
		} else {
			viewTransform.Find("BtnLeft").GetComponent<UISprite>().spriteName = "Popup_FrameBig_InPageArrow01Off";
		}

		// Each grid's parent must carry a UIReuseScrollView; its spring is disabled before the
		// grid redraws.
		uiGridCabinet.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
		uiGridCabinet.UpdateAll();
		uiGridBag.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
		uiGridBag.UpdateAll();
	}

	/// <summary>
	/// An empty cell passes through unchanged and uncounted. Otherwise UnusedCount is set from
	/// ItemCount, IsEquipped is read from the avatar's appearance, and unequipped entries raise
	/// enableMoveCabinetItemCount, so this must run inside ResetLayout after that counter is reset.
	/// </summary>
	private EquipCellDataEx UpdateEquipCellData(EquipCellDataEx data) {

		if(data.Data == null) {
			return data;
		}

		bool tempBool = false;
		tempBool = ManagerBase<DataManager>.Instance.GetMyAvatar().Appearence.IsEquipped(data.Data.EquipmentRef);
		
		data.UnusedCount = data.Data.ItemCount;
		data.IsEquipped = tempBool;
		if(!data.IsEquipped) {
			enableMoveCabinetItemCount += 1;
		}
		return data;
	}

	/// <summary>
	/// Shows the Off state but does not restore its New marker, which ActivateTab hid.
	/// </summary>
	private void DeactivateTab(int tabIndex) {

		Transform	tab = tabs.Find(tabIndex.ToString());
		tab.Find("On").gameObject.SetActive(false);
		tab.Find("Off").gameObject.SetActive(true);
	}
	
	/// <summary>
	/// ActivateTab hides the Off state and its New marker, stores the index and rebuilds both
	/// grids.
	/// </summary>
	private void ActivateTab(int tabIndex) {

		Transform	tab = tabs.Find(tabIndex.ToString());
		tab.Find("On").gameObject.SetActive(true);
		tab.Find("Off/New").gameObject.SetActive(false);
		tab.Find("Off").gameObject.SetActive(false);
		curTabIndex	= tabIndex;
		ResetLayout();
	}

	/// <summary>
	/// Closing empties all three new-item lists, so UpdateTabNewIcon shows no markers next time.
	/// </summary>
	public void OnClickClose(){

		ResetNewIcon();
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	private void ResetNewIcon() {
		ManagerBase<DataManager>.Instance.GetLocal().SetListData<int>(PlayerLocalData.Key.List_NewBodyCloth, new List<int>());
		ManagerBase<DataManager>.Instance.GetLocal().SetListData<int>(PlayerLocalData.Key.List_NewHeadAcc, new List<int>());
		ManagerBase<DataManager>.Instance.GetLocal().SetListData<int>(PlayerLocalData.Key.List_NewBodyAcc, new List<int>());
	}

	private void OnNavigateBack() {

		OnClickClose();
	}

	/// <summary>
	/// The tab object's name must parse as an integer; int.Parse throws otherwise.
	/// </summary>
	public void OnClickTab(GameObject tab) {
		int tabIndex = int.Parse(tab.name);
		ChangeTab(tabIndex);
	}

	/// <summary>
	/// Clicking the tab that is already active does nothing and causes no rebuild.
	/// </summary>
	public void ChangeTab(int index) {
		if (curTabIndex != index){
			DeactivateTab(curTabIndex);
			ActivateTab(index);
		}
	}
	
	/// <summary>
	/// Expects a filled cell. An equipped item with a single piece cannot go to the cabinet, but an
	/// equipped stack of 2 can move one piece.
	/// </summary>
	public void OnClickBagItem(EquipCellDataEx cellData) {
		if(cellData.IsEquipped && cellData.Data.ItemCount <= 1)
		{
			// Alert
			HidePossibleCabinet();
			ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "Alert_NotMoveCloset");
		}
		else
		{
			// A pending request returns before the flag below is cleared.
			if (isRequestLock)
				return;

			isRequestLock = true;
			// The callback rebuilds from the avatar's lists and then releases the lock for the
			// next click.
			NetworkHelper.SendClothCabinetAddItem(
				cellData.Data.EquipmentRef,
				GOAction.New(gameObject).OnLive(() => {
					ResetLayout();

					isRequestLock = false;
				}
				)
			);
		}
		// In the alert branch HidePossibleCabinet has already restored the preview; the request
		// branch only clears the flag and leaves the rebuild to replace the cells.
		isShowPossibleCabinet = false;
	}

	private bool isRequestLock;

	/// <summary>
	/// Searches bags of every type for an entry with this equipment ref, skipping bags without item
	/// lists.
	/// </summary>
	private bool IsExistClothBag(int equipID) {
		foreach(QuavaRix.ClothBag clothBag in clothBagList)
		{
			if(clothBag.ItemList == null)
			{
				continue;
			}
			if(clothBag.ItemList.Find(item => { return item.EquipmentRef == equipID; }) != null)
			{
				return true;
			}
		}
		return false;
	}

	public void OnClickCabinetItem(int equipTargetID) {
		// Refused when the piece count has reached capacity, with any bag preview undone first.
		if(curBagCapacity <= curBagItemCount) {
			HidePossibleClothBag();
			// Alert
			ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "Alert_NotEnoughClothBag");
		}
		else
		{
			if (isRequestLock)
				return;

			isRequestLock = true;
			NetworkHelper.SendClothBagAddItem(
				equipTargetID,
				GOAction.New(gameObject).OnLive(() => {
					ResetLayout();

					isRequestLock = false;
				}
				)
			);
		}
		isShowPossibleClothBag = false;
	}

	/// <summary>
	/// Scans cabinet children in order and changes the first one that is either empty, which gets
	/// the item's icon and an opaque frame, or holds the same item, which shows its count plus one.
	/// The flag is set even when no child matched.
	/// </summary>
	public void ShowPossibleCabinet(GameObject obj) {
		if(isShowPossibleCabinet) {
			return;
		}
		selectedItemRefID = obj.GetComponent<AvatarClothSlot>().GetData().Data.EquipmentRef;
		for(int i = 0; i < uiGridCabinet.transform.childCount; i++) {
			Transform child = uiGridCabinet.transform.GetChild(i);
			if(child.GetComponent<AvatarCabinetSlot>().GetData().Data == null) {
				child.FindChild("Frame").GetComponent<UISprite>().alpha = 1;
				child.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetEquipmentIconTextureById(selectedItemRefID);
				child.Find("Icon").gameObject.SetActive(true);
				break;
			}
			else if(child.GetComponent<AvatarCabinetSlot>().GetData().Data.EquipmentRef == selectedItemRefID) {
				int count = child.GetComponent<AvatarCabinetSlot>().GetData().Data.ItemCount;
				child.FindChild("Frame/Deco/Count").GetComponent<UILabel>().text = (count + 1).ToNumberString();
				break;
			}
		}
		isShowPossibleCabinet = true;
	}

	/// <summary>
	/// Reverses ShowPossibleCabinet. An empty cell is reset only if it holds a texture, and the
	/// matching cell's count label is restored: a count of 1 previewed as "2" goes back to blank.
	/// </summary>
	public void HidePossibleCabinet() {
		if(isShowPossibleCabinet == false) {
			return;
		}
		for(int i = 0; i < uiGridCabinet.transform.childCount; i++) {
			Transform child = uiGridCabinet.transform.GetChild(i);
			if(child.GetComponent<AvatarCabinetSlot>().GetData().Data == null) {
				Transform icon = child.Find("Icon");
				if(icon.GetComponent<UITexture>().mainTexture != null) {
					child.FindChild("Frame").GetComponent<UISprite>().alpha = 0;
					icon.GetComponent<UITexture>().mainTexture = null;
					icon.gameObject.SetActive(false);
					break;
				}
			}
			else if(child.GetComponent<AvatarCabinetSlot>().GetData().Data.EquipmentRef == selectedItemRefID) {
				int count	= child.GetComponent<AvatarCabinetSlot>().GetData().Data.ItemCount;
				if(count > 1) {
					child.FindChild("Frame/Deco/Count").GetComponent<UILabel>().text = count.ToNumberString();
				} else {
					child.FindChild("Frame/Deco/Count").GetComponent<UILabel>().text = string.Empty;
				}
				break;
			}
		}
		isShowPossibleCabinet = false;
	}

	/// <summary>
	/// No preview appears when the bag is full by piece count. Unlike the cabinet version, the flag
	/// is set only when a cell was actually changed.
	/// </summary>
	public void ShowPossibleClothBag(GameObject obj) {
		if(isShowPossibleClothBag) {
			return;
		}
		if(curBagCapacity <= curBagItemCount) {
			return;
		}
		selectedItemRefID = obj.GetComponent<AvatarCabinetSlot>().GetData().Data.EquipmentRef;
		for(int i = 0; i < uiGridBag.transform.childCount; i++) {
			Transform child = uiGridBag.transform.GetChild(i);
			if(child.GetComponent<AvatarClothSlot>().GetData().Data == null) {
				child.FindChild("Frame").GetComponent<UISprite>().alpha = 1;
				child.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetEquipmentIconTextureById(selectedItemRefID);
				child.Find("Icon").gameObject.SetActive(true);
				isShowPossibleClothBag = true;
				return;
			} else if(child.GetComponent<AvatarClothSlot>().GetData().Data.EquipmentRef == selectedItemRefID) {
				int count = child.GetComponent<AvatarClothSlot>().GetData().Data.ItemCount;
				child.FindChild("Frame/Deco/Count").GetComponent<UILabel>().text = (count + 1).ToNumberString();
				isShowPossibleClothBag = true;
				return;
			}
		}
		isShowPossibleClothBag = false;
	}

	/// <summary>
	/// Reverses ShowPossibleClothBag with the same rules as HidePossibleCabinet.
	/// </summary>
	public void HidePossibleClothBag() {
		if(isShowPossibleClothBag == false)
		{
			return;
		}
		for(int i = 0; i < uiGridBag.transform.childCount; i++) {
			Transform child = uiGridBag.transform.GetChild(i);
			if(child.GetComponent<AvatarClothSlot>().GetData().Data == null) {
				Transform icon = child.Find("Icon");
				if(icon.GetComponent<UITexture>().mainTexture != null) {
					child.FindChild("Frame").GetComponent<UISprite>().alpha = 0;
					icon.GetComponent<UITexture>().mainTexture = null;
					icon.gameObject.SetActive(false);
					break;
				}
			}
			else if(child.GetComponent<AvatarClothSlot>().GetData().Data.EquipmentRef == selectedItemRefID) {
				int count = child.GetComponent<AvatarClothSlot>().GetData().Data.ItemCount;
				if(count > 1) {
					child.FindChild("Frame/Deco/Count").GetComponent<UILabel>().text = count.ToNumberString();
				} else {
					child.FindChild("Frame/Deco/Count").GetComponent<UILabel>().text = string.Empty;
				}
				break;
			}
		}
		isShowPossibleClothBag = false;
	}

	/// <summary>
	/// Returns the first cabinet child whose AvatarCabinetSlot.itemRefId equals refId, or null;
	/// children without that component are skipped.
	/// </summary>
	public GameObject FindClosetSlot(int refId) {
		Transform tr = uiGridCabinet.transform;
		for(int i = 0; i < tr.childCount; i++) {
			GameObject child = tr.GetChild(i).gameObject;
			AvatarCabinetSlot ac = child.GetComponent<AvatarCabinetSlot>();
			if(ac != null && ac.itemRefId == refId) {
				return child;
			}
		}
		return null;
	}

}
