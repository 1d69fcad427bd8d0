/*
 * Runs the raft shipping popup. It lays the raft's boxes out as a grid of up to three lines, shows
 * each line's completion and rewards, and sends supply, help and close requests to the server.
 * Raft data comes from DataManager and reward rates from the blueprint tables. OnUpdateView must
 * compute the reward totals before UpdateSlots rebuilds the grid, because the reward labels read
 * those cached totals. OnUpdateState rebuilds the view when the raft or storage change stamps
 * move, and rebuilds once more when the close time passes. When a reply completes a line,
 * isPlayingEffect holds back the reward-icon refresh until the line effect and its scale tween
 * finish.
 */
using UnityEngine;
using Core;
using System;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

public class RaftWidget : PopupBaseType1
{
	/// <summary>
	/// Confirmation popup shown before the raft is sent. Start hides it, and it is hidden again
	/// whenever the popup begins to shrink.
	/// </summary>
	public Transform confirmWidget;

	/// <summary>
	/// Prefab cloned once per grid cell in UpdateSlots. It must carry a RaftBoxSlot component,
	/// because every clone is asked for one.
	/// </summary>
	public GameObject raftBoxSlot;

	/// <summary>
	/// Slots that hold a real box, one list per line, rebuilt on every UpdateSlots. Each list's
	/// Count is the target that CompleteBoxCount is compared against.
	/// </summary>
	private List<RaftBoxSlot> line1Slots = new List<RaftBoxSlot>();
	private List<RaftBoxSlot> line2Slots = new List<RaftBoxSlot>();
	private List<RaftBoxSlot> line3Slots = new List<RaftBoxSlot>();
	/// <summary>
	/// Set once after the close time has passed, so OnUpdateState stops polling and stops
	/// rebuilding.
	/// </summary>
	private bool isClosed;

	private RaftBoxSlot selectedBox;

	/// <summary>
	/// Cached storage record whose ChangedAt stamp is polled against lastStorageChangedAt.
	/// </summary>
	private StorageStuffData storageData;
	/// <summary>
	/// Snapshots of the change stamps taken at the last rebuild. A mismatch in OnUpdateState
	/// triggers a new UpdateSlots.
	/// </summary>
	private DateTime lastStorageChangedAt;
	private DateTime lastRaftChangedAt;

	/// <summary>
	/// Rewards for completing one, two or three lines, filled by CalcCompleteReward and read by the
	/// reward labels, the confirm popup and OnClickComplete.
	/// </summary>
	private int line1CompleteCoin;
	private int line1CompletePoint;
	private int line2CompleteCoin;
	private int line2CompletePoint;
	private int line3CompletePoint;
	private int line3CompleteTicket;

	/// <summary>
	/// Set while a help-close request is pending; it blocks closing and sending. Only UpdateSlots
	/// clears it, which happens on the next data change.
	/// </summary>
	public bool btnLock;
	/// <summary>
	/// Id of the grow tween in EffectLineComplete, or 0 when none is running, so OnDisable can
	/// cancel it.
	/// </summary>
	private int scaleTweenId = 0;
	/// <summary>
	/// True from the moment a supply or help-close request is sent until its line effect ends.
	/// ChangeRewardIcon waits on it.
	/// </summary>
	private bool isPlayingEffect = false;

	private void OnDisable()
	{
		// A tween left running after disable would still call back into this widget, so it is
		// cancelled here.
		if(scaleTweenId != 0)
		{
			LeanTween.cancel(scaleTweenId);
			scaleTweenId = 0;
		}
		// Cleared here because the tween callback that would clear it was just cancelled;
		// otherwise a waiting ChangeRewardIcon would never finish.
		isPlayingEffect = false;
		// Stops any ChangeRewardIcon still waiting and any sprite animation started by
		// EffectLineComplete.
		StopAllCoroutines();
	}
	
	protected override void Start()
	{
		base.Start();
		btnLock = false;
		// The storage record is cached once, so only its ChangedAt needs polling later.
		storageData = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;
		SetupViewTransform(this.transform.Find("Child"));
		HideActionMenu();

		confirmWidget.gameObject.SetActive(false);

		// Stamps taken at start, so the first poll does not trigger a rebuild before any change
		// has happened.
		lastStorageChangedAt = storageData.ChangedAt;
		lastRaftChangedAt = ManagerBase<DataManager>.Instance.GetRaft().ChangedAt;
	}
	
	protected override void OnUpdateView()
	{
		// Order matters: UpdateSlots ends in SetRewardAmount, which reads the totals this call
		// computes.
		CalcCompleteReward();
		UpdateSlots();
		UpdateRemainingTime();

		// The send button is only enabled in the player's own town; when visiting, only help
		// actions apply.
		viewTransform.Find("Button").GetComponent<TButtonEnabler>().enableButton = ManagerBase<DataManager>.Instance.IsInMyTown();
	}
	protected override void OnBeginShrink()
	{
		HideConfirmPopup();
	}
	/// <summary>
	/// Sums each column's RaftCoin × ItemCount, then scales the sum by the order's per-mille rates
	/// and rounds up. Example: a total of 333 at a Line1CoinPml of 100 gives 333 × 100 × 0.001 =
	/// 33.3, which rounds up to 34.
	/// </summary>
	private void CalcCompleteReward()
	{
		RaftData raft = ManagerBase<DataManager>.Instance.GetRaft();
		RaftOrder order = BlueprintStorage.Instance.Tables.RaftOrder[raft.RaftOrderRefID];

		line1CompleteCoin = 0;
		line1CompletePoint = 0;
		line2CompleteCoin = 0;
		line2CompletePoint = 0;
		line3CompletePoint = 0;

		float totalRaftCoin = 0;
		float totalRaftPoint = 0;
		foreach (RaftColumn column in ManagerBase<DataManager>.Instance.GetRaft().Columns)
		{
			Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[column.ItemRef];
			totalRaftCoin += stuff.RaftCoin * column.ItemCount;
			totalRaftPoint += stuff.RaftCoin * column.ItemCount;
		}

		line1CompleteCoin = Mathf.CeilToInt(totalRaftCoin * order.Line1CoinPml * 0.001f);
		line1CompletePoint = Mathf.CeilToInt(totalRaftPoint * order.Line1RaftPointPml * 0.001f);
		line2CompleteCoin = Mathf.CeilToInt(totalRaftCoin * order.Line2CoinPml * 0.001f);
		line2CompletePoint = Mathf.CeilToInt(totalRaftPoint * order.Line2RaftPointPml * 0.001f);
		line3CompletePoint = Mathf.CeilToInt(totalRaftPoint * order.Line3RaftPointPml * 0.001f);
		// The line-3 ticket reward is a count taken straight from the order, not scaled by the
		// raft total; it is 0 when the order has no ticket.
		line3CompleteTicket = order.Line3RewardTicket == null ? 0 : order.Line3RewardTicket.Count;
	}

