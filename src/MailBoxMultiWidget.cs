/*
 * A popup that lists every reward of one mail as slots in a grid and lets the player collect them.
 * UpdateView, reached through the OnUpdateView override, uses the data given to SetMailData. It
 * builds one MailBoxMultiSlot for each currency amount above zero and for each entry in each item
 * list. OnClickCollect checks storage room, plays each slot's effect, sends a read request for the
 * mail, locks the main mailbox widget against further requests, and closes the popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Mail = QuavaRix.Mail;

public class MailBoxMultiWidget : PopupBaseType1
{
	public GameObject itemSlotPrefab;
	public UIGrid itemGrid;

	private Mail mailData;

	protected override void Start()
	{
		base.Start();

		SetupViewTransform(transform.Find("Child"));
	}

	protected override void OnUpdateView()
	{
		UpdateView();
	}
	
	public void SetMailData(Mail mailData)
	{
		this.mailData = mailData;
	}

	void UpdateView()
	{
		// Without mail data no slots are built and the grid is left as it is.
		if (mailData == null)
			return;

		// Slots are added in a fixed order: coins, crystals, hearts, stuff, equipment, furniture,
		// artifacts, specialties, tickets. Each is named by a running counter with at least two
		// digits, so the fifth slot is "04" and the eleventh is "10".
		int childCnt = 0;
		if (mailData.Coin > 0)
		{
			GameObject child = NGUITools.AddChild(itemGrid.gameObject, itemSlotPrefab);
			child.name = childCnt.ToString("D2");
			child.GetComponent<MailBoxMultiSlot>().UpdateViewCoin( mailData.Coin );
			childCnt++;
		}

		if (mailData.Crystal > 0)
		{
			GameObject child = NGUITools.AddChild(itemGrid.gameObject, itemSlotPrefab);
			child.name = childCnt.ToString("D2");
			child.GetComponent<MailBoxMultiSlot>().UpdateViewCrystal( mailData.Crystal );
			childCnt++;
		}

		if (mailData.Heart > 0)
		{
			GameObject child = NGUITools.AddChild(itemGrid.gameObject, itemSlotPrefab);
			child.name = childCnt.ToString("D2");
			child.GetComponent<MailBoxMultiSlot>().UpdateViewHeart( mailData.Heart );
			childCnt++;
		}

		if (mailData.Stuff != null)
		{
			// Counts are totalled per storage: silo stuff goes to the seed storage and everything
			// else to the stuff storage. Each slot is then judged by whether its storage can take
			// the whole total, so two silo items of 30 and 20 both check for room for 50.
			int silCnt = 0;
			int stuffCnt = 0;

			for(int i=0; i<mailData.Stuff.Count; i++)
			{
				Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[mailData.Stuff[i].ItemRef];

				if (stuff.Type == StuffType.Silo)
					silCnt += mailData.Stuff[i].Count;
				else
					stuffCnt += mailData.Stuff[i].Count;
			}

			for(int i=0; i<mailData.Stuff.Count; i++)
			{
				GameObject child = NGUITools.AddChild(itemGrid.gameObject, itemSlotPrefab);
				child.name = childCnt.ToString("D2");

				bool isEnough = true;

				Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[mailData.Stuff[i].ItemRef];

				if (stuff.Type == StuffType.Silo)
					isEnough = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage.CanInsertToStorage( silCnt );
				else
					isEnough = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.CanInsertToStorage( stuffCnt );

				child.GetComponent<MailBoxMultiSlot>().UpdateViewStuff( mailData.Stuff[i], isEnough );
				childCnt++;
			}
		}

		if (mailData.Equipment != null)
		{
			for(int i=0; i<mailData.Equipment.Count; i++)
			{
				GameObject child = NGUITools.AddChild(itemGrid.gameObject, itemSlotPrefab);
				child.name = childCnt.ToString("D2");
				child.GetComponent<MailBoxMultiSlot>().UpdateViewEquipment( mailData.Equipment[i] );
				childCnt++;
			}
		}

		if (mailData.Furniture != null)
		{
			for(int i=0; i<mailData.Furniture.Count; i++)
			{
				GameObject child = NGUITools.AddChild(itemGrid.gameObject, itemSlotPrefab);
				child.name = childCnt.ToString("D2");
				child.GetComponent<MailBoxMultiSlot>().UpdateViewFurniture( mailData.Furniture[i] );
				childCnt++;
			}	
		}

		if (mailData.Artifact != null)
		{
			for(int i=0; i<mailData.Artifact.Count; i++)
			{
				GameObject child = NGUITools.AddChild(itemGrid.gameObject, itemSlotPrefab);
				child.name = childCnt.ToString("D2");
				child.GetComponent<MailBoxMultiSlot>().UpdateViewArtifact( mailData.Artifact[i] );
				childCnt++;
			}	
		}

		if (mailData.Specialty != null)
		{
			for(int i=0; i<mailData.Specialty.Count; i++)
			{
				GameObject child = NGUITools.AddChild(itemGrid.gameObject, itemSlotPrefab);
				child.name = childCnt.ToString("D2");
				child.GetComponent<MailBoxMultiSlot>().UpdateViewSpecialty( mailData.Specialty[i] );
				childCnt++;
			}	
		}

		if (mailData.Ticket != null)
		{
			for (int i=0; i<mailData.Ticket.Count; i++)
			{
				GameObject child = NGUITools.AddChild(itemGrid.gameObject, itemSlotPrefab);
				child.name = childCnt.ToString("D2");
				child.GetComponent<MailBoxMultiSlot>().UpdateViewTicket(mailData.Ticket[i]);
				childCnt++;
			}
		}

		// Reposition lays out the new children once all slots exist.
		itemGrid.Reposition();
	}

	public void OnClickClose()
	{
		Hide();
	}
	
	void OnNavigateBack()
	{
		OnClickClose();
	}

	public void OnClickCollect()
	{
		// Collect is ignored until IsExpanded reports true, and while the main mailbox widget
		// holds its request lock.
		if (!IsExpanded())
			return;

		MailBoxWidget mailWidget = ManagerBase<WidgetManager>.Instance.GetWidget<MailBoxWidget>("MailBox Widget");
		if (mailWidget != null && mailWidget.isRequestLock == true)
			return;

		//silo 공간 체크
		if (mailData.Stuff != null)
		{
			int silCnt = 0;
			int stuffCnt = 0;
			
			for(int i=0; i<mailData.Stuff.Count; i++)
			{
				Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[mailData.Stuff[i].ItemRef];
				
				if (stuff.Type == StuffType.Silo)
					silCnt += mailData.Stuff[i].Count;
				else
					stuffCnt += mailData.Stuff[i].Count;
			}
			
			// These are the same totals as in UpdateView. If either storage lacks room, a
			// storage-full alert is shown and nothing is played or sent.
			if (ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage.CanInsertToStorage( silCnt ) == false)
			{
				ManagerBase<WidgetManager>.Instance.Alert( AlertMessageType.Prohibition,"Alert_StorageFull" );
				return;
			}

			if (ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.CanInsertToStorage( stuffCnt ) == false)
			{
				ManagerBase<WidgetManager>.Instance.Alert( AlertMessageType.Prohibition,"Alert_StorageFull" );
				return;
			}
		}

		// Effects play from every slot child before the read request goes out, each using its
		// slot's stored reward.
		for(int i=0; i<itemGrid.transform.childCount; i++)
		{
			Transform child = itemGrid.transform.GetChild(i);
			child.GetComponent<MailBoxMultiSlot>().EffectChidlSlot();
		}

		// The read request carries only this mail's number.
		List<int> mailNoList = new List<int>{ mailData.MailNo };
		NetworkHelper.SendMailRead( mailNoList );


		// The mailbox list remembers its scroll position and is locked so that no second request
		// starts; this method refuses to run while the lock is set.
		if (mailWidget != null)
		{
			// 위치 기억하기
			mailWidget.SaveYPosition();
			mailWidget.isRequestLock = true;
		}


		OnClickClose();
	}
}
