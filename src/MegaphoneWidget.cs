/*
 * Popup for sending a megaphone chat message in a normal form, which needs at least one ticket, or
 * a special form, which needs a configured ticket count. OnUpdateView caches the avatar's
 * megaphone ticket count and colours each button's cost label red when the count is short. The
 * send handlers check that cached count and either send the filtered input through NetworkHelper
 * or close the popup and open the ticket shop.
 */
using UnityEngine;

public class MegaphoneWidget : PopupBaseType1
{
	public UIInput uiInput;
	int ticketCount = 0;
	int specialTicketReqCount = 0;
	const int megaphoneTicketRef = 3000;
	/// <summary>
	/// Set just before a request goes out; while it is true, both send handlers return at once, so
	/// repeated clicks send nothing more.
	/// </summary>
	bool isLockedSendMessage = false;

	protected override void Start()
	{
		base.Start ();
		// For example, with 5 required and 3 tickets held, the special label turns red and a
		// special send opens the shop.
		specialTicketReqCount = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.ChatSpecialMegaphoneCostTicketCount);
		SetupViewTransform(transform.Find("Child"));
	}

	protected override void OnUpdateView()
	{
		// This count is only refreshed here, so sends judge whether the user has enough tickets by
		// the count from the last view update.
		ticketCount = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefType(QuavaRix.Blueprint.TicketType.Megaphone);
		viewTransform.Find("Item/Count").GetComponent<UILabel>().text = ticketCount.ToString();

		if(ticketCount < specialTicketReqCount)
			viewTransform.Find("Button_special/Icon/Label").GetComponent<UILabel>().color = Color.red;
		else
			viewTransform.Find("Button_special/Icon/Label").GetComponent<UILabel>().color = Color.white;
		viewTransform.Find("Button_special/Icon/Label").GetComponent<UILabel>().text = specialTicketReqCount.ToString();

		if(ticketCount < 1)
			viewTransform.Find("Button_normal/Icon/Label").GetComponent<UILabel>().color = Color.red;
		else
			viewTransform.Find("Button_normal/Icon/Label").GetComponent<UILabel>().color = Color.white;

		uiInput.defaultText = StringUtil.GetUIString("Tutorial_ClickHere");
		uiInput.characterLimit = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.ChatTextLengthMax);
		uiInput.selectAllTextOnFocus = false;
		// Shows the text length against the limit, for example "12/80"; OnInputChange keeps it
		// current as the user types.
		uiInput.transform.Find("Count").GetComponent<UILabel>().text = uiInput.value.Length.ToString() + "/" + uiInput.characterLimit.ToString();
	}

	public void OnInputChange()
	{
		if ( IsExpanded() == false )
			return;

		uiInput.value = GUIUtil.ReplaceEnterKeyString(uiInput.value);
		uiInput.transform.Find("Count").GetComponent<UILabel>().text = uiInput.value.Length.ToString() + "/" + uiInput.characterLimit.ToString();
	}

	public void OnClickClose()
	{
		uiInput.GetComponent<BoxCollider2D>().enabled = false;
		Hide();
	}
	void OnNavigateBack()
	{
		if(IsExpanded() == false)
			return;

		OnClickClose();
	}

	public void OnClickSend()
	{
		if(IsExpanded() == false)
			return;

		if(isLockedSendMessage == true)
			return;

		if(ticketCount == 0)
		{
			// The popup is closed before switching views, and the callback sets the opened shop's
			// type to megaphone tickets.
			this.viewTransform.gameObject.SetActive(false);
			OnClickClose();

			ManagerBase<UIManager>.Instance.ChangeToGUIView("Ticket Shop Widget", GUIViewOption.Default, (WidgetBase widget)=>{
				(widget as TicketShopWidget).ShopType = QuavaRix.Blueprint.TicketShopType.Megaphone;
			});
			return;
		}

		// Empty text returns before the lock is set, so the user can type and try again.
		if(uiInput.value == null || uiInput.value.Length == 0)
			return;

		isLockedSendMessage = true;
		SendChatMessage();
	}

	void SendChatMessage()
	{
		// The chat filter is applied to the text before sending, and the completion action hides
		// the widget.
		var value =  DataHelper.ApplyFilter(uiInput.value, ManagerBase<DataManager>.Instance.GetChatFilter());
		NetworkHelper.SendChatMegaphoneSend(value, GOAction.New(gameObject).OnLive(()=>{
			Hide();
		}));
	}

	public void OnClickSpeicalSend()
	{
		if(IsExpanded() == false)
			return;
		
		if(isLockedSendMessage == true)
			return;
		
		if(ticketCount < specialTicketReqCount)
		{
			this.viewTransform.gameObject.SetActive(false);
			OnClickClose();
			
			ManagerBase<UIManager>.Instance.ChangeToGUIView("Ticket Shop Widget", GUIViewOption.Default, (WidgetBase widget)=>{
				(widget as TicketShopWidget).ShopType = QuavaRix.Blueprint.TicketShopType.Megaphone;
			});
			return;
		}
		
		if(uiInput.value == null || uiInput.value.Length == 0)
			return;
		
		isLockedSendMessage = true;
		SendChatSpecialMessage();
	}
	
	void SendChatSpecialMessage()
	{
		var value =  DataHelper.ApplyFilter(uiInput.value, ManagerBase<DataManager>.Instance.GetChatFilter());
		NetworkHelper.SendChatSpecialMegaphoneSend(value, GOAction.New(gameObject).OnLive(()=>{
			Hide();
		}));
	}
}
