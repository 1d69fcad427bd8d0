/*
 * Popup for upgrading the barn or, when isSeed is set, the silo. UpdateView reads the avatar's
 * current warehouse row, looks up the next grade, and fills in the capacity labels and up to three
 * material slots. The upgrade button is enabled only when every material is held, the storage is
 * not capacity-locked, and the popup is expanded. Missing materials can be bought with crystals
 * per slot. Confirming sends the capacity request and holds CapacityLocked until it answers, and
 * closing counts upgrades toward opening a chance shop.
 */
using Core;
using System;
using System.Collections.Generic;
using System.Linq;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using Color = UnityEngine.Color;

public class StorageUpgradeWidget : PopupBaseType1
{
	private QuavaRix.Blueprint.WareHouse curStorageRef;
	private QuavaRix.Blueprint.WareHouse nextStorageRef;

	/// <summary>
	/// Set by UpdateAvailability and read again by OnClickUpgradeConfirm before it sends the
	/// request.
	/// </summary>
	private bool upgradable = false;
	/// <summary>
	/// Materials are always counted in the avatar's stuff storage, even for the silo. Its
	/// CapacityLocked flag guards against sending a second upgrade.
	/// </summary>
	StorageStuffData matStorageData;

	/// <summary>
	/// Chooses silo or barn for the warehouse reference, title, icon, tooltip type, network request
	/// and chance counter key.
	/// </summary>
	public bool isSeed;

	protected override void Start ()
	{
		base.Start ();

		SetupViewTransform (transform.FindChild ("Child") );
	}

	protected override void OnUpdateView ()
	{
		UpdateView();

		GameObject titleLabel = transform.Find ("Child/UpgradeView/Title/Label").gameObject;
		titleLabel.GetComponent<UILabel>().text = this.isSeed
			? StringUtil.GetUIString ("Storage_Upgrade_Silo")
			: StringUtil.GetUIString ("Storage_Upgrade_Barn");
	}

	public override void Show ()
	{
		base.Show ();

		// Registers Hide as the backscreen's action, so dismissing the backscreen closes this
		// popup.
		WidgetManager.Instance.ShowBackscreen (GetComponent<UIPanel> (), GOAction.New(gameObject).OnLive(new Core.Action(delegate {
			Hide ();
		})), true, false);
	}

	public override void Hide ()
	{
		base.Hide ();

		// Pairs with ShowBackscreen in Show.
		WidgetManager.Instance.HideBackscreen ();
	}

	void UpdateView ()
	{
		upgradable = false;

		matStorageData = DataManager.Instance.GetMyAvatar ().StuffStorage;
		int warehouseRef = isSeed ? DataManager.Instance.GetMyAvatar ().SeedStorage.WareHouseRef : DataManager.Instance.GetMyAvatar ().StuffStorage.WareHouseRef;

		curStorageRef = BlueprintStorage.Instance.Tables.WareHouse [ warehouseRef ];
		// The next row is found from the current Grade, and every later step reads nextStorageRef.
		nextStorageRef = BlueprintStorage.Instance.GetNextWarehouse (isSeed, curStorageRef.Grade);

		UpdateAllMaterialItems ();

		UpdateAvailability ();

		Transform Capacity = transform.Find ("Child/UpgradeView/Capacity");

		// Icon child "0" is the silo icon and "1" is the barn icon.
		Capacity.Find("Icon/0").gameObject.SetActive(isSeed);
		Capacity.Find("Icon/1").gameObject.SetActive(!isSeed);

	}

