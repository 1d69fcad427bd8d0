/*
 * Trade popup with a visitor. The left grid lists one of two tabs: tab 0 is the seed (silo)
 * storage and tab 1 the stuff (barn) storage. In sell mode it shows owned items; in buy mode it
 * shows every blueprint stuff record of that tab's kind. Both are limited to the lower level of
 * the two avatars. Clicking a cell picks the item for the active sell or buy side on the right,
 * and counts move through plus/minus handlers or long-press callbacks. OnClickOk sends both
 * selections to the server. The tab index is saved under RoadShopSell on close and read back in
 * Start.
 */
using QuavaRix;
using Core;
using QuavaRix.Blueprint;
using UnityEngine;

public class TradeWidget : PopupBaseType1
{
	public UIReuseGrid uiGrid;
	public Transform tabs;
	public Transform rightChildView;

	/// <summary>
	/// Ref IDs of the chosen sell and buy items; 0 means nothing is chosen, and every count and
	/// view method returns early on it.
	/// </summary>
	private int selectedSellItemRef = 0;
	private int selectedBuyItemRef = 0;
	/// <summary>
	/// Upper count bound for whichever side is active; sellMaxCount keeps the sell bound so
	/// switching back from buy mode can restore it.
	/// </summary>
	private int maxCount = 0;
	private int sellMaxCount = 0;
	private int sellCount = 0;
	private int buyCount = 0;
	private float constantMinRate = 0.0f;
	private float constantMaxRate = 0.0f;
	private UIScrollView scrollView = null;

	/// <summary>
	/// Tab 0 lists the seed storage and tab 1 the stuff storage; the tab GameObjects are named by
	/// these numbers.
	/// </summary>
	private const int TabIndexSeed = 0;
	private const int TabIndexStuff = 1;

	private int currentTabIndex;

	/// <summary>
	/// True while the left list and the count controls act on the sell side, false for the buy
	/// side.
	/// </summary>
	private bool isSetSellItem = true;

    public AvatarData visitorInfo;
	public short slotNo;

	 protected override void Start()
	 {
		 base.Start();
		SetupViewTransform(transform.FindChild("Child"));

		// Reopens on the tab that OnClickClose last stored.
		currentTabIndex = UIManager.Instance.GetTabIndex(UITabs.RoadShopSell);
	 }

	protected override void OnUpdateView()
	{
		StorageStuffData barn = DataManager.Instance.GetMyAvatar().StuffStorage;
		StorageStuffData silo = DataManager.Instance.GetMyAvatar().SeedStorage;

		// Each tab label shows used/capacity of its storage, e.g. 12/50.
		tabs.Find("0/Label").GetComponent<UILabel>().text = silo.TotalCount.ToString() + "/" + silo.Capacity.ToString();
        tabs.Find("1/Label").GetComponent<UILabel>().text = barn.TotalCount.ToString() + "/" + barn.Capacity.ToString();

		// Clearing both tabs first leaves exactly one shown as on; ActivateTab also sets
		// currentTabIndex and rebuilds the grid.
		DeactivateTab(0);
		DeactivateTab(1);
		ActivateTab(currentTabIndex);

		ResetLayout();

		string title = StringUtil.GetUIString("Trade_Title", visitorInfo.Nickname);
		transform.Find("Child/Title/Label").GetComponent<UILabel>().text = title;
		
		UpdateButtons();
		UpdateSellInfo();
		UpdateBuyInfo();
	}

