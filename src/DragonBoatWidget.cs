/*
 * Runs the dragon boat screen. Each boat view in dragonBoatList is filled from the boat blueprint
 * table by position, with boat ID equal to index plus one. The player's actions on a selected box
 * slot become server requests. Each request starts the wait panel and passes a callback that stops
 * it and, for builds, help and rewards, updates the affected boats. Building and reward collection
 * share isRequestLock, so a second request is ignored while one is pending. curTabIndex carries
 * the boat ID that supply, help and reward calls send. DragonBoatSlotItem is the per-slot holder
 * that opens a delayed tooltip.
 */
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// Per-slot component holding the box the boat asks for, an optional reward item, and whether the
/// player has enough of the item. SupplyStuff reads that last value.
/// </summary>
public class DragonBoatSlotItem : MonoBehaviour
{
	/// <summary>
	/// Set when a press starts waiting and cleared by release, so a pending tooltip can be
	/// cancelled.
	/// </summary>
	bool waitForTooltip;

	public BoatBox itemInfo;

	public RewardItem rewardItemInfo;

	public bool hasEnoughStuffs;

	public void OnPressSlot ( GameObject slot )
	{
		StartCoroutine( WaitForTooltipOpen (slot));
	}

	IEnumerator WaitForTooltipOpen(GameObject slot)
	{
		waitForTooltip = true;

		var currTime = Time.realtimeSinceStartup;

		// Waits half a second of unscaled real time and quits if release cleared the flag in the
		// meantime. A press shorter than 0.5 s therefore opens no tooltip.
		while ( ( currTime + 0.5f ) > Time.realtimeSinceStartup )
		{
			if ( !waitForTooltip )
				yield break;

			yield return null;
		}

		// The reward item takes precedence. Without one, the tooltip shows the box item the slot
		// requests.
		if( rewardItemInfo != null ) {
			var widget = ManagerBase<WidgetManager>.Instance.ShowWidget( "Tooltip Storage Item" ) as TooltipStorageItem;

			widget.UpdateView ( rewardItemInfo.ItemRef, slot.transform, StorageType.Stuff );
		}
		else {
			var widget = ManagerBase<WidgetManager>.Instance.ShowWidget( "Tooltip Storage Item" ) as TooltipStorageItem;

			widget.UpdateView ( itemInfo.ItemRef, slot.transform, StorageType.Stuff );
		}

		waitForTooltip = false;
	}

	public void OnReleaseSlot ( GameObject slot )
	{
		ManagerBase<WidgetManager>.Instance.HideWidget ( "Tooltip Storage Item" );

		// Clearing the flag makes a still-waiting coroutine exit on its next frame without opening
		// a tooltip.
		waitForTooltip = false;
	}
}

public class DragonBoatWidget : PopupBaseType1 {
	/// <summary>
	/// The player's stuff storage, cached in Awake. ShowHelpMenu counts only from this storage.
	/// ShowActionMenu and SupplyStuff re-read the avatar's storage and fall back to seed storage.
	/// </summary>
	private StorageStuffData storageData;
	/// <summary>
	/// Boat views in boat-ID order. Element i shows boat i + 1, so every lookup by boat ID
	/// subtracts one.
	/// </summary>
	public Transform[] dragonBoatList;
	/// <summary>
	/// Boat state keyed by boat ID. IsNeedHelpPossible reads the entry for curTabIndex.
	/// </summary>
	private Dictionary<int, BoatData> boatList;
	/// <summary>
	/// The slot that the menus, supply, help and shortcut actions work on. It must be set before
	/// any of them runs, since they all dereference it.
	/// </summary>
	public DragonBoatSlotItem selectedCell;
	public Transform boatTabs;
	public Transform expandView;
	public Transform rewardView;
	public GameObject boatGrid;
	public Transform[] gridItemList;
	public GameObject dragonBoatItemSlot;
	/// <summary>
	/// True while a build or reward request is pending. It is cleared by SetView, by the build
	/// callback and by the reward callback.
	/// </summary>
	public bool isRequestLock = false;
	/// <summary>
	/// One-based boat ID targeted by supply, help and reward requests. BuildBoat and
	/// ReceiveBoatReward overwrite it.
	/// </summary>
	public int curTabIndex = 1;

