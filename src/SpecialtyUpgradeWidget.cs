/*
 * Shows what raising a specialty maker by one grade costs and gives, and sends the upgrade
 * request. UpdateView loads the maker's current blueprint and the next grade in its group.
 * UpdateAllMaterialItems then fills in the grades, process times and up to three material slots,
 * and UpdateAvailability decides whether the upgrade button is enabled. A missing material can be
 * bought with crystals slot by slot, and a successful purchase redraws that slot and the
 * availability. While an upgrade request is in flight, the storage's CapacityLocked flag is set,
 * and both response callbacks clear it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Color = UnityEngine.Color;

public class SpecialtyUpgradeWidget : PopupBaseType1 
{

	/// <summary>
	/// Set by SpecialtyWidget.OnClickUpgrade when this popup is created; UpdateView uses it to pick
	/// which maker's data to read.
	/// </summary>
	public int specialtyMakerNo;

	// local data
	QuavaRix.Blueprint.Specialty curSpecialtyRef;
	/// <summary>
	/// The next grade in the same group; its materials and process time are what the upgrade costs
	/// and yields.
	/// </summary>
	QuavaRix.Blueprint.Specialty nextSpecialtyRef;

	/// <summary>
	/// True only when storage holds at least the required count of every non-null material of the
	/// next grade.
	/// </summary>
	bool upgradable;
	SpecialtyMakerData specialtyData;
	/// <summary>
	/// Its CapacityLocked flag also serves as the in-flight guard for the upgrade request.
	/// </summary>
	StorageStuffData matStorageData;
	
	static Core.Action dmo;
	static Core.Action dmp;
	
	protected override void Start()
	{
		base.Start();
		SetupViewTransform(transform.FindChild("Child"));
	}
	
	protected override void OnUpdateView()
	{
		UpdateView();
	}
	
	void UpdateView()
	{
		upgradable = false;

		specialtyData = ManagerBase<DataManager>.Instance.GetSpecialtyMaker(specialtyMakerNo);
		matStorageData = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;
		curSpecialtyRef = specialtyData.SpecialtyMakerRef;
		// Looked up by group and current grade, so the popup always compares exactly one step up.
		nextSpecialtyRef = BlueprintStorage.Instance.GetNextSpecialty(curSpecialtyRef.GroupID, curSpecialtyRef.Grade);
		
		// Slots are drawn before availability is computed, because UpdateAvailability sets the
		// upgrade button last.
		UpdateAllMaterialItems();
		UpdateAvailability();
	}
	
	void UpdateAllMaterialItems()
	{
		Transform txtView = transform.Find("Child/UpgradeView/Capacity");
		txtView.Find("Star1/Label").GetComponent<UILabel>().text = curSpecialtyRef.Grade.ToString();
		txtView.Find("Star2/Label").GetComponent<UILabel>().text = nextSpecialtyRef.Grade.ToString();

		// ProcessTime is in minutes; for example, 90 becomes a 1h30m TimeSpan before formatting.
		TimeSpan from = TimeSpan.FromMinutes(curSpecialtyRef.ProcessTime);
		TimeSpan to = TimeSpan.FromMinutes(nextSpecialtyRef.ProcessTime);
		txtView.Find("From").GetComponent<UILabel>().text = from.GetFullTimeSpanString();
		txtView.Find("To").GetComponent<UILabel>().text = to.GetFullTimeSpanString();
		
		Transform view = transform.Find("Child/UpgradeView/Req");
		view.gameObject.SetActive(true);
		UpdateMatrialItem(view.FindChild("0"), nextSpecialtyRef.Material1);
		UpdateMatrialItem(view.FindChild("1"), nextSpecialtyRef.Material2);
		UpdateMatrialItem(view.FindChild("2"), nextSpecialtyRef.Material3);

		// Slots for absent materials were deactivated, so the grid is repositioned to close the
		// gaps.
		view.GetComponent<UIGrid>().repositionNow = true;
	}
	
	void UpdateAvailability()
	{
		// Starts true, and each present material can only clear it; for example, needing 5 while
		// holding 3 makes it false, and a null material adds no requirement.
		upgradable = true;
		if( nextSpecialtyRef.Material1 != null )
		{
			int count = matStorageData.FindItemByRefID(nextSpecialtyRef.Material1.ItemRef);
			if( count < nextSpecialtyRef.Material1.Count )
				upgradable = false;
		}
		if( nextSpecialtyRef.Material2 != null )
		{
			int count = matStorageData.FindItemByRefID(nextSpecialtyRef.Material2.ItemRef);
			if( count < nextSpecialtyRef.Material2.Count )
				upgradable = false;
		}
		if( nextSpecialtyRef.Material3 != null )
		{
			int count = matStorageData.FindItemByRefID(nextSpecialtyRef.Material3.ItemRef);
			if( count < nextSpecialtyRef.Material3.Count )
				upgradable = false;
		}

		// The button also needs no request in flight (CapacityLocked) and an expanded popup.
		transform.Find("Child/UpgradeView/UpgradeBtn").GetComponent<TButtonEnabler>().enableButton = upgradable && !matStorageData.CapacityLocked && IsExpanded();
	}
	
	void UpdateMatrialItem(Transform matSlot, MaterialItem mat)
	{
		// An ItemRef of 0 counts as an empty slot, the same as a null material.
		if( mat == null || mat.ItemRef == 0 )
		{
			matSlot.gameObject.SetActive(false);
			return;
		}
		
		matSlot.gameObject.SetActive(true);
		
		int count = matStorageData.FindItemByRefID(mat.ItemRef);
		bool enoughMat = count >= mat.Count;
		QuavaRix.Blueprint.Stuff matRef = BlueprintStorage.Instance.Tables.Stuff[mat.ItemRef];
		
		matSlot.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName(matRef.Name);
		matSlot.FindChild("Qtys").GetComponent<UILabel>().text = count.ToString()+"/"+mat.Count.ToString();
		matSlot.FindChild("Qtys").GetComponent<UILabel>().color = enoughMat ? Color.white : Color.red;
		
		if( enoughMat )
		{
			matSlot.Find("Crystal/Check").gameObject.SetActive(true);
			matSlot.Find("Crystal/Crystal").gameObject.SetActive(false);
		}
		else
		{
			matSlot.Find("Crystal/Check").gameObject.SetActive(false);
			Transform crysView = matSlot.Find("Crystal/Crystal");
			crysView.gameObject.SetActive(true);
			crysView.GetComponent<TButtonEnabler>().enableButton = true;
			GOHelper.GetComponent<TDoubleClickButton>(crysView.gameObject).enabled = true;
			
			// Priced for the shortfall only: needing 5 while holding 3 prices 2 units.
			int price = DataHelper.CalcCrystalOnItemPrice(matRef.ID, mat.Count-count);
			crysView.FindChild("Qtys").GetComponent<UILabel>().text = price.ToString();
		}
	}
	
	public void OnClickCrystal(GameObject slot)
	{
		if( !IsExpanded() )
			return;
		
		MaterialItem mat = null;
		// Slot names "0", "1" and "2" match the child names UpdateAllMaterialItems fills, mapping
		// to Material1 through Material3.
		if( slot.name == "0" )
			mat = nextSpecialtyRef.Material1;
		else if( slot.name == "1" )
			mat = nextSpecialtyRef.Material2;
		else if( slot.name == "2" )
			mat = nextSpecialtyRef.Material3;
		
		// The amount bought is the shortfall, cast to short to fit MaterialItem.Count.
		short count = (short)matStorageData.FindItemByRefID(mat.ItemRef);
		MaterialItem buyItem = new MaterialItem(){ ItemRef = mat.ItemRef, Count = (short)(mat.Count-count) };
		
		// The price is read back from the label UpdateMatrialItem wrote, so the request carries
		// the price that was shown.
		int price = int.Parse(slot.transform.FindChild("Crystal/Crystal/Qtys").GetComponent<UILabel>().text);
		// Disabled to block a repeat purchase until the success callback redraws the slot.
		slot.transform.FindChild("Crystal/Crystal").GetComponent<TButtonEnabler>().enableButton = false;
		
		List<MaterialItem> items = new List<MaterialItem>();
		items.Add(buyItem);
		
		NetworkHelper.SendBarnMaterialItemBuy(items, price, 
		GOAction.New(base.gameObject).OnLive(()=>{
			// Runs only while this widget's object is alive; it redraws just the bought slot and
			// then rechecks the button.
			UpdateMatrialItem(slot.transform, mat);
			UpdateAvailability();
		}),
		GOAction.New().OnAlways(()=>{
			ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
		})
		);
	}
	
	public void OnPressMaterialItem(GameObject item)
	{
		if( !IsExpanded() )
			return;
		
		// Stays 0 for any other slot name, so no tooltip is shown.
		int refID = 0;
		if( item.name == "0" )
			refID = nextSpecialtyRef.Material1.ItemRef;
		else if( item.name == "1" )
			refID = nextSpecialtyRef.Material2.ItemRef;
		else if( item.name == "2" )
			refID = nextSpecialtyRef.Material3.ItemRef;
		
		if( refID != 0 )		
		{
			// An open tooltip is hidden first so the new one is anchored at this slot.
			if( ManagerBase<WidgetManager>.Instance.IsWidgetActive("Tooltip Storage Item") )
				ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");
			
			(ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem).
				UpdateView(refID, item.transform, StorageType.Stuff, true);
		}
	}
	
	public void OnReleaseMaterialItem(GameObject item)
	{
	}
	
	
	public void OnClickUpgradeConfirm()
	{
		if( !IsExpanded() )
			return;
		
		if( upgradable && !matStorageData.CapacityLocked )
		{
			// Locked before the request and redrawn at once, so UpdateAvailability disables the
			// button immediately.
			matStorageData.CapacityLocked = true;
			UpdateAllMaterialItems();
			UpdateAvailability();
			
			NetworkHelper.SendSpecialtyMakerUpgrade(specialtyMakerNo,
			GOAction.New(base.gameObject).OnLive(()=>{
				// Unlocks and closes on a response while the widget lives; OnDead still unlocks if
				// the widget is gone.
				matStorageData.CapacityLocked = false;
				OnClickExpandClose(); }).OnDead(()=>{
					matStorageData.CapacityLocked = false;
				}),
			GOAction.New(base.gameObject).OnAlways(()=>{
				// This second action resets the local Chance_BarnCount value.
				ManagerBase<DataManager>.Instance.GetLocal().SetData(PlayerLocalData.Key.Chance_BarnCount, 0);
			}));
		}
	}
	
	private void HideDoubleClickUI()
	{
		Transform view = transform.Find("Child/UpgradeView/Req");
		view.gameObject.SetActive(true);
		
		// Covers the fixed three slots, turning off the double-click component and force-disabling
		// each crystal button.
		for( int i = 0; i < 3; i++)
		{
			Transform matSlot = view.FindChild(i.ToString());
			GOHelper.GetComponent<TDoubleClickButton>(matSlot.Find("Crystal/Crystal").gameObject).enabled = false;
			TDoubleClickButton.ForceDisable(matSlot.Find("Crystal/Crystal").gameObject);
		}
	}
	
	public void OnClickExpandClose()
	{
		if( !IsExpanded() )
			return;
		
		HideDoubleClickUI();

		// The storage widget, if present, refreshes its own upgrade display before the UI returns
		// to its basic state.
		StorageWidget storeWdgt = ManagerBase<WidgetManager>.Instance.GetWidget<StorageWidget>("Storage Widget");
		if( storeWdgt != null )
			storeWdgt.UpdateStorageUpgrade();

		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}
	
	void OnNavigateBack()
	{
		OnClickExpandClose();
	}
	
	protected override void OnEndExpand()
	{
		// Redrawn after the expand animation, so counts reflect storage at that moment.
		UpdateAllMaterialItems();
		UpdateAvailability();
	}
}
