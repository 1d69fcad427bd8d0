/*
 * Fills one purchasable row of a limited special-item event and starts its purchase. UpdateSlot
 * stores the slot, lights one numbered grid cell per reward and looks up how often the player has
 * bought it. It then sets the count label, price text, currency icon and button state from the
 * matching sale item. OnClickGetItem reuses the stored slot, so UpdateSlot must run first; it
 * starts a store purchase for real-money prices, or sends a buy request when the player holds
 * enough of the named currency. Both methods check prices in the same order (real money, coin,
 * heart, crystal), so the label and the action agree.
 */
using UnityEngine;
using System;
using QuavaRix;
using QuavaRix.Blueprint;

public class LimitedItemSlot : MonoBehaviour 
{
	/// <summary>
	/// Slot set by UpdateSlot; read by its lookups and by OnClickGetItem.
	/// </summary>
	private SpecialItemEventSlot slot;
	
	public void UpdateSlot (SpecialItemEventSlot slot, UIScrollView scrollView, int eventId)
	{
		this.slot = slot;
		
		// Hides every cell first, so cells lit for a previously shown slot do not stay visible.
		foreach (Transform child in this.transform.Find("Child/Grid")) {
			child.gameObject.SetActive(false);
		}
		
		// Cells are named 1, 2, 3 and so on; the pre-increment puts the first reward in cell 1.
		// Example: two equipment rewards and a coin reward fill cells 1 and 2 with equipment and
		// cell 3 with coin. The grid needs a cell for every reward, since Find returns null for a
		// missing name.
		int idx = 0;
		if (slot.Equipment != null)
		{
			foreach (RewardItem rewardItem in slot.Equipment)
			{
				Transform child = this.transform.Find("Child/Grid/" + (++idx));
				child.gameObject.SetActive(true);
				child.Find("BG").GetComponent<TItemView>().SetItem(TItemType.Equipment, rewardItem.ItemRef, (int)rewardItem.Count);
			}
		}
		
		if (slot.Furniture != null)
		{
			foreach (RewardItem rewardItem in slot.Furniture)
			{
				Transform child = this.transform.Find("Child/Grid/" + (++idx));
				child.gameObject.SetActive(true);
				child.Find("BG").GetComponent<TItemView>().SetItem(TItemType.Furniture, rewardItem.ItemRef, (int)rewardItem.Count);			
			}
		}
		
		if (slot.Artifact != null)
		{
			foreach (RewardItem rewardItem in slot.Artifact)
			{
				Transform child = this.transform.Find("Child/Grid/" + (++idx));
				child.gameObject.SetActive(true);
				child.Find("BG").GetComponent<TItemView>().SetItem(TItemType.Artifact, rewardItem.ItemRef, (int)rewardItem.Count);
			}
		}
		
		if (slot.Stuff != null)
		{
			foreach (RewardItem rewardItem in slot.Stuff)
			{
				Transform child = this.transform.Find("Child/Grid/" + (++idx));
				child.gameObject.SetActive(true);
				child.Find("BG").GetComponent<TItemView>().SetItem(TItemType.Stuff, rewardItem.ItemRef, (int)rewardItem.Count);
			}
		}
		
		if (slot.Ticket != null)
		{
			foreach (RewardItem rewardItem in slot.Ticket)
			{
				Transform child = this.transform.Find("Child/Grid/" + (++idx));
				child.gameObject.SetActive(true);
				child.Find("BG").GetComponent<TItemView>().SetItem(TItemType.Ticket, rewardItem.ItemRef, (int)rewardItem.Count);
			}
		}
		
		if(slot.Coin > 0)
		{
			Transform child = this.transform.Find("Child/Grid/" + (++idx));
			child.gameObject.SetActive(true);
			// Currency cells pass 0 as the item reference, with the amount as the count.
			child.Find("BG").GetComponent<TItemView>().SetItem(TItemType.Coin, 0, slot.Coin);
		}
		
		if (slot.Crystal > 0)
		{
			Transform child = this.transform.Find("Child/Grid/" + (++idx));
			child.gameObject.SetActive(true);
			child.Find("BG").GetComponent<TItemView>().SetItem(TItemType.Crystal, 0, slot.Crystal);
		}
		
		if (slot.Heart > 0)
		{
			Transform child = this.transform.Find("Child/Grid/" + (++idx));
			child.gameObject.SetActive(true);
			child.Find("BG").GetComponent<TItemView>().SetItem(TItemType.Heart, 0, slot.Heart);
		}
		
		var avatarSpecialItemEventList = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarSpecialItemEventList;
		// Stays 0 when the avatar has no event list, no record for eventId, or no entry for this
		// slot number.
		int buyCount = 0;
		if (avatarSpecialItemEventList != null)
		{
			var targetEvent = avatarSpecialItemEventList.Find(obj => {return obj.SpecialItemEventRef == eventId;});
			if (targetEvent != null)
			{
				var targetSlot = targetEvent.SlotList.Find(a => {return a.Slot == this.slot.Slot;});
				if (targetSlot != null)
				{
					buyCount = targetSlot.BuyCount;
				}
			}
		}
		
		// The slot is sold out once purchases reach the limit; a PurchaseCount of 0 counts as sold
		// out from the start.
		bool soldOut = buyCount >= this.slot.PurchaseCount;
		string costText = null;
		string costResourceName = null;
		
		if (! soldOut)
		{
			// The sale item is matched by the event-slot category and the slot's SaleItemRef. When
			// none is found, costText stays null and the button shows no price.
			SaleItem saleItem = ManagerBase<DataManager>.Instance.GetMyAvatar().PaymentEventList.Find(
				a => {return a.Category == SaleItemCategory.SpecialItemEventSlot && a.ID == this.slot.SaleItemRef;});
			
			if (saleItem != null)
			{
				// The first positive price wins. A real-money payment is shown through
				// GetPriceString with no icon; any other price shows the currency amount and sets
				// that currency's icon name.
				if (saleItem.Payment > 0)
				{
					costText = ManagerBase<DataManager>.Instance.GetPriceString(saleItem.Payment);
				}
				else if (saleItem.CostCoin > 0)
				{
					costText = saleItem.CostCoin.ToNumberString();
					costResourceName = "Coin";
				}
				else if (saleItem.CostHeart > 0)
				{
					costText = saleItem.CostHeart.ToNumberString();
					costResourceName = "Heart";
				}
				else if (saleItem.CostCrystal > 0)
				{
					costText = saleItem.CostCrystal.ToNumberString();
					costResourceName = "Crystal";
					// This call on the button is made only when the price is in crystals.
					GOHelper.GetComponent<TDoubleClickButton>(this.transform.Find("Child/Button").gameObject);
				}
			}
		}
		else
		{
			// Sold-out rows show the paid label instead of a price, and the icon is hidden.
			costText = StringUtil.GetUIString("BTN_Paid");
		}
		
		// Passes the purchase count and the purchase limit as the two arguments of the
		// Event_BuyCount string.
		this.transform.Find("Child/Text").GetComponent<UILabel>().text = StringUtil.GetUIString("Event_BuyCount", buyCount.ToString(), this.slot.PurchaseCount.ToString());
		this.transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton = !soldOut;
		this.transform.Find("Child/Button/Label").GetComponent<UILabel>().text = costText;
		// The icon is shown only for an unsold slot priced in coin, heart or crystal, and its
		// texture is set only while it is active.
		this.transform.Find("Child/Button/Icon").gameObject.SetActive(!soldOut && !string.IsNullOrEmpty(costResourceName));
		if (this.transform.Find("Child/Button/Icon").gameObject.activeSelf)
		{
			this.transform.Find("Child/Button/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName(costResourceName);
		}
		
		// Lets drags that start on the button scroll the list.
		this.transform.Find("Child/Button").GetComponent<UIDragScrollView>().scrollView = scrollView;
	}
	
	/// <summary>
	/// Purchase action for the slot stored by the last UpdateSlot call; it does nothing when no
	/// matching sale item exists.
	/// </summary>
	public void OnClickGetItem ()
	{
		var saleItem = ManagerBase<DataManager>.Instance.GetMyAvatar().PaymentEventList.Find(
				a => {return a.Category == SaleItemCategory.SpecialItemEventSlot && a.ID == this.slot.SaleItemRef;});
				
		if (saleItem != null)
		{
			if (saleItem.Payment > 0)
			{
				Payment payment = BlueprintStorage.Instance.Tables.Payment[saleItem.Payment];
				
				// Real-money purchases stop with an alert when payments are disabled for the
				// avatar, before any purchase starts.
				if (!ManagerBase<DataManager>.Instance.GetMyAvatar().IsPaymentEnabled())
				{
					ManagerBase<WidgetManager>.Instance.Alert(this.transform.position.UIWorldToUIScreenPoint(), AlertMessageType.Info, "alert_payment_disabled");
					return;
				}
				
				if (payment != null)
				{
					// Requires a LoginEventWidget among the parents; its wait panel plays while
					// the purchase runs.
					LoginEventWidget lew = this.GetComponentInParent<LoginEventWidget>();
					lew.iapWaitPanel.Play();
					
					// App Store and Google Play builds buy the platform's product code, tagged
					// with the sale reference. Any other market sends a collect request directly
					// and ends the IAP transaction in the callback, whatever the result.
					switch (GameConfig.Build.MarketType)
					{
					case MarketType.AppleAppStore:
						CylarixHubMain.Instance.PurchaseProduct(payment.AppleProductCode, this.slot.SaleItemRef);
						break;
					case MarketType.GooglePlayStore:
						CylarixHubMain.Instance.PurchaseProduct(payment.GoogleProductCode, this.slot.SaleItemRef);
						break;
					default:
						CylarixHubMain.Instance.BeginIAPTransaction();
						PaymentInfo paymentInfo = new PaymentInfo() { PaymentRef = payment.ID };
						NetworkHelper.SendSaleItemPaymentCollect(this.slot.SaleItemRef, paymentInfo, (result)=> {
							CylarixHubMain.Instance.FinishIAPTransaction();
						}, false);
						break;
					}
				}
				else
				{
					DCon.LogError("payment is null : " + saleItem.Payment);
				}
			}
			else if (saleItem.CostCoin > 0)
			{
				// With too few coins the coin shop opens, too few hearts shows an alert, and too
				// few crystals opens the diamond shop; otherwise the same buy request is sent for
				// each currency.
				if (ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Coin < saleItem.CostCoin)
				{
					ManagerBase<UIManager>.Instance.ShowCoinShopWidget();
				}
				else
				{
					NetworkHelper.SendSpecialItemEventBuy(this.slot.SaleItemRef);
				}
			}
			else if (saleItem.CostHeart > 0)
			{
				if (ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Heart < saleItem.CostHeart)
				{
					ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_NotEnoughHeart");
				}
				else
				{
					NetworkHelper.SendSpecialItemEventBuy(this.slot.SaleItemRef);
				}
			}
			else if (saleItem.CostCrystal > 0)
			{
				if (ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal < saleItem.CostCrystal)
				{
					ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
				}
				else
				{
					NetworkHelper.SendSpecialItemEventBuy(this.slot.SaleItemRef);
				}
			}
		}
	}
}
