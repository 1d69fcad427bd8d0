/*
 * Shows one chance-shop offer, chosen by chanceShopRef, with its title, an image downloaded once,
 * a price and a countdown to the offer's expiry. OnUpdateView reads the ChanceShop table and the
 * avatar's matching SaleItem. OnClickPayment reads the same SaleItem and starts either a store
 * purchase or a currency purchase. The CheckEndTime coroutine, restarted on every refresh, closes
 * the popup when the offer runs out, and OnUpdateState stops the purchase wait panel once no
 * in-app purchase is in progress.
 */
using UnityEngine;
using System.Collections;
using QuavaRix;
using QuavaRix.Blueprint;
using Core;
using System.Collections.Generic;
using Vector3 = UnityEngine.Vector3;

public class ChanceShopWidget : PopupBaseType1 {

    public int chanceShopRef;
	public TWaitPanel iapWaitPanel;

	static Action<SaleItemPaymentResult> m_doneSaleItemPaymentCollect;

	protected override void Start() {
		base.Start();
        SetupViewTransform(transform.FindChild("Child"));
    }

    protected override void OnUpdateView() {
        ChanceShop shop = BlueprintStorage.Instance.Tables.ChanceShop[chanceShopRef];
        // An unknown reference closes the popup without filling any label.
        if (shop == null) {
            OnClickClose();
            return;
        }

        Transform child = transform.Find("Child");

		// Title
        child.Find("Title/Label").GetComponent<UILabel>().text = shop.L10N().Title;
        child.Find("Title/Desc").GetComponent<UILabel>().text = shop.L10N().Desc;

		// Image
		if (!string.IsNullOrEmpty(shop.L10N().ImageUrl)) {
			UITexture tx = child.FindChild("Image").GetComponent<UITexture>();
            // The download starts only while the texture is empty, so later refreshes reuse the
            // image. The wait panel runs until the callback, and a null download result leaves the
            // texture empty.
            if (tx.mainTexture == null) {
                WaitingStart();
                GameManager.Tools.imageDownloader.Download(shop.L10N().ImageUrl, GOAction<Texture2D>.New(tx.gameObject).OnLive((a) => {
					if (a != null) {
						tx.mainTexture = a;
					}
					WaitingEnd();
				}), true);
			}
		}

		// Price
		string price = null;
		string priceIcon = null;
        // The SaleItem is the avatar's payment event in the ChanceShop category with this ID.
        // Without one, the price label gets null and the icon is hidden.
        SaleItem saleItem = ManagerBase<DataManager>.Instance.GetMyAvatar().PaymentEventList.Find(a => (a.Category == SaleItemCategory.ChanceShop && a.ID == chanceShopRef));
		if (saleItem != null) {
			// A positive Payment means a store price formatted by DataManager, with no icon.
			// Otherwise the first positive cost, checked in coin, heart, crystal order, sets both
			// the number and the icon name; CostCoin 0 and CostHeart 30 shows 30 with the Heart
			// icon.
			if (saleItem.Payment > 0) {
				price = ManagerBase<DataManager>.Instance.GetPriceString(saleItem.Payment);
			}
			else {
                if (saleItem.CostCoin > 0) {
                    price = saleItem.CostCoin.ToNumberString();
					priceIcon = "Coin";
                }
                else if (saleItem.CostHeart > 0) {
                    price = saleItem.CostHeart.ToNumberString();
					priceIcon = "Heart";
                }
                else if (saleItem.CostCrystal > 0) {
                    price = saleItem.CostCrystal.ToNumberString();
					priceIcon = "Crystal";
                }
			}
		}

		child.Find("Button/Label").GetComponent<UILabel>().text = price;
		child.Find("Button/Icon").gameObject.SetActive(!string.IsNullOrEmpty(priceIcon));
		if (child.Find("Button/Icon").gameObject.activeSelf) {
			child.Find("Button/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName(priceIcon);
        }

		// Stopping every coroutine first keeps a refresh through ChangeState from running two
		// countdowns at once.
		StopAllCoroutines();
		StartCoroutine(CheckEndTime());
    }

    public void ChangeState() {
		OnUpdateView();
    }

	protected override void OnUpdateState() {
		base.OnUpdateState();

		// The wait panel started in OnClickPayment is stopped here by polling, once the hub no
		// longer reports a purchase in progress.
		if (iapWaitPanel.IsPlaying() && !CylarixHubMain.Instance.InProgressIAP()) {
			iapWaitPanel.Stop();
		}
	}

    public void OnClickClose() {
        // Calls made while the popup is not expanded do nothing, so a second close request, such
        // as one from the countdown, does not change the UI state again.
        if (!IsExpanded()) {
            return;
        }
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

	public void OnClickPayment() {
		ChanceShop chanceShop = BlueprintStorage.Instance.Tables.ChanceShop[chanceShopRef];
		if (chanceShop == null) {
			OnClickClose();
		}

		MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
        SaleItem saleItem = myAvatar.PaymentEventList.Find(a => (a.Category == SaleItemCategory.ChanceShop && a.ID == chanceShopRef));
		if (saleItem != null) {
			if (saleItem.Payment > 0) {
				// 결제하기
				if (!myAvatar.IsPaymentEnabled()) {
					ManagerBase<WidgetManager>.Instance.Alert(Vector3.zero, AlertMessageType.Info, "alert_payment_disabled");
					return;
				}

				Payment p = BlueprintStorage.Instance.Tables.Payment[saleItem.Payment];
				if (p != null) {
					// A purchase already in progress blocks a second one.
					if (CylarixHubMain.Instance.InProgressIAP()) {
						return;
					}

					iapWaitPanel.Play();
					// Apple and Google builds buy that store's product code, tagged with the sale
					// item ID. Any other market sends the collect request straight to the server,
					// wrapped in Begin/FinishIAPTransaction so InProgressIAP stays true and the
					// wait panel keeps playing until the reply arrives.
					switch (GameConfig.Build.MarketType) {
					case MarketType.AppleAppStore:
						// 애플 구매
						CylarixHubMain.Instance.PurchaseProduct(p.AppleProductCode, saleItem.ID);
						break;
					case MarketType.GooglePlayStore:
						// 구글 구매
						CylarixHubMain.Instance.PurchaseProduct(p.GoogleProductCode, saleItem.ID);
						break;
					default:
						CylarixHubMain.Instance.BeginIAPTransaction();
						PaymentInfo info = new PaymentInfo { PaymentRef = p.ID };

						NetworkHelper.SendSaleItemPaymentCollect(saleItem.ID, info, (result) => {
							CylarixHubMain.Instance.FinishIAPTransaction();
						}, false);
						break;
					}
				}
				else {
					DCon.LogError("payment is null : " + saleItem.Payment);
				}
			}
			else {
                // Currency costs are checked in the same coin, heart, crystal order as the price
                // label. A shortfall opens the coin shop, shows an alert, or opens the diamond
                // shop, in that order of currency; otherwise the buy request is sent.
                if (saleItem.CostCoin > 0) {
                    if (ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Coin < saleItem.CostCoin) {
                        ManagerBase<UIManager>.Instance.ShowCoinShopWidget();
                    }
                    else {
						NetworkHelper.SendChanceShopBuy(saleItem.ID, null, false);
                    }
                }
                else if (saleItem.CostHeart > 0) {
                    if (ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Heart < saleItem.CostHeart) {
                        ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_NotEnoughHeart");
                    }
                    else {
						NetworkHelper.SendChanceShopBuy(saleItem.ID, null, false);
                    }
                }
                else if (saleItem.CostCrystal > 0) {
                    if (ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal < saleItem.CostCrystal) {
                        ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
                    }
                    else {
						NetworkHelper.SendChanceShopBuy(saleItem.ID, null, false);
                    }
                }
			}
		}
	}

    void WaitingStart() {
		transform.Find("Child/WaitPanel").GetComponent<TWaitPanel>().Play();
    }

	void WaitingEnd() {
		transform.Find("Child/WaitPanel").GetComponent<TWaitPanel>().Stop();
    }

    IEnumerator CheckEndTime() {
        var chanceShopList = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarChanceShopList;
        // With no matching entry the loop never runs and the popup closes at once.
        var avatarEvent = chanceShopList != null ? chanceShopList.Find(a => a.SaleItemRef == chanceShopRef) : null;

        Transform view = transform.Find("Child");

        while (avatarEvent != null) {
            // A MinValue expiry stops the countdown but leaves the popup open.
            if (avatarEvent.ExpireAt == System.DateTime.MinValue) {
                yield break;
            }
            view.Find("Time/Time").GetComponent<UILabel>().text = StringUtil.GetColonTimeSpanString(avatarEvent.ExpireAt - ManagerBase<NetworkManager>.Instance.Now);

            System.TimeSpan spanTime = avatarEvent.ExpireAt - ManagerBase<NetworkManager>.Instance.Now;
            // With 00:00:05 left, the label is updated and the coroutine waits one second; once 2
            // seconds or less remain, the popup closes.
            if (spanTime.TotalSeconds <= 2f) {
                OnClickClose();
                yield break;
            }

            yield return new WaitForSeconds(1);
        }

        OnClickClose();
    }

    void OnNavigateBack() {
        OnClickClose();
    }
}