	protected override void Awake ()
	{
		// The widget keeps the references fetched here and does not fetch them again later.
		curTabIndex = 1;
		storageData = ManagerBase<DataManager>.Instance.GetMyAvatar ().StuffStorage;
		boatList = ManagerBase<DataManager>.Instance.GetBoatList ();
	}

	protected override void Start ()
	{
		base.Start ();

		SetupViewTransform( transform.Find ("Child"));
	}

	protected override void OnUpdateView ()
	{
		SetView ();
	}

	public void OnClickClose ()
	{
		ManagerBase<UIManager>.Instance.ChangeToBasicState ();
	}

	void OnNavigateBack()
	{
		OnClickClose ();
	}

	private void SetView() {
		// Every view refresh releases the request lock and redraws all boats as an initial, moving
		// layout.
		isRequestLock = false;
		UpdateDragonBoat ( true, true );
	}

	public void UpdateDragonBoat(bool isMove) {
		UpdateDragonBoat (isMove, false);
	}

	public void UpdateDragonBoat(bool isMove, bool isInit) {
		// Pairs element i with boat ID i + 1. For example, dragonBoatList[2] shows boat 3 from the
		// blueprint table.
		for(int i = 0; i < dragonBoatList.Length; i++) {
			int boatId = i + 1;
			var boat = BlueprintStorage.Instance.Tables.Boat[boatId];

			dragonBoatList[i].GetComponent<DragonBoat>().SetBoatData(boatId, boat, isMove, isInit);
		}
	}

	/// <summary>
	/// Sets the slot index and build permission on the add-boat panel before showing it, so the
	/// panel has both values when Show runs.
	/// </summary>
	private void ShowBuildBoatView (int index, bool isEnableBuild) {
		expandView.GetComponent<DragonBoatAddWidget>().boatIndex = index;
		expandView.GetComponent<DragonBoatAddWidget>().isEnableBuild = isEnableBuild;
		expandView.GetComponent<DragonBoatAddWidget>().Show();
	}

	/// <summary>
	/// Ignored while a build or reward request is pending. Otherwise it records the boat, shows the
	/// wait panel and sends the blueprint ID of table entry index to the server.
	/// </summary>
	public void BuildBoat(int index) {
		if(isRequestLock)
			return;

		curTabIndex = index;

		WaitingStart ();

		NetworkHelper.SendAddBoat ( BlueprintStorage.Instance.Tables.Boat[index].ID, GOAction.New( this.gameObject ).OnLive ( () =>
		{
			BuildBoatComplete(index);
		}));
		// 서버에 통신
		isRequestLock = true;
	}

	private void BuildBoatComplete ( int index )
	{
		isRequestLock = false;

		WaitingEnd();
		// Loops over the boat table's record count and indexes dragonBoatList by the same
		// position. Only the built boat and later ones are redrawn with movement. For index 3,
		// positions 2 onward (boat IDs 3, 4, and so on) refresh, while boats 1 and 2 stay as they
		// are.
		for(int i = 0; i < BlueprintStorage.Instance.Tables.Boat.Records.Count; i++) {
			if(i >= index - 1) {
				int boatId = i + 1;
				var boat = BlueprintStorage.Instance.Tables.Boat[boatId];

				dragonBoatList[i].GetComponent<DragonBoat>().SetBoatData(boatId, boat, true);
			}
		}
	}

	public void OnClickActionMenuClose()
	{
		HideActionMenu ();
	}

	public void HideActionMenu()
	{
		// Does nothing when no view transform is set.
		if(viewTransform != null)
			viewTransform.Find ( "Action" ).gameObject.SetActive ( false );
	}

	public void OnClickActionShipping()
	{
		// The supply request is sent before the menu closes.
		SupplyStuff ();

		HideActionMenu ();
	}

