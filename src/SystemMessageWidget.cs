/*
 * Shows one system message in a popup, holds its confirm button behind a wait timer and can close
 * itself after a delay. OnUpdateView resets the repeat count and the start time. OnUpdateState
 * then compares Time.time with that start time to stop the wait sprite and to hide the popup. A
 * caller can check CanAcceptMessage and call SetRedundantMessage to count a repeat in the open
 * popup instead of opening another.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public class SystemMessageWidget: PopupBaseType1
{
	public enum MessageType
	{
		Info,
		Warning,
		Maintenence,
		Error
	}

	// message type - info,warning etc
	public MessageType messageType;

	// text of the message
	public string text;

	// duration to activate button in seconds(for preventing illegal command)
	public float activateButtonInSec = 0f;

	// duration to automatically close the messagewidget.(in seconds)
	public float autoCloseInSec = 0;

	private int messageCount;

	private float startTime;

	protected override void Start() {
		base.Start();
		SetupViewTransform(transform.FindChild("Child"));
	}

	public bool CanAcceptMessage(string message)
	{
		// True only while the popup is expanded or expanding and its text matches exactly, so a
		// hidden popup never absorbs a repeat.
		return (
			(currentState == WidgetState.Expanded ||
				currentState == WidgetState.ExpandProgress)
			&& text == message
			);
	}

	public void SetRedundantMessage()
	{
		messageCount++;
		UpdateMessageCount();
	}

	protected override void OnUpdateView()
	{
		messageCount = 1;
		startTime = Time.time;
		viewTransform.Find("Message").GetComponent<UILabel>().text = text;

		if (activateButtonInSec > 0) {
			viewTransform.Find("Yes").GetComponent<TWaitSprite>().Play();
		} else {
			viewTransform.Find("Yes").GetComponent<TButtonEnabler>().enableButton = true;
		}

		UpdateMessageCount();
	}

	private void UpdateMessageCount()
	{
		var count = viewTransform.Find("Count");
		// A count of 1 hides the badge; after two repeats the count is 3 and the badge reads "#3".
		if (messageCount == 1) {
			count.gameObject.SetActive(false);
		}
		else {
			count.gameObject.SetActive(true);
			count.GetComponent<UILabel>().text = "#" + messageCount.ToString();
		}
	}

	private void OnNavigateBack() {
		OnButtonClick();
	}

	public void OnButtonClick() {
		if (!IsExpanded()) {
			return;
		}
		Hide();
	}

	public void OnClickQAButton() {
		if (!IsExpanded()) {
			return;
		}
		FunplusAdapter.OpenConversation();
		Hide();
	}

	protected override void OnUpdateState() {
		base.OnUpdateState();

		// Zeroing the duration makes this run once: with 2 seconds and a start at 10.0, it fires
		// on the first state update at or after 12.0.
		if (activateButtonInSec > 0 && startTime + activateButtonInSec <= Time.time) {
			viewTransform.Find("Yes").GetComponent<TWaitSprite>().Stop();
			activateButtonInSec = 0;
		}

		if (autoCloseInSec > 0 && startTime + autoCloseInSec <= Time.time) {
			Hide();
			autoCloseInSec = 0;	
		}
	}
}
