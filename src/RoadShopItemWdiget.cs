/*
 * Shows one road-shop slot in a popup and sends the player's actions on it to the server. When the
 * item has no trader it fills the sell layout and sets the advert controls, running a per-second
 * countdown coroutine while the advert cooldown lasts. Otherwise it fills the trade layout,
 * swapping its Sell and Buy halves by whether the viewer is in their own town, and marks a trade
 * item the viewer lacks in red. The click handlers remove, buy, advertise or skip the cooldown,
 * and isRequestLock, cleared from request callbacks, blocks repeated advert requests.
 * RoadShopCellData only holds a list cell's index, item data and three handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

public class RoadShopItemWidget : PopupBaseType1
{
	public Transform sellView;
	public Transform tradeView;

	public RoadShopItem shopItem;

	/// <summary>
	/// Set while an advert or cooldown-skip request is pending so repeat taps send nothing; cleared
	/// by RequestItemAdvert's callback, its already-advertised branch, or the skip request's third
	/// callback.
	/// </summary>
	private bool isRequestLock = false;


	protected override void Start()
	{
		base.Start();

		SetupViewTransform(this.transform.FindChild("Child"));

	}

	protected override void OnUpdateView()
	{
		ResetLayout();
	}

	void ResetLayout()
	{
		if (shopItem == null)
			return;
		// TraderId zero marks a plain sale, so exactly one of the two views is visible.
		sellView.gameObject.SetActive(shopItem.TraderId == 0);
		tradeView.gameObject.SetActive(shopItem.TraderId != 0);

		if (shopItem.TraderId == 0)
		{
			string stuffName = BlueprintStorage.Instance.Tables.Stuff[shopItem.StuffRef].L10N().ExtName;
			string stuffSpriteName = BlueprintStorage.Instance.Tables.Stuff[shopItem.StuffRef].Name;
            UITexture iconSprite = sellView.Find("Item/Icon").GetComponent<UITexture>();
			UILabel nameLabel = sellView.Find("Item/Name").GetComponent<UILabel>();
			UILabel countLabel = sellView.Find("Item/Count").GetComponent<UILabel>();
			UILabel priceLabel = sellView.Find("Item/Price/Label").GetComponent<UILabel>();
			UILabel trashLabel = sellView.Find("Trash/Crystal/Label").GetComponent<UILabel>();

			nameLabel.text = stuffName;
            iconSprite.mainTexture = ResourceHelper.GetItemIconTextureByName(stuffSpriteName);
			countLabel.text = shopItem.Count.ToString();
			priceLabel.text = shopItem.Price.ToString();

			// The constant's Value string is shown as stored, with no number formatting.
			trashLabel.text = BlueprintStorage.Instance.Tables.Constant[ConstantType.RoadShopItemDeleteCostCrystal].Value;

			SetAdState();
		}
		else
		{
			bool isInMyTown = DataManager.Instance.IsInMyTown();

			// These locals shadow the sellView field and name halves of tradeView: in the own town
			// the offered item sits in "Sell", and for a visitor the halves swap so what the
			// visitor gives appears under "Sell".
			Transform sellView = isInMyTown ? this.tradeView.Find("Sell") : this.tradeView.Find("Buy");
			Transform buyView = isInMyTown ? this.tradeView.Find("Buy") : this.tradeView.Find("Sell");

			bool mainItemError = false;
			if (shopItem.StuffRef != 0)
			{
				var stuff = BlueprintStorage.Instance.Tables.Stuff[shopItem.StuffRef];

                UITexture iconSprite = sellView.Find("Item/Icon").GetComponent<UITexture>();
				UILabel countLabel = sellView.Find("Item/Count").GetComponent<UILabel>();

                iconSprite.mainTexture = ResourceHelper.GetItemIconTextureByName(stuff.Name);
				countLabel.text = shopItem.Count.ToString();
			}

			if (shopItem.TradeItemRef != 0)
			{
				var stuff = BlueprintStorage.Instance.Tables.Stuff[shopItem.TradeItemRef];

                UITexture iconSprite = buyView.Find("Item/Icon").GetComponent<UITexture>();
				UILabel countLabel = buyView.Find("Item/Count").GetComponent<UILabel>();

                iconSprite.mainTexture = ResourceHelper.GetItemIconTextureByName(stuff.Name);
				countLabel.text = shopItem.TradeItemCount.ToString();

				// Barn items are checked in StuffStorage and every other type in SeedStorage;
				// lacking TradeItemCount turns the count red and disables Accept below. With
				// TradeItemRef 0 no check runs and mainItemError stays false.
				if (stuff.Type == StuffType.Barn)
				{
					if (!DataManager.Instance.GetMyAvatar().StuffStorage.HasItem(shopItem.TradeItemRef, shopItem.TradeItemCount))
						mainItemError = true;
				}
				else
				{
					if (!DataManager.Instance.GetMyAvatar().SeedStorage.HasItem(shopItem.TradeItemRef, shopItem.TradeItemCount))
						mainItemError = true;
				}
				countLabel.color = mainItemError ? Color.red : Color.white;

			}

			// The owner sees only Trash and a visitor only Accept.
			tradeView.Find("Trash").gameObject.SetActive(DataManager.Instance.IsInMyTown());
			tradeView.Find("Accept").gameObject.SetActive(!DataManager.Instance.IsInMyTown());
			tradeView.Find("Accept").GetComponent<TButtonEnabler>().enableButton = !mainItemError;
		}
	}

	public void SetAdState()
	{
        Debug.Log("SetAdState");

		Transform adView = base.transform.Find("Child/Sell/AD");
		Transform adTimeView = base.transform.Find("Child/Sell/ADTime");

		// Three outcomes: already advertised shows the check, an expired cooldown shows the
		// advertise text, and a running cooldown shows the timer driven by CalcTimeCrystal.
		if (shopItem.AdvertState == RoadShopItemAdvertState.Advert)
		{
			adTimeView.gameObject.SetActive(false);
			adView.gameObject.SetActive(true);
			adView.FindChild("Check").gameObject.SetActive(true);
			adView.FindChild("Text").gameObject.SetActive(false);
		}
		else
		{
			DateTime canAdAt = DataManager.Instance.GetTown().RoadShop.CanAdvertAt;
			// The comparison is strict, so at exactly canAdAt the countdown path runs and the
			// coroutine swaps straight back because no time remains.
			if (canAdAt < NetworkManager.Instance.Now)
			{
				adTimeView.gameObject.SetActive(false);
				adView.gameObject.SetActive(true);
				adView.FindChild("Check").gameObject.SetActive(false);
				adView.FindChild("Text").gameObject.SetActive(true);
			}
			else
			{
				adView.gameObject.SetActive(false);
				adTimeView.gameObject.SetActive(true);

				StartCoroutine(CalcTimeCrystal(adView, adTimeView, canAdAt));
			}
		}
	}

	IEnumerator CalcTimeCrystal(Transform adView, Transform adTimeView, DateTime canAdAt)
	{
		UILabel time = adTimeView.FindChild("Time").GetComponent<UILabel>();
		UILabel crystal = adTimeView.Find("Label").GetComponent<UILabel>();

		int crystalCount = BlueprintStorage.Instance.GetConstantInt(ConstantType.RoadShopAdvertCoolTimeSkipCostCrystal);

		while (true)
		{
			TimeSpan spanTime =  canAdAt - NetworkManager.Instance.Now;
			// The cast truncates, so under one second left counts as zero. For 3.6 s left the
			// label updates at 3.6, 2.6 and 1.6 s with one-second waits, then the else branch
			// waits the last 0.6 s before swapping views.
			if ((int)spanTime.TotalSeconds > 0)
			{
				time.text = spanTime.GetFullTimeSpanString();
				crystal.text = crystalCount.ToString();
				yield return new WaitForSecondsRealtime(1);
			}
			else
			{
				if (spanTime.TotalSeconds > 0)
				{
					yield return new WaitForSecondsRealtime((float)spanTime.TotalSeconds);
				}
		
				// Only the two containers are toggled; the Check and Text children under adView
				// keep their last state.
				adTimeView.gameObject.SetActive(false);
				adView.gameObject.SetActive(true);
				break;
			}
		}
	}

	public void OnClickClose()
	{
		// Taps while the popup is not expanded do nothing.
		if (!this.IsExpanded())
			return;
		ManagerBase<WidgetManager>.Instance.HideWidget("RoadShopItem Widget");
	}

	void OnNavigateBack()
	{
		OnClickClose();
	}

	public void DumpItem()
	{
		if (this.IsExpanded() == false)
			return;
		// A sold-out item is not removed; the alert shows and the popup still closes, because the
		// HideWidget call after this if/else runs in both branches.
		if (shopItem.SellingState == RoadShopItemState.SoldOut)
		{
			string text = StringUtil.GetUIString("RoadShop_Alert_SoldOut");
			ManagerBase<WidgetManager>.Instance.AlertWithString(Vector3.zero, AlertMessageType.Prohibition, text);
		}
		else
		{
			if (shopItem.TraderId == 0)
			{
                NetworkHelper.SendRoadShopItemRemove(shopItem.SlotNo, 
					GOAction.New(gameObject).OnLive(()=>
                    {
                        ShowDiamondShop();
                    }));
			}
			else
			{
		        NetworkHelper.SendRoadShopItemTradeRemove(shopItem.SlotNo, 
					GOAction.New(gameObject).OnLive(()=>
		            {
						ShowDiamondShop();
					}));
			}
		}
		// Closes right after sending, without waiting for the reply.
		ManagerBase<WidgetManager>.Instance.HideWidget("RoadShopItem Widget");
	}

	public void AcceptItem()
	{
		if (this.IsExpanded() == false)
			return;
		RoadShopWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<RoadShopWidget>("RoadShop Widget");
		// This lock belongs to the parent RoadShopWidget, not this popup, so it still holds after
		// this popup closes; the last callback of each buy request clears it.
		if (widget != null && widget.isRequestLock)
			return;
		Stuff item = BlueprintStorage.Instance.Tables.Stuff[shopItem.StuffRef];
		if (item == null)
			return;

		if (widget != null)
			widget.isRequestLock = true;

		// A plain sale with TraderId 0 takes this path whenever the avatar id is non-zero; only an
		// item whose TraderId equals the viewer's own id goes through the trade-buy request.
		if (shopItem.TraderId != DataManager.Instance.GetMyAvatarID())
		{
            NetworkHelper.SendRoadShopItemBuy(shopItem.SlotNo, shopItem.StuffRef, shopItem.Count, shopItem.Price, GUIUtil.UIWorldToUIScreenPoint(transform.position),
				()=>
				{
                    ManagerBase<WidgetManager>.Instance.ShowWidget("Diamond Shop Widget");
				},
			 	item.Type, 
                ()=>
                {
    				// The widget is looked up again by name instead of trusting the captured
    				// reference, and the lock is cleared only if it still exists.
    				widget = ManagerBase<WidgetManager>.Instance.GetWidget<RoadShopWidget>("RoadShop Widget");
    				if (widget != null)
    					widget.isRequestLock = false;
				});
		}
		else
		{
            NetworkHelper.SendRoadShopItemTradeBuy(shopItem.SlotNo, shopItem.StuffRef, shopItem.Count, shopItem.Price, shopItem.TradeItemRef, shopItem.TradeItemCount, 
				GUIUtil.UIWorldToUIScreenPoint(transform.position),
                 ()=>
                 {
                    ManagerBase<WidgetManager>.Instance.ShowWidget("Diamond Shop Widget");
                 },
                 item.Type,
                 ()=>
                 {
					widget = ManagerBase<WidgetManager>.Instance.GetWidget<RoadShopWidget>("RoadShop Widget");
					if (widget != null)
						widget.isRequestLock = false;
                 });
		}
		ManagerBase<WidgetManager>.Instance.HideWidget("RoadShopItem Widget");

	}

	public void OnClickOk()
	{
        if (this.IsExpanded() == false)
            return;
		if (isRequestLock)
			return;
		if (shopItem.SellingState == RoadShopItemState.SoldOut)
		{
			string text = StringUtil.GetUIString("RoadShop_Alert_SoldOut");
			ManagerBase<WidgetManager>.Instance.AlertWithString(Vector3.zero, AlertMessageType.Prohibition, text);
			ManagerBase<WidgetManager>.Instance.HideWidget("RoadShopItem Widget");
		}
		else
		{
			isRequestLock = true;
			RequestItemAdvert();
		}
	}

	private void RequestItemAdvert()
	{
		Transform adTimeView = base.transform.Find("Child/Sell/ADTime");
		// Re-enables the skip button that OnClickAdCoolTimeSkip disables before sending.
		adTimeView.GetComponent<TButtonEnabler>().enableButton = true;
		// The request goes out only when the item is not advertised yet; otherwise the lock is
		// released at once.
		if (shopItem.AdvertState == RoadShopItemAdvertState.None)
		{
		    NetworkHelper.SendRoadShopItemAdvert(shopItem.SlotNo, 
				GOAction.New(gameObject).OnLive(()=>
	            {
					isRequestLock = false;
				}));
		}
		else
		{
			isRequestLock = false;

		}
	}

	/// <summary>
	/// The three callbacks, in order, request the advert (so a skip goes straight on to
	/// advertising), open the diamond shop, and release the lock; which reply calls which is
	/// decided inside NetworkHelper.
	/// </summary>
	public void OnClickAdCoolTimeSkip()
	{
        if (this.IsExpanded() == false)
            return;
		if (isRequestLock)
			return;
		isRequestLock = true;

		Transform adTimeView = base.transform.Find("Child/Sell/ADTime");
		adTimeView.GetComponent<TButtonEnabler>().enableButton = false;

        NetworkHelper.SendRoadShopAdvertCoolTimeSkip(
			GOAction.New(gameObject).OnLive(()=>
            {
                RequestItemAdvert();
			}),
			GOAction.New(gameObject).OnLive(()=>
            {
				ShowDiamondShop();
			}),
			GOAction.New(gameObject).OnLive(()=>
			{
				isRequestLock = false;
			}));
	}

	private void ShowDiamondShop()
	{
		Transform adTimeView = base.transform.Find("Child/Sell/ADTime");
		adTimeView.GetComponent<TButtonEnabler>().enableButton = true;
		ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
	}

}

public class RoadShopCellData : IReuseCellData
{
	/// <summary>
	/// Stores each argument unchanged; nothing is checked for null.
	/// </summary>
	public RoadShopCellData(int index, StorageStuffItemData data, EventDelegate onClick, EventDelegate onPress, EventDelegate onRelease)
	{
		Index = index;
		this.Data = data;
		this.OnClick = onClick;
		this.OnPress = onPress;
		this.OnRelease = onRelease;
	}

	public int Index{ get; set; }

	public StorageStuffItemData Data { get; set; }

	public EventDelegate OnClick { get; set;}

	public EventDelegate OnPress { get; set;}

	public EventDelegate OnRelease { get; set;}
}