	public void ShowActionMenu()
	{
		var mainmenu = viewTransform.Find ( "Action" );

		mainmenu.gameObject.SetActive ( true );

		var child = mainmenu.Find ( "Child" );

		// Anchors the popup on the selected slot in world space. It is then shifted 60 left and 80
		// up in local units, so it sits beside the slot.
		child.position = selectedCell.transform.position;
		child.localPosition = new Vector3 ( child.localPosition.x - 60, child.localPosition.y + 80, child.localPosition.z );

		var stuffRef = BlueprintStorage.Instance.Tables.Stuff[selectedCell.itemInfo.ItemRef];

		child.Find ( "Item/Name" ).GetComponent< UILabel > ().text = stuffRef.L10N().ExtName;
		child.Find ( "Item/Desc" ).GetComponent< UILabel > ().text = stuffRef.L10N().Desc;
		// Counts the item in stuff storage. A count of 0 or less falls back to seed storage, so
		// seed items show their held amount.
		int count = ManagerBase<DataManager>.Instance.GetMyAvatar ().StuffStorage.FindItemByRefID(stuffRef.ID);
		if (count <= 0 ) {
			count = ManagerBase<DataManager>.Instance.GetMyAvatar ().SeedStorage.FindItemByRefID(stuffRef.ID);
		}

		// In tutorial mode the held count is forced to the required count, so the label reads full
		// and white.
		if(ManagerBase<UIManager>.Instance.IsTutorialMode()) {
			count = selectedCell.itemInfo.ItemCount;
		}

		child.Find ( "Item/Count" ).GetComponent< UILabel > ().text = count.ToString () + "/" + selectedCell.itemInfo.ItemCount.ToString ();
		// The label is red while held is below required, such as 3/5, and white at 5/5 or above.
		child.Find ( "Item/Count" ).GetComponent< UILabel > ().color = ( count < selectedCell.itemInfo.ItemCount ) ? new Color32 ( 255, 0, 0, 255 ) : new Color32 ( 255, 255, 255, 255 );
		// Experience shown is per-item BoatExp times the required count. For example, 10 × 5 gives
		// 50.
		child.Find ( "Reward/Reward2Label" ).GetComponent< UILabel > ().text = ( stuffRef.BoatExp * selectedCell.itemInfo.ItemCount ).ToString ();

		// The help button is enabled only when no box of the current boat is already waiting for
		// help.
		child.Find ( "Help" ).GetComponent<TButtonEnabler> ().enableButton = IsNeedHelpPossible ();
	}

	public void ShowHelpMenu()
	{
		// Uses the same layout and anchoring as the action menu, on the HelpAction node. It counts
		// only the cached stuff storage, with no seed fallback and no tutorial override.
		var mainmenu = viewTransform.Find ( "HelpAction" );

		mainmenu.gameObject.SetActive ( true );

		var child = mainmenu.Find ( "Child" );

		child.position = selectedCell.transform.position;
		child.localPosition = new Vector3 ( child.localPosition.x - 60, child.localPosition.y + 80, child.localPosition.z );

		var stuffRef = BlueprintStorage.Instance.Tables.Stuff[selectedCell.itemInfo.ItemRef];

		child.Find ( "Item/Name" ).GetComponent< UILabel > ().text = stuffRef.L10N().ExtName;
		child.Find ( "Item/Desc" ).GetComponent< UILabel > ().text = stuffRef.L10N().Desc;
		int count = storageData.FindItemByRefID(stuffRef.ID);

		child.Find ( "Item/Count" ).GetComponent< UILabel > ().text = count.ToString () + "/" + selectedCell.itemInfo.ItemCount.ToString ();
		child.Find ( "Item/Count" ).GetComponent< UILabel > ().color = ( count < selectedCell.itemInfo.ItemCount ) ? new Color32 ( 255, 0, 0, 255 ) : new Color32 ( 255, 255, 255, 255 );
		// Coin reward is BoatHelpCoin times the required count, shown next to the experience
		// reward.
		child.Find ( "Reward/Reward1Label" ).GetComponent< UILabel > ().text = ( stuffRef.BoatHelpCoin * selectedCell.itemInfo.ItemCount ).ToString();
		child.Find ( "Reward/Reward2Label" ).GetComponent< UILabel > ().text = ( stuffRef.BoatExp * selectedCell.itemInfo.ItemCount ).ToString ();
	}