	void UpdateAllMaterialItems()
	{
		Transform Capacity = transform.Find ("Child/UpgradeView/Capacity");

		Capacity.Find("From").GetComponent<UILabel>().text = curStorageRef.Capacity.ToString();
		Capacity.Find("To").GetComponent<UILabel>().text = nextStorageRef.Capacity.ToString();

		Transform Req = transform.Find ("Child/UpgradeView/Req");
		Req.gameObject.SetActive (true);

		// The slot names "0", "1" and "2" are what OnClickCrystal and OnPressMaterialItem match
		// against.
		UpdateMatrialItem (Req.FindChild ("0"), nextStorageRef.Material1);
		UpdateMatrialItem (Req.FindChild ("1"), nextStorageRef.Material2);
		UpdateMatrialItem (Req.FindChild ("2"), nextStorageRef.Material3);

		// Slots may have been hidden, so the grid is laid out again.
		Req.GetComponent<UIGrid>().repositionNow = true;
	}

	void UpdateAvailability()
	{
		// Starts as true, and any material short of its count clears it. For example, needing 5
		// while holding 3 makes it false.
		upgradable = true;

		if (matStorageData.FindItemByRefID (nextStorageRef.Material1.ItemRef, null) < nextStorageRef.Material1.Count)
		{
			upgradable = false;
		}
		if (matStorageData.FindItemByRefID (nextStorageRef.Material2.ItemRef, null) < nextStorageRef.Material2.Count)
		{
			upgradable = false;
		}
		if (matStorageData.FindItemByRefID (nextStorageRef.Material3.ItemRef, null) < nextStorageRef.Material3.Count)
		{
			upgradable = false;
		}

		// final check
		transform.Find ("Child/UpgradeView/UpgradeBtn").GetComponent<TButtonEnabler> ().enableButton = upgradable && !matStorageData.CapacityLocked && IsExpanded();
	}

	private void UpdateMatrialItem(Transform matSlot, MaterialItem mat)
	{
		// An ItemRef of 0 marks an unused material slot, which stays hidden.
		if (mat == null || (mat.ItemRef == 0))
		{
			matSlot.gameObject.SetActive (false);
			return;
		}

		matSlot.gameObject.SetActive (true);

		int haveAmount = matStorageData.FindItemByRefID (mat.ItemRef, null);
		bool enough = (haveAmount >= mat.Count);

		QuavaRix.Blueprint.Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[mat.ItemRef];

		matSlot.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName(stuff.Name);

		matSlot.FindChild("Qtys").GetComponent<UILabel>().text = haveAmount.ToString() + "/" + mat.Count.ToString();
		matSlot.FindChild("Qtys").GetComponent<UILabel>().color = enough ? Color.white : Color.red;

		if (enough)
		{
			matSlot.Find ("Crystal/Check").gameObject.SetActive (true);
			matSlot.Find ("Crystal/Crystal").gameObject.SetActive (false);
		}
		else
		{
			matSlot.Find ("Crystal/Check").gameObject.SetActive (false);

			Transform crystal = matSlot.Find ("Crystal/Crystal");
			crystal.gameObject.SetActive (true);
			crystal.GetComponent<TButtonEnabler> ().enableButton = true;

			GOHelper.GetComponent<TDoubleClickButton>(crystal.gameObject).enabled = true;
			// Only the shortfall is priced. Needing 5 and holding 3 prices 2 items.
			crystal.FindChild("Qtys").GetComponent<UILabel>().text = DataHelper.CalcCrystalOnItemPrice(stuff.ID, mat.Count - haveAmount ).ToString();
		}
	}

