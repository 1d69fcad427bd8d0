/*
 * Fills one row of an event reward list: a description, a grid of reward icons, and either a
 * progress gauge or a claim button. Three UpdateSlot overloads handle paid-currency accumulation
 * steps, goal-item steps and goal-achieve steps. Each overload sets the text, hides every grid
 * cell, lets UpdateReward reactivate one cell per reward and stores the click action for
 * OnClickReward. It then picks the gauge or the button from completed, canReward and the value
 * measured against the step's goal.
 */
using UnityEngine;
using System;

public class MoneyAccumulationSlot : MonoBehaviour
{
	/// <summary>
	/// Set by each UpdateSlot call and invoked by OnClickReward, so a reused slot fires the action
	/// from its latest update.
	/// </summary>
	Core.Action onClick;

	public void UpdateSlot(QuavaRix.MoneyAccumulationEvent moneyAccumulationEvent, QuavaRix.MoneyAccumulationEventStep slot, UIScrollView scrollView, 
	                       Core.Action onClickSlot, int value, bool completed, bool canReward)
	{
		transform.Find("Child/Text").GetComponent<UILabel>().text = StringUtil.GetUIString("Event_PaidDia");

		// Cells left over from a previous update are hidden first; UpdateReward turns back on only
		// as many cells as this step has rewards.
		foreach(Transform child in transform.Find("Child/Grid"))
			child.gameObject.SetActive(false);

		UpdateReward(slot.Equipment, slot.Furniture, slot.Artifact, slot.Stuff, slot.Ticket, slot.Specialty, slot.Crystal, slot.Coin, slot.Heart);

		onClick = onClickSlot;

		// 아직 성공하지 못했음
		if(completed == false)
		{
			// 아직 보상 받을 준비가 덜됨
			if((canReward == false) || (value/(float)slot.GoalValue < 1.0f))
			{
				// The gauge is chosen when rewards can't be claimed yet or the ratio is under 1.
				// For example, value 30 with goal 50 gives 0.6 and the text "30 / 50". When
				// canReward is false the ratio may exceed 1, as in "60 / 50". With GoalValue 0 and
				// a value of 0 or more, the float division gives positive infinity or NaN, neither
				// of which is below 1, so the button is shown when canReward is true.
				transform.Find("Child/Gage").gameObject.SetActive(true);
				transform.Find("Child/Button").gameObject.SetActive(false);

				UIProgressBar comp = transform.Find("Child/Gage").GetComponent<UIProgressBar>();
				comp.value = (value/(float)slot.GoalValue);
				transform.Find("Child/Gage/Text").GetComponent<UILabel>().text = value+" / "+slot.GoalValue;

				// Only the icon that matches the event's accumulated money type is shown beside
				// the gauge; Exp is always hidden here.
				transform.Find("Child/Gage/Reward/Crystal").gameObject.SetActive(moneyAccumulationEvent.Money == QuavaRix.Blueprint.MoneyAccumulationEventMoney.Crystal);
				transform.Find("Child/Gage/Reward/Coin").gameObject.SetActive(moneyAccumulationEvent.Money == QuavaRix.Blueprint.MoneyAccumulationEventMoney.Coin);
				transform.Find("Child/Gage/Reward/Exp").gameObject.SetActive(false);
				transform.Find("Child/Gage/Reward/Heart").gameObject.SetActive(moneyAccumulationEvent.Money == QuavaRix.Blueprint.MoneyAccumulationEventMoney.Heart);
			}
			// 받을 준비가 됐음(버튼 활성화)
			else
			{
				transform.Find("Child/Gage").gameObject.SetActive(false);
				transform.Find("Child/Button").gameObject.SetActive(true);
				TButtonEnabler comp = transform.Find("Child/Button").GetComponent<TButtonEnabler>();
				// This is always true in this branch because completed is false here; only the
				// already-completed branch below disables the button.
				comp.enableButton = (completed == false);
				// Passing the list's scroll view lets a drag that starts on the button still
				// scroll the list.
				transform.Find("Child/Button").GetComponent<UIDragScrollView>().scrollView = scrollView;
			}
		}
		// 이미 성공했음
		else
		{
			transform.Find("Child/Gage").gameObject.SetActive(false);
			transform.Find("Child/Button").gameObject.SetActive(true);
			TButtonEnabler comp = transform.Find("Child/Button").GetComponent<TButtonEnabler>();
			// completed is true here, so the button is shown but disabled, which marks the step as
			// completed.
			comp.enableButton = (completed == false);
			transform.Find("Child/Button").GetComponent<UIDragScrollView>().scrollView = scrollView;
		}
	}

