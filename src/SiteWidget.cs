/*
 * Runs a popup for opening a site slot. It shows up to three required materials from the
 * referenced Site, with owned and needed counts, and enables the Expand button only when every
 * present material is covered. Start caches the Site and the avatar's stuff storage, and
 * OnUpdateView then activates the slots, sets their icons and runs the count and availability
 * passes, both of which read that cached storage. Slot children named "0", "1" and "2" map to
 * Material1, Material2 and Material3 in every handler. Crystal buttons buy a shortfall over the
 * network and refresh on reply, and Close bumps a locally stored counter that can send a
 * chance-shop open request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Color = UnityEngine.Color;

public class SiteWidget : PopupBaseType1 {

	public Transform target;
	public SiteData siteData;
	public Site siteRef;
	/// <summary>
	/// Avatar stuff storage cached in Start and read by the count and availability checks;
	/// OnClickCrystal fetches the storage again into a local of the same name.
	/// </summary>
	private StorageStuffData stuffStorage;
	
	/// <summary>
	/// Assigned in OnUpdateView, and UpdateItemCount finds slots under it, so counts can only be
	/// refreshed after OnUpdateView has run.
	/// </summary>
	private Transform needsView;
	
	/// <summary>
	/// Reads siteData.SiteRef, so siteData must be assigned before Start runs; siteRef and
	/// stuffStorage are filled before the view transform is set up.
	/// </summary>
	protected override void Start()
	{
		siteRef = siteData.SiteRef;
		MyAvatarData avatar = DataManager.Instance.GetMyAvatar();
		stuffStorage = avatar.StuffStorage;
		
		SetupViewTransform(transform.Find("Child"));
	}
	
	protected override void OnUpdateView()
	{
		Transform child = viewTransform;
		child.Find("Lock").gameObject.SetActive(false);
		child.Find("Needs").gameObject.SetActive(true);
		child.Find("Expand").gameObject.SetActive(true);
		
		//update needs view
		needsView = child.Find("Needs");
		Transform needsView0 = needsView.Find("0");
		Transform needsView1 = needsView.Find("1");
		Transform needsView2 = needsView.Find("2");
		
		// A slot is shown only when its material exists, and UpdateItemCount checks this active
		// state, so the fields of a null material are never read there.
		needsView0.gameObject.SetActive(siteRef.Material1 != null);
		if (needsView0.gameObject.activeSelf)
		{
			needsView0.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(siteRef.Material1.ItemRef);
		}
		needsView1.gameObject.SetActive(siteRef.Material2 != null);
		if (needsView1.gameObject.activeSelf)
		{
			needsView1.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(siteRef.Material2.ItemRef);
		}
		needsView2.gameObject.SetActive(siteRef.Material3 != null);
		if (needsView2.gameObject.activeSelf)
		{
			needsView2.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(siteRef.Material3.ItemRef);
		}
		// Slot activation above must come first, because both passes depend on which slots are
		// active.
		UpdateAllItemCount();
		UpdateAvailability();
	}
	
	private void SetGridColor(bool active)
	{
	}
	
	/// <summary>
	/// Writes "owned/needed" into the slot label, in red when short. Example: owning 3 of 5 shows
	/// "3/5" in red and the crystal button with the price of the 2 missing items; owning 5 or more
	/// shows the check mark instead.
	/// </summary>
	void UpdateItemCount(int slot, MaterialItem mat)
	{
		Transform slotObj = needsView.Find(slot.ToString());
		if (slotObj.gameObject.activeSelf)
		{
			int ownedCount = stuffStorage.FindItemByRefID(mat.ItemRef);
			int needCount = mat.Count;
			
			UILabel qty = slotObj.FindChild("Qtys").GetComponent<UILabel>();
			qty.text = ownedCount.ToString()+"/"+needCount.ToString();
			qty.color = (ownedCount < needCount)? Color.red : Color.white;
			
			if (ownedCount < needCount)
			{
				slotObj.Find("Crystal/Check").gameObject.SetActive(false);
				slotObj.Find("Crystal/Crystal").gameObject.SetActive(true);
				slotObj.Find("Crystal/Crystal").GetComponent<TButtonEnabler>().enableButton = true;
				// OnClickCrystal parses this label back as the purchase price, so the label is the
				// price that gets sent.
				slotObj.Find("Crystal/Crystal/Qtys").GetComponent<UILabel>().text = DataHelper.CalcCrystalOnItemPrice(mat.ItemRef, (needCount-ownedCount)).ToString();
			}
			else
			{
				slotObj.Find("Crystal/Check").gameObject.SetActive(true);
				slotObj.Find("Crystal/Crystal").gameObject.SetActive(false);
			}
		}
	}
	void UpdateAllItemCount()
	{
		UpdateItemCount(0, siteRef.Material1);
		UpdateItemCount(1, siteRef.Material2);
		UpdateItemCount(2, siteRef.Material3);
	}
	/// <summary>
	/// Expand is enabled only if every non-null material has an owned count at least equal to its
	/// Count; a site with no materials leaves it enabled.
	/// </summary>
	void UpdateAvailability()
	{
		bool active = true;
		if (siteRef.Material1 != null && stuffStorage.FindItemByRefID(siteRef.Material1.ItemRef) < siteRef.Material1.Count) active = false;
		if (siteRef.Material2 != null && stuffStorage.FindItemByRefID(siteRef.Material2.ItemRef) < siteRef.Material2.Count) active = false;
		if (siteRef.Material3 != null && stuffStorage.FindItemByRefID(siteRef.Material3.ItemRef) < siteRef.Material3.Count) active = false;
		SetGridColor(active);
		
		viewTransform.Find("Expand").GetComponent<TButtonEnabler>().enableButton = active;
	}
	
	/// <summary>
	/// Ignored unless the popup is expanded. An unmatched slot name leaves itemID at 0. Any visible
	/// storage tooltip is hidden before the tooltip is shown again, anchored at the pressed slot.
	/// </summary>
	public void OnPressSlot(GameObject slot)
	{
		if (!IsExpanded()) return;
		
		int itemID = 0;
		switch (slot.name)
		{
			case "0":
				itemID = siteRef.Material1.ItemRef;
				break;
				
			case "1":
				itemID = siteRef.Material2.ItemRef;
				break;
				
			case "2":
				itemID = siteRef.Material3.ItemRef;
				break;
		}
		
		if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Tooltip Storage Item"))
		{
			ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");
		}

		(ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem).UpdateView(itemID, slot.transform, StorageType.Stuff, true);
	}
	public void OnReleaseSlot(GameObject slot)
	{
	}
	public void OnDragOutSlot(GameObject slot)
	{
		ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");
	}
	
	/// <summary>
	/// Buys exactly the shortfall: needing 5 and owning 3 sends one item with Count 2, at the price
	/// read from the slot label. The first action refreshes this slot and the Expand state while
	/// this object is alive; the second opens the diamond shop widget through OnAlways.
	/// </summary>
	public void OnClickCrystal(GameObject slot)
	{
		if (!IsExpanded()) return;

		MaterialItem neededItem = null;
		if ( slot.name=="0" ){
			neededItem = this.siteRef.Material1;
		}else if ( slot.name=="1" ){
			neededItem = this.siteRef.Material2;
		}else if ( slot.name=="2" ){
			neededItem = this.siteRef.Material3;
		}
		
		StorageStuffData stuffStorage = DataManager.Instance.GetMyAvatar().StuffStorage;
		short curCnt = (short)stuffStorage.FindItemByRefID(neededItem.ItemRef);
		
		MaterialItem buyItem = new MaterialItem();
		buyItem.ItemRef = neededItem.ItemRef;
		buyItem.Count = (short)(neededItem.Count-curCnt);
		
		int price = Int32.Parse(slot.transform.FindChild("Crystal/Crystal/Qtys").GetComponent<UILabel>().text);
		// Disabled so the purchase is not sent twice; UpdateItemCount enables it again only if the
		// slot is still short after the refresh.
		slot.transform.FindChild("Crystal/Crystal").GetComponent<TButtonEnabler>().enableButton = false;
		
		List<MaterialItem> matList = new List<MaterialItem>();
		matList.Add(buyItem);
		NetworkHelper.SendBarnMaterialItemBuy(
            matList, 
			price, 
			GOAction.New(gameObject).OnLive(()=>{
				UpdateItemCount(Int32.Parse(slot.name), neededItem);
				UpdateAvailability();
			}), 
			GOAction.New().OnAlways(()=>{
				ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
			})
		);

	}
	/// <summary>
	/// Sends the open request for this slot id and returns to the basic UI state; the Expand button
	/// is enabled only through UpdateAvailability.
	/// </summary>
	public void OnClickExpand()
	{
		if (!IsExpanded()) return;
		
		NetworkHelper.SendSiteOpen(siteData.SlotId);
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}
	/// <summary>
	/// Leaves the popup, then counts closes in local data under Chance_SiteCount, starting from a
	/// default of 0, so the first close stores 1. A stored -1 is left untouched and skips the
	/// chance-shop check.
	/// </summary>
	public void OnClickClose()
	{
		if (!IsExpanded()) return;
		
		ManagerBase<UIManager>.Instance.ChangeToBasicState();

		int siteCnt = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.Chance_SiteCount, 0);
		if (siteCnt == -1)
		{
			return ;
		}

		siteCnt++;

		ManagerBase<DataManager>.Instance.GetLocal().SetData(PlayerLocalData.Key.Chance_SiteCount, siteCnt);
		
		List<AvatarChanceShop> avatarChanceShopList = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarChanceShopList;

		// A new chance shop is considered only when the avatar has no entries, or none whose
		// ExpireAt is later than the network time.
		if ( avatarChanceShopList == null || 
			avatarChanceShopList.Exists(a => a.ExpireAt > ManagerBase<NetworkManager>.Instance.Now) == false 
		)
		{
			var items = BlueprintStorage.Instance.Tables.ChanceShop.Records;
			// Only the first SiteOpen record in table order is checked, because the break runs
			// whether or not it matched. Example: with Value 3, a count of 3 and a level of at
			// least LevLimit, the open request is sent unless an entry with that sale id already
			// exists.
			foreach ( KeyValuePair<int, ChanceShop> item in items ){
				if ( item.Value.Action == ChanceShopAction.SiteOpen ){
					if( item.Value.Value <= siteCnt && item.Value.LevLimit <= ManagerBase<DataManager>.Instance.GetMyAvatar().Level)
					{
						if ( avatarChanceShopList == null || 
							avatarChanceShopList.Exists(a => a.SaleItemRef == item.Value.ChanceShopID) == false )
						{
							NetworkHelper.SendChanceShopOpen(item.Value.ChanceShopID);
						}
					}
					break;
				}
			}
		}
		
	}

	/// <summary>
	/// Back navigation behaves exactly like Close, including the counter update.
	/// </summary>
	private void OnNavigateBack()
	{
		OnClickClose();
	}
	
}