	//리스트 구성
	private void ResetLayout()
	{
		// The grid is emptied before refilling, and itemCount doubles as the index of each new
		// cell.
		uiGrid.ResetPosition();
		uiGrid.ClearItem();

		int itemCount = 0;
		var myAvatarData = DataManager.Instance.GetMyAvatar();

		if (isSetSellItem)
		{
			StorageStuffData barn = DataManager.Instance.GetMyAvatar().StuffStorage;
			StorageStuffData silo = DataManager.Instance.GetMyAvatar().SeedStorage;
			StorageStuffData storage = currentTabIndex == 0 ? silo : barn;

			foreach (var storageItem in storage.Items)
			{
				var stuffData = BlueprintStorage.Instance.Tables.Stuff[storageItem.Key];
				// Items are hidden above the lower of the two levels, e.g. visitor 8 and me 12
				// give 8, so LevLimit 10 is skipped.
				if (stuffData.LevLimit > Mathf.Min(visitorInfo.Level, myAvatarData.Level))
				{
					continue;
				}

				uiGrid.AddItem(new RoadShopCellData(itemCount, storageItem.Value,
					new EventDelegate(this, "OnClickItemSlot"),
					new EventDelegate(this, "OnPressItemSlot"),
					new EventDelegate(this, "OnReleaseItemSlot")));
				itemCount++;
			}
		}
		else
		{
			// Buy mode offers the whole stuff catalog, each with the player's owned count
			// (possibly 0) cast to short.
			foreach (var stuffData in BlueprintStorage.Instance.Tables.Stuff.Records)
			{
				//배럴타입
				if (currentTabIndex == 0 && stuffData.Value.Type == StuffType.Barn) continue;
				//사일로타입
				if (currentTabIndex == 1 && stuffData.Value.Type == StuffType.Silo) continue;
				if (stuffData.Value.LevLimit > Mathf.Min(visitorInfo.Level, myAvatarData.Level))
				{
					continue;
				}

				// Silo-type items are counted in the seed storage, all others in the stuff
				// storage.
				var itemCount_ = (stuffData.Value.Type == StuffType.Silo) ? myAvatarData.SeedStorage.FindItemByRefID(stuffData.Key) : myAvatarData.StuffStorage.FindItemByRefID(stuffData.Key);

				var item = new StorageStuffItemData() { StuffRef = stuffData.Value, Count = (short)itemCount_ };

				uiGrid.AddItem(new RoadShopCellData(itemCount, item,
					new EventDelegate(this, "OnClickItemSlot"),
					new EventDelegate(this, "OnPressItemSlot"),
					new EventDelegate(this, "OnReleaseItemSlot")));
				itemCount++;
			}
		}

		uiGrid.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
		uiGrid.UpdateAll();

		var emptyLabel = uiGrid.transform.parent.Find("Empty");

		// With no cells, a tab-specific empty message replaces the list.
		if (itemCount == 0)
		{
			emptyLabel.gameObject.SetActive(true);
			emptyLabel.GetComponent<UILabel>().text = StringUtil.GetUIString(currentTabIndex == 0 ? "Storage_EmptySilo" : "Storage_EmptyBarn");
		}
		else
		{
			emptyLabel.gameObject.SetActive(false);
		}
	}

	//닫기 버튼 눌렀을 때
	public void OnClickClose()
	{
		if (!IsExpanded()) return;
		// Saves the tab so the next Start reopens on it.
		UIManager.Instance.SetTabIndex(UITabs.RoadShopSell, currentTabIndex);

		UIManager.Instance.ChangeToBasicState();
	}

	private void OnNavigateBack() {
		OnClickClose();
	}

	//좌측 아이템 슬롯 터치
	public void OnClickItemSlot(GameObject slot)
	{
		if (!IsExpanded()) return;

		HideTooltip();

		var roadShopCellData = slot.GetComponent<SellbyNpcSlot>().roadShopCellData;
		var sellywNpcSlot = slot.GetComponent<SellbyNpcSlot>();
		int targetRefId= sellywNpcSlot.seletedRefId;

		if (isSetSellItem)
		{
			// Sell selection resets the count to 1 and caps it at the lower of the constant limit
			// and the owned amount, e.g. limit 10 and 3 owned give 3.
			sellCount = 1;

			selectedSellItemRef = targetRefId;

			var myItemCount = roadShopCellData.Data.Count;

			var itemMax = BlueprintStorage.Instance.GetConstantInt(ConstantType.RoadShopItemSellCountMax);
			maxCount = Mathf.Min(itemMax, myItemCount);
			sellMaxCount = maxCount;

			SetSellItem(slot);
		}
		else
		{
			buyCount = 1;

			selectedBuyItemRef = targetRefId;

			// Buy selection always caps at 10.
			maxCount = 10;

			SetBuyItem(slot);
		}

		UpdateButtons();
	}

	public void OnPressItemSlot(GameObject focus)
	{
		var clickedStorageSlot = focus.GetComponent<SellbyNpcSlot>();
		// Pressing a cell shows its tooltip and releasing hides it; a click also hides it first.
		ShowTooltip(focus.transform, clickedStorageSlot.seletedRefId, StorageType.Stuff);
	}