	public void UpdateSlot(QuavaRix.GoalItemEvent goalItemEvent, QuavaRix.GoalItemEventStep slot, UIScrollView scrollView, 
	                       Core.Action onClickSlot, int value, bool completed, bool canReward)
	{
		// The text key is built from the event's action name, and the step's goal value is passed
		// as the string argument.
		string text = StringUtil.GetUIString("Event_GoalItem_"+goalItemEvent.GoalItemEventAction.ToString(), slot.GoalValue.ToString());
		transform.Find("Child/Text").GetComponent<UILabel>().text = text;

		foreach(Transform child in transform.Find("Child/Grid"))
			child.gameObject.SetActive(false);

		// Goal-item steps pass null for speciality, so UpdateReward skips that group.
		UpdateReward(slot.Equipment, slot.Furniture, slot.Artifact, slot.Stuff, slot.Ticket, null, slot.Crystal, slot.Coin, slot.Heart);

		onClick = onClickSlot;

		// 아직 성공하지 못했음
		if(completed == false)
		{
			// 아직 보상 받을 준비가 덜됨
			if((canReward == false) || (value/(float)slot.GoalValue < 1.0f))
			{
				transform.Find("Child/Gage").gameObject.SetActive(true);
				transform.Find("Child/Button").gameObject.SetActive(false);
				
				UIProgressBar comp = transform.Find("Child/Gage").GetComponent<UIProgressBar>();
				comp.value = (value/(float)slot.GoalValue);
				transform.Find("Child/Gage/Text").GetComponent<UILabel>().text = value+" / "+slot.GoalValue;
				
				// Goal events show no currency icon beside the gauge, unlike the
				// money-accumulation overload.
				transform.Find("Child/Gage/Reward/Crystal").gameObject.SetActive(false);
				transform.Find("Child/Gage/Reward/Coin").gameObject.SetActive(false);
				transform.Find("Child/Gage/Reward/Exp").gameObject.SetActive(false);
				transform.Find("Child/Gage/Reward/Heart").gameObject.SetActive(false);
			}
			// 받을 준비가 됐음(버튼 활성화)
			else
			{
				transform.Find("Child/Gage").gameObject.SetActive(false);
				transform.Find("Child/Button").gameObject.SetActive(true);
				TButtonEnabler comp = transform.Find("Child/Button").GetComponent<TButtonEnabler>();
				comp.enableButton = (completed == false);
				transform.Find("Child/Button").GetComponent<UIDragScrollView>().scrollView = scrollView;
			}
		}
		// 이미 성공했음
		else
		{
			transform.Find("Child/Gage").gameObject.SetActive(false);
			transform.Find("Child/Button").gameObject.SetActive(true);
			TButtonEnabler comp = transform.Find("Child/Button").GetComponent<TButtonEnabler>();
			comp.enableButton = (completed == false);
			transform.Find("Child/Button").GetComponent<UIDragScrollView>().scrollView = scrollView;
		}
	}

	public void UpdateSlot(QuavaRix.GoalAchieveEvent goalItemEvent, QuavaRix.GoalAchieveEventStep slot, UIScrollView scrollView, 
	                       Core.Action onClickSlot, int value, bool completed, bool canReward)
	{
		// Uses the same key pattern as the goal-item overload, built from the achieve action's
		// name.
		string text = StringUtil.GetUIString("Event_GoalAchieve_"+goalItemEvent.GoalAchieveEventAction.ToString(), slot.GoalValue.ToString());
		transform.Find("Child/Text").GetComponent<UILabel>().text = text;
		
		foreach(Transform child in transform.Find("Child/Grid"))
			child.gameObject.SetActive(false);
		
		// Unlike the goal-item overload, speciality rewards are included here.
		UpdateReward(slot.Equipment, slot.Furniture, slot.Artifact, slot.Stuff, slot.Ticket, slot.Specialty, slot.Crystal, slot.Coin, slot.Heart);
		
		onClick = onClickSlot;
		
		// 아직 성공하지 못했음
		if(completed == false)
		{
			// 아직 보상 받을 준비가 덜됨
			if((canReward == false) || (value/(float)slot.GoalValue < 1.0f))
			{
				transform.Find("Child/Gage").gameObject.SetActive(true);
				transform.Find("Child/Button").gameObject.SetActive(false);
				
				UIProgressBar comp = transform.Find("Child/Gage").GetComponent<UIProgressBar>();
				comp.value = (value/(float)slot.GoalValue);
				transform.Find("Child/Gage/Text").GetComponent<UILabel>().text = value+" / "+slot.GoalValue;
				
				transform.Find("Child/Gage/Reward/Crystal").gameObject.SetActive(false);
				transform.Find("Child/Gage/Reward/Coin").gameObject.SetActive(false);
				transform.Find("Child/Gage/Reward/Exp").gameObject.SetActive(false);
				transform.Find("Child/Gage/Reward/Heart").gameObject.SetActive(false);
			}
			// 받을 준비가 됐음(버튼 활성화)
			else
			{
				transform.Find("Child/Gage").gameObject.SetActive(false);
				transform.Find("Child/Button").gameObject.SetActive(true);
				TButtonEnabler comp = transform.Find("Child/Button").GetComponent<TButtonEnabler>();
				comp.enableButton = (completed == false);
				transform.Find("Child/Button").GetComponent<UIDragScrollView>().scrollView = scrollView;
			}
		}
		// 이미 성공했음
		else
		{
			transform.Find("Child/Gage").gameObject.SetActive(false);
			transform.Find("Child/Button").gameObject.SetActive(true);
			TButtonEnabler comp = transform.Find("Child/Button").GetComponent<TButtonEnabler>();
			comp.enableButton = (completed == false);
			transform.Find("Child/Button").GetComponent<UIDragScrollView>().scrollView = scrollView;
		}
	}