	private bool UpdateRemainingTime()
	{
		// Returns false once WillCloseAt is in the past, which OnUpdateState treats as the raft
		// having closed.
		RaftData raft = ManagerBase<DataManager>.Instance.GetRaft();
		DateTime now = ManagerBase<NetworkManager>.Instance.Now;

		if(raft.WillCloseAt < now)
		{
			viewTransform.Find("Time/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("Shipping_TimeOver");
			return false;
		}


		// Positive span while the raft is open; the label shows its full text form.
		TimeSpan span = raft.WillCloseAt - now;
		viewTransform.Find("Time/Label").GetComponent<UILabel>().text = StringUtil.GetFullTimeSpanString(span);
		return true;
	}
	
	private void SetRewardAmount()
	{
		Transform root = transform.Find("Child/Reward");
		RaftOrder order = BlueprintStorage.Instance.Tables.RaftOrder[ManagerBase<DataManager>.Instance.GetRaft().RaftOrderRefID];

		root.FindChild("1/Reward1Icon").GetComponent<TItemTooltip>().SetItem(TItemType.Coin, 0);
		root.FindChild("1/Reward1Label").GetComponent<UILabel>().text =  line1CompleteCoin.ToNumberString();
		root.FindChild("1/Reward2Icon").GetComponent<TItemTooltip>().SetItem(TItemType.RaftPoint, 0);
		root.FindChild("1/Reward2Label").GetComponent<UILabel>().text = line1CompletePoint.ToNumberString ();
		
		root.FindChild("2/Reward1Icon").GetComponent<TItemTooltip>().SetItem(TItemType.Coin, 0);
		root.FindChild("2/Reward1Label").GetComponent<UILabel>().text = line2CompleteCoin.ToNumberString ();
		root.FindChild("2/Reward2Icon").GetComponent<TItemTooltip>().SetItem(TItemType.RaftPoint, 0);
		root.FindChild("2/Reward2Label").GetComponent<UILabel>().text = line2CompletePoint.ToNumberString ();

		root.FindChild("3/Reward1Icon").GetComponent<TItemTooltip>().SetItem(TItemType.RaftPoint, 0);
		root.FindChild("3/Reward1Label").GetComponent<UILabel>().text = line3CompletePoint.ToNumberString ();

		// The ticket row supplies both the tooltip ID and the icon texture for the third reward.
		Ticket ticket = BlueprintStorage.Instance.Tables.Ticket[order.Line3RewardTicket.ItemRef];

		root.FindChild("3/Reward2Icon").GetComponent<TItemTooltip>().SetItem(TItemType.Ticket,ticket.ID);
		root.FindChild("3/Reward2Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetTicketIconTextureByTicketRef(ticket);
		root.FindChild("3/Reward2Label").GetComponent<UILabel>().text = line3CompleteTicket.ToNumberString();

		// The completion frames are updated by a coroutine so they can wait for a running line
		// effect.
		StartCoroutine(ChangeRewardIcon());
	}

	/// <summary>
	/// Waits until no line effect is playing, then lights the frames. Frame N turns green when at
	/// least N lines are complete, whichever lines those are. An empty line counts as complete,
	/// since 0 equals 0.
	/// </summary>
	private IEnumerator ChangeRewardIcon()
	{
		// Yielding one frame at a time keeps the frame from turning green before the flying effect
		// reaches it.
		while(isPlayingEffect)
			yield return null;

		int completeLineCount = 0;
		if(CompleteBoxCount(1) == line1Slots.Count)
			completeLineCount ++;
		if(CompleteBoxCount(2) == line2Slots.Count)
			completeLineCount ++;
		if(CompleteBoxCount(3) == line3Slots.Count)
			completeLineCount ++;

		Transform reward = transform.Find("Child/Reward");

		reward.FindChild("1/Complete").GetComponent<UISprite>().spriteName = (completeLineCount > 0) ? "BulletFrameGreen" : "BulletFrameRed";
		reward.FindChild("1/Complete/Check").gameObject.SetActive(completeLineCount > 0);
		reward.FindChild("2/Complete").GetComponent<UISprite>().spriteName = (completeLineCount > 1) ? "BulletFrameGreen" : "BulletFrameRed";
		reward.FindChild("2/Complete/Check").gameObject.SetActive(completeLineCount > 1);
		reward.FindChild("3/Complete").GetComponent<UISprite>().spriteName = (completeLineCount > 2) ? "BulletFrameGreen" : "BulletFrameRed";
		reward.FindChild("3/Complete/Check").gameObject.SetActive(completeLineCount > 2);
	}

	private void UpdateSlots()
	{
		// The lists are rebuilt from scratch, so slots from an earlier layout never count toward
		// completion.
		line1Slots.Clear();
		line2Slots.Clear();
		line3Slots.Clear();

		lastStorageChangedAt = storageData.ChangedAt;
		lastRaftChangedAt = ManagerBase<DataManager>.Instance.GetRaft().ChangedAt;
		btnLock = false;

		RaftData raft = ManagerBase<DataManager>.Instance.GetRaft();
		

		Transform grids = viewTransform.Find("Grids");

		List<Transform> children = new List<Transform>();

		foreach (Transform child in grids.transform)
		{
			children.Add(child);
		}

		// Detaching each child before Destroy matters because Unity destroys objects only at the
		// end of the frame; without detaching, Reposition below would still lay out the old cells.
		for (int iter = 0; iter < children.Count; iter++) // 리스트에 있는거 싹 다 지우기
		{
			children[iter].parent = null;
			UnityEngine.Object.Destroy(children[iter].gameObject);
			children[iter] = null;
		}

		// One grid row per line and one column per raft column. For example, 4 columns give a 3 ×
		// 4 grid.
		grids.GetComponent<UIGrid>().maxPerLine = raft.Columns.Count;
		for(int i = 1; i <= 3; i ++)
			for(int j = 1; j <= raft.Columns.Count; j ++)
			{
				QuavaRix.RaftBox box = raft.Boxes.Find (obj => (obj.BoxNo == i * 10 + j));
				GameObject boxObject = NGUITools.AddChild(grids.gameObject, raftBoxSlot);
				boxObject.GetComponent<RaftBoxSlot>().UpdateSlot (box);
				boxObject.name = (i * 10 + j).ToString();

				// Only cells that hold a box join a line list, so empty cells do not raise the
				// target count.
				if(box != null)
				{
					if(i == 1)
						line1Slots.Add(boxObject.GetComponent<RaftBoxSlot>());
					else if(i == 2)
						line2Slots.Add(boxObject.GetComponent<RaftBoxSlot>());
					else if(i == 3)
						line3Slots.Add(boxObject.GetComponent<RaftBoxSlot>());
				}
			}

		// After layout, each line header turns green and shows "closed/total" when all its real
		// boxes are Closed.
		grids.GetComponent<UIGrid>().Reposition();

		// 보상 갯수 체크
		viewTransform.Find("L1").GetComponent<UISprite>().spriteName = (CompleteBoxCount(1) == line1Slots.Count) ? "BulletFrameGreen" : "BulletFrameRed";
		viewTransform.Find("L1/Value").GetComponent<UILabel>().text = CompleteBoxCount(1).ToString() + "/" + line1Slots.Count.ToString();
		viewTransform.Find("L2").GetComponent<UISprite>().spriteName = (CompleteBoxCount(2) == line2Slots.Count) ? "BulletFrameGreen" : "BulletFrameRed";
		viewTransform.Find("L2/Value").GetComponent<UILabel>().text = CompleteBoxCount(2).ToString() + "/" + line2Slots.Count.ToString();
		viewTransform.Find("L3").GetComponent<UISprite>().spriteName = (CompleteBoxCount(3) == line3Slots.Count) ? "BulletFrameGreen" : "BulletFrameRed";
		viewTransform.Find("L3/Value").GetComponent<UILabel>().text = CompleteBoxCount(3).ToString() + "/" + line3Slots.Count.ToString();

		// Reward labels are refreshed on every rebuild; this also queues the frame update.
		SetRewardAmount();
	}
	
	protected override void OnUpdateState()
	{
		// After the raft has closed, nothing is refreshed again until the view is updated.
		if(isClosed)
			return;
		
		// On the first poll past the close time, the grid is rebuilt once so it shows the final
		// state, and then polling stops.
		if(!UpdateRemainingTime())
		{
			UpdateSlots();
			isClosed = true;
			return;
		}
		
		// A rebuild happens only when the server data has actually changed since the last
		// snapshot.
		if (lastStorageChangedAt != storageData.ChangedAt || lastRaftChangedAt != ManagerBase<DataManager>.Instance.GetRaft().ChangedAt)
			UpdateSlots();
	}
	
	public void OnClickBox(GameObject boxObj)
	{
		SetSelectedBox(boxObj);
		// In the player's own town the full action menu opens; when visiting, the help menu opens
		// instead.
		if(ManagerBase<DataManager>.Instance.IsInMyTown())
			ShowActionMenu();
		else
			ShowHelpActionMenu();
	}

	public void SetSelectedBox(GameObject boxObj)
	{
		selectedBox = boxObj.GetComponent<RaftBoxSlot>();
	}

	public void OnClickSupportedBox(GameObject boxObj)
	{
		SetSelectedBox(boxObj);
		// Opens the profile of the player who helped with this box.
		ManagerBase<UIManager>.Instance.ShowAvatarInfo(selectedBox.box.HelperId);
	}

	public void OnClickHelpClose(GameObject boxObj)
	{
		// Set before sending so that a reward-icon refresh started by the data change waits for
		// the line effect.
		isPlayingEffect = true;
		SetSelectedBox(boxObj);
		NetworkHelper.SendRaftBoxHelpClose(selectedBox.box.BoxNo, GOAction.New(gameObject).OnLive(() => {
				WaitingEnd();
				
				int line = 0;
				// Recovers the line from the box number (tens digit). This holds while a line has
				// at most nine columns.
				if(selectedBox.box.BoxNo < 20)
					line = 1;
				else if(selectedBox.box.BoxNo < 30)
					line = 2;
				else if(selectedBox.box.BoxNo < 40)
					line = 3;
				
				// Only the supply that closes a line's last box plays the line effect; otherwise
				// the wait is released at once.
				if(IsLastSupplyinLine(line))
					PlayBoxRewardEffect(line);
				else
					isPlayingEffect = false;
			}));
		// Locks closing and sending until UpdateSlots runs on the reply's data change.
		btnLock = true;
	}


	private void SupplyStuff()
	{
		// When visiting, a box can be supplied only if it asks for help and no helper has taken it
		// yet.
		if(!ManagerBase<DataManager>.Instance.IsInMyTown())
		{
			if(selectedBox.box.HelpState != RaftBoxHelpState.NeedHelp)
				return;
			
			if(selectedBox.box.HelperId != 0)
				return;
		}
		
		
		// A nonzero lastSeedRefId sends the player through the crop-seed confirmation before the
		// request goes out.
		if(selectedBox.hasEnoughStuffs)
		{
			if(selectedBox.lastSeedRefId != 0)
			{
				MaterialItem totalCost = new MaterialItem{ ItemRef = selectedBox.lastSeedRefId};

				ManagerBase<WidgetManager>.Instance.CropSeedConfirm(null, new List<int>{totalCost.ItemRef}, GOAction.New(gameObject).OnLive(()=>
				{
					SendSupplyStuff();
				}));
			}
			else
			    SendSupplyStuff();
		}
		else
		{
			// Without enough goods, a crystal payment prompt for the column's item and count is
			// shown, and the supply is sent only if it succeeds.
			ManagerBase<WidgetManager>.Instance.CrystalPayment("CrystalPayment_LackGoods", 
				new QuavaRix.MaterialItem{ItemRef = selectedBox.column.ItemRef, Count = selectedBox.column.ItemCount} , 0, 0, GOAction.New(gameObject).OnLive(()=>
				{
					SendSupplyStuff();
				}));
		}
	}

	private void SendSupplyStuff()
	{
		// Effect ids stay 0 unless assigned; the heart effect id is assigned only when visiting.
		long objFXId = 0;
		long effectExpID = 0;
		long wideFXId = 0;
		// When visiting, an extra heart effect shows the order's helper heart reward at the box.
		if(!ManagerBase<DataManager>.Instance.IsInMyTown())
		{
			wideFXId = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
			GameObject heartEffect = ManagerBase<WidgetManager>.Instance.SpawnWidget ("Magnet Heart");
			heartEffect.transform.position = selectedBox.transform.position;
			MagnetHeart objMagnet = heartEffect.GetComponent<MagnetHeart>();
			RaftOrder raftOrder = BlueprintStorage.Instance.Tables.RaftOrder[ManagerBase<DataManager>.Instance.GetRaft().RaftOrderRefID];
			objMagnet.value = "+" + raftOrder.HelperRewardHeart.ToNumberString();
			objMagnet.fxID = wideFXId;
		}
		
		// Each spawned effect and the request carry the same assigned id, for the coin and exp
		// effects alike.
		objFXId = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
		GameObject objEffect = ManagerBase<WidgetManager>.Instance.SpawnWidget ("Magnet Coin");
		objEffect.transform.position = selectedBox.transform.position;
		MagnetCoin objMagnet1 = objEffect.GetComponent<MagnetCoin>();
		objMagnet1.value = "+" + selectedBox.unitRewardCoin.ToNumberString();
		objMagnet1.fxID = objFXId;
		
		effectExpID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
		GameObject objEffect1 = ManagerBase<WidgetManager>.Instance.SpawnWidget ("Magnet Exp");
		objEffect1.transform.position = selectedBox.transform.position;
		MagnetExp objMagnet2 = objEffect1.GetComponent<MagnetExp>();
		objMagnet2.value = "+" + selectedBox.unitRewardExp.ToNumberString();
		objMagnet2.fxID = effectExpID;
		
		// The wait panel covers the popup until the reply callback calls WaitingEnd.
		WaitingStart();
		
		// A help supply only ends the wait; it plays no line effect and does not touch
		// isPlayingEffect.
		if(!ManagerBase<DataManager>.Instance.IsInMyTown())
		{
			NetworkHelper.SendRaftBoxSupplyHelp(selectedBox.box.BoxNo, selectedBox.column.ItemRef, selectedBox.column.ItemCount, objFXId, effectExpID, wideFXId, 
			                                    GOAction.New(gameObject).OnLive(()=>
				{
					WaitingEnd();
				}));
		}
		else
		{
			// In the player's own town the frame refresh is held until the reply decides whether a
			// line effect plays.
			isPlayingEffect = true;

			NetworkHelper.SendRaftBoxSupply(selectedBox.box.BoxNo, selectedBox.column.ItemRef, selectedBox.column.ItemCount, objFXId, effectExpID, wideFXId,
				GOAction.New(gameObject).OnLive(()=>
				{
					WaitingEnd();
					int line = 0;
					if(selectedBox.box.BoxNo < 20)
						line = 1;
					else if(selectedBox.box.BoxNo < 30)
						line = 2;
					else if(selectedBox.box.BoxNo < 40)
						line = 3;
					
					if(IsLastSupplyinLine(line))
						PlayBoxRewardEffect(line);
					else
						isPlayingEffect = false;
				}));
		}
		
		// The load sound plays as soon as the request is sent, not on the reply.
		ManagerBase<SoundManager>.Instance.PlayUI(0, "3D-Ship-Load", 0.6f, false);
	}

	/// <summary>
	/// Takes a line number from 1 to 3 and returns true when every box in that line is Closed; any
	/// other value gives false.
	/// </summary>
	private bool IsLastSupplyinLine(int boxNo)
	{
		if(boxNo == 1)
		{
			return CompleteBoxCount(1) == line1Slots.Count;
		}
		else if(boxNo == 2)
		{
			return CompleteBoxCount(2) == line2Slots.Count;
		}
		else if(boxNo == 3)
		{
			return CompleteBoxCount(3) == line3Slots.Count;
		}
		
		return false;
	}


	private void ShowConfirmPopup()
	{
		confirmWidget.gameObject.SetActive(true);
		RaftOrder order = BlueprintStorage.Instance.Tables.RaftOrder[ManagerBase<DataManager>.Instance.GetRaft().RaftOrderRefID];
		Transform confirmRoot = confirmWidget.Find("Child/Reward");

		// Counts how many lines are complete. Row N of the popup shows its On variant when at
		// least N lines are complete.
		int completeLineCount = 0;
		if(CompleteBoxCount(1) == line1Slots.Count)
			completeLineCount ++;
		if(CompleteBoxCount(2) == line2Slots.Count)
			completeLineCount ++;
		if(CompleteBoxCount(3) == line3Slots.Count)
			completeLineCount ++;
		
		// Both the On and Off variants get the same numbers, so the row reads the same whichever
		// one is visible.
		confirmRoot.Find("1/On/Reward1Label").GetComponent<UILabel>().text = line1CompleteCoin.ToNumberString ();
		confirmRoot.Find("1/Off/Reward1Label").GetComponent<UILabel>().text = line1CompleteCoin.ToNumberString ();
		confirmRoot.Find("1/On/Reward2Label").GetComponent<UILabel>().text = line1CompletePoint.ToNumberString ();
		confirmRoot.Find("1/Off/Reward2Label").GetComponent<UILabel>().text = line1CompletePoint.ToNumberString ();
		confirmRoot.Find("1/On").gameObject.SetActive(completeLineCount > 0);
		confirmRoot.Find("1/Off").gameObject.SetActive(completeLineCount <= 0);
		
		confirmRoot.Find("2/On/Reward1Label").GetComponent<UILabel>().text = line2CompleteCoin.ToNumberString ();
		confirmRoot.Find("2/Off/Reward1Label").GetComponent<UILabel>().text = line2CompleteCoin.ToNumberString ();
		confirmRoot.Find("2/On/Reward2Label").GetComponent<UILabel>().text = line2CompletePoint.ToNumberString ();
		confirmRoot.Find("2/Off/Reward2Label").GetComponent<UILabel>().text = line2CompletePoint.ToNumberString ();
		confirmRoot.Find("2/On").gameObject.SetActive(completeLineCount > 1);
		confirmRoot.Find("2/Off").gameObject.SetActive(completeLineCount <= 1);
		
		confirmRoot.Find("3/On/Reward1Label").GetComponent<UILabel>().text = line3CompletePoint.ToNumberString ();
		confirmRoot.Find("3/Off/Reward1Label").GetComponent<UILabel>().text = line3CompletePoint.ToNumberString ();

		Ticket ticket = BlueprintStorage.Instance.Tables.Ticket[order.Line3RewardTicket.ItemRef];
		
		confirmRoot.Find("3/On/Reward2Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetTicketIconTextureByTicketRef(ticket);
		confirmRoot.Find("3/On/Reward2Label").GetComponent<UILabel>().text = line3CompleteTicket.ToNumberString ();
		confirmRoot.Find("3/Off/Reward2Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetTicketIconTextureByTicketRef(ticket);
		confirmRoot.Find("3/Off/Reward2Label").GetComponent<UILabel>().text = line3CompleteTicket.ToNumberString ();
		confirmRoot.Find("3/On").gameObject.SetActive(completeLineCount > 2);
		confirmRoot.Find("3/Off").gameObject.SetActive(completeLineCount <= 2);

		// The description says complete only when all three lines are done.
		confirmWidget.Find("Child/Desc").GetComponent<UILabel>().text = (completeLineCount == 3) ? StringUtil.GetUIString("Shipping_Desc_Complete") : StringUtil.GetUIString("Shipping_Desc_NotComplete");


		// A backscreen is placed behind the confirm panel; HideConfirmPopup removes it again.
		ManagerBase<WidgetManager>.Instance.ShowBackscreen(confirmWidget.GetComponent<UIPanel>(), null, true, false);
	}
	
	private void HideConfirmPopup()
	{
		confirmWidget.gameObject.SetActive(false);
		ManagerBase<WidgetManager>.Instance.HideBackscreen();
	}
	
	private void OnNavigateConfirmBack()
	{
		HideConfirmPopup();
	}
	
	public void OnClickClose()
	{
		// The menu is hidden first, so it is cleared even when closing is refused.
		HideActionMenu();
		if(!base.IsExpanded())
			return;
		// Closing is refused while a help-close request is pending.
		if(btnLock)
			return;
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}
	
	private void OnNavigateBack()
	{
		// Back navigation is ignored while the popup is not expanded.
		if(!base.IsExpanded())
			return;
		
		OnClickClose();
	}
	
	public void OnClickSend(GameObject button) // 최종으로 보내기
	{
		HideActionMenu();
		if(!base.IsExpanded())
			return;
		if(btnLock)
			return;
		RaftData raft = ManagerBase<DataManager>.Instance.GetRaft();
		// A raft whose close time has passed cannot be sent; the popup returns to the basic state
		// and shows an alert instead.
		if(raft.WillCloseAt < ManagerBase<NetworkManager>.Instance.Now)
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
			ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "raft_Alert_Departed");
			return;
		}
		
		ShowConfirmPopup();
	}
	
	public void OnClickCloseConfirm()
	{
		HideConfirmPopup();
	}
	
	/// <summary>
	/// Sends the close request with the rewards for the number of completed lines, then always
	/// returns to the basic state.
	/// </summary>
	public void OnClickComplete()
	{
		RaftData raft = ManagerBase<DataManager>.Instance.GetRaft();

		// A locked raft sends no close request.
		if (!raft.Locked)
		{
			int completeLineCount = 0;
			if(CompleteBoxCount(1) == line1Slots.Count)
				completeLineCount ++;
			if(CompleteBoxCount(2) == line2Slots.Count)
				completeLineCount ++;
			if(CompleteBoxCount(3) == line3Slots.Count)
				completeLineCount ++;
			
			int coin = 0;
			coin += (completeLineCount > 0) ? line1CompleteCoin : 0;
			coin += (completeLineCount > 1) ? line2CompleteCoin : 0;
			int point = 0;
			point += (completeLineCount > 0) ? line1CompletePoint : 0;
			point += (completeLineCount > 1) ? line2CompletePoint : 0;
			point += (completeLineCount > 2) ? line3CompletePoint : 0;

			NetworkHelper.SendRaftClose(coin, point, false);
		}
		
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	private void ShowActionMenu()
	{
		Transform action = viewTransform.Find("Action");
		action.gameObject.SetActive(true);
		
		Transform child = action.Find("Child");
		// The menu is moved to the box's world position first, then shifted 120 right and 40 up in
		// local space, so it opens beside the box.
		child.position = selectedBox.transform.position;
		child.localPosition = new Vector3(child.localPosition.x + 120, child.localPosition.y + 40, child.localPosition.z);
		
		Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[selectedBox.column.ItemRef];

		child.Find("Item/Name").GetComponent<UILabel>().text = stuff.L10N().ExtName;
		child.Find("Item/Desc").GetComponent<UILabel>().text = stuff.L10N().Desc;

		// Shows the amount held against the amount needed, in red when the player is short.
		int currentStuffCount = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(stuff.ID);

		child.Find("Item/Count").GetComponent<UILabel>().text = currentStuffCount.ToString() + "/" + selectedBox.column.ItemCount.ToString();
		child.Find("Item/Count").GetComponent<UILabel>().color = currentStuffCount < selectedBox.column.ItemCount ? new Color32(0xff, 0, 0, 0xff) : new Color32(0xff, 0xff, 0xff, 0xff);
		child.Find("Reward/Reward1Label").GetComponent<UILabel>().text = selectedBox.unitRewardCoin.ToString();
		child.Find("Reward/Reward2Label").GetComponent<UILabel>().text = selectedBox.unitRewardExp.ToString();

		// The help button is enabled only if no box in the same line already asks for help.
		child.Find("Help").GetComponent<TButtonEnabler>().enableButton = IsNeedHelpPossible();
	}

	private void ShowHelpActionMenu()
	{
		Transform action = viewTransform.Find("HelpAction");
		action.gameObject.SetActive(true);
		
		Transform child = action.Find("Child");
		child.position = selectedBox.transform.position;
		child.localPosition = new Vector3(child.localPosition.x + 120, child.localPosition.y + 40, child.localPosition.z);
		
		Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[selectedBox.column.ItemRef];
		
		child.Find("Item/Name").GetComponent<UILabel>().text = stuff.L10N().ExtName;
		child.Find("Item/Desc").GetComponent<UILabel>().text = stuff.L10N().Desc;
		
		int currentStuffCount = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(stuff.ID);
		
		child.Find("Item/Count").GetComponent<UILabel>().text = currentStuffCount.ToString() + "/" + selectedBox.column.ItemCount.ToString();
		child.Find("Item/Count").GetComponent<UILabel>().color = currentStuffCount < selectedBox.column.ItemCount ? new Color32(0xff, 0, 0, 0xff) : new Color32(0xff, 0xff, 0xff, 0xff);
		child.Find("Reward/Reward1Label").GetComponent<UILabel>().text = selectedBox.unitRewardCoin.ToString();
		child.Find("Reward/Reward2Label").GetComponent<UILabel>().text = selectedBox.unitRewardExp.ToString();

		// Shipping is enabled only for a box that asks for help and has no helper yet, matching
		// the check in SupplyStuff.
		child.Find("Shipping").GetComponent<TButtonEnabler>().enableButton = (selectedBox.box.HelpState == RaftBoxHelpState.NeedHelp && selectedBox.box.HelperId == 0);
	}


	/// <summary>
	/// Returns false when any box in the selected box's line already needs help, so each line has
	/// at most one open request. A box found in no list returns true.
	/// </summary>
	private bool IsNeedHelpPossible()
	{
		if(line1Slots.Contains(selectedBox))
		{
			foreach (RaftBoxSlot slot in line1Slots)
			{
				if(slot.box == null)
					continue;

				if(slot.box.HelpState == RaftBoxHelpState.NeedHelp)
					return false;
			}
		}
		else if(line2Slots.Contains(selectedBox))
		{
			foreach (RaftBoxSlot slot in line2Slots)
			{
				if(slot.box == null)
					continue;

				if(slot.box.HelpState == RaftBoxHelpState.NeedHelp)
					return false;
			}
		}
		else if(line3Slots.Contains(selectedBox))
		{
			foreach (RaftBoxSlot slot in line3Slots)
			{
				if(slot.box == null)
					continue;
				
				if(slot.box.HelpState == RaftBoxHelpState.NeedHelp)
					return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Counts the Closed boxes of one line. Line numbers outside 1–3 give 0.
	/// </summary>
	private int CompleteBoxCount(int lineNo)
	{
		int value = 0;

		if(lineNo == 1)
		{
			foreach (RaftBoxSlot slot in line1Slots)
			{
				if(slot.box == null)
					continue;
				
				if(slot.box.BoxState == RaftBoxState.Closed)
					value ++;
			}
		}
		else if(lineNo == 2)
		{
			foreach (RaftBoxSlot slot in line2Slots)
			{
				if(slot.box == null)
					continue;
				
				if(slot.box.BoxState == RaftBoxState.Closed)
					value ++;
			}
		}
		else if(lineNo == 3)
		{
			foreach (RaftBoxSlot slot in line3Slots)
			{
				if(slot.box == null)
					continue;
				
				if(slot.box.BoxState == RaftBoxState.Closed)
					value ++;
			}
		}

		return value;
	}

	private void HideActionMenu()
	{
		// viewTransform can still be null when Start calls this before the view is set up.
		if(viewTransform != null)
		{
			viewTransform.Find("Action").gameObject.SetActive(false);
			viewTransform.Find("HelpAction").gameObject.SetActive(false);
		}
	}
	
	public void OnClickActionMenuClose()
	{
		HideActionMenu();
	}
	
	public void OnClickActionRaft()
	{
		// The action menu is hidden only after SupplyStuff has read the selected box.
		SupplyStuff();
		HideActionMenu();
	}

	public void OnClickActionHelp()
	{
		HideActionMenu();

		// The wait panel stays up until the server answers the help request.
		WaitingStart();
		NetworkHelper.SendRaftBoxNeedHelp (selectedBox.box.BoxNo, selectedBox.column.ItemRef, selectedBox.column.ItemCount,  GOAction.New(gameObject).OnLive(()=>
				{
					WaitingEnd();
				}));
	}

	public void OnPressReward(GameObject slot)
	{
		Transform tooltipObj = transform.Find("Child/Reward/Tooltip");
		tooltipObj.gameObject.SetActive(true);

		// The slot's name must be the line number, because it picks both the tooltip key and the
		// text. A non-numeric name makes int.Parse throw.
		int index = int.Parse(slot.name);

		string str = StringUtil.GetUIString("Shipping_Reward_Line" + index.ToString());

		tooltipObj.Find("Text").GetComponent<UILabel>().text = str;
		tooltipObj.position = slot.transform.position;
		// Placed at the slot's height, with x fixed at -250 in local space.
		tooltipObj.localPosition = new Vector3(-250, tooltipObj.localPosition.y, tooltipObj.localPosition.z);

	}

	public void OnReleaseReward()
	{
		transform.Find("Child/Reward/Tooltip").gameObject.SetActive(false);
	}

	/// <summary>
	/// Points the player to a source of the selected box's item by trying, in this order, a factory
	/// recipe, a crop, a specialty item, a fruit, livestock and shellfish. Each search remembers
	/// the latest matching building and stops early at one with a product ready. If no building is
	/// found, the matching placement tab opens instead.
	/// </summary>
	public void OnClickShortCut()
	{
		int stuffRefId = selectedBox.column.ItemRef;
		GameObject fixedBuilding = null;
		long selectObjID = 0;

		// The recipe check comes first; a missing recipe yields null and the search moves on.
		FactoryRecipe recipe = BlueprintStorage.Instance.Tables.FactoryRecipe[stuffRefId];
		if(recipe != null)
		{   
			List<long> factoryIDs = ManagerBase<DataManager>.Instance.GetFactoryIDFromType(recipe.Type);
			// The last factory visited becomes the target unless one with the finished product
			// breaks out first.
			for(int i = 0; i < factoryIDs.Count; i ++)
			{
				FactoryController fc = ManagerBase<FactoryManager>.Instance.FindController(factoryIDs[i]);
				selectObjID = factoryIDs[i];
				fixedBuilding = fc.GetGameObject();
				if(fc.GetData().HasCompleteProduct(stuffRefId))
				{
					break;
				}
				
				if(fc.GetData().IsProcessing() || fc.GetData().IsLocked())
				{
					continue;
				}
				
			}
			
			// If no factory of the recipe's type exists, props tab 3 opens for placement.
			if(fixedBuilding != null)
			{
				
				ManagerBase<UIManager>.Instance.ChangeToBasicState(); 
				
				GameManager.Scene.CameraController.SetLookAtTarget(fixedBuilding.transform);
				
				FactoryData data = ManagerBase<DataManager>.Instance.GetFactory(selectObjID);
				if(data.FactoryState == FactoryState.Normal)
				{
					// The factory widget opens only for a factory in the Normal state.
					ManagerBase<UIManager>.Instance.ChangeToGUIView<FactoryWidget>("Factory Widget", GUIViewOption.Default|GUIViewOption.CloseOnTouchBG, (widget) =>
					                                                               {
						widget.SetFactoryWidgetData(selectObjID);
					});
				}			
				
				GameManager.Scene.CameraController.SetLookAtGround(fixedBuilding.transform.position);
				GameManager.Scene.CameraController.SetZoomRate(2.0f);
			}
			else
			{
				ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 3);
				ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceOutdoorReady());
			}
			
			return;
		}
		
		if(BlueprintStorage.Instance.Tables.Crop.Records.ContainsKey(stuffRefId))
		{
			// A farm already growing this crop is preferred; otherwise the first farm without a
			// crop, or the last farm visited.
			FarmController fc = ManagerBase<FarmManager>.Instance.GetExistCropFarmController(stuffRefId);
			if(fc != null)
			{
				fixedBuilding = fc.GetGameObject();
			}
			else
			{
				foreach(KeyValuePair<long, FarmData> pair in ManagerBase<DataManager>.Instance.GetFarms())
				{
					fc = ManagerBase<FarmManager>.Instance.FindController(pair.Key);
					fixedBuilding = fc.GetGameObject();
					if(!fc.GetData().HasCrop())
					{
						break;
					}
				}
			}
			
			if(fixedBuilding != null)
			{
				ManagerBase<UIManager>.Instance.ChangeToBasicState(); 
				GameManager.Scene.CameraController.SetLookAtGround(fixedBuilding.transform.position);
				GameManager.Scene.CameraController.SetZoomRate(2.0f);
				ManagerBase<UIManager>.Instance.TryToUpdateSingleTargetSelection(fixedBuilding);
			}
			else
			{
				ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 1);
				ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceOutdoorReady());
			}
			
			return;            
		}
		
		// Specialty items are recognised by their name text.
		if(BlueprintStorage.Instance.Tables.Stuff[stuffRefId].Name.Contains("Stuff_Specialty"))
		{
			// With no specialty makers, the prop store opens straight away.
			if(ManagerBase<DataManager>.Instance.GetSpecialtyMakerList().Count > 0)
			{
				foreach(KeyValuePair<long, SpecialtyMakerData> pair in ManagerBase<DataManager>.Instance.GetSpecialtyMakerList())
				{
					SpecialtyMakerController fc = ManagerBase<SpecialtyMakerManager>.Instance.FindController(pair.Key);
					if(fc.GetData().SpecialtyMakerRef != null && fc.GetData().SpecialtyMakerRef.Stuff.ItemRef == stuffRefId)
					{
						selectObjID = pair.Key;
						fixedBuilding = fc.GetGameObject();
						if(fc.GetData().HasProduct())
						{
							break;
						}
					}                    
				}    
				
				if(fixedBuilding != null)
				{
					ManagerBase<UIManager>.Instance.ChangeToBasicState();
					GameManager.Scene.CameraController.SetLookAtGround(fixedBuilding.transform.position);
					GameManager.Scene.CameraController.SetZoomRate(2.0f);
					ManagerBase<UIManager>.Instance.TryToUpdateSingleTargetSelection(fixedBuilding);
				}
				else
				{
					ManagerBase<UIManager>.Instance.ChangeToGUIView("Prop Store Widget", GUIViewOption.Default, null);
				}
			}
			else
			{
				ManagerBase<UIManager>.Instance.ChangeToGUIView("Prop Store Widget", GUIViewOption.Default, null);
			}
			
			return;
		}
		
		// Fruit is recognised by its name text. Trees are searched only when the item's type is
		// Silo.
		if(BlueprintStorage.Instance.Tables.Stuff[stuffRefId].Name.Contains("Stuff_fruit"))
		{
			if(ManagerBase<DataManager>.Instance.GetTrees().Count > 0 && BlueprintStorage.Instance.Tables.Stuff[stuffRefId].Type == StuffType.Silo)
			{
				foreach(KeyValuePair<long, TreeData> pair in ManagerBase<DataManager>.Instance.GetTrees())
				{
					TreeController fc = ManagerBase<TreeManager>.Instance.FindController(pair.Key);
					if(fc.GetData().TreeRef != null && fc.GetData().TreeRef.FruitID == stuffRefId)
					{
						selectObjID = pair.Key;
						fixedBuilding = fc.GetGameObject();
						
						if(fc.GetData().State == TreeData.TreeState.HasFruit)
						{
							break;
						}
					}
				}    
				
				if(fixedBuilding != null)
				{
					ManagerBase<UIManager>.Instance.ChangeToBasicState();
					GameManager.Scene.CameraController.SetLookAtGround(fixedBuilding.transform.position);
					GameManager.Scene.CameraController.SetZoomRate(2.0f);
					ManagerBase<UIManager>.Instance.TryToUpdateSingleTargetSelection(fixedBuilding);
				}
				else
				{
					ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 1);
					ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceOutdoorReady());
				}
			}
			else
			{
				ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 1);
				ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceOutdoorReady());
			}
			
