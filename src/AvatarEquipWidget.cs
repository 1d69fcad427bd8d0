/*
 * Popup that lists the player's cloth bags in three reusable grids (head accessories, body
 * accessories, body) and lets the player equip or remove items on the avatar or a mannequin.
 * equipTargetID must be set before OnUpdateView runs, since it picks the title and whether the
 * body grid gets a take-off cell. ResetLayout rebuilds every grid from the cached bag list and
 * writes used/capacity counts into the tab labels. Equip and take-off clicks change the local
 * avatar data first, send a network request, and hold isRequestLock until the reply callback
 * refreshes the affected grid through UpdateEquipCellData. When the popup shrinks, a changed
 * outfit triggers a new avatar picture unless a mannequin was being dressed.
 */
using QuavaRix;
using QuavaRix.Blueprint;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AvatarEquipWidget : PopupBaseSlideH
{
	public Transform tabs;

	public UIReuseGrid uiGridBody;

	public UIReuseGrid uiGridBodyAcc;

	public UIReuseGrid uiGridHeadAcc;

	/// <summary>
	/// Only idType is read here: it chooses the title and whether the body grid offers a take-off
	/// cell.
	/// </summary>
	private InstanceID equipTargetID;

	private List<QuavaRix.ClothBag> clothBagList;

	/// <summary>
	/// True while an outfit add or remove request is pending; every click handler returns early
	/// while it is set, and ResetLayout clears it.
	/// </summary>
	private bool isRequestLock;

	/// <summary>
	/// Set by any equip or take-off and not cleared in this class, so OnBeginShrink acts on a
	/// change made at any point while the popup was open.
	/// </summary>
	private bool isOutfitChanged;

	public void SetTargetID(InstanceID targetID)
	{
		equipTargetID = targetID;
	}

	protected override void Start()
	{
		base.Start();
		SetupViewTransform(base.transform.Find("Child"));
		// ResetLayoutPartsTab iterates this list, so it has to be assigned before the first
		// layout.
		clothBagList = ManagerBase<DataManager>.Instance.GetMyAvatar().ClothBagList;

		if (ManagerBase<UIManager>.Instance.IsTutorialMode()) StartCoroutine(TutorialTalk());
	}

	IEnumerator TutorialTalk()
	{
		yield return new WaitForSeconds(0.5f);

		Transform target = null;

		// Picks the first head accessory cell whose Child is active and whose Check mark is
		// hidden; cells with an inactive Child are skipped.
		foreach (Transform item in uiGridHeadAcc.transform)
		{
			Transform child = item.Find("Child");
			if (child.gameObject.activeSelf)
			{
				Transform check = child.Find("Check");
				if (!check.gameObject.activeSelf)
				{
					target = item;
					break;
				}
			}
		}

		// If no cell qualifies, no exclusive touch target is set.
		if (target != null)
		{
			GameObject frame = target.Find("Frame").gameObject;
			// Limits touches to the chosen cell's Frame object.
			CutsceneUITrigger.SetExclusiveTouchTarget(frame, true, 0.0f);
		}
	}

	protected override void OnUpdateView()
	{
		if (equipTargetID.idType == IdentifierType.Mannequin)
		{
			viewTransform.Find("TitleAvatar").gameObject.SetActive(false);
			viewTransform.Find("TitleMannequin").gameObject.SetActive(true);
		}
		else
		{
			viewTransform.Find("TitleAvatar").gameObject.SetActive(true);
			viewTransform.Find("TitleMannequin").gameObject.SetActive(false);
		}

		// Scroll positions are reset before the grids are rebuilt.
		uiGridBody.ResetPosition();
		uiGridBodyAcc.ResetPosition();
		uiGridHeadAcc.ResetPosition();

		ResetLayout();
	}

	public void OnClickClose()
	{

		// Closing is blocked in tutorial mode, which also keeps the new-item markers.
		if (ManagerBase<UIManager>.Instance.IsTutorialMode()) return;
		ResetNewIcon();
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

    /// <summary>
    /// Overwrites the three stored new-item lists with empty lists, so items stay flagged as new
    /// only until the popup is closed once.
    /// </summary>
    void ResetNewIcon() {
        
		// Local Save - 일회용 new 처리
		ManagerBase<DataManager>.Instance.GetLocal().SetListData(PlayerLocalData.Key.List_NewBodyCloth, new List<int>());
		ManagerBase<DataManager>.Instance.GetLocal().SetListData(PlayerLocalData.Key.List_NewHeadAcc, new List<int>());
		ManagerBase<DataManager>.Instance.GetLocal().SetListData(PlayerLocalData.Key.List_NewBodyAcc, new List<int>());
    }

	/// <summary>
	/// Back navigation takes the same path as the close button, tutorial guard included.
	/// </summary>
	void OnNavigateBack()
	{
		OnClickClose();
	}

	public void ResetLayout()
	{
		// Clicks are unlocked because the grids are rebuilt from current data.
		isRequestLock = false;

		// Grids are emptied before cells are added; afterwards each scroll view's spring is
		// disabled and UpdateAll redraws the cells.
		uiGridBody.ClearItem();
		uiGridBodyAcc.ClearItem();
		uiGridHeadAcc.ClearItem();

		ResetLayoutPartsTab();

		uiGridBody.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
		uiGridBody.UpdateAll();
		uiGridBodyAcc.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
		uiGridBodyAcc.UpdateAll();
		uiGridHeadAcc.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
		uiGridHeadAcc.UpdateAll();
	}

	private void ResetLayoutPartsTab()
	{
		// init
		int headAccCount = 0;
		int bodyAccCount = 0;
		int bodyCount = 0;

		// Each counter is the index given to the next EquipCellData in its grid, so a take-off
		// cell takes index 0 and items follow; a head bag with two items gives take-off 0, items 1
		// and 2.
		if (headAccCount == 0)
		{
			EquipCellData takeOffData = new EquipCellData(headAccCount);
			takeOffData.TakeOffHeadAcc = true;

			uiGridHeadAcc.AddItem(takeOffData);
			headAccCount++;
		}

		if (bodyAccCount == 0)
		{
			EquipCellData takeOffData = new EquipCellData(bodyAccCount);
			takeOffData.TakeOffBodyAcc = true;

			uiGridBodyAcc.AddItem(takeOffData);
			bodyAccCount++;
		}

		// For the avatar the body grid has no take-off cell and its items start at index 0.
		if (bodyCount == 0 && equipTargetID.idType == IdentifierType.Mannequin)
		{
			EquipCellData takeOffData = new EquipCellData(bodyCount);
			takeOffData.TakeOffBody = true;

			uiGridBody.AddItem(takeOffData);
			bodyCount++;
		}

		// Bags of other types are ignored; a second bag of the same type appends to the same grid
		// and its counts replace the tab label.
		foreach (QuavaRix.ClothBag clothBag in clothBagList)
		{
			switch (clothBag.ClothBagType)
			{
				case ClothBagType.HeadAcc:
					int usingHeadAccSum = 0;
					// Capacity is looked up in the blueprint ClothBag table by the bag's
					// ClothBagRef.
					QuavaRix.Blueprint.ClothBag ori = BlueprintStorage.Instance.Tables.ClothBag[clothBag.ClothBagRef];

					if (clothBag.ItemList != null)
					{
						// Iterates a new list built from ItemList rather than ItemList itself.
						List<ClothBagItem> itemList = new List<ClothBagItem>(clothBag.ItemList);
						foreach (ClothBagItem cloth in itemList)
						{
							// Usage sums ItemCount, not entries: items with counts 2 and 1 show as
							// 3/capacity.
							usingHeadAccSum += cloth.ItemCount;

							uiGridHeadAcc.AddItem(
								UpdateEquipCellData(
									new EquipCellData(headAccCount, cloth, clothBag.ClothBagType)));
							headAccCount++;
						}
					}

					// Tab 0 shows head accessory usage, tab 1 body accessories, tab 2 body.
					tabs.Find("0/Label").GetComponent<UILabel>().text
						= string.Format("{0}/{1}", usingHeadAccSum, ori.Capacity);
					break;

				case ClothBagType.BodyAcc:
					int usingBodyAccSum = 0;
					QuavaRix.Blueprint.ClothBag ori2 = BlueprintStorage.Instance.Tables.ClothBag[clothBag.ClothBagRef];

					if (clothBag.ItemList != null)
					{
						List<ClothBagItem> itemList = new List<ClothBagItem>(clothBag.ItemList);
						foreach (ClothBagItem cloth in itemList)
						{
							usingBodyAccSum += cloth.ItemCount;

							uiGridBodyAcc.AddItem(
								UpdateEquipCellData(
									new EquipCellData(bodyAccCount, cloth, clothBag.ClothBagType)));
							bodyAccCount++;
						}
					}

					tabs.Find("1/Label").GetComponent<UILabel>().text
						= string.Format("{0}/{1}", usingBodyAccSum, ori2.Capacity);

					break;

				case ClothBagType.Body:
					int usingBodySum = 0;
					QuavaRix.Blueprint.ClothBag ori3 = BlueprintStorage.Instance.Tables.ClothBag[clothBag.ClothBagRef];

					if (clothBag.ItemList != null)
					{
						List<ClothBagItem> itemList = new List<ClothBagItem>(clothBag.ItemList);
						foreach (ClothBagItem cloth in itemList)
						{
							usingBodySum += cloth.ItemCount;

							uiGridBody.AddItem(
								UpdateEquipCellData(
									new EquipCellData(bodyCount, cloth, clothBag.ClothBagType)));
							bodyCount++;
						}
					}

					tabs.Find("2/Label").GetComponent<UILabel>().text
						= string.Format("{0}/{1}", usingBodySum, ori3.Capacity);
					break;

				default:
					break;
			}
		}
	}

	/// <summary>
	/// Updates the cell in place and returns the same object; cells with null Data come back
	/// untouched. IsEquipped is whether the avatar's appearance has the item's EquipmentRef
	/// equipped, and UnusedCount is the full ItemCount.
	/// </summary>
	EquipCellData UpdateEquipCellData(EquipCellData data)
	{
		if (data.Data == null)
			return data;

		bool isEquipped = false;
		bool avatarEquipped = false;
		bool mannequinEquipped = false;

		isEquipped = ManagerBase<DataManager>.Instance.GetMyAvatar().Appearence.IsEquipped(data.Data.EquipmentRef);
		mannequinEquipped = false;

		int count = data.Data.ItemCount;
		data.UnusedCount = count;

		data.IsEquipped = isEquipped;
		data.AvatarEquipped = avatarEquipped;
		data.MannequinEquipped = mannequinEquipped;
		data.BagType = data.BagType;

		return data;
	}

	/// <summary>
	/// Removes whatever the avatar wears in the HeadAcc socket; nothing happens while a request is
	/// pending or when the socket is empty. The slot argument is not read.
	/// </summary>
	public void OnTakeOffHeadAcc(GameObject slot)
	{
		if (isRequestLock)
			return;

		MyAvatarData myAvatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();

		Equipment originalEquipment = myAvatarData.Appearence.Outfit[Socket.HeadAcc];
		if (originalEquipment == null)
			return;

		TakeOffEquipment(originalEquipment, ClothBagType.HeadAcc);
	}

	/// <summary>
	/// Unequips locally before sending the removal for the equipment's socket; the callback
	/// registered through GOAction.New(gameObject).OnLive unlocks and refreshes the grid for
	/// bagType.
	/// </summary>
	void TakeOffEquipment(Equipment equipmentRef, ClothBagType bagType)
	{	
		CharacterHelper.UnequipItem(
			ManagerBase<DataManager>.Instance.GetMyAvatar(),
			equipmentRef.ID,
			false);

		isOutfitChanged = true;

		// The lock is set before sending so a second click cannot start another request; without a
		// reply it stays set until ResetLayout.
		isRequestLock = true;
		NetworkHelper.SendOutfitRemove(equipmentRef.Socket, GOAction.New(gameObject).OnLive(() => {
			isRequestLock = false;
			UpdateEquipmentView(bagType);
		}));
	}

	public void OnTakeOffBodyAcc(GameObject slot)
	{
		if (isRequestLock)
			return;

		MyAvatarData myAvatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();

		Equipment originalEquipment = myAvatarData.Appearence.Outfit[Socket.BodyAcc];
		if (originalEquipment == null)
			return;

		TakeOffEquipment(originalEquipment, ClothBagType.BodyAcc);
	}

	public void OnTakeOffBody(GameObject slot)
	{
		if (isRequestLock)
			return;
	}

	/// <summary>
	/// Equips the slot's item on the avatar with the same lock, local change and send sequence; the
	/// grid refreshed on reply is taken from the slot's data when the callback runs, and the sound
	/// plays right after sending.
	/// </summary>
	public void OnClickItemSlot(GameObject slot)
	{
		if (isRequestLock)
			return;

		AvatarEquipSlot selectSlot = slot.transform.GetComponent<AvatarEquipSlot>();

		ClothBagItem clothBagItem = selectSlot.GetData().Data;

		isRequestLock = true;
		isOutfitChanged = true;

		CharacterHelper.EquipItem(
			ManagerBase<DataManager>.Instance.GetMyAvatar(),
			clothBagItem.EquipmentRef,
			true);

		NetworkHelper.SendOutfitAdd(clothBagItem.EquipmentRef, GOAction.New(gameObject).OnLive(() => {
			isRequestLock = false;
			UpdateEquipmentView(selectSlot.GetData().BagType);
		}));

		ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Avatar-MakeOver", 0.7f, false);
	}

	/// <summary>
	/// Re-runs UpdateEquipCellData on every item of one grid so equipped flags match the new
	/// outfit, then redraws it; the other grids and unknown types are left alone.
	/// </summary>
	private void UpdateEquipmentView(ClothBagType type)
	{
		switch (type)
		{
			case ClothBagType.Body:
				uiGridBody.ForEachItem<EquipCellData>(a => UpdateEquipCellData(a));
				uiGridBody.UpdateAll();
				break;

			case ClothBagType.HeadAcc:
				uiGridHeadAcc.ForEachItem<EquipCellData>(a => UpdateEquipCellData(a));
				uiGridHeadAcc.UpdateAll();
				break;

			case ClothBagType.BodyAcc:
				uiGridBodyAcc.ForEachItem<EquipCellData>(a => UpdateEquipCellData(a));
				uiGridBodyAcc.UpdateAll();
				break;

			default:
				break;
		}
	}

	protected override void OnBeginShrink()
	{
		// Only outfit changes made through this popup lead to a new avatar picture.
		if (isOutfitChanged)
		{
			if (equipTargetID.idType != IdentifierType.Mannequin) // 본인 의상만 화면 갱신.
			{
				ManagerBase<UIManager>.Instance.TakeMyAvatarPicture();
			}
		}
	}
}