	/// <summary>
	/// Fills grid cells named "1", "2" and so on in a fixed order: the equipment, furniture,
	/// artifact, stuff, ticket and speciality lists, then coin, crystal and heart when each is
	/// positive. For example, two equipment items, one ticket and 100 coin fill cells 1 and 2, then
	/// 3, then 4. The grid needs a child for every reward; past the last child, Find returns null
	/// and the following line throws.
	/// </summary>
	void UpdateReward(System.Collections.Generic.List<QuavaRix.RewardItem> equipment, System.Collections.Generic.List<QuavaRix.RewardItem> furniture,
	                  System.Collections.Generic.List<QuavaRix.RewardItem> artifact, System.Collections.Generic.List<QuavaRix.RewardItem> stuff,
	                  System.Collections.Generic.List<QuavaRix.RewardItem> ticket, System.Collections.Generic.List<QuavaRix.RewardItem> speciality,
	                  int crystal, int coin, int heart)
	{
		// Pre-incremented before each lookup, so numbering starts at 1 and each reward takes the
		// next cell.
		int childIndex = 0;

		if(equipment != null)
		{
			foreach(QuavaRix.RewardItem iter in equipment)
			{
				Transform item = transform.Find("Child/Grid/"+(++childIndex));
				item.gameObject.SetActive(true);
				item.Find("BG").GetComponent<TItemView>().SetItem(TItemType.Equipment, iter.ItemRef, (int)iter.Count);
			}
		}
		
		if(furniture != null)
		{
			foreach(QuavaRix.RewardItem iter in furniture)
			{
				Transform item = transform.Find("Child/Grid/"+(++childIndex));
				item.gameObject.SetActive(true);
				item.Find("BG").GetComponent<TItemView>().SetItem(TItemType.Furniture, iter.ItemRef, (int)iter.Count);
			}
		}

		if(artifact != null)
		{
			foreach(QuavaRix.RewardItem iter in artifact)
			{
				Transform item = transform.Find("Child/Grid/"+(++childIndex));
				item.gameObject.SetActive(true);
				item.Find("BG").GetComponent<TItemView>().SetItem(TItemType.Artifact, iter.ItemRef, (int)iter.Count);
			}
		}

		if(stuff != null)
		{
			foreach(QuavaRix.RewardItem iter in stuff)
			{
				Transform item = transform.Find("Child/Grid/"+(++childIndex));
				item.gameObject.SetActive(true);
				item.Find("BG").GetComponent<TItemView>().SetItem(TItemType.Stuff, iter.ItemRef, (int)iter.Count);
			}
		}

		if(ticket != null)
		{
			foreach(QuavaRix.RewardItem iter in ticket)
			{
				Transform item = transform.Find("Child/Grid/"+(++childIndex));
				item.gameObject.SetActive(true);
				item.Find("BG").GetComponent<TItemView>().SetItem(TItemType.Ticket, iter.ItemRef, (int)iter.Count);
			}
		}

		if(speciality != null)
		{
			foreach(QuavaRix.RewardItem iter in speciality)
			{
				Transform item = transform.Find("Child/Grid/"+(++childIndex));
				item.gameObject.SetActive(true);
				item.Find("BG").GetComponent<TItemView>().SetItem(TItemType.Specialty, iter.ItemRef, (int)iter.Count);
			}
		}

		// Currencies are shown after the item lists and in the order coin, crystal, heart, which
		// differs from the parameter order; an amount of zero or less adds no cell.
		if(coin > 0)
		{
			Transform item = transform.Find("Child/Grid/"+(++childIndex));
			item.gameObject.SetActive(true);
			// Currencies carry no item reference, so 0 is passed along with the amount as the
			// count.
			item.Find("BG").GetComponent<TItemView>().SetItem(TItemType.Coin, 0, coin);
		}

		if(crystal > 0)
		{
			Transform item = transform.Find("Child/Grid/"+(++childIndex));
			item.gameObject.SetActive(true);
			item.Find("BG").GetComponent<TItemView>().SetItem(TItemType.Crystal, 0, crystal);
		}
		
		if(heart > 0)
		{
			Transform item = transform.Find("Child/Grid/"+(++childIndex));
			item.gameObject.SetActive(true);
			item.Find("BG").GetComponent<TItemView>().SetItem(TItemType.Heart, 0, heart);
		}
	}

	/// <summary>
	/// Does nothing if no UpdateSlot call has stored an action.
	/// </summary>
	public void OnClickReward()
	{
		if(onClick != null)
			onClick();
	}
}