			return;
		}
		
		
		// Livestock products are found through IsLiveStock; animals are searched only when the
		// item's type is Barn.
		if(IsLiveStock(stuffRefId))
		{
			if(ManagerBase<DataManager>.Instance.GetLivestockList().Count > 0 && BlueprintStorage.Instance.Tables.Stuff[stuffRefId].Type == StuffType.Barn)
			{
				foreach(LivestockData data in ManagerBase<DataManager>.Instance.GetLivestockList())
				{
					LivestockController fc = ManagerBase<LivestockManager>.Instance.FindController(data.RanchNo, data.AnimalNo);
					if(fc.GetData().LivestockRef != null && fc.GetData().LivestockRef.Product.ItemRef == stuffRefId)
					{
						selectObjID = data.AnimalNo;
						fixedBuilding = fc.GetGameObject();
						
						if(fc.GetData().HasProduct())
						{
							break;
						}
					}
				}    
				
				if(fixedBuilding != null)
				{
					ManagerBase<UIManager>.Instance.ChangeToBasicState();
					GameManager.Scene.CameraController.SetLookAtGround(fixedBuilding.transform.position);
					GameManager.Scene.CameraController.SetZoomRate(2.0f);
					ManagerBase<UIManager>.Instance.TryToUpdateSingleTargetSelection(fixedBuilding);
				}
				else
				{
					ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 2);
					ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceOutdoorReady());
				}
			}
			else
			{
				ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 2);
				ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceOutdoorReady());
			}
			
			return;
		}
		

		// Shellfish come last and have no placement fallback: the first live controller whose
		// reward matches is chosen, and if none matches, nothing happens.
		foreach(KeyValuePair<long, ShellfishData> pair in ManagerBase<DataManager>.Instance.Shellfishes)
		{
			ShellfishController fc = ManagerBase<ShellfishManager>.Instance.FindController(pair.Value.InstanceID);
		     
			if(fc != null && pair.Value.ShellfishRef.Reward == stuffRefId)
			{
				selectObjID = pair.Key;
				fixedBuilding = fc.GetGameObject();
				break;
			}
		}
		
		if(fixedBuilding != null)
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
			GameManager.Scene.CameraController.SetLookAtGround(fixedBuilding.transform.position);
			GameManager.Scene.CameraController.SetZoomRate(2.0f);
			ManagerBase<UIManager>.Instance.TryToUpdateSingleTargetSelection(fixedBuilding);
		}
	}

	/// <summary>
	/// Scans every livestock record for one whose product is this item, so the cost grows with the
	/// table size.
	/// </summary>
	private bool IsLiveStock(int itemID)
	{
		foreach(KeyValuePair<int, QuavaRix.Blueprint.Livestock> pair in BlueprintStorage.Instance.Tables.Livestock.Records)
		{
			if(pair.Value.Product.ItemRef == itemID)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Flies a line effect from the line header to the reward frame for the current number of
	/// complete lines, then pulses that frame.
	/// </summary>
	private void PlayBoxRewardEffect(int lineIndex)
	{
		long objFXId = ManagerBase<AssetChangesetManager>.Instance.AssignFX();

		GameObject lineEffect = ManagerBase<WidgetManager>.Instance.SpawnWidget ("Magnet RaftLine");
		lineEffect.transform.position = viewTransform.Find("L" + lineIndex.ToString()).transform.position;

		// The count picks the target frame. For example, completing a second line sends the effect
		// to frame 2, the same frame ChangeRewardIcon lights.
		int completeLineCount = 0;
		if(CompleteBoxCount(1) == line1Slots.Count)
			completeLineCount ++;
		if(CompleteBoxCount(2) == line2Slots.Count)
			completeLineCount ++;
		if(CompleteBoxCount(3) == line3Slots.Count)
			completeLineCount ++;

		MagnetRaftLine objMagnet = lineEffect.GetComponent<MagnetRaftLine>();
		objMagnet.targetObj = viewTransform.Find("Reward/" + completeLineCount.ToString() + "/Complete");

		RaftOrder order = BlueprintStorage.Instance.Tables.RaftOrder[ManagerBase<DataManager>.Instance.GetRaft().RaftOrderRefID];
		objMagnet.fxID = objFXId;

		objMagnet.SetFinalizeHandler(()=>
		                             { 
			// Unity's overloaded null check skips the pulse when the widget was destroyed before
			// the effect finished.
			if(this != null) 
			{ 
				EffectLineComplete(viewTransform.Find("Reward/" + completeLineCount.ToString() + "/Complete")); 
			}
		});
	}
	
	private void EffectLineComplete(Transform target)
	{
		// Grows the frame to 1.2× over 0.2 s, then shrinks it back over 0.2 s. Only when the
		// shrink ends is isPlayingEffect released, letting ChangeRewardIcon proceed.
		scaleTweenId = LeanTween.scale(target.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.2f)
			.setEase(LeanTweenType.linear).setOnComplete(()=>
			                                             {
				LeanTween.scale(target.gameObject, Vector3.one, 0.2f)
					.setEase(LeanTweenType.linear).setOnComplete(()=>
					{
						scaleTweenId = 0;
						isPlayingEffect = false;
					});
			}).id;

		// The frame's FX child is switched on and its sprite animation runs as a coroutine, which
		// OnDisable stops.
		target.Find("FX").gameObject.SetActive(true);
		StartCoroutine (GUIUtil.PlaySpriteAnimation(target.Find ("FX").GetComponent<UISpriteAnimation> ()));
	}
	
	/// <summary>
	/// Wait-panel helpers wrapped around network requests; each WaitingStart is paired with a
	/// WaitingEnd in the reply callback.
	/// </summary>
	private void WaitingStart()
	{
		viewTransform.Find("WaitPanel").GetComponent<TWaitPanel>().Play();
	}
	private void WaitingEnd()
	{
		viewTransform.Find("WaitPanel").GetComponent<TWaitPanel>().Stop();
	}
}
