/*
 * Popup for a letter advert. It shows the crystal reward and offers play, remove and close. Play
 * and remove both destroy the advert object before going back to the basic state.
 */
using UnityEngine;


public class LetterAdvertWidget : PopupBaseType1
{
	protected override void Start()
	{
		SetupViewTransform(transform.Find("Child"));
	}

	protected override void OnUpdateView()
	{
		viewTransform.Find("Reward/Crystal/Value").GetComponent<UILabel>().text = GameManager.Tools.ads.letterAdvertRef.Crystal.ToNumberString();
	}

	/// <summary>
	/// Finds the advert controller by a fixed ID and has its object disappear and destroy itself.
	/// </summary>
	private void RemoveLetter()
	{
		var advert = ManagerBase<LetterManager>.Instance.FindAdvertController(new InstanceID(IdentifierType.LetterAdvert, 77778L));
		advert.GetGameObject().GetComponent<LetterAdvertObject>().DisappearAndDestroy();
	}

	#region UI 이벤트 처리

	public void OnClickPlayAd()
	{
		// Each click handler ignores input until the popup is expanded.
		if (!IsExpanded())
			return;

		RemoveLetter();

        ManagerBase<UIManager>.Instance.ChangeToBasicState();

		// The ad is played from a deferred job after the UI returns to the basic state; if no ad
		// is ready, the player is alerted and the failure is reported with the advert's ID.
		JobHelper.Push(() => {
			if (GameManager.Tools.ads.IsReadyLetterAd())
			{
				GameManager.Tools.ads.PlayLetterAd();
			}
			else
			{
				ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "Alert_OutOfAdvert");
				NetworkHelper.SendAvdvertFailRewardCollect(GameManager.Tools.ads.letterAdvertRef.ID);
			}
		});

	}

	public void OnClickRemove()
	{
		if (!IsExpanded())
			return;

		RemoveLetter();

		NetworkHelper.SendAdvertAbandon(GameManager.Tools.ads.letterAdvertRef.ID);

		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	public void OnClickClose()
	{
		if (!IsExpanded())
			return;

		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	/// <summary>
	/// Back navigation behaves exactly like Close.
	/// </summary>
	private void OnNavigateBack()
	{
		OnClickClose();
	}

	#endregion
}
