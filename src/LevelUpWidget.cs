/*
 * Builds a popup listing what a player level unlocks and what it awards. OnUpdateView stamps the
 * level-up time and shows either the level decoration or the title, depending on viewType. In
 * preview mode it also refills the reward amounts and rewardItems from the UserLevel table. It
 * then rebuilds two NGUI grids: one from the blueprint tables' unlocks for level, and one from the
 * currency amounts and rewardItems. In LEVEL_UP mode the caller must set level, the three reward
 * amounts and rewardItems before the view updates, because nothing here fills them. Closing
 * returns the UI to its basic state and then runs closeHandler.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Factory = QuavaRix.Blueprint.Factory;
using Ranch = QuavaRix.Blueprint.Ranch;
using Farm = QuavaRix.Blueprint.Farm;

public class LevelUpWidget : PopupBaseType1
{
	/// <summary>
	/// Category of a displayed slot. Artifacts are shown as FIELDPROP. NONE is the first member, so
	/// it is the value of any slot whose type is never set.
	/// </summary>
	public enum REWARD_OPEN_TYPE
	{
		NONE,
		CRYSTAL,
		COIN,
		HEART,
		STUFF,
		FURNITURE,
		EQUIPMENT,
		FACTORY,
		RANCH,
		FARM,
		FIELDPROP,
		DWELLERTICKET,
		NORMALTICKET,
	}

	public enum VIEW_TYPE
	{
		LEVEL_UP,
		LEVEL_PREVIEW,
	}
	
	/// <summary>
	/// Prefab cloned once per row in both grids; it must carry a LevelUpSlot component, which each
	/// row's setup calls.
	/// </summary>
	public GameObject itemSlot;
	
	/// <summary>
	/// LEVEL_UP shows rewards supplied by the caller; LEVEL_PREVIEW loads them from the table row
	/// for level.
	/// </summary>
	public VIEW_TYPE viewType;
	
	/// <summary>
	/// Player level whose unlocks and rewards are shown; it is also passed to every row through
	/// SetSlotItem.
	/// </summary>
	public int level;
	/// <summary>
	/// A zero amount produces no slot in the reward grid; the same holds for rewardCoin and
	/// rewardHeart.
	/// </summary>
	public int rewardCrystal;
	public int rewardCoin;
	public int rewardHeart;
	
	public UIGrid newItemGrid;
	public UIGrid rewardItemGrid;
	
	/// <summary>
	/// Item rewards beyond currency; read by MakeRewardItemSlots and replaced by CollectPreviewData
	/// in preview mode.
	/// </summary>
	public List<MyAvatarData.AssetAcquisition> rewardItems = new List<MyAvatarData.AssetAcquisition>();
	
	/// <summary>
	/// Rebuilt from scratch on each refresh, so entries never carry over between levels.
	/// </summary>
	private List<RewardOpenSlot> newItemSlots = new List<RewardOpenSlot>();
	
	private List<RewardOpenSlot> rewardItemSlots = new List<RewardOpenSlot>();
	
	/// <summary>
	/// Invoked by OnClose after the UI has switched back to its basic state; it may be null.
	/// </summary>
	public Core.Action closeHandler;
	
	protected override void Start ()
	{
		base.Start();
		
		SetupViewTransform(transform.FindChild("Child"));
		
		CutsceneUITrigger.ClearTrigger(true);
	}

	protected override void OnUpdateView ()
	{
		// Stores the network clock's current time under the level-up key on every refresh, in both
		// view modes.
		ManagerBase<DataManager>.Instance.GetLocal().SetData(
			PlayerLocalData.Key.Timestamp_LevelUp, ManagerBase<NetworkManager>.Instance.Now);
		
		if (viewType == VIEW_TYPE.LEVEL_UP) {
			viewTransform.Find("Deco").gameObject.SetActive(true);
			viewTransform.Find("Deco/Star/LV").GetComponent<UILabel>().text = level.ToString();
			viewTransform.Find("Title").gameObject.SetActive(false);
		}
		else {
			viewTransform.Find("Deco").gameObject.SetActive(false);
			viewTransform.Find("Title").gameObject.SetActive(true);
			
			CollectPreviewData();
		}
		
		// Must follow CollectPreviewData, because the reward grid reads rewardCrystal, rewardCoin,
		// rewardHeart and rewardItems.
		ResetLayoutNewItem();
		ResetLayoutRewardItem();
		
		ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Avatar-LevelUp", 0.4f, false);
	}
	
	void CollectPreviewData ()
	{
		// Clears rewardItems first, so each refresh in preview mode lists the table rewards once.
		rewardItems.Clear();
		// Row lookup keyed by level; each of the four reward lists below is optional and skipped
		// when null.
		UserLevel userLevelData = BlueprintStorage.Instance.Tables.UserLevel[level];
		
		rewardCrystal = userLevelData.Crystal;
		rewardCoin = userLevelData.Coin;
		rewardHeart = userLevelData.Heart;
		
		// The append order furniture, artifact, stuff, ticket becomes the display order after the
		// currency slots.
		if (userLevelData.FurnitureReward != null) {
			for (int i = 0; i < userLevelData.FurnitureReward.Count; i++) {
				RewardItem item = userLevelData.FurnitureReward[i];
				rewardItems.Add(new MyAvatarData.AssetAcquisition() {
					blueprintType = typeof(Furniture), 
					refID = item.ItemRef, 
					count = item.Count
				});
			}
		}
		
		if (userLevelData.ArtifactReward != null) {
			for (int i = 0; i < userLevelData.ArtifactReward.Count; i++) {
				RewardItem item = userLevelData.ArtifactReward[i];
				rewardItems.Add(new MyAvatarData.AssetAcquisition() {
					blueprintType = typeof(Artifact), 
					refID = item.ItemRef, 
					count = item.Count
				});
			}
		}
		
		if (userLevelData.StuffReward != null) {
			for (int i = 0; i < userLevelData.StuffReward.Count; i++) {
				RewardItem item = userLevelData.StuffReward[i];
				rewardItems.Add(new MyAvatarData.AssetAcquisition() {
					blueprintType = typeof(Stuff), 
					refID = item.ItemRef, 
					count = item.Count
				});
			}
		}
		
		if (userLevelData.TicketReward != null) {
			for (int i = 0; i < userLevelData.TicketReward.Count; i++) {
				RewardItem item = userLevelData.TicketReward[i];
				rewardItems.Add(new MyAvatarData.AssetAcquisition() {
					blueprintType = typeof(Ticket), 
					refID = item.ItemRef, 
					count = item.Count
				});
			}
		}
	}
	
	void ResetLayoutNewItem ()
	{
		// Old rows are destroyed and the slot list is cleared before rebuilding, so a second
		// refresh does not duplicate rows.
		NGUITools.DestroyChildren(newItemGrid.transform);
		
		newItemSlots.Clear();
		
		MakeNewItemSlots();
		
		// Takes the scroll view from the grid's parent and hands it to each row through
		// UpdateView.
		UIScrollView scrollView = newItemGrid.transform.parent.GetComponent<UIScrollView>();
		
		for (int i = 0; i < newItemSlots.Count; i++) {
			GameObject row = NGUITools.AddChild(newItemGrid.gameObject, itemSlot);			
			// Zero-padded names such as 00, 01 and 10 keep lexical order equal to index order for
			// up to 100 rows.
			row.name = i.ToString("D2");
			
			row.GetComponent<LevelUpSlot>().UpdateView(scrollView);
			row.GetComponent<LevelUpSlot>().SetSlotItem(level, newItemSlots[i]);
		}		
		
		// Repositions the grid only after all rows exist, so the layout includes every new child.
		newItemGrid.Reposition();
	}
	
	void ResetLayoutRewardItem ()
	{
		NGUITools.DestroyChildren(rewardItemGrid.transform);
		
		rewardItemSlots.Clear();
		
		MakeRewardItemSlots();
		
		UIScrollView scrollView = rewardItemGrid.transform.parent.GetComponent<UIScrollView>();
		
		for (int i = 0; i < rewardItemSlots.Count; i++) {
			GameObject row = NGUITools.AddChild(rewardItemGrid.gameObject, itemSlot);			
			row.name = i.ToString("D2");
			
			row.GetComponent<LevelUpSlot>().UpdateView(scrollView);
			row.GetComponent<LevelUpSlot>().SetSlotItem(level, rewardItemSlots[i]);
		}		
		
		rewardItemGrid.Reposition();
	}
	
	void MakeNewItemSlots ()
	{
		// Counts new field decorations for SetNewProp. The key starts at 0 so the artifact loop
		// can increment it, and so the call always carries the key even when there are no new
		// decorations.
		Dictionary<PlayerLocalData.Key, int> newPropIDs = new Dictionary<PlayerLocalData.Key, int>();
		newPropIDs.Add(PlayerLocalData.Key.Timestamp_FieldDeco, 0);

		// 팩토리
		foreach (KeyValuePair<int, Factory> pair in BlueprintStorage.Instance.Tables.Factory.Records) {
			// A factory whose first level limit equals level is newly opened (count 0). Above that
			// limit, a matching entry in its open-level list marks an additional opening (count
			// 1). Example: with LevLimit1 5, level 12 and an open list holding 12, one slot is
			// added with count 1; a level below LevLimit1 adds nothing.
			if (pair.Value.LevLimit1 == level) {
				RewardOpenSlot slot = new RewardOpenSlot();
				slot.slotType = REWARD_OPEN_TYPE.FACTORY;
				slot.refId = pair.Value.ID;
				slot.resourceName = pair.Value.Name;
				slot.bundleNumber = pair.Value.BundleNumber;
				slot.extName = pair.Value.L10N().ExtName;
				slot.count = 0;
				
				newItemSlots.Add(slot);
			}
			else if (level > pair.Value.LevLimit1) {
				List<BlueprintStorage.OpenLevelLimit> fields = BlueprintStorage.Instance.GetFactoryOpenValue(pair.Value.ID);
				for (int i = 0; i < fields.Count; i++) {
					if (fields[i].level == level) {
						RewardOpenSlot slot = new RewardOpenSlot();
						slot.slotType = REWARD_OPEN_TYPE.FACTORY;
						slot.refId = pair.Value.ID;
						slot.resourceName = pair.Value.Name;
						slot.bundleNumber = pair.Value.BundleNumber;
						slot.extName = pair.Value.L10N().ExtName;
						slot.count = 1;
					
						newItemSlots.Add(slot);
						// Stops at the first matching entry, so each factory yields at most one
						// slot here.
						break;
					}
				}
			}
		}
		
		// 레찬
		foreach (KeyValuePair<int, Ranch> pair in BlueprintStorage.Instance.Tables.Ranch.Records) {
			// Same rule as for factories, except that the resource name comes from Exterior.
			if (pair.Value.LevLimit1 == level) {
				RewardOpenSlot slot = new RewardOpenSlot();
				slot.slotType = REWARD_OPEN_TYPE.RANCH;
				slot.refId = pair.Value.ID;
				slot.resourceName = pair.Value.Exterior;
				slot.bundleNumber = pair.Value.BundleNumber;
				slot.extName = pair.Value.L10N().ExtName;
				slot.count = 0;
				
				newItemSlots.Add(slot);
			}
			else if (level > pair.Value.LevLimit1) {
				List<BlueprintStorage.OpenLevelLimit> fields = BlueprintStorage.Instance.GetRanchOpenValue(pair.Value.ID);
				for (int i = 0; i < fields.Count; i++) {
					if (fields[i].level == level) {
						RewardOpenSlot slot = new RewardOpenSlot();
						slot.slotType = REWARD_OPEN_TYPE.RANCH;
						slot.refId = pair.Value.ID;
						slot.resourceName = pair.Value.Exterior;
						slot.bundleNumber = pair.Value.BundleNumber;
						slot.extName = pair.Value.L10N().ExtName;
						slot.count = 1;

						newItemSlots.Add(slot);
						break;
					}
				}
			}
		}
		
		// 농장
		FarmQty f = BlueprintStorage.Instance.Tables.FarmQty[(short)level];
		// Proceeds only when the quantity table has a row for this level. maxValue becomes the
		// largest MaxQty among rows for lower levels, and each farm's count is the increase.
		// Example: rows Lv 3 MaxQty 4 and Lv 7 MaxQty 6 at level 7 give maxValue 4 and count 2.
		if (f != null) {
			int maxValue = 0;
			foreach (KeyValuePair<int, FarmQty> pair in BlueprintStorage.Instance.Tables.FarmQty.Records) {
				if (pair.Value.Lv < level && pair.Value.MaxQty > maxValue) {
					maxValue = pair.Value.MaxQty;
				}
			}
		
			// Every farm record receives a slot with the same count.
			foreach (KeyValuePair<int, Farm> pair in BlueprintStorage.Instance.Tables.Farm.Records) {
				RewardOpenSlot slot = new RewardOpenSlot();
				slot.slotType = REWARD_OPEN_TYPE.FARM;
				slot.refId = pair.Value.ID;
				slot.resourceName = pair.Value.Exterior;
				slot.bundleNumber = -1;
				slot.extName = pair.Value.L10N().ExtName;
				slot.count = f.MaxQty - maxValue;
				
				newItemSlots.Add(slot);
			}
		}
		
		// Stuff
		foreach (KeyValuePair<int, Stuff> pair in BlueprintStorage.Instance.Tables.Stuff.Records) {
			// Stuff and artifacts appear only at their exact unlock level, with count 0.
			if (pair.Value.LevLimit == level) {
				RewardOpenSlot slot = new RewardOpenSlot();
				slot.slotType = REWARD_OPEN_TYPE.STUFF;
				slot.refId = pair.Value.ID;
				slot.resourceName = pair.Value.Name;
				slot.extName = pair.Value.L10N().ExtName;
				slot.bundleNumber = -1;
				slot.count = 0;

				newItemSlots.Add(slot);
			}
		}
		
		// Artifact
		foreach (KeyValuePair<int, Artifact> pair in BlueprintStorage.Instance.Tables.Artifact.Records) {
			if (pair.Value.LevLimit == level) {
				RewardOpenSlot slot = new RewardOpenSlot();
				slot.slotType = REWARD_OPEN_TYPE.FIELDPROP;
				slot.refId = pair.Value.ID;
				slot.bundleNumber = pair.Value.BundleNumber;
				slot.resourceName = pair.Value.Exterior;
				slot.extName = pair.Value.L10N().ExtName;
				slot.count = 0;
				
				newItemSlots.Add(slot);
				// Each artifact unlocked at this level adds one to the new-decoration count.
				newPropIDs[PlayerLocalData.Key.Timestamp_FieldDeco]++;
			}
		}

		// Runs on every rebuild, including when the count is 0.
		ManagerBase<DataManager>.Instance.GetLocal().SetNewProp(newPropIDs);
	}
	
	/// <summary>
	/// Currency slots come first, in crystal, coin, heart order, each only for a nonzero amount and
	/// with refId left unset. Item slots follow in rewardItems order.
	/// </summary>
	void MakeRewardItemSlots ()
	{
		if (rewardCrystal != 0) {
			RewardOpenSlot slot = new RewardOpenSlot();
			slot.slotType = REWARD_OPEN_TYPE.CRYSTAL;
			slot.resourceName = "Crystal";
			slot.extName = string.Empty;
			slot.count = rewardCrystal;
			
			rewardItemSlots.Add(slot);
		}
		if (rewardCoin != 0) {
			RewardOpenSlot slot = new RewardOpenSlot();
			slot.slotType = REWARD_OPEN_TYPE.COIN;
			slot.resourceName = "Coin";
			slot.extName = string.Empty;
			slot.count = rewardCoin;
			
			rewardItemSlots.Add(slot);
		}
		if (rewardHeart != 0) {
			RewardOpenSlot slot = new RewardOpenSlot();
			slot.slotType = REWARD_OPEN_TYPE.HEART;
			slot.resourceName = "Heart";
			slot.extName = string.Empty;
			slot.count = rewardHeart;
			
			rewardItemSlots.Add(slot);
		}

		if (rewardItems != null && rewardItems.Count > 0)
		{
			foreach (MyAvatarData.AssetAcquisition acquisition in rewardItems)
			{
				RewardOpenSlot slot = new RewardOpenSlot();
				// Crop acquisitions are resolved through the Stuff table and shown as stuff.
				if (acquisition.blueprintType == typeof(Stuff) || acquisition.blueprintType == typeof(Crop))
				{
					Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[acquisition.refID];
					slot.slotType = REWARD_OPEN_TYPE.STUFF;
					slot.refId = acquisition.refID;
					slot.resourceName = stuff.Name;
					slot.extName = stuff.L10N().ExtName;
					slot.count = acquisition.count;
				}
				else if (acquisition.blueprintType == typeof(Furniture))
				{
					Furniture furniture = BlueprintStorage.Instance.Tables.Furniture[acquisition.refID];
					slot.slotType = REWARD_OPEN_TYPE.FURNITURE;
					slot.refId = acquisition.refID;
					slot.resourceName = furniture.Name;
					slot.bundleNumber = furniture.BundleNumber;
					slot.extName = furniture.L10N().ExtName;
					slot.count = acquisition.count;
				}
				else if (acquisition.blueprintType == typeof(Equipment))
				{
					Equipment equip = BlueprintStorage.Instance.Tables.Equipment[acquisition.refID];
					slot.slotType = REWARD_OPEN_TYPE.EQUIPMENT;
					slot.refId = acquisition.refID;
					slot.resourceName = equip.Name;
					slot.bundleNumber = equip.BundleNumber;
					slot.extName = equip.L10N().ExtName;
					slot.count = acquisition.count;
				}
				else if (acquisition.blueprintType == typeof(Artifact))
				{
					Artifact artifact = BlueprintStorage.Instance.Tables.Artifact[acquisition.refID];
					slot.slotType = REWARD_OPEN_TYPE.FIELDPROP;
					slot.refId = acquisition.refID;
					slot.resourceName = artifact.Exterior;
					slot.bundleNumber = artifact.BundleNumber;
					slot.extName = artifact.L10N().ExtName;
					slot.count = acquisition.count;
				}
				else if (acquisition.blueprintType == typeof(Ticket))
				{
					Ticket ticket = BlueprintStorage.Instance.Tables.Ticket[acquisition.refID];
					// Dweller tickets get their own slot type; every other ticket type is shown as
					// a normal ticket.
					slot.slotType = (ticket.Type == TicketType.Dweller ? REWARD_OPEN_TYPE.DWELLERTICKET : REWARD_OPEN_TYPE.NORMALTICKET);
					slot.refId = acquisition.refID;
					slot.resourceName = ticket.Name;
					slot.extName = ticket.L10N().ExtName;
					slot.count = acquisition.count;
				}

				// An acquisition of any type not matched above still adds a slot, with all of its
				// fields at their defaults.
				rewardItemSlots.Add(slot);
			}
		}
	}
	
	public void OnClose ()
	{
		// Ignores the close request while the popup is not expanded, so closeHandler cannot fire
		// in that state.
		if (! IsExpanded()) {
			return ;
		}
		
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
		
		if (closeHandler != null) {
			closeHandler();
		}
	}
	
	/// <summary>
	/// Back navigation closes through the same path, with the same expansion check.
	/// </summary>
	void OnNavigateBack ()
	{
		this.OnClose();
	}	
}