	public void OnClickActionHelpShipping()
	{
		SupplyStuff ();
		HideHelpActionMenu ();
	}

	public void OnClickActionHelpClose()
	{
		HideHelpActionMenu ();
	}

	public void HideHelpActionMenu()
	{
		if(viewTransform != null)
			viewTransform.Find ( "HelpAction" ).gameObject.SetActive ( false );
	}

	bool IsNeedHelpPossible()
	{
		// Throws if curTabIndex has no entry in boatList. Null boxes are skipped, and an empty
		// list yields true.
		var stuffData = boatList[curTabIndex];
		var box = stuffData.BoxList;

		foreach(var stuff in box) {
			if(stuff == null)
				continue;

			if ( stuff.HelpState == BoatBoxHelpState.NeedHelp )
				return false;
		}

		return true;
	}

	public void SupplyStuff()
	{
		if( !ManagerBase<DataManager>.Instance.IsInMyTown() ) {

			int count = ManagerBase<DataManager>.Instance.GetMyAvatar ().StuffStorage.FindItemByRefID(selectedCell.itemInfo.ItemRef);
			if( count <= 0 ) {
				count = ManagerBase<DataManager>.Instance.GetMyAvatar ().SeedStorage.FindItemByRefID(selectedCell.itemInfo.ItemRef);
			}
		}
		else {

		}

		// With enough items the request goes out now. Otherwise the crystal payment prompt is
		// shown for the full required count, and its callback sends the same request.
		if(selectedCell.hasEnoughStuffs) {
			SendSupplyStuff();
		}
		else {
			ManagerBase<WidgetManager>.Instance.CrystalPayment( "CrystalPayment_LackGoods", new MaterialItem(){ ItemRef = selectedCell.itemInfo.ItemRef, Count = selectedCell.itemInfo.ItemCount}, 0, 0, GOAction.New( this.gameObject ).OnLive ( () =>
				{
					SendSupplyStuff();
				}) );
		}
	}

	public void SendSupplyStuff()
	{
		WaitingStart();

		// In the player's own town the box is supplied directly. In another town the same boat and
		// box number go out as a help-supply request.
		if( ManagerBase<DataManager>.Instance.IsInMyTown() ) {
			NetworkHelper.SendBoatBoxSupplyItem ( curTabIndex, selectedCell.itemInfo.BoxNo, GOAction.New( this.gameObject ).OnLive ( () =>
				{
					SendStuffComplete ();
				}));
		}
		else {
			NetworkHelper.SendBoatBoxHelpItem ( curTabIndex, selectedCell.itemInfo.BoxNo, GOAction.New( this.gameObject ).OnLive ( () =>
				{
					SendStuffComplete();
				}));
		}
	}

	private void SendStuffComplete()
	{
		// Only stops the wait panel and plays the loading sound. Boats are not redrawn here.
		WaitingEnd();

		ManagerBase<SoundManager>.Instance.PlayUI(0, "3D-Ship-Load");
	}

	public void MoveOutBoatForSend(int boatRefID)
	{
		// Boat IDs are one-based, so boat 1 is element 0.
		dragonBoatList[boatRefID - 1].GetComponent<DragonBoat>().MoveOutViewForSend();
	}

	public void OnClickActionHelp ()
	{
		// Closes the action menu, then asks the server to mark the selected box as needing help.
		// Completion redraws only that boat, without movement.
		HideActionMenu ();

		WaitingStart ();

		NetworkHelper.SendBoatHelp ( curTabIndex, selectedCell.itemInfo.BoxNo, GOAction.New ( this.gameObject )
			.OnLive ( () => { SendBoatHelpComplete (); }));
	}

	public void SendBoatHelpComplete()
	{
		WaitingEnd();

		var boat = BlueprintStorage.Instance.Tables.Boat[curTabIndex];

		dragonBoatList[curTabIndex - 1].GetComponent<DragonBoat>().SetBoatData(curTabIndex, boat, false);
	}

