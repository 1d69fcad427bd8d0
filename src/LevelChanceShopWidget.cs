/*
 * Shows one level chance shop offer, picked by chanceShopRef from the blueprint LevelChanceShop
 * table. The view has the localized title and description, an optional downloaded image, a price
 * button and a countdown to the avatar's offer expiry. OnUpdateView builds the view and restarts
 * the countdown, which closes the popup near expiry; ChangeState simply rebuilds it.
 * OnClickPayment finds the same sale item in the avatar's payment event list and either starts an
 * in-app purchase or sends a currency purchase; when funds are short it opens a shop or shows an
 * alert instead.
 */
using System;
using System.Collections;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;

public class LevelChanceShopWidget : PopupBaseType1
{
	#region Member variables
	/// <summary>
	/// Row ID in the LevelChanceShop table and also the sale item ID searched for in the payment
	/// event list.
	/// </summary>
	public int chanceShopRef = -1;
	/// <summary>
	/// Played when an in-app purchase starts and stopped by OnUpdateState.
	/// </summary>
	public TWaitPanel iapWaitPanel;
	#endregion

	#region Behaviours
	protected override void Start()
	{
		base.Start();

		SetupViewTransform(transform.FindChild("Child"));
	}

	protected override void OnUpdateView()
	{
		// A missing row closes the popup without building the view.
		LevelChanceShop shopRow = BlueprintStorage.Instance.Tables.LevelChanceShop[chanceShopRef];

		if (shopRow == null)
		{
			OnClickClose();
			return;
		}

		AvatarLevelChanceShop avatarEvent = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarLevelChanceShop;
		UnityEngine.Transform view = transform.Find("Child");

		view.Find("Title/Label").GetComponent<UILabel>().text = shopRow.L10N().Title;
		view.Find("Title/Desc").GetComponent<UILabel>().text = shopRow.L10N().Desc;
		if (string.IsNullOrEmpty(shopRow.L10N().ImageUrl) == false)
		{
			UITexture target = view.FindChild("Image").GetComponent<UITexture>();

			// The image is downloaded only while the texture is empty, so a rebuild reuses the
			// loaded image. The wait panel stops in the callback whether or not a texture arrived.
			if (target.mainTexture == null)
			{
				WaitingStart();
				GameManager.Tools.imageDownloader.Download(shopRow.L10N().ImageUrl, GOAction<UnityEngine.Texture2D>.New(target.gameObject).OnLive((a) =>
				{
					if (a != null)
					{
						target.mainTexture = a;
					}
					WaitingEnd();
				}), true);
			}
		}

		// 가격
		string priceString = null;
		string costItemName = null;
		SaleItem saleItem = ManagerBase<DataManager>.Instance.GetMyAvatar().PaymentEventList.Find(a => a.Category ==
			SaleItemCategory.LevelChanceShop && a.ID == this.chanceShopRef);
		// The first positive cost wins, in the order Payment, Coin, Heart, Crystal. A sale item
		// with CostCoin 0 and CostHeart 50 shows 50 with the Heart icon, while a real-money price
		// shows the formatted price and no icon.
		if (saleItem != null)
		{
			if (saleItem.Payment > 0)
			{
				priceString = ManagerBase<DataManager>.Instance.GetPriceString(saleItem.Payment);
			}
			else if (saleItem.CostCoin > 0)
			{
				priceString = saleItem.CostCoin.ToNumberString();
				costItemName = "Coin";
			}
			else if (saleItem.CostHeart > 0)
			{
				priceString = saleItem.CostHeart.ToNumberString();
				costItemName = "Heart";
			}
			else if (saleItem.CostCrystal > 0)
			{
				priceString = saleItem.CostCrystal.ToNumberString();
				costItemName = "Crystal";
			}
		}

		view.Find("Button/Label").GetComponent<UILabel>().text = priceString;
		view.Find("Button/Icon").gameObject.SetActive(string.IsNullOrEmpty(costItemName) == false);
		if (view.Find("Button/Icon").gameObject.activeSelf)
		{
			view.Find("Button/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName(costItemName);
		}

		// Stopping all of this widget's coroutines first keeps repeated rebuilds from running
		// several countdowns at once.
		StopAllCoroutines();
		StartCoroutine(CheckEndTime());
	}

	public void ChangeState()
	{
		OnUpdateView();
	}

	protected override void OnUpdateState()
	{
		base.OnUpdateState();

		// Stops the purchase spinner once the IAP flow no longer reports a purchase in progress.
		if (iapWaitPanel.IsPlaying() && !CylarixHubMain.Instance.InProgressIAP())
		{
			iapWaitPanel.Stop();
		}
	}

	public void OnClickClose()
	{
		if (!IsExpanded())
		{
			return;
		}

		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	public void OnClickPayment()
	{
		LevelChanceShop shopRow = BlueprintStorage.Instance.Tables.LevelChanceShop[chanceShopRef];

		if (shopRow == null)
		{
			OnClickClose();
		}

		SaleItem saleItem = ManagerBase<DataManager>.Instance.GetMyAvatar().PaymentEventList.Find(a => a.Category ==
			SaleItemCategory.LevelChanceShop && a.ID == this.chanceShopRef);
		if (saleItem != null)
		{
			if (saleItem.Payment > 0)
			{
				if (!ManagerBase<DataManager>.Instance.GetMyAvatar().IsPaymentEnabled())
				{
					ManagerBase<WidgetManager>.Instance.Alert(UnityEngine.Vector2.zero, AlertMessageType.Info, "alert_payment_disabled");
					return;
				}

				Payment payInfo = BlueprintStorage.Instance.Tables.Payment[saleItem.Payment];
				if (payInfo != null)
				{
					// A click while a purchase is in progress is ignored, so only one IAP runs at
					// a time.
					if (CylarixHubMain.Instance.InProgressIAP())
					{
						return;
					}

					iapWaitPanel.Play();

					// The product code is chosen by the store the build targets; other market
					// types send the collect request directly, wrapped in begin and finish
					// transaction calls.
					switch (GameConfig.Build.MarketType)
					{
						case MarketType.AppleAppStore:
							CylarixHubMain.Instance.PurchaseProduct(payInfo.AppleProductCode, saleItem.ID);
							break;
						case MarketType.GooglePlayStore:
							CylarixHubMain.Instance.PurchaseProduct(payInfo.GoogleProductCode, saleItem.ID);
							break;
						default://TEST 용
							CylarixHubMain.Instance.BeginIAPTransaction();
							PaymentInfo testPaymentInfo = new PaymentInfo();
							testPaymentInfo.PaymentRef = payInfo.ID;
							NetworkHelper.SendSaleItemPaymentCollect(saleItem.ID, testPaymentInfo, (result) =>
							{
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
				// Currency purchases check the balance locally first. Too few coins or crystals
				// opens the matching shop; too few hearts shows an alert.
				if (ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Coin < saleItem.CostCoin)
				{
					ManagerBase<UIManager>.Instance.ShowCoinShopWidget();
				}
				else
				{
					NetworkHelper.SendLevelChanceShopBuy(saleItem.ID);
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
					NetworkHelper.SendLevelChanceShopBuy(saleItem.ID);
				}
			}
			else if (saleItem.CostCrystal > 0)
			{
				if (ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal < saleItem.CostCrystal)
				{
					ManagerBase<UIManager>.Instance.ShowDiamondShopWidget(); ;
				}
				else
				{
					NetworkHelper.SendLevelChanceShopBuy(saleItem.ID);
				}
			}
		}
	}

	void WaitingStart()
	{
		transform.Find("Child/WaitPanel").GetComponent<TWaitPanel>().Play();
	}

	void WaitingEnd()
	{
		transform.Find("Child/WaitPanel").GetComponent<TWaitPanel>().Stop();
	}

	/// <summary>
	/// Updates the remaining-time label every second. It closes the popup once two seconds or less
	/// remain, or when the avatar has no level chance shop data. An ExpireAt of DateTime.MinValue
	/// stops the countdown and leaves the popup open.
	/// </summary>
	IEnumerator CheckEndTime()
	{
		AvatarLevelChanceShop avatarEvent = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarLevelChanceShop;
		UnityEngine.Transform view = this.transform.Find("Child");

		while (avatarEvent != null)
		{
			if (avatarEvent.ExpireAt == DateTime.MinValue)
			{
				yield break;
			}

			view.Find("Time/Time").GetComponent<UILabel>().text = StringUtil.GetColonTimeSpanString(avatarEvent.ExpireAt - ManagerBase<NetworkManager>.Instance.Now);

			TimeSpan spanTime = avatarEvent.ExpireAt - ManagerBase<NetworkManager>.Instance.Now;
			if (spanTime.TotalSeconds <= 2)
			{
				OnClickClose();
				yield break;
			}

			yield return new UnityEngine.WaitForSeconds(1);
		}

		OnClickClose();

		yield break;
	}

	void OnNavigateBack()
	{
		OnClickClose();
	}

	#endregion

}