	public void OnReleaseItemSlot()
	{
		HideTooltip();
	}

	//우측 trade 슬롯 터치
	public void OnClickTradeItemSlot(GameObject focus)
	{
		// The side is chosen by the clicked object's name: "Sell" means sell and any other name
		// means buy. Selections and counts are kept across the switch.
		bool state = focus.name == "Sell";
		if( isSetSellItem != state )
		{
			isSetSellItem = state ;
			maxCount = state ? sellMaxCount : 10;
			UpdateButtons ();
			// Rebuilding swaps the list between owned storage items and the catalog.
			ResetLayout();
		}
	}

	private void ShowTooltip(Transform slot, int refId, StorageType type)
	{
		var tStorageItem = WidgetManager.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem;
		tStorageItem.UpdateView(refId, slot.transform, type);
	}

	private void HideTooltip()
	{
		WidgetManager.Instance.HideWidget("Tooltip Storage Item");
	}

	//trade 우측 파는아이템 설정
	private void SetSellItem(GameObject slot)
	{
		if (selectedSellItemRef == 0) return;

		// Copies the slot icon, shows the current count and wires both long-press triggers to
		// maxCount with UpdateCountInfo as callback.
		rightChildView.Find("Sell/Item/Icon").GetComponent<UITexture>().mainTexture = slot.GetComponent<SellbyNpcSlot>().itemTexture.mainTexture; //icon
        rightChildView.Find("Sell/Item/Count").GetComponent<LongKeyTarget>().UpdateTargetValue(sellCount); //item count
        rightChildView.Find("Sell/Item/Minus").GetComponent<LongKeyTrigger>().SetDefaultValue(decrease: false, max: maxCount, count: 1);
        rightChildView.Find("Sell/Item/Minus").GetComponent<LongKeyTrigger>().SetCallback(() => { this.UpdateCountInfo(); });
        rightChildView.Find("Sell/Item/Plus").GetComponent<LongKeyTrigger>().SetDefaultValue(decrease: true, max: maxCount, count: 1);
        rightChildView.Find("Sell/Item/Plus").GetComponent<LongKeyTrigger>().SetCallback(() => { this.UpdateCountInfo(); });

    }

	//trade 우측 사는아이템 설정
	public void SetBuyItem(GameObject slot)
	{
		if (selectedBuyItemRef == 0) return;

		rightChildView.Find("Buy/Item/Icon").GetComponent<UITexture>().mainTexture = slot.GetComponent<SellbyNpcSlot>().itemTexture.mainTexture;		//icon

		rightChildView.Find("Buy/Item/Count").GetComponent<LongKeyTarget>().UpdateTargetValue(buyCount); //item count

        rightChildView.Find("Buy/Item/Minus").GetComponent<LongKeyTrigger>().SetDefaultValue(decrease: false, max: maxCount, count: 1);
        rightChildView.Find("Buy/Item/Minus").GetComponent<LongKeyTrigger>().SetCallback(() => { this.UpdateCountInfo(); });
        rightChildView.Find("Buy/Item/Plus").GetComponent<LongKeyTrigger>().SetDefaultValue(decrease: true, max: maxCount, count: 1);
        rightChildView.Find("Buy/Item/Plus").GetComponent<LongKeyTrigger>().SetCallback(() => { this.UpdateCountInfo(); });
    }

    /// <summary>
    /// Long-press triggers change only the LongKeyTarget, so this copies its value back into the
    /// field that OnClickOk sends.
    /// </summary>
    private void UpdateCountInfo()
    {
        if (this.isSetSellItem)
        {
            this.sellCount = rightChildView.Find("Sell/Item/Count").GetComponent<LongKeyTarget>().GetCurrentValue();
        }
        else
        {
            this.buyCount = rightChildView.Find("Buy/Item/Count").GetComponent<LongKeyTarget>().GetCurrentValue();
        }
    }

    //거래 수량 + 버튼
    public void OnClickCountPlus()
	{

		if (isSetSellItem)
		{
			if (selectedSellItemRef == 0) return;
			// Plus stops at maxCount and minus stops at 1, e.g. with max 3 a count of 3 ignores
			// plus.
			if (sellCount >= maxCount) return;
			sellCount += 1;
			UpdateSellInfo();
		}
		else
		{
			if (selectedBuyItemRef == 0) return;
			if (buyCount >= maxCount) return;
			buyCount += 1;
			UpdateBuyInfo();
		}
	}


