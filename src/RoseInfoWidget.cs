/*
 * Shows how many pink, red bud and red roses the player owns. Counts are read once in Start and
 * written to the labels when the view updates. ChangeRedBudRose and ChangeRedRose re-read a single
 * count and redraw its label; RoseShopWidget calls ChangeRedBudRose after a purchase. The shop and
 * exchange popups open from here, only one at a time, and both are hidden when this popup shrinks.
 * Pressing an item slot shows a tooltip, and releasing it or dragging out hides it.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public class RoseInfoWidget : PopupBaseType1
{
	const int pinkRoseTicketRef = 7000;
	const int redRoseBudTicketRef = 7001;
	const int redRoseTicketRef = 7002;
	
	private Transform childView;
	private Transform pinkView;
	private Transform redBudView;
	private Transform redView;

	private int totalPinkTicketCount;
	private int totalRedBudTicketCount;
	private int totalRedTicketCount;
	

	protected override void Start() 
	{
		base.Start();

		// These counts are taken once when the popup starts; only the red bud and red counts have
		// refresh methods here.
		totalPinkTicketCount = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefID(pinkRoseTicketRef);
		totalRedBudTicketCount = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefID(redRoseBudTicketRef);
		totalRedTicketCount = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefID(redRoseTicketRef);


		childView = transform.Find("Child");
		SetupViewTransform(childView);
	}

	protected override void OnUpdateView() 
	{
		this.UpdateData();
	}

	/// <summary>
	/// Hides the shop and exchange popups so they do not outlive this one.
	/// </summary>
	protected override void OnBeginShrink() 
	{
		ManagerBase<WidgetManager>.Instance.HideWidget("Rose Exchange Widget");
		ManagerBase<WidgetManager>.Instance.HideWidget("Rose Shop Widget");
	}

	void UpdateData()
	{
		UpdatePinkRose();
		UpdateRedBudRose();
		UpdateRedRose();
	}

	void UpdatePinkRose()
	{
		pinkView = childView.Find("PinkBG");
		pinkView.Find("RoseItemBG/Label").GetComponent<UILabel>().text = totalPinkTicketCount.ToNumberString();
	}

	/// <summary>
	/// Re-reads the red bud count from the avatar before redrawing, unlike UpdateRedBudRose, which
	/// reuses the cached value.
	/// </summary>
	public void ChangeRedBudRose()
	{
		totalRedBudTicketCount = ManagerBase<DataManager>.Instance.GetMyAvatar ().Ticket.FindItemByRefID (redRoseBudTicketRef);
		UpdateRedBudRose ();
	}

	public void ChangeRedRose()
	{
		totalRedTicketCount = ManagerBase<DataManager>.Instance.GetMyAvatar ().Ticket.FindItemByRefID (redRoseTicketRef);
		UpdateRedRose ();
	}

	void UpdateRedBudRose()
	{
		redBudView = childView.Find("RedBudBG");
		redBudView.Find("RoseItemBG/Label").GetComponent<UILabel> ().text = totalRedBudTicketCount.ToNumberString();
	}

	void UpdateRedRose()
	{
		redView = childView.Find("RedBG");
		redView.Find("RoseItemBG/Label").GetComponent<UILabel> ().text = totalRedTicketCount.ToNumberString();
	}
	
	public void OnClickRoseShop()
	{
		// The shop does not open while the exchange popup is showing, and OnClickRoseExchange does
		// the same the other way round.
		if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Rose Exchange Widget"))
		{
			return;
		}

		ManagerBase<WidgetManager>.Instance.ShowWidget("Rose Shop Widget");
	}

	public void OnClickRoseExchange()
	{
		if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Rose Shop Widget"))
		{
			return;
		}

		ManagerBase<WidgetManager>.Instance.ShowWidget("Rose Exchange Widget");
	}

	public void OnClickClose()
	{
		if(!IsExpanded())	return;
		ManagerBase<UIManager>.Instance.ChangeToBasicState ();
	}

	/// <summary>
	/// The slot's object name must be an integer; int.Parse throws on any other name.
	/// </summary>
	public void OnPressItemSlot(GameObject focus)
	{
		TooltipRoseItem tooltip = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Rose Item") as TooltipRoseItem;
		tooltip.UpdateView(int.Parse(focus.name), focus.transform);
	}

	public void OnReleaseItemSlot()
	{
		ManagerBase<WidgetManager>.Instance.HideWidget ("Tooltip Rose Item");
	}

	public void OnDragOutItemSlot()
	{
		ManagerBase<WidgetManager>.Instance.HideWidget ("Tooltip Rose Item");
	}

	private void OnNavigateBack()
	{
		this.OnClickClose();
	}

}
