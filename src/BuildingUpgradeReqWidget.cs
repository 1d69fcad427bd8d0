/*
 * Presents the cost of upgrading a building, either a coin price or a list of materials, and sends
 * the upgrade request once the cost is met. SetTargetInfo stores the building type and id, the
 * next reference id, the materials, the coin price and the before and after names. OnUpdateView
 * shows the coin view when the price is nonzero and the material view otherwise. Missing materials
 * can be bought with crystals slot by slot, after which the slot and the confirm button are
 * refreshed. Closing also advances a local house-upgrade counter that may open a chance shop.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using System.Collections.Generic;

public class BuildingUpgradeReqWidget : PopupBaseType1 
{
	public Transform materialView;
	public Transform coinView;
	public Transform gradeView;
		
	/// <summary>
	/// Slot i in materialView is the child named by i, so list order and slot names must match.
	/// OnClickCrystal and OnPressMaterialItem turn the slot name back into an index.
	/// </summary>
	private List<MaterialItem> materials = new List<MaterialItem>();
	private IdentifierType targetBuildingType;
	private int upgradeCoin;
	private long buildingId;
	private int nextRefId;
	private string currentName;
	private string nextName;
	
	protected override void Start()
	{
		base.Start();
		
		SetupViewTransform(this.transform.FindChild("Child"));
	}

	protected override void OnUpdateView()
	{
		if(upgradeCoin != 0) {
			UpdateCoinView();
		}
		else {
			UpdateMaterialView();
		}

		gradeView.FindChild("Before").GetComponent<UILabel>().text = currentName;
		gradeView.FindChild("After").GetComponent<UILabel>().text = nextName;
	}
	
	public void SetTargetInfo(IdentifierType idType, long buildingId, int nexRefId, List<MaterialItem> materials, int upgradeCoin, string currentName, string nextName)
	{
		this.targetBuildingType = idType;
		this.buildingId = buildingId; 
		this.nextRefId = nexRefId;

		this.materials = materials;

		this.upgradeCoin = upgradeCoin;
		this.currentName = currentName;
		this.nextName = nextName;
	}
	
	public void OnClickClose()
	{
		// Each material slot's crystal button gets its double-click handling disabled before the
		// popup shrinks.
		for(int i = 0; i < materials.Count; i++) {
			var slot = materialView.FindChild(i.ToString());
			GOHelper.GetComponent<TDoubleClickButton>(slot.Find("Crystal/Crystal").gameObject).enabled = false;
			TDoubleClickButton.ForceDisable(slot.Find("Crystal/Crystal").gameObject);
		}

		transform.FindChild("BackGround").gameObject.SetActive(false);
		
		Shrink();

		if (targetBuildingType == IdentifierType.House)
		{
			int houseCount =  ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.Chance_HouseCount, 0);
			// A stored value of -1 stops the counting and skips the chance shop check.
			if (houseCount != -1)
			{
				++houseCount;
				ManagerBase<DataManager>.Instance.GetLocal().SetData(PlayerLocalData.Key.Chance_HouseCount, houseCount);
				
				List<AvatarChanceShop> chanceShopList = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarChanceShopList; 
				// A chance shop is only looked for when the avatar has no entry expiring after the
				// network manager's current time.
				if (chanceShopList == null || chanceShopList.Exists((AvatarChanceShop a) =>
				                                                    { return a.ExpireAt > ManagerBase<NetworkManager>.Instance.Now; } ) == false)
				{
					var chanceShopTable =  BlueprintStorage.Instance.Tables.ChanceShop.Records;
					foreach(var chanceShop in chanceShopTable)
					{
						if (chanceShop.Value.Action == ChanceShopAction.HouseUpgrade)
						{
							// Only the first HouseUpgrade record is considered, because the loop
							// breaks after it whether or not it qualifies. That record opens when
							// the counter has reached its Value (for example Value 3 and a counter
							// now at 3) and the level limit is met. It does not open if the avatar
							// already holds an entry for that chance shop id.
							if (chanceShop.Value.Value <= houseCount && chanceShop.Value.LevLimit <= ManagerBase<DataManager>.Instance.GetMyAvatar().Level)
							{
								if (chanceShopList == null || chanceShopList.Exists(
									(AvatarChanceShop a) => 
									{ return a.SaleItemRef == chanceShop.Value.ChanceShopID; }) == false)
								{
									NetworkHelper.SendChanceShopOpen(chanceShop.Value.ChanceShopID);
								}
							}
							break;
						}
					}	// ~foreach
				}
			}
		}
	}

	private void OnNavigateBack()
	{
		OnClickClose();    
	}

	private void UpdateCoinView()
	{
		coinView.gameObject.SetActive(true);
		materialView.gameObject.SetActive(false);
		
		coinView.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Coin");
		coinView.FindChild("Qtys").GetComponent<UILabel>().text = upgradeCoin.ToNumberString();
		coinView.FindChild("Check").gameObject.SetActive((ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Coin >= upgradeCoin));
		
		// Confirm is allowed only when the avatar holds at least the coin price.
		transform.FindChild("Child/Button").GetComponent<TButtonEnabler>().enableButton = (ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Coin >= upgradeCoin);
	}

	private void UpdateMaterialView()
	{
		coinView.gameObject.SetActive(false);
		materialView.gameObject.SetActive(true);
		// Clear Childs
		for(int i = 0; i < materialView.childCount; i++) {
			materialView.GetChild(i).gameObject.SetActive(false);
		}
		
		StorageStuffData myStuffStorage = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;
		
		for(int i = 0; i < materials.Count; i++) {
			var itemSlot = materialView.FindChild(i.ToString());
			UpdateMaterialItem(itemSlot, materials[i]);
			
			itemSlot.gameObject.SetActive(true);
			// A zero ItemRef marks an empty entry, and its slot stays hidden.
			if(materials[i].ItemRef == 0) {
				itemSlot.gameObject.SetActive(false);
				continue;
			}

			var qtys = itemSlot.FindChild("Qtys").GetComponent<UILabel>();
			int count = myStuffStorage.FindItemByRefID(materials[i].ItemRef);
			qtys.text = count.ToString() + "/" + materials[i].Count.ToString();
			// Holding 2 of 5 shows "2/5" in red and a crystal price for the missing 3. Holding
			// enough shows white text and the check mark.
			qtys.color = materials[i].Count > count ?
				new Color32(255, 000, 000, 255) : new Color32(255, 255, 255, 255);
			itemSlot.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(materials[i].ItemRef);

			Transform crystal = itemSlot.FindChild("Crystal");
			if(count >= materials[i].Count) {
				crystal.FindChild("Check").gameObject.SetActive(true);
				crystal.FindChild("Crystal").gameObject.SetActive(false);
			}
			else {
				crystal.FindChild("Check").gameObject.SetActive(false);
				crystal.FindChild("Crystal").gameObject.SetActive(true);
				crystal.FindChild("Crystal").GetComponent<TButtonEnabler>().enableButton = true;
				crystal.FindChild("Crystal/Qtys").GetComponent<UILabel>().text = DataHelper.CalcCrystalOnItemPrice(materials[i].ItemRef, materials[i].Count - count).ToString();
			}
		}

		UpdateAvailability();
	}

	private void UpdateAvailability()
	{
		// Starts enabled, so an empty list, or one with only zero refs, leaves confirm enabled.
		// Any short material disables it.
		bool enabled = true;
		StorageStuffData myStuffStorage = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;
		
		for(int i = 0; i < materials.Count; i++) {
			var material = materials[i];
			if(material.ItemRef == 0) {
				continue;
			}
			
			int count = myStuffStorage.FindItemByRefID(material.ItemRef);
			if(count < material.Count) {
				enabled = false;
			}
		}
		
		transform.FindChild("Child/Button").GetComponent<TButtonEnabler>().enableButton = enabled;
	}
	
	/// <summary>
	/// Refreshes one slot the same way as the material view loop. It also enables the crystal
	/// button's double-click handling that OnClickClose turns off.
	/// </summary>
	private void UpdateMaterialItem(Transform itemSlot, MaterialItem material)
	{
		itemSlot.gameObject.SetActive(true);
		if(material.ItemRef == 0) {
			itemSlot.gameObject.SetActive(false);
			return;
		}
		
		StorageStuffData myStuffStorage = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;
		
		var qtys = itemSlot.FindChild("Qtys").GetComponent<UILabel>();
		int count = myStuffStorage.FindItemByRefID(material.ItemRef);
		qtys.text = count.ToString() + "/" + material.Count.ToString();
		qtys.color = material.Count > count ? 
			new Color32(255, 000, 000, 255) : new Color32(255, 255, 255, 255);
		itemSlot.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(material.ItemRef);
		
		Transform crystal = itemSlot.FindChild("Crystal");
		if(count >= material.Count){
			crystal.FindChild("Check").gameObject.SetActive(true);
			crystal.FindChild("Crystal").gameObject.SetActive(false);
		}
		else {
			crystal.FindChild("Check").gameObject.SetActive(false);
			crystal.FindChild("Crystal").gameObject.SetActive(true);
			crystal.FindChild("Crystal").GetComponent<TButtonEnabler>().enableButton = true;
			
			GOHelper.GetComponent<TDoubleClickButton>(crystal.FindChild("Crystal").gameObject).enabled = true;
			crystal.FindChild("Crystal/Qtys").GetComponent<UILabel>().text = DataHelper.CalcCrystalOnItemPrice(material.ItemRef, material.Count - count).ToString();
		}
	}
	
	public void OnClickCrystal(GameObject slot)
	{
		if(!IsExpanded()) {
			return;
		}
		
		int materialIndex = int.Parse(slot.name);
		MaterialItem material = materials[materialIndex];
		
		StorageStuffData myStuffStorage = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;
		// The amount to buy is what is still missing: with 5 needed and 2 held, 3 are bought.
		short itemCountAtBarn = (short) myStuffStorage.FindItemByRefID(material.ItemRef);
		
		MaterialItem buyItem = new MaterialItem();
		buyItem.ItemRef = material.ItemRef;
		buyItem.Count = (short) (material.Count - itemCountAtBarn);

		// The crystal cost is read back from the label that UpdateMaterialItem or
		// UpdateMaterialView wrote, so the slot must be refreshed before this runs.
		int crystalCost = int.Parse(slot.transform.FindChild("Crystal/Crystal/Qtys").GetComponent<UILabel>().text);

		// The crystal button is disabled so the purchase cannot be sent twice. The live action
		// refreshes this slot and the confirm button, and the second action passed opens the
		// diamond shop widget.
		slot.transform.FindChild("Crystal/Crystal").GetComponent<TButtonEnabler>().enableButton = false;
		var buyItems = new List<MaterialItem> ();
		buyItems.Add(buyItem);

		NetworkHelper.SendBarnMaterialItemBuy(buyItems, crystalCost, GOAction.New(gameObject).OnLive(()=>{
			UpdateMaterialItem(slot.transform, material);
			UpdateAvailability();
		}), GOAction.New().OnAlways(()=>{
			ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
			
		}));
	}
	
	public void OnPressMaterialItem(GameObject item)
	{
		int itemIndex = int.Parse(item.name);
		int refId = materials[itemIndex].ItemRef;
		
		if(refId != 0) {
			// An open tooltip is hidden first, so the new one is shown anchored to the pressed
			// item.
			if(ManagerBase<WidgetManager>.Instance.IsWidgetActive("Tooltip Storage Item") == true)
				ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");
			
			(ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem).UpdateView(refId, item.transform, StorageType.Stuff);
		}
	}
	
	public void OnReleaseMaterialItem(GameObject item)
	{
	}

	public void OnClickOK()
	{
		if(!IsExpanded()) {
			return;
		}

		// A zero next reference id means there is no upgrade to send.
		if (nextRefId == 0) 
			return;

        BuildingData buildingData = ManagerBase<DataManager>.Instance.GetBuilding(new InstanceID(targetBuildingType, buildingId));
        // A locked building already has a request in flight, so a second one is not sent. The lock
        // is released in each request callback.
        if(buildingData.IsLocked())
        {
            return;
        }
        
        buildingData.Lock(true);

        // Shops send the building id, while houses and aquariums send the next reference id.
        if(targetBuildingType == IdentifierType.Shop) {
            NetworkHelper.SendShopUpgrade((int)buildingId, () => {
                buildingData.Lock(false);
            });
        }
		else if(targetBuildingType == IdentifierType.House) {
			NetworkHelper.SendHouseUpgrade(nextRefId, () => {
                buildingData.Lock(false);
            });
		}
		else if(targetBuildingType == IdentifierType.Aquarium) {
			NetworkHelper.SendAquariumUpgrade(nextRefId, () => {
                buildingData.Lock(false);
            });
		}
            
        // The popup hides and the selection is cleared without waiting for the response.
        Hide();
        ManagerBase<UIManager>.Instance.DeselectObject();
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }
}