	public void OnClickCrystal(GameObject slot)
	{
		if (!IsExpanded ()) return;

		// get material
		MaterialItem material = null;
		if ("0" == slot.name)
		{
			material = nextStorageRef.Material1;
		}
		else if ("1" == slot.name)
		{
			material = nextStorageRef.Material2;
		}
		else if ("2" == slot.name)
		{
			material = nextStorageRef.Material3;
		}

		// The bought count is the remaining shortfall, narrowed to short.
		short haveAmount = ( short )matStorageData.FindItemByRefID (material.ItemRef, null);
		// build material item
		MaterialItem buyMaterial = new MaterialItem
		{
			ItemRef = material.ItemRef,
			Count = ( short )(material.Count - haveAmount)
		};

		// The price is read back from the label UpdateMatrialItem wrote, so that label must hold a
		// plain integer.
		int crystalPrice = int.Parse ( slot.transform.FindChild("Crystal/Crystal/Qtys").GetComponent<UILabel>().text );


		// Disabled before the request so the same purchase cannot be sent again while waiting. The
		// success action redraws this slot and rechecks the button.
		slot.transform.FindChild("Crystal/Crystal").GetComponent<TButtonEnabler> ().enableButton = false;
		List<MaterialItem> buyList = new List<MaterialItem>();
		buyList.Add (buyMaterial);
		// The success action refreshes only this slot and the button. The second action opens the
		// diamond shop widget.
		NetworkHelper.SendBarnMaterialItemBuy (buyList, crystalPrice,
			GOAction.New(gameObject).OnLive( new Core.Action(delegate() {
			//success
			UpdateMatrialItem(slot.transform, material);
			UpdateAvailability();
		})),GOAction.New().OnAlways(new Core.Action(delegate() {
			ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
		})));
	}

	public void OnPressMaterialItem(GameObject item)
	{
		if (!IsExpanded ()) return;

		int refID = 0;

		if ("0" == item.name)
		{
			refID = nextStorageRef.Material1.ItemRef;
		}
		else if ("1" == item.name)
		{
			refID = nextStorageRef.Material2.ItemRef;
		}
		else if ("2" == item.name)
		{
			refID = nextStorageRef.Material3.ItemRef;
		}

		// A slot name other than "0" to "2" leaves refID at 0 and shows nothing.
		if (refID != 0)
		{
			// Any open tooltip is hidden first so the new one is laid out fresh for this item.
			if (WidgetManager.Instance.IsWidgetActive ("Tooltip Storage Item"))
			{
				WidgetManager.Instance.HideWidget ("Tooltip Storage Item");
			}
			if (isSeed)
			{
				(WidgetManager.Instance.ShowWidget ("Tooltip Storage Item") as TooltipStorageItem).UpdateView (refID, item.transform, StorageType.Crop, true);
			}
			else
			{
				(WidgetManager.Instance.ShowWidget ("Tooltip Storage Item") as TooltipStorageItem).UpdateView (refID, item.transform, StorageType.Stuff, true);
			}
		}
	}

	public void OnReleaseMaterialItem(GameObject item)
	{
	}

	public void OnClickUpgradeConfirm()
	{
		if (!IsExpanded ()) return;

		// The lock is set and the view redrawn before sending, so the button turns off at once.
		// Both outcomes of the request clear the lock again.
		if (upgradable && !matStorageData.CapacityLocked)
		{
			// lock
			matStorageData.CapacityLocked = true;
			UpdateAllMaterialItems ();
			UpdateAvailability ();

			if (isSeed)
			{
				// On success the popup closes through OnClickExpandClose. The second action resets
				// the silo chance counter to 0 and shows the storage widget's completion view.
				NetworkHelper.SendSiloCapacityIncrease (nextStorageRef.ID,
					GOAction.New (gameObject).OnLive (new Core.Action (() => {
                        matStorageData.CapacityLocked = false;
                        OnClickExpandClose();
					})).OnDead (new Core.Action (() => {
                        matStorageData.CapacityLocked = false;
                    })),
					GOAction.New(gameObject).OnAlways(new Core.Action(delegate() { //reset chance shop counter
                        DataManager.Instance.GetLocal().SetData(PlayerLocalData.Key.Chance_SiloCount, 0);
						StorageWidget widget = WidgetManager.Instance.GetWidget<StorageWidget>("Storage Widget");
						if (widget != null)
                            widget.ShowExpandCompleteView(true);
					}))
				);
			}
			else
			{
				// Same flow as the silo branch, using the barn counter key.
				NetworkHelper.SendBarnCapacityIncrease (nextStorageRef.ID,
					GOAction.New (gameObject).OnLive (new Core.Action (() => {
                        matStorageData.CapacityLocked = false;
                        OnClickExpandClose();
					})).OnDead (new Core.Action (() => {
                        matStorageData.CapacityLocked = false;
                    })),
					GOAction.New(gameObject).OnAlways(new Core.Action(delegate() { //reset chance shop counter
                        DataManager.Instance.GetLocal().SetData(PlayerLocalData.Key.Chance_BarnCount, 0);
						StorageWidget widget = WidgetManager.Instance.GetWidget<StorageWidget>("Storage Widget");
						if (widget != null)
							widget.ShowExpandCompleteView(true);
					}))
				);
			}

		}
	}

