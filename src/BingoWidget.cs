/*
 * Runs a 3x3 bingo popup. When the view updates, it asks the server to open a board if the avatar
 * has none or the current one has expired. It then rebuilds the nine box slots and the line-reward
 * list from the avatar's Bingo data and starts a countdown that returns the UI to its basic state
 * when the board expires. Clicking a box shows a tooltip, and collecting from it sends a request
 * and remembers the box number in collectedBoxNo. CheckCompleteLine uses that number and the fixed
 * line table from MakeBingoComplete to play effects on every line the box completed. Collecting a
 * line reward plays an effect for its reward type and sends a request, and isRequestLock blocks
 * further line requests until SetupView runs again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix.Blueprint;
using QuavaRix;

public class BingoWidget : PopupBaseType1
{
	public GameObject slotPrefab;
	public GameObject linePrefab;
	public UIGrid slotGrid;
	public UIGrid lineGrid;
	public UILabel timeText;
	public UILabel breakTimeText;

	/// <summary>
	/// The box whose tooltip is open. It is cleared after a collect or when a rewarded box is
	/// clicked.
	/// </summary>
	private BingoSlot selectBox;
	private BingoTooltipWidget tooltipWidget;
	/// <summary>
	/// Written by UpdateRewardSlots and read by BingoNormalView, so SetupView must call them in
	/// that order. If LineList is null the previous value is kept.
	/// </summary>
	private bool isAllLineReward = false;
	/// <summary>
	/// Box number of the last collect request; CheckCompleteLine reads it and resets it to 0.
	/// </summary>
	private int collectedBoxNo = 0;
	/// <summary>
	/// Set after a line collect request is sent and cleared only in SetupView, so at most one line
	/// request is outstanding per view build.
	/// </summary>
	private bool isRequestLock = false;
	private const int MaxSlotCount = 9;
	/// <summary>
	/// Maps a line key to the three 1-based box numbers that make up that line.
	/// </summary>
	private Dictionary<int, List<int>> bingoComplete = new Dictionary<int, List<int>>();

	protected override void Start()
	{
		base.Start();

		SetupViewTransform(transform.Find("Child"));
		viewTransform.Find("Selected").gameObject.SetActive(true);
		// The tooltip component lives on the "Selected" child, which is activated before it is
		// looked up.
		tooltipWidget = viewTransform.Find("Selected").GetComponent<BingoTooltipWidget>();
		// The line table must exist before CheckCompleteLine or CompleteLineEffect look up lines.
		MakeBingoComplete();
	}

	protected override void OnEndShrink ()
	{
		base.OnEndShrink();

		// Stores the board's expiry under the "BingoBoard" key and raises BingoChanged only when
		// the stored time differs from the current board's expiry.
		if (ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo == null)
			return;

		if (ManagerBase<DataManager>.Instance.GetLocal().GetShopUpdateTime("BingoBoard") != ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo.ExpireAt)
		{
			ManagerBase<DataManager>.Instance.GetLocal().SetShopUpdateTime("BingoBoard", ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo.ExpireAt);
			ManagerBase<DataManager>.Instance.GetMyAvatar().BingoChanged = true;
		}
	}

	protected override void OnUpdateView()
	{
		// A missing or already expired board needs a server round trip first. The wait panel is
		// shown until the callback builds the view.
		if (ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo == null
		    || ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo.ExpireAt < ManagerBase<NetworkManager>.Instance.Now)
		{
			WaitingStart();
			NetworkHelper.SendBingoOpen(GOAction.New(gameObject).OnLive(() => 
			                                                            {
				WaitingEnd();
				SetupView();
			}));
		}
		else
		{
			SetupView();
		}
	}

	public void SetupView()
	{
		// Reopens line-reward clicks, because the board data has just been rebuilt.
		isRequestLock = false;
		if (ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo == null)
			return;

		ManagerBase<DataManager>.Instance.GetLocal().SetShopUpdateTime("BingoBoard", ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo.ExpireAt);
		ManagerBase<DataManager>.Instance.GetMyAvatar().BingoChanged = true;

		UpdateSlots();
		UpdateRewardSlots();
		BingoNormalView();
		StartCoroutine (UpdateRemainTime ());
	}

	IEnumerator UpdateRemainTime()
	{
		while (true)
		{
			// Remaining time is recomputed each second from server time. For example, with 90 s
			// left the labels show 90 s, and once the difference reaches zero or below the popup
			// closes through BingoTimeOut.
			System.TimeSpan spTime = ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo.ExpireAt - ManagerBase<NetworkManager>.Instance.Now;

			if (spTime <= System.TimeSpan.Zero)
			{
				BingoTimeOut();
				yield break;
			}

			// The normal and break-time views share the same countdown text.
			timeText.text = breakTimeText.text = StringUtil.GetFullTimeSpanString(spTime);
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Shows the Break panel when every line reward has been collected, otherwise shows the Normal
	/// panel.
	/// </summary>
	private void BingoNormalView()
	{
		if (isAllLineReward)
		{
			viewTransform.FindChild("RView/Break").gameObject.SetActive(true);
			viewTransform.FindChild("RView/Normal").gameObject.SetActive(false);
		}
		else
		{
			viewTransform.FindChild("RView/Normal").gameObject.SetActive(true);
			viewTransform.FindChild("RView/Break").gameObject.SetActive(false);
		}
	}

	private void BingoTimeOut()
	{
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	private void UpdateSlots()
	{
		// Children are collected first so the grid is not modified while being enumerated. Each
		// one is detached before the deferred Destroy, so Reposition and the FindChild lookups in
		// CheckCompleteLine no longer see the old slots.
		List<Transform> delList = new List<Transform>();
		foreach(Transform child in slotGrid.transform)
			delList.Add(child);
		
		for(int j = 0; j < delList.Count; j++)
		{
			delList[j].parent = null;
			Destroy(delList[j].gameObject);
			delList[j] = null;
		}

		if (ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo.BoxList == null)
			return;

		// Starts true, so an empty BoxList also counts as fully rewarded and produces break-time
		// slots.
		bool isAllReward = true;
		foreach (var entity in ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo.BoxList)
		{
			if (entity.BoxState != QuavaRix.BingoBoxState.Rewarded)
			{
				isAllReward = false;
				break;
			}
		}

		if (isAllReward)
		{
			for (int i = 0; i < MaxSlotCount; ++i)
			{
				GameObject slots = NGUITools.AddChild(slotGrid.gameObject, slotPrefab);
				slots.name = i.ToString("D2");
				slots.GetComponent<BingoSlot>().SetBreakTimeSlot();
			}
		}
		else
		{
			// Sorting by BoxNo ascending makes slot "00" hold box 1, slot "01" box 2 and so on.
			// CheckCompleteLine relies on this when it finds a box by (BoxNo - 1) formatted as two
			// digits.
			ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo.BoxList.Sort((obj2, obj1) => { return (obj2.BoxNo - obj1.BoxNo);  });
			
			for (int i = 0; i < MaxSlotCount; ++i)
			{
				GameObject slots = NGUITools.AddChild(slotGrid.gameObject, slotPrefab);
				slots.name = i.ToString("D2");
				// Indexes BoxList by position, so the list must hold at least MaxSlotCount
				// entries.
				slots.GetComponent<BingoSlot>().UpdateSlot(ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo.BoxList[i],
				                                          new EventDelegate(this, "OnClickSlot"));
			}
		}

		slotGrid.Reposition();
	}

	private void UpdateRewardSlots()
	{
		List<Transform> delList = new List<Transform>();
		foreach(Transform child in lineGrid.transform)
			delList.Add(child);
		
		for(int j = 0; j < delList.Count; j++)
		{
			delList[j].parent = null;
			Destroy(delList[j].gameObject);
			delList[j] = null;
		}

		// The scroll view that owns the line grid is handed to each line slot.
		UIScrollView bingoPanel = lineGrid.transform.parent.GetComponent<UIScrollView>();

		if (ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo.LineList != null)
		{
			isAllLineReward = true;
			foreach (var entity in ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo.LineList)
			{
				if (entity.LineState != QuavaRix.BingoBoxState.Rewarded)
				{
					isAllLineReward = false;
					break;
				}
			}

			// When every line is rewarded no line slots are created, leaving the grid empty behind
			// the Break panel.
			if (!isAllLineReward)
			{
				ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo.LineList.Sort((obj2, obj1) => { return (obj2.LineNo - obj1.LineNo);  });
				
				for (int i = 0, n = ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo.LineList.Count; i < n; ++i)
				{
					GameObject slots = NGUITools.AddChild(lineGrid.gameObject, linePrefab);
					slots.name = i.ToString("D2");
					slots.GetComponent<BingoLineSlot>().UpdateSlot(ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo.LineList[i], bingoPanel,
					                                    new EventDelegate(this, "OnClickRewardSlot"));
				}
			}
		}

		lineGrid.Reposition();
	}

	/// <summary>
	/// Clicking the box already shown in the tooltip does nothing. Clicking a rewarded box clears
	/// the selection without showing the tooltip.
	/// </summary>
	private void OnClickSlot(GameObject slot)
	{
		selectBox = slot.GetComponent<BingoSlot>();
		if ((tooltipWidget.selectBox != null) && tooltipWidget.selectBox.bingoBox.BoxNo == selectBox.bingoBox.BoxNo)
			return;

		if (selectBox.bingoBox.BoxState == QuavaRix.BingoBoxState.Rewarded)					// 보상 수령한 상자 클릭 시 return
		{
			selectBox = null;
			return;
		}

		tooltipWidget.selectBox = selectBox;
		tooltipWidget.Show();
	}

	private void OnClickRewardSlot(GameObject rewardSlot)
	{
		if (isRequestLock)
			return;

		QuavaRix.BingoLine rewardLine = rewardSlot.GetComponent<BingoLineSlot>().bingoLine;

		// Only lines in the Closed state can be collected. Clicks on any other state are ignored.
		if (rewardLine.LineState != QuavaRix.BingoBoxState.Closed)
			return;
		
		// FX ids stay 0 for reward kinds that do not produce them; a Ticket reward, for example,
		// sends all three as 0.
		long coinFxId = 0;
        long crystalFxId = 0;
        long stuffFxId = 0;

		switch (rewardLine.RewardType)
		{
			case BingoLineRewardType.Coin:
	            coinFxId = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
	            PlayCoinRewardEffect(rewardSlot.transform, rewardLine.RewardCountOrID, coinFxId);
				break;
			case BingoLineRewardType.Crystal:
	            crystalFxId = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
	            PlayCrystalRewardEffect(rewardSlot.transform, rewardLine.RewardCountOrID, crystalFxId);
				break;
			case BingoLineRewardType.Stuff:
                // Stuff rewards get their FX id from the effect call itself rather than from
                // AssignFX.
                stuffFxId = ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectStuff(rewardSlot.transform, new RewardItem() { ItemRef = rewardLine.RewardCountOrID, Count = 1 });
				break;
			case BingoLineRewardType.Ticket:
				ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectTicket(rewardSlot.transform, new RewardItem() { ItemRef = rewardLine.RewardCountOrID, Count = 1 });
				break;
		}
		rewardSlot.GetComponent<BingoLineSlot>().PlayClickEffect();

        NetworkHelper.SendBingoLineCollect(rewardLine.LineNo, coinFxId, crystalFxId, stuffFxId);
		// The lock is set after the send, and only SetupView clears it.
		isRequestLock = true;
	}

    /// <summary>
    /// Spawns a floating "+value" widget at the clicked slot's position and tags it with the FX id
    /// that was also sent to the server. The coin and crystal variants below work the same way.
    /// </summary>
    private void PlayExpRewardEffect(Transform view, int exp, long expFxID)
    {
        GameObject go = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Exp");
        go.transform.position = view.position;
        MagnetExp magnetExp = go.GetComponent<MagnetExp>();
        magnetExp.value = "+" + exp.ToNumberString();
        magnetExp.fxID = expFxID;
    }

    private void PlayCoinRewardEffect(Transform view, int coin, long coinFxID)
    {
        GameObject go = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Coin");
        go.transform.position = view.position;
        MagnetCoin magnetCoin = go.GetComponent<MagnetCoin>();
        magnetCoin.value = "+" + coin.ToNumberString();
        magnetCoin.fxID = coinFxID;
    }

    private void PlayCrystalRewardEffect(Transform view, int crystal, long crystalFxID)
    {
        GameObject go = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Crystal");
        go.transform.position = view.position;
        MagnetCrystal magnetCrystal = go.GetComponent<MagnetCrystal>();
        magnetCrystal.value = "+" + crystal.ToNumberString();
        magnetCrystal.fxID = crystalFxID;
    }

	public void OnClickBoxReward()
	{
        // Acts only when both the popup and the tooltip are fully expanded and a box is selected.
        if (!IsExpanded() || tooltipWidget.IsExpanded() == false)
            return;

		if (selectBox == null)
			return;

        // Exp and coin FX ids are assigned before the request so the same ids go into both the
        // effects and SendBingoBoxCollect.
        long expFxId = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        PlayExpRewardEffect(selectBox.transform, selectBox.bingoBox.RewardExp, expFxId);
        long coinFxId = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        PlayCoinRewardEffect(selectBox.transform, selectBox.bingoBox.RewardCoin, coinFxId);

		NetworkHelper.SendBingoBoxCollect(selectBox.bingoBox.BoxNo, selectBox.bingoBox.Action, selectBox.bingoBox.GoalValue, coinFxId, expFxId);
		// Remembered for the later CheckCompleteLine call.
		collectedBoxNo = selectBox.bingoBox.BoxNo;
		selectBox = null;
		OnClickEmpty();
	}

	public void OnClickEmpty()
	{
        if (!IsExpanded())
            return;

		tooltipWidget.Hide();
	}

	public void OnClickClose()
	{
        if (!IsExpanded())
            return;

		if (tooltipWidget != null)
			tooltipWidget.Hide();

		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	void OnNavigateBack()
	{
		OnClickClose();
	}

	public void OnClickStart()
	{
	}

	public void CheckCompleteLine(short lineNo)
	{
		List<int> completeLines = new List<int>();

		foreach (var iter_line in bingoComplete)
		{
			if (iter_line.Value.Contains(collectedBoxNo) == true)
			{
				bool isCompleted = true;

				for (int i = 0; i < iter_line.Value.Count; ++i)
				{
					if (iter_line.Value[i] == collectedBoxNo)
						continue;

					Transform box = slotGrid.transform.FindChild((iter_line.Value[i] - 1).ToString("D2"));
					if (box != null && box.GetComponent<BingoSlot>().bingoBox != null
					    && box.GetComponent<BingoSlot>().bingoBox.BoxState != QuavaRix.BingoBoxState.Rewarded)
					{
						isCompleted = false;
						continue;
					}
				}

				if (isCompleted == true)
				{
					completeLines.Add(iter_line.Key);
				}
			}
		}
		// Reset so a repeated call without a new collect finds no lines.
		collectedBoxNo = 0;

		if(completeLines.Count > 0)
			StartCoroutine(CompleteLineEffect (completeLines, lineNo));
	}

	/// <summary>
	/// After a half-second delay, plays the effect on the first line slot whose LineNo equals
	/// lineNo, then on every box of each completed line. A box shared by two completed lines plays
	/// once per line.
	/// </summary>
	IEnumerator CompleteLineEffect(List<int> lines, short lineNo)
	{
		yield return new WaitForSeconds(0.5f);

		for (int i = 0; i < lineGrid.transform.childCount; ++i)
		{
			Transform child = lineGrid.transform.GetChild(i);
			if (child != null && child.GetComponent<BingoLineSlot>() != null 
			    && child.GetComponent<BingoLineSlot>().bingoLine.LineNo == lineNo)
			{
				child.GetComponent<BingoLineSlot>().PlayEffect();
				break;
			}
		}

		for (int i = 0; i < lines.Count; ++i)
		{
			for (int j = 0; j < bingoComplete[lines[i]].Count; ++j)
			{
				Transform box = slotGrid.transform.FindChild((bingoComplete[lines[i]][j] - 1).ToString("D2"));
				if (box != null)
				{
					box.GetComponent<BingoSlot>().PlayEffect();
				}
			}
		}
	}

	void WaitingStart()
	{
		viewTransform.Find("WaitPanel").GetComponent<TWaitPanel>().Play();
	}
	
	void WaitingEnd()
	{
		viewTransform.Find("WaitPanel").GetComponent<TWaitPanel>().Stop();
	}

	/// <summary>
	/// Treating boxes 1 to 9 as a 3x3 grid filled row by row, keys 1–3 are rows, 4–6 are columns,
	/// and 7–8 are the two diagonals.
	/// </summary>
	private void MakeBingoComplete()
	{
		bingoComplete.Clear();

		bingoComplete.Add(1, new List<int>() { 1, 2, 3 });
		bingoComplete.Add(2, new List<int>() { 4, 5, 6 });
		bingoComplete.Add(3, new List<int>() { 7, 8, 9 });
		bingoComplete.Add(4, new List<int>() { 1, 4, 7 });
		bingoComplete.Add(5, new List<int>() { 2, 5, 8 });
		bingoComplete.Add(6, new List<int>() { 3, 6, 9 });
		bingoComplete.Add(7, new List<int>() { 1, 5, 9 });
		bingoComplete.Add(8, new List<int>() { 3, 5, 7 });
	}
}
