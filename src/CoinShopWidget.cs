/*
 * Lists real-money coin packs and starts their purchase. OnUpdateView shows the coin and crystal
 * balances, then either the disabled panel or numbered slot children filled from the avatar's
 * payment event list, recording the SaleItem behind each slot number in coinShopList. OnBuyDiamond
 * maps the clicked button's name back through that dictionary and starts either a store purchase
 * or a server-side payment collect, depending on market type, with waitPanel playing.
 * OnUpdateState stops the panel once no IAP is in progress, and closing is blocked while it plays.
 */
using System.Collections.Generic;
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using Core;

public class CoinShopWidget : PopupBaseType1 {

	public Transform slots;
	public TWaitPanel waitPanel;

	/// <summary>
	/// Key is the slot number, which is also the slot child's name; the dictionary is cleared and
	/// refilled on each view update.
	/// </summary>
	Dictionary<int, SaleItem> coinShopList = new Dictionary<int, SaleItem>();

	protected override void Start() {
		base.Start();

		SetupViewTransform(transform.Find("Child"));

		MainHUDWidget mainHUD = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
		if (mainHUD != null)
			mainHUD.HideSocialMenu();
	}

	protected override void OnUpdateView() {

		MyAvatarData	my	= ManagerBase<DataManager>.Instance.GetMyAvatar();
		
		transform.Find("Child/Money/Coin/Label").GetComponent<UILabel>().text = my.Money.Coin.ToNumberString();
		transform.Find("Child/Money/Crystal/Label").GetComponent<UILabel>().text = my.Money.Crystal.ToNumberString();
		
		// When payments are disabled this returns before the list is rebuilt, so coinShopList
		// keeps its previous entries.
		if(!ManagerBase<DataManager>.Instance.GetMyAvatar().IsPaymentEnabled()) {
			viewTransform.Find("Off").gameObject.SetActive(true);
			viewTransform.Find("Panel").gameObject.SetActive(false);
			return;
		}

		viewTransform.Find("Off").gameObject.SetActive(false);
		viewTransform.Find("Panel").gameObject.SetActive(true);

		coinShopList.Clear();

		int count = 0;
		
		foreach(var item in ManagerBase<DataManager>.Instance.GetMyAvatar().PaymentEventList) {
			if(item.Category == SaleItemCategory.Money) {

				QuavaRix.Blueprint.Money	money  = BlueprintStorage.Instance.Tables.Money[item.ID];
				int coinPackNo = 0;

				// Apple and fake Apple builds read the Apple pack number, and every other market
				// reads the Google one. A pack number of 0 skips the item without using up a slot.
				switch (GameConfig.Build.MarketType) {
				case MarketType.AppleAppStore:
				case MarketType.FakeAppleAppStore:
					coinPackNo = money.AppleCoinPack;
					break;
				default:
					coinPackNo = money.GoogleCoinPack;
					break;
				}
				if(coinPackNo == 0)
					continue;
				
				PaymentData	storePayment	= ManagerBase<DataManager>.Instance.GetStorePaymentInfo(item.Payment);

				int coinPack = CalcCoin(coinPackNo);

				// The item is registered before the slot lookup and count still advances when no
				// slot object exists, so keys and slot names stay aligned.
				coinShopList.Add(count, item);

				Transform tr = slots.FindChild(count.ToString());

				if(tr == null) {
					count += 1;
					continue;
				}

				tr.gameObject.SetActive(true);
				// The icon name uses the 1-based slot number in two digits: slot 0 becomes
				// "Coin01" and slot 11 becomes "Coin12". The price is blank when store info is
				// missing.
				tr.Find("ProductBG/Product").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName(string.Format("Coin{0:D2}", count + 1));
				tr.Find("Name").GetComponent<UILabel>().text	= StringUtil.GetUIString("Coin") + " " +  coinPack.ToNumberString();
				tr.Find("Button/Price").GetComponent<UILabel>().text	= storePayment != null ? storePayment.Price : string.Empty;
				
				count				+= 1;
			}
		}
		// Hides the unused slots; slot children are expected to be named 0 up to childCount-1.
		for(int i = count; i < slots.childCount; i++) {
			Transform tr = slots.FindChild(i.ToString());
			tr.gameObject.SetActive(false);
		}
	}

