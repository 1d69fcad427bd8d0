/*
 * Trades stuff items for skill tickets. ResetView builds or refreshes one grid slot per
 * SkillTicketExchange record, showing owned counts and the current skill tickets. Selecting an
 * item sets the spinner range to its owned count, and each spinner change recomputes the ticket
 * total and the owned-minus-selected counts. isRequestLock blocks selection and repeat sends while
 * a buy request is pending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using QuavaRix;
using QuavaRix.Blueprint;
using Color = UnityEngine.Color;

public class SkillExchangeView : MonoBehaviour {
	public GameObject slotPrefab;
	
	public Transform selectedItemView;
	public Transform pointView;
	public Transform curPointView;
	
	public TButtonEnabler btnExchange;
	
	public TButtonEnabler btnSpinnerUp;
	public TButtonEnabler btnSpinnerDown;

	public Transform itemGrid;

	public TSpinner itemQtySpinner;
	
	/// <summary>
	/// Set in OnClickTicketExchange and cleared only in the live reply callback.
	/// </summary>
	bool isRequestLock = false;
	SkillTicketExchange selectedItemRef = null;
	
	void Start()
	{
		ResetView();
	}
	
	public void ResetView()
	{
		StorageStuffData stuffStorage = DataManager.Instance.GetMyAvatar().StuffStorage;
		foreach (KeyValuePair<int, SkillTicketExchange> item in BlueprintStorage.Instance.Tables.SkillTicketExchange.Records){
			// Slots are named by the zero-padded StuffID, so 42 becomes "000042"; OnClickItem
			// parses the name back to 42, so naming and lookup must keep this format.
			Transform itemObj = itemGrid.Find(item.Value.StuffID.ToString("D6"));
			if ( itemObj==null )
			{
				itemObj = NGUITools.AddChild(itemGrid.gameObject, slotPrefab).transform;
				itemObj.name = item.Value.StuffID.ToString("D6");
				itemObj.gameObject.SetActive(true);
			}
			
			itemObj.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(item.Value.StuffID);
			UILabel value = itemObj.Find("Value").GetComponent<UILabel>();
			int qty = stuffStorage.FindItemByRefID(item.Value.StuffID);
			value.color = ((qty>0)?Color.white : Color.red);
			value.text = qty.ToNumberString();
		}

		curPointView.Find("Value").GetComponent<UILabel>().text = DataManager.Instance.GetMyAvatar().Ticket.FindItemByRefType(TicketType.Skill).ToNumberString();
		
		ResetCount();
	}
	public void UpdateLeftItemQty()
	{
		StorageStuffData stuffStorage = DataManager.Instance.GetMyAvatar().StuffStorage;
		foreach (KeyValuePair<int, SkillTicketExchange> item in BlueprintStorage.Instance.Tables.SkillTicketExchange.Records){
			Transform itemObj = itemGrid.Find(item.Value.StuffID.ToString("D6"));
			// Relies on ResetView having created every slot first.
			UILabel value = itemObj.Find("Value").GetComponent<UILabel>();
			int qty = stuffStorage.FindItemByRefID(item.Value.StuffID);
			if (selectedItemRef!=null && selectedItemRef.StuffID == item.Value.StuffID)
			{
				// Shows what would remain after the exchange: owning 10 with the spinner at 4
				// displays 6.
				qty -= itemQtySpinner.value;
			}
			value.color = ((qty>0)?Color.white : Color.red);
			value.text = qty.ToNumberString();
		}
	}
	
	/// <summary>
	/// The spinner's maximum is the owned count of the selected item, or 0 with no selection; its
	/// value starts at 1 when any are owned and at 0 otherwise.
	/// </summary>
	void ResetCount()
	{
		int maxCount = (selectedItemRef!=null) 
				? DataManager.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(selectedItemRef.StuffID): 0;
		itemQtySpinner.maxValue = maxCount;
		itemQtySpinner.SetValue( (maxCount>0)?1 : 0 );
		
		OnUpdateItemQty();
	}
	void OnUpdateItemQty()
	{
		int totalPoint = 0;
		// The total is the spinner value times the tickets per item: 4 items at 5 each give 20,
		// and Exchange is enabled only for a positive total.
		if ( selectedItemRef!=null ) totalPoint = itemQtySpinner.value * selectedItemRef.Ticket.Count;
		pointView.Find("Value").GetComponent<UILabel>().text = totalPoint.ToNumberString();
		
		btnExchange.enableButton = (totalPoint>0);
		UpdateLeftItemQty();
	}
	
	public void OnChangeItemCount()
	{
		OnUpdateItemQty();
	}
	
	/// <summary>
	/// If no record matches, the previous selection is kept while the icon still changes to
	/// itemRef.
	/// </summary>
	public void SetSelectedItem(int itemRef)
	{
		foreach (KeyValuePair<int, SkillTicketExchange> item in BlueprintStorage.Instance.Tables.SkillTicketExchange.Records){
			if (item.Value.StuffID == itemRef)
			{
				selectedItemRef = item.Value;
				break;
			}
		}
		
		selectedItemView.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(itemRef);
		
		ResetCount();
	}
	
	public void OnClickItem(GameObject obj)
	{
		if (isRequestLock) return;
		int iId = 0;
		if( Int32.TryParse(obj.name, out iId)){
			SetSelectedItem(iId);
		}
	}
	
	/// <summary>
	/// Disables the exchange and spinner buttons while the request is pending. The reply enables
	/// the spinners again, and ResetView recomputes the exchange button through ResetCount.
	/// selectedItemRef must be set, because its StuffID is sent.
	/// </summary>
	public void OnClickTicketExchange()
	{
		if (isRequestLock) return;
		isRequestLock = true;
		btnExchange.enableButton = false;
		btnSpinnerUp.enableButton = false;
		btnSpinnerDown.enableButton = false;
		
		NetworkHelper.SendSkillTicketBuy(
			selectedItemRef.StuffID, 
			(short)itemQtySpinner.value, 
			GOAction.New(gameObject).OnLive(()=>{
				isRequestLock = false;
				btnSpinnerUp.enableButton = true;
				btnSpinnerDown.enableButton = true;
				ResetView();
			})
		);
	}
}
