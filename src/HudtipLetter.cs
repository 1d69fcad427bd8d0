/*
 * Drives the letter paper tooltip. Each view update starts a coroutine that runs once per
 * real-time second while the player is outside their own town. Each pass shows either the
 * full-count text or the cooldown timer, shows the crystal skip cost when no sheets are left, and
 * turns the write button on or off. OnClickSkipCoolTime sends one crystal skip request at a time
 * and redraws when it returns. OnClickWrite closes the tooltip and picks an alert, the letter
 * writer or the guide widget.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class HudtipLetter : PopupBaseTooltip
{
	/// <summary>
	/// Set when a skip request is sent and cleared in its callback, so repeated clicks cannot send
	/// a second request in the meantime.
	/// </summary>
	private bool isLockedCoolTime = false;

	protected override void Start()
	{
		base.Start();

		// The coroutine resolves every Find path under the view transform that is set here.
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
		StartCoroutine(this.UpdateLetterPaper());
	}

	int GetCrystalCost(DateTime endAt)
	{
		return DataHelper.CalcCrystalOnSkipLetterWaiting(endAt);
	}

	IEnumerator UpdateLetterPaper()
	{
		var avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
		// The loop stops once the player is in their own town; avatarData is fetched once, but its
		// fields are read fresh on every pass.
		while (!ManagerBase<DataManager>.Instance.IsInMyTown())
		{
			bool maxCount = avatarData.LetterPaper.LetterPaperCount >= BlueprintStorage.Const.MaxLetterCount;
			Transform timeT = viewTransform.Find("Frame/Inner1/Button");
			Transform crystal = viewTransform.Find("Frame/Inner1/Crystal");

			string time;
			if (maxCount)
			{
				time = StringUtil.GetUIString("HudLetter_MaxCount");
				timeT.GetComponent<UISprite>().spriteName = "Main_ContentBg_InBallo5Off";
				timeT.localPosition = new Vector3(0, timeT.localPosition.y, timeT.localPosition.z);
				crystal.gameObject.SetActive(false);
			}
			else
			{
				// Time left is last update plus cooldown minus server time, e.g. last update
				// 10:00, cooldown 30 min, now 10:20 gives 10 minutes.
				TimeSpan timeSpan = avatarData.LetterPaper.LetterPaperLastUpdateAt + BlueprintStorage.Const.LetterCoolTime - ManagerBase<NetworkManager>.Instance.Now;
				time = StringUtil.GetShortTimeSpanString(timeSpan);
				timeT.GetComponent<UISprite>().spriteName = "Main_ContentBg_InBallo5";

				// The skip cost appears only when no sheets are left; the button moves 20 units
				// left to make room for it.
				if (avatarData.LetterPaper.LetterPaperCount == 0)
				{
					timeT.localPosition = new Vector3(-20, timeT.localPosition.y, timeT.localPosition.z);
					crystal.gameObject.SetActive(true);
					crystal.Find("Value").GetComponent<UILabel>().text = GetCrystalCost(avatarData.LetterPaper.LetterPaperLastUpdateAt + BlueprintStorage.Const.LetterCoolTime).ToString();
				}
				else
				{
					timeT.localPosition = new Vector3(0, timeT.localPosition.y, timeT.localPosition.z);
					crystal.gameObject.SetActive(false);
				}
			}
			
			timeT.Find("Label").GetComponent<UILabel>().text = time;

			var writeButton = viewTransform.Find("Frame/WriteButton");
			// Writing is enabled only while at least one sheet is left.
			writeButton.GetComponent<TButtonEnabler>().enableButton = avatarData.LetterPaper.LetterPaperCount > 0;

			yield return new WaitForSecondsRealtime(1f);
		}
	}

	public void OnClickSkipCoolTime()
	{
		MyAvatarData avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
		int crystal = GetCrystalCost(avatarData.LetterPaper.LetterPaperLastUpdateAt + BlueprintStorage.Const.LetterCoolTime);
		// The balance is checked before the lock, so a player without enough crystals is sent to
		// the shop even while a request is pending.
		if (avatarData.Money.Crystal >= crystal)
		{
			if (isLockedCoolTime)
				return;

			isLockedCoolTime = true;

			NetworkHelper.SendLetterPaperAddNow(crystal,
				GOAction.New(this.gameObject).OnLive(() => {
					isLockedCoolTime = false;
					OnUpdateView();
				})
			);
		}
		else
		{
			// 다이아가 부족해요.
			ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
		}
	}

	public void OnClickWrite()
	{
		// The tooltip is hidden before any check, so every outcome below leaves it closed.
		Hide();

		// 실외가 아님
		if (!ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_CannotDropLetterInBuilding");
			return;
		}

		// 편지를 놓을 수 있는지 알아본다.
		PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		Grid playerGrid = player.currentGrid;
		// The player's cell must exist, have the Droppable attribute and be unoccupied; if not,
		// the guide widget opens in Letter mode.
		if (playerGrid != null && playerGrid.TestGridAttribute(GridAttributes.Droppable) && !playerGrid.HasOccupant())
		{
			// 편지를 놓을 수 있다.
			// 편지를 너무 많이 가지고있다.
			if (ManagerBase<DataManager>.Instance.GetLetterCount() >= BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.LetterCountMax))
				ManagerBase<DialogManager>.Instance.SpeakMessage("MPC_TooManyLetters");
			else
			{
				// 쓸 수 있음..
				// 편지를 쓰게 한다.
				ManagerBase<UIManager>.Instance.ChangeToGUIView<LetterWidget>("Letter Widget", GUIViewOption.Default,
					(LetterWidget widget) =>
					{
						widget.SetWriteMode();
					}
				);
			}
		}
		else
		{
			// 편지를 놓을 수 없다.
			ManagerBase<UIManager>.Instance.ChangeToGUIView<LetterGuideWidget>("Letter Guide Widget", GUIViewOption.Default,
				(LetterGuideWidget widget) =>
				{
					widget.SetMode(UILetterType.Letter);
				}
			);
		}
	}
}