	//거래 수량 - 버튼
	public void OnClickCountMinus()
	{

		if (isSetSellItem)
		{
			if (selectedSellItemRef == 0) return;
			if (sellCount <= 1) return;
			sellCount -= 1;
			UpdateSellInfo();
		}
		else
		{
			if (selectedBuyItemRef == 0) return;
			if (buyCount <= 1) return;
			buyCount -= 1;
			UpdateBuyInfo();
		}
	}

	//수량 변경될 때마다 업뎃
	private void UpdateSellInfo()
	{
		if( selectedSellItemRef == 0 ) return;
		// Only writes the label; the value is already held in sellCount.
		rightChildView.Find("Sell/Item/Count").GetComponent<UILabel>().text = sellCount.ToString();				//item count
	}

	private void UpdateBuyInfo()
	{
		if( selectedBuyItemRef == 0 ) return;
		rightChildView.Find("Buy/Item/Count").GetComponent<UILabel>().text = buyCount.ToString();				//item count
	}

	//거래시작
	public void OnClickOk()
	{
		if (!IsExpanded()) return;

		// Sends when either side has a count; the unchosen side goes out as ref 0. The popup
		// closes before the request is sent.
		if(sellCount != 0 || buyCount != 0)
		{
			UIManager.Instance.ChangeToBasicState ();
			NetworkHelper.SendRoadShopItemSellTrade (this.slotNo, this.selectedSellItemRef, (short)this.sellCount, this.visitorInfo.ID, this.selectedBuyItemRef, (short)this.buyCount, this.visitorInfo.Nickname);   //server request
		}
	}

	//비활성화
	private void DeactivateTab(int tabIndex)
	{
		// Each tab child has On and Off objects, and exactly one of them is shown.
		var tab = tabs.Find(tabIndex.ToString());

		tab.Find("On").gameObject.SetActive(false);
		tab.Find("Off").gameObject.SetActive(true);
	}

	//활성화
	private void ActivateTab(int tabIndex)
	{
		var tab = tabs.Find(tabIndex.ToString());

		tab.Find("On").gameObject.SetActive(true);
		tab.Find("Off").gameObject.SetActive(false);

		currentTabIndex = tabIndex;

		ResetLayout();
	}

	//탭 버튼 눌렀을 때 실행
	public void OnClickTab(GameObject tab)
	{
		// The tab GameObject name must be a number, since int.Parse throws otherwise; clicking the
		// current tab is ignored.
		int nextTabIndex = int.Parse(tab.name);

		if (currentTabIndex == nextTabIndex) return;

		DeactivateTab(currentTabIndex);

		ActivateTab(nextTabIndex);
	}

	//버튼 활성화 업뎃
	private void UpdateButtons()
	{
		// OK is enabled only once a sell item is chosen; a buy choice alone does not enable it.
		rightChildView.Find("Ok").GetComponent<TButtonEnabler>().enableButton = selectedSellItemRef > 0;

		var sellItemBase = rightChildView.Find("Sell/Item/Icon/BG").GetComponent<UISprite>();
		// The active side gets the green frame, and its plus/minus buttons appear only after an
		// item on that side is chosen.
		sellItemBase.spriteName = isSetSellItem ? "StitchBoxGreen" : "StitchBoxGray";

		var sellMinus = rightChildView.Find("Sell/Item/Minus");
		var sellPlus = rightChildView.Find("Sell/Item/Plus");
		sellMinus.gameObject.SetActive(isSetSellItem && selectedSellItemRef > 0);
		sellPlus.gameObject.SetActive(isSetSellItem && selectedSellItemRef > 0);

		var buyItemBase = rightChildView.Find("Buy/Item/Icon/BG").GetComponent<UISprite>();
		buyItemBase.spriteName = !isSetSellItem ? "StitchBoxGreen" : "StitchBoxGray";

		var buyMinus = rightChildView.Find("Buy/Item/Minus");
		var buyPlus = rightChildView.Find("Buy/Item/Plus");
		buyMinus.gameObject.SetActive(!isSetSellItem && selectedBuyItemRef > 0);
		buyPlus.gameObject.SetActive(!isSetSellItem && selectedBuyItemRef > 0);
	}
}