	/// <summary>
	/// Takes the player to where the selected item comes from. It checks a factory recipe first,
	/// then crops, specialty stuff, fruit, and livestock products; anything that is not livestock
	/// ends in the shellfish search. A found source gets the camera at zoom 2. When none is found,
	/// placement opens on a props tab (3 for factories, 1 for crops and fruit, 2 for livestock), or
	/// the prop store opens for specialties.
	/// </summary>
	public void OnClickShortCut()
	{
		int itemID = selectedCell.itemInfo.ItemRef;
		GameObject obj = null;
		long selectObjID = 0;
		QuavaRix.Blueprint.FactoryRecipe factoryRef = BlueprintStorage.Instance.Tables.FactoryRecipe[itemID];
		if (factoryRef != null ) {
			List<long> factoryRefIDList = ManagerBase<DataManager>.Instance.GetFactoryIDFromType(factoryRef.Type);
			// Scans the factories of the recipe's type and stops at the first one holding a
			// finished product of this item. If none has one, obj and selectObjID keep the last
			// factory scanned.
			for(int i = 0; i < factoryRefIDList.Count; i++) {
				FactoryController factoryController = ManagerBase<FactoryManager>.Instance.FindController(factoryRefIDList[i]);
				selectObjID = factoryRefIDList[i];
				obj = factoryController.GetGameObject();
				if(factoryController.GetData().HasCompleteProduct(itemID)) {
					break;
				} else {
					if(factoryController.GetData().IsProcessing() || factoryController.GetData().IsLocked()) {
						continue;
					}
				}
			}
			if( obj != null) {
				ManagerBase<UIManager>.Instance.ChangeToBasicState();
				GameManager.Scene.CameraController.SetLookAtTarget(obj.transform);

				FactoryData data = ManagerBase<DataManager>.Instance.GetFactory(selectObjID);
				// The factory panel opens only for a factory in Normal state. The camera moves
				// either way.
				if(data.FactoryState == QuavaRix.FactoryState.Normal)
				{
					ManagerBase<UIManager>.Instance.ChangeToGUIView<FactoryWidget>( "Factory Widget", GUIViewOption.Default | GUIViewOption.CloseOnTouchBG, ( x ) =>
						{
							x.SetFactoryWidgetData ( selectObjID );
						} );
				}

				GameManager.Scene.CameraController.SetLookAtGround(obj.transform.position);
				GameManager.Scene.CameraController.SetZoomRate(2.0f);
			}
			else
			{
				ManagerBase<UIManager>.Instance.SetTabIndex( UITabs.Props, 3 );
				ManagerBase<UIManager>.Instance.ChangeState ( new UIStatePlaceOutdoorReady () );
			}
		}
		else if( BlueprintStorage.Instance.Tables.Crop.Records.ContainsKey(itemID) ) {
			// A farm already growing this crop is preferred. Otherwise the farms are scanned for
			// the first one without a crop, or the last farm if all are planted.
			FarmController farmController = ManagerBase<FarmManager>.Instance.GetExistCropFarmController(itemID);
			if( farmController != null) {
				obj = farmController.GetGameObject();
			}
			else {
				Dictionary<long, FarmData> farmList = ManagerBase<DataManager>.Instance.GetFarms();
				foreach(long id in farmList.Keys) {
					farmController = ManagerBase<FarmManager>.Instance.FindController(id);
					obj = farmController.GetGameObject();
					if( !farmController.GetData().HasCrop() ) {
						break;
					}
				}
			}
			if( obj != null) {
				ManagerBase<UIManager>.Instance.ChangeToBasicState();

				GameManager.Scene.CameraController.SetLookAtGround(obj.transform.position);
				GameManager.Scene.CameraController.SetZoomRate(2.0f);
				ManagerBase<UIManager>.Instance.TryToUpdateSingleTargetSelection(obj);
			}
			else
			{
				ManagerBase<UIManager>.Instance.SetTabIndex( UITabs.Props, 1 );
				ManagerBase<UIManager>.Instance.ChangeState ( new UIStatePlaceOutdoorReady () );
			}
		}
		else if( BlueprintStorage.Instance.Tables.Stuff[itemID].Name.Contains("Stuff_Specialty") ){
			if( ManagerBase<DataManager>.Instance.GetSpecialtyMakerList().Count > 0 ) {
				Dictionary<long, SpecialtyMakerData> dayliyMakerList = ManagerBase<DataManager>.Instance.GetSpecialtyMakerList();
				// Prefers a maker of this item that has a product ready. Otherwise the last
				// matching maker is used.
				foreach(long id in dayliyMakerList.Keys) {
					SpecialtyMakerController maker = ManagerBase<SpecialtyMakerManager>.Instance.FindController(id);
					if( maker.GetData ().SpecialtyMakerRef != null && maker.GetData ().SpecialtyMakerRef.Stuff.ItemRef == itemID ) {
						selectObjID = id;
						obj = maker.GetGameObject();
						if( maker.GetData().HasProduct() ) {
							break;
						}
					}
				}
				if( obj != null) {
					ManagerBase<UIManager>.Instance.ChangeToBasicState();

					GameManager.Scene.CameraController.SetLookAtGround(obj.transform.position);
					GameManager.Scene.CameraController.SetZoomRate(2.0f);
					ManagerBase<UIManager>.Instance.TryToUpdateSingleTargetSelection(obj);
				}
				else
				{
					ManagerBase<UIManager>.Instance.ChangeToGUIView( "Prop Store Widget", GUIViewOption.Default, null );
				}
			}
			else {
				ManagerBase<UIManager>.Instance.ChangeToGUIView( "Prop Store Widget", GUIViewOption.Default, null );
			}
		}
		else {
			if( BlueprintStorage.Instance.Tables.Stuff[itemID].Name.Contains("Stuff_fruit") ){
				// Applies only to Silo-type fruit with at least one tree. It prefers a tree that
				// currently has fruit, else the last tree bearing this fruit.
				if( ManagerBase<DataManager>.Instance.GetTrees().Count > 0 && BlueprintStorage.Instance.Tables.Stuff[itemID].Type == QuavaRix.Blueprint.StuffType.Silo ) {
					Dictionary<long, TreeData> trees = ManagerBase<DataManager>.Instance.GetTrees();
					foreach(long id in trees.Keys) {
						TreeController tree = ManagerBase<TreeManager>.Instance.FindController(id);
						if( tree.GetData ().TreeRef != null && tree.GetData ().TreeRef.FruitID == itemID ) {
							selectObjID = id;
							obj = tree.GetGameObject();
							if( tree.GetData().State == TreeData.TreeState.HasFruit ) {
								break;
							}
						}
					}
					if( obj != null) {
						ManagerBase<UIManager>.Instance.ChangeToBasicState();

						GameManager.Scene.CameraController.SetLookAtGround(obj.transform.position);
						GameManager.Scene.CameraController.SetZoomRate(2.0f);
						ManagerBase<UIManager>.Instance.TryToUpdateSingleTargetSelection(obj);
					}
					else
					{
						ManagerBase<UIManager>.Instance.SetTabIndex( UITabs.Props, 1 );
						ManagerBase<UIManager>.Instance.ChangeState ( new UIStatePlaceOutdoorReady () );
					}
				}
				else {
					ManagerBase<UIManager>.Instance.SetTabIndex( UITabs.Props, 1 );
					ManagerBase<UIManager>.Instance.ChangeState ( new UIStatePlaceOutdoorReady () );
				}
			}
			// Evaluated separately from the fruit check above. A fruit that is not a livestock
			// product also runs the shellfish search below.
			if(IsLiveStock(itemID)) {
				// Applies only to Barn-type items when livestock exists. It prefers an animal
				// whose product is ready, else the last animal producing this item, and
				// selectObjID holds the animal number.
				if( ManagerBase<DataManager>.Instance.GetLivestockList().Count > 0 && BlueprintStorage.Instance.Tables.Stuff[itemID].Type == QuavaRix.Blueprint.StuffType.Barn) {
					List<LivestockData> list = ManagerBase<DataManager>.Instance.GetLivestockList();
					foreach(LivestockData data in list) {
						LivestockController livestock = ManagerBase<LivestockManager>.Instance.FindController(data.RanchNo, data.AnimalNo);
						if( livestock.GetData ().LivestockRef != null && livestock.GetData ().LivestockRef.Product.ItemRef ==  itemID) {
							selectObjID = data.AnimalNo;
							obj = livestock.GetGameObject();
							if( livestock.GetData().HasProduct() ) {
								break;
							}
						}
					}
					if( obj != null) {
						ManagerBase<UIManager>.Instance.ChangeToBasicState();
						GameManager.Scene.CameraController.SetLookAtGround(obj.transform.position);
						GameManager.Scene.CameraController.SetZoomRate(2.0f);

						ManagerBase<UIManager>.Instance.TryToUpdateSingleTargetSelection(obj);
					}
					else
					{
						ManagerBase<UIManager>.Instance.SetTabIndex( UITabs.Props, 2 );
						ManagerBase<UIManager>.Instance.ChangeState ( new UIStatePlaceOutdoorReady () );
					}
				}
				else {
					ManagerBase<UIManager>.Instance.SetTabIndex( UITabs.Props, 2 );
					ManagerBase<UIManager>.Instance.ChangeState ( new UIStatePlaceOutdoorReady () );
				}
			}
			else {
				Dictionary<long, ShellfishData> fishes = ManagerBase<DataManager>.Instance.Shellfishes;
				// Picks the first shellfish whose controller exists and whose reward is this item.
				// With no match, nothing further happens.
				foreach(KeyValuePair<long, ShellfishData> fish in fishes) {
					ShellfishController fishController = ManagerBase<ShellfishManager>.Instance.FindController(fish.Value.InstanceID);
					if(fishController != null && fish.Value.ShellfishRef.Reward == itemID ) {
						selectObjID = fish.Key;
						obj = fishController.GetGameObject();
						break;
					}
				}
				if( obj != null) {
					ManagerBase<UIManager>.Instance.ChangeToBasicState();
					GameManager.Scene.CameraController.SetLookAtGround(obj.transform.position);
					GameManager.Scene.CameraController.SetZoomRate(2.0f);
					ManagerBase<UIManager>.Instance.TryToUpdateSingleTargetSelection(obj);
				}
			}
		}
	}

