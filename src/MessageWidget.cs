/*
 * Generic message popup whose content is filled in by a caller-supplied callback during
 * OnUpdateView and whose outcome is reported once per showing through a result callback. Yes and
 * No report their result, then either return the UI to its basic state or hide the popup. If the
 * popup finishes shrinking with nothing reported, Cancel is reported instead. SetCallback,
 * SetUIStateMode and ShowBackscreen only affect a showing if they are called before it expands.
 */
using System;
using UnityEngine;

public class MessageWidget : PopupBaseType1
{
	public enum Result
	{
		None,
		Yes,
		No,
		Cancel
	}
	
	public enum ButtonType
	{
		Okay,
		YesNo,
	}

	bool showBackscreen = false;
	bool uiStateMode = false;
	Core.Action<MessageWidget> updateViewCallack = null;
	Core.Action<Result> resultCallback = null;
	/// <summary>
	/// Reset at each expansion so a reused widget reports one result per showing; it stops a Yes or
	/// No from being followed by a Cancel when the popup shrinks.
	/// </summary>
	bool callbackFired = false;
	Result result;

	protected override void Start()
	{
		base.Start ();
		SetupViewTransform(transform.Find("DRT"));
	}

	public void SetUIStateMode()
	{
		uiStateMode = true;
	}

	public void ShowBackscreen()
	{
		showBackscreen = true;
	}

	public void SetCallback(Core.Action<MessageWidget> updateViewCallack, Core.Action<Result> resultCallback)
	{
		this.updateViewCallack = updateViewCallack;
		this.resultCallback = resultCallback;
	}

	protected override void OnUpdateView()
	{
		// The title is hidden on every update, so the update callback must call
		// SetTitleOnUpdateView to show it.
		viewTransform.Find("Title").gameObject.SetActive(false);

		if(updateViewCallack != null)
			updateViewCallack(this);
	}

	public void SetTitleOnUpdateView(string title)
	{
		Transform titleView = viewTransform.Find("Title");
		titleView.gameObject.SetActive(true);
		titleView.GetComponentInChildren<UILabel>().text = title;
	}

	public void SetButtonTypeOnUpdateView(ButtonType buttonType)
	{
		switch(buttonType)
		{
		case ButtonType.Okay:
			viewTransform.Find("B1").gameObject.SetActive(true);
			viewTransform.Find("B2").gameObject.SetActive(false);
			break;
		case ButtonType.YesNo:
			viewTransform.Find("B1").gameObject.SetActive(false);
			viewTransform.Find("B2").gameObject.SetActive(true);
			break;
		}
	}

	public void SetMessageViewOnUpdateView(string message)
	{
		viewTransform.Find("V1").gameObject.SetActive(true);
		viewTransform.Find("V1/Text").GetComponent<UILabel>().text = message;
	}

	protected override void OnBeginExpand()
	{
		callbackFired = false;
		if(showBackscreen)
			ManagerBase<WidgetManager>.Instance.ShowBackscreen(GetComponent<UIPanel>());
	}

	protected override void OnBeginShrink()
	{
		if(showBackscreen)
			ManagerBase<WidgetManager>.Instance.HideBackscreen();
	}

	protected override void OnEndShrink()
	{
		if(callbackFired == false)
		{
			// Reached when the popup closed without Yes or No, for example through back
			// navigation, so the caller still receives a result.
			result = Result.Cancel;
			callbackFired = true;
			if(resultCallback != null)
				resultCallback(result);
		}
	}

	public void OnClickYes()
	{
		if(IsExpanded() == false)
			return;

		if(callbackFired == false)
		{
			result = Result.Yes;
			callbackFired = true;
			if(resultCallback != null)
				resultCallback(result);
		}

		// In UI-state mode the popup is closed by switching the UI back to its basic state instead
		// of by hiding it directly.
		if(uiStateMode)
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		else
			Hide();
	}

	public void OnClickNo()
	{
		if(IsExpanded() == false)
			return;

		if(callbackFired == false)
		{
			result = Result.No;
			callbackFired = true;
			if(resultCallback != null)
				resultCallback(result);
		}

		if(uiStateMode)
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		else
			Hide();
	}

	void OnNavigateBack()
	{
		if(uiStateMode)
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		else
			Hide();
	}
}
