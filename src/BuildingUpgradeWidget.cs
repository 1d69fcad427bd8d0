/*
 * Shows a popup that compares a building with its next grade and passes the upgrade request on to
 * a requirements panel. SetTargetInfo stores the building type and ids. OnUpdateView then clears
 * the per-building state and, by type, calls one of four ResetLayout methods. Each of these looks
 * up the current blueprint record, finds the next-grade record, fills the before/after labels and
 * icons, and gathers up to three materials and a coin cost. OnClickOK reads the fields those
 * methods left behind, runs a quest check for shops, and hands them to BuildingUpgradeReqWidget.
 * Closing by button or by back navigation returns the UI manager to its basic state.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using Core;
using System.Collections.Generic;
using Shop = QuavaRix.Blueprint.Shop;
using House = QuavaRix.Blueprint.House;
using Aquarium = QuavaRix.Blueprint.Aquarium;

public class BuildingUpgradeWidget : PopupBaseType1 {

	public UIGrid grid;
	public Transform sizeView;
	public Transform standView;
	public Transform riverFishView;
	public Transform seaFishView;
	public GameObject requirementView;

	/// <summary>
	/// Set only by SetTargetInfo. OnUpdateView compares it against four IdentifierType values, and
	/// any other type leaves every layout label unfilled.
	/// </summary>
	IdentifierType targetBuildingType;
	long buildingId;
	int buildingRefId;
	/// <summary>
	/// Unlike the fields below, OnUpdateView does not clear this or the two names; only a
	/// ResetLayout method that finds a next grade overwrites them.
	/// </summary>
	int nextBuildingRefId;
	string currentName;
	string nextName;

	/// <summary>
	/// Materials of the next grade, added in Material1, Material2, Material3 order with nulls
	/// skipped, so it holds zero to three entries; OnClickOK passes it on unchanged.
	/// </summary>
	List<MaterialItem> materials = new List<MaterialItem>();

	/// <summary>
	/// Next-grade records: at most one is non-null after a refresh, because OnUpdateView clears all
	/// four and then runs a single ResetLayout method. OnClickOK relies on nextShopRef being
	/// non-null to know that the popup shows a shop.
	/// </summary>
	Shop nextShopRef = null;
	House nextHouseRef = null;
	Aquarium nextAquarium = null;
	QuavaRix.Blueprint.BeautyShop nextBeautyShop = null;
	/// <summary>
	/// Coin cost passed to the requirements widget; only the shop and aquarium layouts set it, so
	/// houses and beauty shops pass 0.
	/// </summary>
	int upgradeCoin = 0;

	protected override void Start() {
		base.Start();
        // Child is the same node that every transform.Find path in the layout methods starts from.
        SetupViewTransform(transform.FindChild("Child"));
	}

	protected override void OnUpdateView() {

		// Hide every grid child first; each layout method then re-enables the views it fills, and
		// Reposition at the end arranges the grid after those changes.
		for (int i = 0; i < grid.transform.childCount; i++) {
			grid.transform.GetChild(i).gameObject.SetActive(false);
		}

		// Reset the per-building state so values from the previous target cannot reach OnClickOK.
		materials = new List<MaterialItem>();
		nextShopRef = null;
		nextHouseRef = null;
		nextAquarium = null;
		nextBeautyShop = null;
		upgradeCoin = 0;

		if (targetBuildingType == IdentifierType.Shop) {
			ResetLayoutShop();
		}
		else if (targetBuildingType == IdentifierType.House) {
			ResetLayoutHouse();
		}
		else if (targetBuildingType == IdentifierType.Aquarium) {
			ResetLayoutAquarium();
		}
		else if (targetBuildingType == IdentifierType.BeautyShop) {
			ResetLayoutBeautyShop();
		}

		grid.Reposition();
	}

	public void OnClickClose() {
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	void OnNavigateBack() {
		OnClickClose();
	}

	/// <summary>
	/// Only stores the target; OnUpdateView reads these fields when it next runs, so this has to be
	/// called before that refresh to show the right building.
	/// </summary>
	public void SetTargetInfo(IdentifierType buildingType, long buildingId, int buildingRefId) {
		this.targetBuildingType = buildingType;
		this.buildingId = buildingId;
		this.buildingRefId = buildingRefId;
    }
    
    void ResetLayoutShop() {
		Shop currentShopRef = BlueprintStorage.Instance.Tables.Shop[buildingRefId];
		// The next grade comes from DataHelper, keyed by shop type and grade. A null result
		// returns before any label is touched, so the only visible change is the grid children
		// hidden by OnUpdateView.
		nextShopRef = DataHelper.GetNextGradeShop(currentShopRef.ShopType, currentShopRef.Grade);
		if (nextShopRef == null) {
			return;
		}
		nextBuildingRefId = nextShopRef.ID;
		upgradeCoin = nextShopRef.Price;

		if (nextShopRef.Material1 != null) { materials.Add(nextShopRef.Material1); }
		if (nextShopRef.Material2 != null) { materials.Add(nextShopRef.Material2); }
		if (nextShopRef.Material3 != null) { materials.Add(nextShopRef.Material3); }

		// The title is the next grade's name followed by the localized upgrade word.
		transform.Find("Child/Title/Label").GetComponent<UILabel>().text = nextShopRef.L10N().ExtName + " " + StringUtil.GetUIString("Title_Upgrade");


		transform.Find("Child/Info/Before/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetBuildingExteriorIconTextureByName(currentShopRef.BundleNumber, currentShopRef.Exterior);
		transform.Find("Child/Info/After/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetBuildingExteriorIconTextureByName(nextShopRef.BundleNumber, nextShopRef.Exterior);

		currentName = currentShopRef.L10N().ExtName;
		nextName = nextShopRef.L10N().ExtName;
		transform.Find("Child/Info/Before/Grade").GetComponent<UILabel>().text = currentShopRef.L10N().ExtName;
		transform.Find("Child/Info/After/Grade").GetComponent<UILabel>().text = nextShopRef.L10N().ExtName;

		transform.Find("Child/Info/After/Coin").gameObject.SetActive(true);
		transform.Find("Child/Info/After/Coin/Qtys").GetComponent<UILabel>().text = nextShopRef.Price.ToString();
		// The price turns red when the avatar has fewer coins than the price. With 500 coins and a
		// price of 800, 500 < 800 picks red. With 800 against 800 the other color is used, because
		// an equal amount counts as affordable.
		transform.Find("Child/Info/After/Coin/Qtys").GetComponent<UILabel>().color 
			= ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Coin < nextShopRef.Price 
			? new Color32(0xFF, 0x00, 0x00, 0xFF) 
			: new Color32(0xFF, 0xE3, 0x00, 0xFF);

		standView.gameObject.SetActive(true);
		standView.FindChild("Before/Label").GetComponent<UILabel>().text = currentShopRef.StandCount.ToString();
		standView.FindChild("After/Label").GetComponent<UILabel>().text = nextShopRef.StandCount.ToString();

		// Level gate: with level 10 and LevLimit 12 the test is false, so the button is disabled,
		// the LevelLock overlay shows 12 and the normal button text is hidden. At level 12 or
		// higher the reverse holds.
		bool isLevelAvailable = ManagerBase<DataManager>.Instance.GetMyAvatar().Level >= nextShopRef.LevLimit;
		transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton = isLevelAvailable;
		transform.Find("Child/Button/LevelLock").gameObject.SetActive(!isLevelAvailable);
		transform.Find("Child/Button/Text").gameObject.SetActive(isLevelAvailable);
		if (!isLevelAvailable) {
			transform.Find("Child/Button/LevelLock/Text").GetComponent<UILabel>().text = nextShopRef.LevLimit.ToString();
		}

		transform.Find("Child/Desc").GetComponent<UILabel>().text = nextShopRef.L10N().Desc;
	}

	void ResetLayoutHouse() {
		House currentRef = BlueprintStorage.Instance.Tables.House[buildingRefId];
		// Houses have no DataHelper lookup. The next grade is the first record in the House table
		// whose Grade is one above the current one, and no other column is compared.
		foreach (var item in BlueprintStorage.Instance.Tables.House.Records) {
			if (item.Value.Grade == currentRef.Grade + 1) {
				nextHouseRef = item.Value;
				break;
			}
		}
		if (nextHouseRef == null) {
			return;
		}
		nextBuildingRefId = nextHouseRef.ID;

		if (nextHouseRef.Material1 != null) { materials.Add(nextHouseRef.Material1); }
		if (nextHouseRef.Material2 != null) { materials.Add(nextHouseRef.Material2); }
		if (nextHouseRef.Material3 != null) { materials.Add(nextHouseRef.Material3); }

		transform.Find("Child/Title/Label").GetComponent<UILabel>().text = nextHouseRef.L10N().ExtName + " " + StringUtil.GetUIString("Title_Upgrade");


		// House icons are looked up by the record's Name, where the other building types pass
		// Exterior.
		transform.Find("Child/Info/Before/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetBuildingExteriorIconTextureByName(currentRef.BundleNumber, currentRef.Name);
		transform.Find("Child/Info/After/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetBuildingExteriorIconTextureByName(nextHouseRef.BundleNumber, nextHouseRef.Name);

		currentName = currentRef.L10N().ExtName;
		nextName = nextHouseRef.L10N().ExtName;
		transform.Find("Child/Info/Before/Grade").GetComponent<UILabel>().text = currentRef.L10N().ExtName;
		transform.Find("Child/Info/After/Grade").GetComponent<UILabel>().text = nextHouseRef.L10N().ExtName;

		// Houses show no coin row and leave upgradeCoin at 0.
		transform.Find("Child/Info/After/Coin").gameObject.SetActive(false);

		sizeView.gameObject.SetActive(true);
		// The size row strips the Room_Interior_ prefix from the interior names, so a value such
		// as Room_Interior_Large shows as Large.
		sizeView.FindChild("Before/Label").GetComponent<UILabel>().text = currentRef.InteriorName.Replace("Room_Interior_", string.Empty);
		sizeView.FindChild("After/Label").GetComponent<UILabel>().text = nextHouseRef.InteriorName.Replace("Room_Interior_", string.Empty);


		bool isLevelLock = ManagerBase<DataManager>.Instance.GetMyAvatar().Level < nextHouseRef.LevLimit;
		transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton = !isLevelLock;
		transform.Find("Child/Button/LevelLock").gameObject.SetActive(isLevelLock);
		transform.Find("Child/Button/Text").gameObject.SetActive(!isLevelLock);
		if (isLevelLock) {
			// Houses and aquariums format the lock label through StringUtil.GetLevel, while the
			// shop layout shows the bare number.
			transform.Find("Child/Button/LevelLock/Text").GetComponent<UILabel>().text = StringUtil.GetLevel(nextHouseRef.LevLimit);
		}

		transform.Find("Child/Desc").GetComponent<UILabel>().text = nextHouseRef.L10N().Description;
	}

	/// <summary>
	/// Uses the same grade-plus-one scan as houses, over the Aquarium table. Aquariums also show a
	/// coin price and two capacity rows, river tanks and sea tanks, each with before and after
	/// values.
	/// </summary>
	void ResetLayoutAquarium() {
		Aquarium currentRef = BlueprintStorage.Instance.Tables.Aquarium[buildingRefId];
		foreach (var item in BlueprintStorage.Instance.Tables.Aquarium.Records) {
			if (item.Value.Grade == currentRef.Grade + 1) {
				nextAquarium = item.Value;
				break;
			}
		}
		if (nextAquarium == null) {
			return;
		}
		nextBuildingRefId = nextAquarium.ID;
		upgradeCoin = nextAquarium.Price;

		if (nextAquarium.Material1 != null) { materials.Add(nextAquarium.Material1); }
		if (nextAquarium.Material2 != null) { materials.Add(nextAquarium.Material2); }
		if (nextAquarium.Material3 != null) { materials.Add(nextAquarium.Material3); }

		transform.Find("Child/Title/Label").GetComponent<UILabel>().text = nextAquarium.L10N().ExtName + " " + StringUtil.GetUIString("Title_Upgrade");


		transform.Find("Child/Info/Before/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetBuildingExteriorIconTextureByName(currentRef.BundleNumber, currentRef.Exterior);
		transform.Find("Child/Info/After/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetBuildingExteriorIconTextureByName(nextAquarium.BundleNumber, nextAquarium.Exterior);

		currentName = currentRef.L10N().ExtName;
		nextName = nextAquarium.L10N().ExtName;
		transform.Find("Child/Info/Before/Grade").GetComponent<UILabel>().text = currentRef.L10N().ExtName;
		transform.Find("Child/Info/After/Grade").GetComponent<UILabel>().text = nextAquarium.L10N().ExtName;

		transform.Find("Child/Info/After/Coin").gameObject.SetActive(true);
		transform.Find("Child/Info/After/Coin/Qtys").GetComponent<UILabel>().text = nextAquarium.Price.ToString();
		transform.Find("Child/Info/After/Coin/Qtys").GetComponent<UILabel>().color
			= ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Coin < nextAquarium.Price
			? new Color32(0xFF, 0x00, 0x00, 0xFF)
			: new Color32(0xFF, 0xE3, 0x00, 0xFF);

		riverFishView.gameObject.SetActive(true);
		riverFishView.FindChild("Before/Label").GetComponent<UILabel>().text = currentRef.RiverFishTank.ToString();
		riverFishView.FindChild("After/Label").GetComponent<UILabel>().text = nextAquarium.RiverFishTank.ToString();

		seaFishView.gameObject.SetActive(true);
		seaFishView.FindChild("Before/Label").GetComponent<UILabel>().text = currentRef.SeaFishTank.ToString();
		seaFishView.FindChild("After/Label").GetComponent<UILabel>().text = nextAquarium.SeaFishTank.ToString();

		bool isLevelLock = ManagerBase<DataManager>.Instance.GetMyAvatar().Level < nextAquarium.LevLimit;
		transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton = !isLevelLock;
		transform.Find("Child/Button/LevelLock").gameObject.SetActive(isLevelLock);
		transform.Find("Child/Button/Text").gameObject.SetActive(!isLevelLock);
		if (isLevelLock) {
			transform.Find("Child/Button/LevelLock/Text").GetComponent<UILabel>().text = StringUtil.GetLevel(nextAquarium.LevLimit);
		}

		transform.Find("Child/Desc").GetComponent<UILabel>().text = nextAquarium.L10N().Desc;
	}

	void ResetLayoutBeautyShop() {
		// Beauty shops match on GroupID as well as Grade, so the next grade comes only from the
		// same group. Materials and coin cost are not read, so the list stays empty and
		// upgradeCoin stays 0.
		QuavaRix.Blueprint.BeautyShop currentRef = BlueprintStorage.Instance.Tables.BeautyShop[buildingRefId];
		foreach (var item in BlueprintStorage.Instance.Tables.BeautyShop.Records) {
			if (currentRef.GroupID == item.Value.GroupID 
				&& item.Value.Grade == currentRef.Grade + 1) {
				nextBeautyShop = item.Value;
				break;
			}
		}
		if (nextBeautyShop == null) {
			return;
		}
		nextBuildingRefId = nextBeautyShop.ID;

		transform.Find("Child/Title/Label").GetComponent<UILabel>().text = nextBeautyShop.L10N().ExtName + " " + StringUtil.GetUIString("Title_Upgrade");


		transform.Find("Child/Info/Before/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetBuildingExteriorIconTextureByName(currentRef.BundleNumber, currentRef.Exterior);
		transform.Find("Child/Info/After/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetBuildingExteriorIconTextureByName(nextBeautyShop.BundleNumber, nextBeautyShop.Exterior);

		currentName = currentRef.L10N().ExtName;
		nextName = nextBeautyShop.L10N().ExtName;

		transform.Find("Child/Info/Before/Grade").GetComponent<UILabel>().text = currentRef.L10N().ExtName;
		transform.Find("Child/Info/After/Grade").GetComponent<UILabel>().text = nextBeautyShop.L10N().ExtName;

		// The coin row and stand row are shown but filled with empty strings, so they appear blank
		// for beauty shops.
		transform.Find("Child/Info/After/Coin").gameObject.SetActive(true);
		transform.Find("Child/Info/After/Coin/Qtys").GetComponent<UILabel>().text = string.Empty;

		standView.gameObject.SetActive(true);
		standView.FindChild("Before/Label").GetComponent<UILabel>().text = string.Empty;
		standView.FindChild("After/Label").GetComponent<UILabel>().text = string.Empty;

		// Beauty shops get no level gate in this method: the button is enabled whenever a next
		// grade exists.
		bool isLevelAvailable = true;
		transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton = isLevelAvailable;
		transform.Find("Child/Button/Lock").gameObject.SetActive(!isLevelAvailable);
		transform.Find("Child/Button/Text").gameObject.SetActive(isLevelAvailable);

		transform.Find("Child/Desc").GetComponent<UILabel>().text = nextBeautyShop.L10N().Desc;
	}

	public void OnClickOK() {
		// 파괴된 노점인데 퀘스트를 클리어 하지 않았으면 업그레이드 할 수 없다.
		if (nextShopRef != null) {
			// This check runs only for shops. A Dummy shop is refused with an alert, and the
			// requirements panel is not opened, when its next grade's QuestLimit is above the
			// current main quest refId. For example, QuestLimit 120 with main quest 100 is
			// blocked, while 120 with 120 passes.
			var shop = BlueprintStorage.Instance.Tables.Shop[buildingRefId];
			if (shop.Dummy && nextShopRef.QuestLimit > ManagerBase<QuestManager>.Instance.MainQuestData.refId) {
				ManagerBase<WidgetManager>.Instance.AlertAt(transform.position, AlertMessageType.Prohibition, "Alert_NeedClearQuest");
				return;
			}
		}

		// The requirements widget receives the next grade id, the materials, the coin cost and
		// both names gathered by the last layout method; its BackGround child is turned on before
		// Expand runs.
		requirementView.SetActive(true);
		BuildingUpgradeReqWidget requirementWidget = requirementView.GetComponent<BuildingUpgradeReqWidget>();
		if (requirementWidget != null) {
			requirementWidget.SetTargetInfo(targetBuildingType, buildingId, nextBuildingRefId, materials, upgradeCoin, currentName, nextName);
			requirementView.transform.FindChild("BackGround").gameObject.SetActive(true);
			requirementWidget.Expand();
		}
	}

}