	void HideDoubleClickUI()
	{
		Transform Req = transform.Find ("Child/UpgradeView/Req");
		Req.gameObject.SetActive (true);
		// Turns off the crystal double-click buttons in all three material slots.
		for (int i = 0; i < 3; ++i)
		{
			Transform si = Req.FindChild (i + "");
			GOHelper.GetComponent<TDoubleClickButton> (si.Find ("Crystal/Crystal").gameObject).enabled = false;
			TDoubleClickButton.ForceDisable (si.Find ("Crystal/Crystal").gameObject);
		}
	}

	public void OnClickExpandClose()
	{
		if (!IsExpanded ())
			return;

		HideDoubleClickUI();

		// The storage widget is refreshed before this popup hides.
		StorageWidget widget = WidgetManager.Instance.GetWidget<StorageWidget>("Storage Widget");
		if (widget != null)
			widget.UpdateStorageUpgrade();

		this.Hide();

        // The upgrade counter defaults to 0, and a stored value of -1 switches counting off
        // entirely.
        int upOnceCounter = DataManager.Instance.GetLocal().GetData(isSeed ? PlayerLocalData.Key.Chance_SiloCount : PlayerLocalData.Key.Chance_BarnCount, 0);
		if (upOnceCounter != -1)
		{
			++upOnceCounter;
			List<AvatarChanceShop> playerChanceList = DataManager.Instance.GetMyAvatar ().AvatarChanceShopList;
			// While any owned chance shop has not expired, nothing new opens, but the counter
			// still rises.
			if (playerChanceList != null && playerChanceList.Exists(a => a.ExpireAt > NetworkManager.Instance.Now)) {
			}
			else
			{
				var table = BlueprintStorage.Instance.Tables.ChanceShop.Records;
				foreach (var pair in table)
				{
					// Action 1 matches silo records and 0 matches barn records. Only the first
					// matching record is checked, because of the break. If its Value is 3 and the
					// counter has just reached 3, the shop opens once the avatar's level meets
					// LevLimit and the shop is not already owned.
					if ((int)pair.Value.Action == (isSeed ? 1 : 0)) {

						if (pair.Value.Value <= (int)upOnceCounter
							&& pair.Value.LevLimit <= DataManager.Instance.GetMyAvatar().Level) {
							if (playerChanceList == null || !playerChanceList.Exists(a => a.SaleItemRef == pair.Value.ChanceShopID))
							{
								NetworkHelper.SendChanceShopOpen (pair.Value.ChanceShopID);
							}
						}
						break;
					}
				}
			}
			// The incremented counter is saved whether or not a shop was opened.
			DataManager.Instance.GetLocal().SetData(isSeed ? PlayerLocalData.Key.Chance_SiloCount : PlayerLocalData.Key.Chance_BarnCount, (int)upOnceCounter);
		}
	}

	private void OnNavigateBack()
	{
		// Back navigation closes the popup the same way as the close button.
		OnClickExpandClose();
	}

	protected override void OnEndExpand ()
	{
		// Redraws the slots and the button state once the expand animation finishes.
		UpdateAllMaterialItems ();
		UpdateAvailability ();
	}

}
