/*
 * A shop popup listing rose products paid for in crystals. Its data comes from the RoseShop table,
 * filtered in Start. Each slot shows a product's ticket amount and crystal price. Buying checks
 * the player's crystals first. A successful purchase refreshes the red bud count on an open
 * RoseInfoWidget, and too few crystals sends the player to the diamond shop. isLockReq blocks buys
 * and closing while a purchase is in flight.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using System.Collections.Generic;

public class RoseShopWidget : PopupBaseType1 
{
	const int redRoseBudTicketRef = 7001;

	public Transform slots;

	private bool isLockReq;

	List<RoseShop> roseShopDataList = new List<RoseShop>();

	List<PaymentData> coinList;
	
	protected override void Start() 
	{
		base.Start();

		isLockReq = false;
		UpdateDataSource ();

		SetupViewTransform(transform.Find("Child"));

		MainHUDWidget mainHudWidget = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget> ("Main HUD Widget");

		if (mainHudWidget != null) 
		{
			mainHudWidget.HideSocialMenu ();
		}
	}
	
	/// <summary>
	/// Keeps only CrystalToTicket records, in the table's enumeration order; slot i shows list
	/// entry i.
	/// </summary>
	private void UpdateDataSource()
	{
		roseShopDataList.Clear ();

		foreach(var pair in BlueprintStorage.Instance.Tables.RoseShop.Records)
		{
			if(pair.Value.Exchange == RoseShopExchangeType.CrystalToTicket)
			{
				roseShopDataList.Add (pair.Value);
			}
		}
	}

	protected override void OnUpdateView() 
	{
		UpdateTicketCount ();

		// Slots are found by their index as a name ("0", "1", …); slots beyond the product list
		// are hidden.
		for(int i = 0; i < slots.childCount; i++)
		{
			Transform slot = slots.FindChild(i.ToString());
			if(roseShopDataList.Count <= i)
			{
				slot.gameObject.SetActive(false);

				continue;
			}

			// The icon name is built from the slot number, padded to two digits: slot 0 uses
			// "RedRose01".
			slot.Find ("ProductBG/Product").GetComponent<UITexture> ().mainTexture = ResourceHelper.GetItemIconTextureByName(string.Format("RedRose{0:D2}", i + 1));

			RoseShop roseshop = roseShopDataList [i];

			slot.gameObject.SetActive(true);
			slot.Find("Name").GetComponent<UILabel> ().text = StringUtil.GetUIString ("Rose_Count", roseshop.TicketAmount.ToString());
			slot.Find("Button/Price").GetComponent<UILabel>().text = roseshop.Crystal.ToNumberString();
		}
	}

	/// <summary>
	/// Redraws the red bud count only when RoseInfoWidget is open and found.
	/// </summary>
	void UpdateTicketCount() 
	{
		if (ManagerBase<WidgetManager>.Instance.IsWidgetActive ("Rose Info Widget")) 
		{
			RoseInfoWidget roseInfoWiget = ManagerBase<WidgetManager>.Instance.GetWidget<RoseInfoWidget> ("Rose Info Widget");

			if (roseInfoWiget != null) 
			{
				roseInfoWiget.ChangeRedBudRose ();
			}
		}
	}
	
	/// <summary>
	/// The lock is set before anything else. On success it is cleared and the popup stays open for
	/// more buys; on failure it is cleared and the UI returns to the basic state.
	/// </summary>
	public void OnBuyRose(GameObject sender)
	{
		if(isLockReq) return;
		isLockReq = true;

		int idx = 0;
		if(int.TryParse(sender.name, out idx))
		{
			RoseShop roseShopData = roseShopDataList[idx];
			// Crystals are checked here first; with too few, no request is sent and the diamond
			// shop opens instead.
			if(ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal >= roseShopData.Crystal)
			{
				NetworkHelper.SendRoseTicketBuy(roseShopData.ID, (result)=>
				                                {
					if(result == QuavaRix.PosyResult.Success)
					{
						UpdateTicketCount();
						isLockReq = false;
					}
					else
					{
						isLockReq = false;
						ManagerBase<UIManager>.Instance.ChangeToBasicState();
					}                                
				});
			}
			else
			{
				isLockReq = false;
				Hide();
				ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
				ManagerBase<UIManager>.Instance.ChangeToBasicState();
			}
		}
	}

	/// <summary>
	/// When RoseInfoWidget is open, only this popup hides, leaving the info popup in view;
	/// otherwise the UI also returns to the basic state.
	/// </summary>
	public void OnClickClose()
	{
		if(isLockReq)	return;
		if (ManagerBase<WidgetManager>.Instance.IsWidgetActive ("Rose Info Widget"))
		{
			Hide();
		}
		else
		{
			Hide();
			
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
	}

	private void OnNavigateBack()
	{
		if(isLockReq) return;

		this.OnClickClose();
	}
}