	protected override void OnUpdateState() {
		// Stops the wait panel once no IAP is reported in progress, which lets buying and closing
		// resume.
		if(waitPanel.IsPlaying() && !CylarixHubMain.Instance.InProgressIAP()) {
			waitPanel.Stop();
		}
	}

	public void OnBuyDiamond(GameObject sender) {

		if(CylarixHubMain.Instance.InProgressIAP())
			return;

		if(waitPanel.IsPlaying())
			return;

		if(!ManagerBase<DataManager>.Instance.GetMyAvatar().IsPaymentEnabled()) {
			ManagerBase<WidgetManager>.Instance.Alert(GUIUtil.UIWorldToUIScreenPoint(sender.transform.position), AlertMessageType.Info, "alert_payment_disabled");
			return;
		}

		int sel = 0;

		// A button whose name is not a number is ignored.
		if(int.TryParse(sender.name, out sel)) {
			SaleItem item = coinShopList[sel];
			if(item == null)
				return;

			QuavaRix.Blueprint.Payment	payment	= BlueprintStorage.Instance.Tables.Payment[item.Payment];

			waitPanel.Play();

			// Apple and Google builds buy by store product code. Other markets, including the fake
			// Apple build, are charged on the server between Begin and Finish transaction calls,
			// so the wait panel stops once the reply arrives.
			switch (GameConfig.Build.MarketType) {
			case MarketType.AppleAppStore:
				CylarixHubMain.Instance.PurchaseProduct(payment.AppleProductCode, item.ID);
				break;
			case MarketType.GooglePlayStore:
				CylarixHubMain.Instance.PurchaseProduct(payment.GoogleProductCode, item.ID);
				break;
			default:
				CylarixHubMain.Instance.BeginIAPTransaction();
				PaymentInfo paymentInfo = new PaymentInfo() { PaymentRef = payment.ID };
				NetworkHelper.SendSaleItemPaymentCollect(item.ID, paymentInfo, (SaleItemPaymentResult result) => {
					CylarixHubMain.Instance.FinishIAPTransaction();
				}, false);
				break;
			}
		}
	}

	/// <summary>
	/// Reads the CoinPack row for the avatar's level and picks column 1 to 12 by pack number; any
	/// other number gives 0. For example, level 10 with pack 3 returns CoinPack3 of row 10.
	/// </summary>
	private int CalcCoin(int coinPackNo) {
		int level = ManagerBase<DataManager>.Instance.GetMyAvatar().Level;
		int coinPack = 0;
		switch(coinPackNo) {
		case 1: coinPack = BlueprintStorage.Instance.Tables.CoinPack[level].CoinPack1; break;
		case 2: coinPack = BlueprintStorage.Instance.Tables.CoinPack[level].CoinPack2; break;
		case 3: coinPack = BlueprintStorage.Instance.Tables.CoinPack[level].CoinPack3; break;
		case 4: coinPack = BlueprintStorage.Instance.Tables.CoinPack[level].CoinPack4; break;
		case 5: coinPack = BlueprintStorage.Instance.Tables.CoinPack[level].CoinPack5; break;
		case 6: coinPack = BlueprintStorage.Instance.Tables.CoinPack[level].CoinPack6; break;
		case 7: coinPack = BlueprintStorage.Instance.Tables.CoinPack[level].CoinPack7; break;
		case 8: coinPack = BlueprintStorage.Instance.Tables.CoinPack[level].CoinPack8; break;
		case 9: coinPack = BlueprintStorage.Instance.Tables.CoinPack[level].CoinPack9; break;
		case 10: coinPack = BlueprintStorage.Instance.Tables.CoinPack[level].CoinPack10; break;
		case 11: coinPack = BlueprintStorage.Instance.Tables.CoinPack[level].CoinPack11; break;
		case 12: coinPack = BlueprintStorage.Instance.Tables.CoinPack[level].CoinPack12; break;
		}
		return coinPack;
	}

	public void OnClickClose() {
		if(waitPanel.IsPlaying())
			return;

		Hide();
		// Hide alone does not switch off the BG child.
		transform.Find("BG").gameObject.SetActive(false);
	}

	private void OnNavigateBack() {
		if(waitPanel.IsPlaying()) {
			UnityEngine.Debug.Log("WaitPanel Play");
			return;
		}
		OnClickClose();
	}

}
