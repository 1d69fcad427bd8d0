/*
 * Fills one reusable scroll-view cell for a theme-shop set and routes its button clicks to the
 * open prop store widget. UpdateData takes the cell's data and redraws from it. The click handlers
 * look up the store widget by name and do nothing while it is missing or its isRequetLock flag is
 * set. A pick click either opens the ticket shop when tickets fall short or hands the chosen set
 * and pick to the store widget.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class PropPickSetSlot : UIReuseScrollViewCell
{
	public UITexture setTexture;
	/// <summary>
	/// Set shown by this cell; both click handlers read it, so they act on whatever UpdateData
	/// stored last.
	/// </summary>
	public StoreThemeSetData pickData;

    public override void UpdateData (IReuseCellData cellData)
	{
		pickData = cellData as StoreThemeSetData;

		UpdateSlot ();
	}

	void UpdateSlot()
	{
		setTexture.mainTexture = ResourceHelper.GetPropStoreThemeTexture (pickData.ThemeShop.Name);
		transform.Find ("Name/Label").GetComponent<UILabel> ().text = pickData.ThemeShop.L10N().ExtName;
		transform.Find ("Name/Desc").GetComponent<UILabel> ().text = pickData.ThemeShop.L10N().Desc;
		transform.Find ("Complete").gameObject.SetActive (pickData.IsCompletePiece);
		// Owned theme-shop ticket count, used here only to color the cost labels below.
		int haveTicket = DataManager.Instance.GetMyAvatar().Ticket.FindItemByRefType(TicketType.ThemeShop);

		QuavaRix.Blueprint.ThemeShopPick pick1 = BlueprintStorage.Instance.Tables.ThemeShopPick[pickData.ThemeShop.Pick1];
		Transform PickBtn1 = transform.Find ("SelectPick/1");
		PickBtn1.Find ("Count").GetComponent<UILabel> ().text = pick1.CostTicketQty.ToNumberString();
		transform.Find ("SelectPick/BG1/Count").GetComponent<UILabel> ().text = pick1.RewardQty.ToNumberString();
		// A cost is shown in red when it can't be paid: owning 3 tickets against a cost of 5 turns
		// it red, while owning 5 keeps it white.
		if (haveTicket < pick1.CostTicketQty) {
			transform.Find ("SelectPick/1/Count").GetComponent<UILabel> ().color = Color.red;
		} else {
			transform.Find ("SelectPick/1/Count").GetComponent<UILabel> ().color = Color.white;
		}
			
		QuavaRix.Blueprint.ThemeShopPick pick2 = BlueprintStorage.Instance.Tables.ThemeShopPick[pickData.ThemeShop.Pick2];
		Transform PickBtn2 = transform.Find ("SelectPick/2");
		PickBtn2.Find ("Count").GetComponent<UILabel> ().text = pick2.CostTicketQty.ToNumberString();
		transform.Find ("SelectPick/BG2/Count").GetComponent<UILabel> ().text = pick2.RewardQty.ToNumberString();
		if (haveTicket < pick2.CostTicketQty) {
			transform.Find ("SelectPick/2/Count").GetComponent<UILabel> ().color = Color.red;
		} else {
			transform.Find ("SelectPick/2/Count").GetComponent<UILabel> ().color = Color.white;
		}

		transform.Find ("Lock/Label").GetComponent<UILabel> ().text = StringUtil.GetLevel(pickData.ThemeShop.LevLimit);
		// The lock overlay shows only when the level limit exceeds the avatar's level: a limit of
		// 10 shows it at level 9 and hides it at level 10.
		transform.Find ("Lock").gameObject.SetActive (pickData.ThemeShop.LevLimit > DataManager.Instance.GetMyAvatar().Level);
	}

	public void OnClickPickBtn(GameObject button)
	{
		PropStoreWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<PropStoreWidget>("Prop Store Widget");
		if (widget == null || widget.isRequetLock == true)
			return;

		// The button's object name is the pick number, matching the SelectPick/1 and SelectPick/2
		// children; any other number leaves isEnough false and leads to the ticket shop.
		int pickIndex = int.Parse (button.name);
		int pickID = 0;
		bool isEnough = false;

		if (pickIndex == 1) {
			QuavaRix.Blueprint.ThemeShopPick pick1 = BlueprintStorage.Instance.Tables.ThemeShopPick[pickData.ThemeShop.Pick1];
			// Affordability here counts tickets by the pick's own CostTicketID, not by the
			// theme-shop ticket type used for the labels.
			isEnough = DataManager.Instance.GetMyAvatar ().Ticket.FindItemByRefID (pick1.CostTicketID) >= pick1.CostTicketQty;
			pickID = pick1.ID;
		} else if (pickIndex == 2) {
			QuavaRix.Blueprint.ThemeShopPick pick2 = BlueprintStorage.Instance.Tables.ThemeShopPick[pickData.ThemeShop.Pick2];
			isEnough = DataManager.Instance.GetMyAvatar ().Ticket.FindItemByRefID (pick2.CostTicketID) >= pick2.CostTicketQty;
			pickID = pick2.ID;
		}
		
		if (isEnough == false) {
			// Hides the store widget before switching views, and the callback sets ShopType to
			// ThemeShop on the ticket shop widget it opens.
			widget.gameObject.SetActive (false);
			ManagerBase<UIManager>.Instance.ChangeToGUIView ("Ticket Shop Widget", GUIViewOption.Default, (WidgetBase widgetBase) => {
				(widgetBase as TicketShopWidget).ShopType = TicketShopType.ThemeShop;
			});
			return;
		}

		// Passes the set id, the blueprint pick id and the 1-or-2 index, then requests the pick.
		widget.SetSelectSetID (pickData.ThemeShop.ID, pickID, pickIndex);
		widget.OnClickPickByTicket ();
	}

	public void OnClickDetail()
	{
		PropStoreWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<PropStoreWidget>("Prop Store Widget");
		if (widget == null || widget.isRequetLock == true)
			return;

		// Hands this cell's GameObject to the store widget to handle the detail view.
		widget.OnClickPickSetSlot (gameObject);
	}
}