	bool IsLiveStock(int itemID)
	{
		// Linear scan of the livestock table. Returns true if any animal's product is this item.
		Dictionary<int, QuavaRix.Blueprint.Livestock> livestockList = BlueprintStorage.Instance.Tables.Livestock.Records;
		foreach( KeyValuePair<int, QuavaRix.Blueprint.Livestock> refData in livestockList ) {
			if( refData.Value.Product.ItemRef == itemID ) {
				return true;
			}
		}
		return false;
	}

	public void GetRewardComplete()
	{
		WaitingEnd();

		// Plays the collected boat's leave animation before the lock is released.
		dragonBoatList [curTabIndex - 1].GetComponent<DragonBoat>().MoveOutViewForReward ();

		isRequestLock = false;
	}

	public void ReceiveBoatReward(int boatIndex) {
		if ( isRequestLock )
			return;

		// Shares the build lock, so only one build or reward request is pending at a time. The
		// boat becomes curTabIndex so the callback animates that boat.
		isRequestLock = true;

		WaitingStart ();

		curTabIndex = boatIndex;

		NetworkHelper.SendBoatRewardCollectItem ( curTabIndex, GOAction.New ( this.gameObject )
			.OnLive ( () => { GetRewardComplete (); }));
	}

	public void UpdateRewardCoolTime ( int boatIndex )
	{
		// boatIndex is one-based, like the other boat lookups.
		dragonBoatList [boatIndex - 1].GetComponent<DragonBoat> ().UpdateBoatData ();
	}

	public void WaitingStart()
	{
		// Looks up WaitPanel under viewTransform on each call. Each request above pairs this Play
		// with a Stop in its callback.
		var waitPanel = viewTransform.Find ( "WaitPanel" );
		var panel = waitPanel.GetComponent < TWaitPanel > ();

		panel.Play ();
	}

	public void WaitingEnd()
	{
		var waitPanel = viewTransform.Find ( "WaitPanel" );
		var panel = waitPanel.GetComponent < TWaitPanel > ();

		panel.Stop ();
	}

	public void OnClickShowReward()
	{
		// Opens the popup listing all boat-order rewards.
		rewardView.GetComponent<DragonBoatRewardWidget> ().Show ();
	}
}
