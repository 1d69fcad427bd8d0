/*
 * Drives the specialty hand tooltip, a copy of the letter tooltip built on hand count and hand
 * cooldown. Each view update writes a description that includes the full cooldown and the maximum
 * count. It then starts a coroutine that refreshes the timer and skip cost once per real-time
 * second while the player is outside their own town. OnClickSkipCoolTime sends one crystal skip
 * request at a time and redraws when it returns. This tooltip has no write button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class HudtipSpecialty : PopupBaseTooltip
{
	/// <summary>
	/// Set when a skip request is sent and cleared in its callback, so a second request cannot go
	/// out while one is pending.
	/// </summary>
	private bool isLockedCoolTime = false;

	protected override void Start()
	{
		base.Start();

		SetupViewTransform(transform.Find("Child"));
	}
	
	protected override void OnBeginExpand()
	{
		var panel = NGUITools.FindInParents<UIPanel>(gameObject);
		ManagerBase<WidgetManager>.Instance.ShowBackscreen(panel, GOAction.New(this.gameObject).OnLive(() => { Hide(); }), false, true);
	}

	protected override void OnBeginShrink()
	{
		ManagerBase<WidgetManager>.Instance.HideBackscreen();
	}

	protected override void OnUpdateView()
	{
		// The Desc2 template is filled with the full cooldown text and the maximum hand count as
		// two arguments.
		viewTransform.Find("Frame/Desc2").GetComponent<UILabel>().text =
			ManagerBase<DataManager>.Instance.Blackboard.GetStringFromExpr(
				StringUtil.GetUIString("HudSpecialty_Desc2"),
				StringUtil.GetFullTimeSpanString(BlueprintStorage.Const.HandCoolTime),
				BlueprintStorage.Const.MaxHandCount.ToString());	

		// Each view update, including the one after a skip, starts a new coroutine.
		StartCoroutine(this.UpdateLetterPaper());
	}

	int GetCrystalCost(DateTime endAt)
	{
		return DataHelper.CalcCrystalOnSkipSpecialtyHand(endAt);
	}

	IEnumerator UpdateLetterPaper()
	{
		var avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
		while (!ManagerBase<DataManager>.Instance.IsInMyTown())
		{
			bool maxCount = avatarData.MyHandInfo.HandCount >= BlueprintStorage.Const.MaxHandCount;
			Transform timeT = viewTransform.Find("Frame/Inner1/Button");
			Transform crystal = viewTransform.Find("Frame/Inner1/Crystal");

			string time;
			if (maxCount)
			{
				time = StringUtil.GetUIString("HudSpecialty_MaxCount");
				timeT.GetComponent<UISprite>().spriteName = "Main_ContentBg_InBallo5Off";
				timeT.localPosition = new Vector3(0, timeT.localPosition.y, timeT.localPosition.z);
				crystal.gameObject.SetActive(false);
			}
			else
			{
				// Time left is last update plus HandCoolTime minus server time, e.g. 09:00 + 60
				// min - 09:45 gives 15 minutes.
				TimeSpan timeSpan = avatarData.MyHandInfo.LastUpdateAt + BlueprintStorage.Const.HandCoolTime - ManagerBase<NetworkManager>.Instance.Now;
				time = StringUtil.GetShortTimeSpanString(timeSpan);
				timeT.GetComponent<UISprite>().spriteName = "Main_ContentBg_InBallo5";

				// The crystal skip cost is shown only at zero hands; the button moves 20 units
				// left to make room for it.
				if (avatarData.MyHandInfo.HandCount == 0)
				{
					timeT.localPosition = new Vector3(-20, timeT.localPosition.y, timeT.localPosition.z);
					crystal.gameObject.SetActive(true);
					crystal.Find("Value").GetComponent<UILabel>().text = GetCrystalCost(avatarData.MyHandInfo.LastUpdateAt + BlueprintStorage.Const.HandCoolTime).ToString();
				}
				else
				{
					timeT.localPosition = new Vector3(0, timeT.localPosition.y, timeT.localPosition.z);
					crystal.gameObject.SetActive(false);
				}
			}

			timeT.Find("Label").GetComponent<UILabel>().text = time;

			yield return new WaitForSecondsRealtime(1f);
		}
	}

	public void OnClickSkipCoolTime()
	{
		MyAvatarData avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
		// The cost uses the same end time as the display, so the price checked matches the one
		// shown.
		int crystal = GetCrystalCost(avatarData.MyHandInfo.LastUpdateAt + BlueprintStorage.Const.HandCoolTime);
		// The balance is checked before the lock; a short balance always opens the diamond shop.
		if (avatarData.Money.Crystal >= crystal)
		{
			if (isLockedCoolTime)
				return;
			
			isLockedCoolTime = true;

			NetworkHelper.SendAvatarSpecialtyMakerHandCoolTimeSkip(crystal,
				GOAction.New(this.gameObject).OnLive(() => {
					isLockedCoolTime = false;
					OnUpdateView();
				})
			);
		}
		else
			// 다이아가 부족해요.
			ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
	}
}
