/*
 * Drives a popup whose screens for account password, avatar reset and account loading are all
 * chosen by the state field. OnUpdateView redraws the title, texts, input and login buttons for
 * the current state, and OnClickSubmit either advances the state and redraws or closes.
 * OnClickClose hides the popup; in ResetConfirm only, it also rolls back the avatar change widget
 * and returns the UI to its basic state. The back action takes the same close path.
 */
using UnityEngine;

public class AccountWidget : PopupBaseType1
{
	public enum AccountWidgetState
	{
		CreateDesc,
		Create,
		InputDesc,
		Input,
		Reset,
		ResetConfirm,
		Connect,
		ConnectInput
	}

	public UILabel title;

	public UILabel uiDesc;

	public UIInput uiInput;

	public UILabel uiInputDesc;

	/// <summary>
	/// Every redraw and button handler branches on this, and OnClickSubmit changes it and redraws
	/// straight away.
	/// </summary>
	public AccountWidget.AccountWidgetState state;

	public Transform btnGoogle;

	public Transform btnApple;

	public Transform connectT;

	protected override void Start()
	{
		base.Start();
		this.SetupViewTransform(base.transform.Find("Child"));
	}

	protected override void OnBeginExpand()
	{
		// The backscreen is shown as expansion begins and hidden as shrinking begins, so the two
		// calls stay paired.
		ManagerBase<WidgetManager>.Instance.ShowBackscreen(base.GetComponent<UIPanel>(), null, true, false);
	}

	protected override void OnBeginShrink()
	{
		ManagerBase<WidgetManager>.Instance.HideBackscreen();
	}

	protected override void OnEndExpand()
	{
		this.uiInput.defaultText = StringUtil.GetUIString("Password_Input");
	}

	protected override void OnUpdateView()
	{
		// Both login buttons start hidden on every redraw. Only Connect turns the Google one back
		// on, and the Apple one stays off in every state.
		this.btnGoogle.gameObject.SetActive(false);
		this.btnApple.gameObject.SetActive(false);
		switch (this.state)
		{
		case AccountWidget.AccountWidgetState.CreateDesc:
			this.title.text = StringUtil.GetUIString("Password_Title");
			this.uiDesc.gameObject.SetActive(true);
			this.uiDesc.text = StringUtil.GetUIString("AvatarReset_Desc1");
			this.uiInputDesc.gameObject.SetActive(false);
			this.connectT.gameObject.SetActive(false);
			break;
		case AccountWidget.AccountWidgetState.Create:
			this.title.text = StringUtil.GetUIString("Password_Title");
			this.uiDesc.gameObject.SetActive(false);
			this.uiInputDesc.gameObject.SetActive(true);
			this.uiInputDesc.text = StringUtil.GetUIString("AvatarReset_Desc2");
			// Create fills the input with fixed text, while Input clears it so entry starts from
			// empty.
			this.uiInput.value = "created code";
			this.connectT.gameObject.SetActive(false);
			break;
		case AccountWidget.AccountWidgetState.InputDesc:
			this.title.text = StringUtil.GetUIString("Password_Title");
			this.uiDesc.gameObject.SetActive(true);
			this.uiDesc.text = StringUtil.GetUIString("Password_Desc3");
			this.uiInputDesc.gameObject.SetActive(false);
			this.connectT.gameObject.SetActive(false);
			break;
		case AccountWidget.AccountWidgetState.Input:
			this.title.text = StringUtil.GetUIString("Password_Title");
			this.uiDesc.gameObject.SetActive(false);
			this.uiInputDesc.gameObject.SetActive(true);
			this.uiInputDesc.text = StringUtil.GetUIString("Password_Desc4");
			this.uiInput.value = string.Empty;
			this.connectT.gameObject.SetActive(false);
			break;
		case AccountWidget.AccountWidgetState.Reset:
			this.title.text = StringUtil.GetUIString("AvatarReset_Title");
			this.uiDesc.gameObject.SetActive(true);
			this.uiDesc.text = StringUtil.GetUIString("AvatarReset_Desc");
			this.uiInputDesc.gameObject.SetActive(false);
			this.connectT.gameObject.SetActive(false);
			break;
		case AccountWidget.AccountWidgetState.ResetConfirm:
			this.title.text = StringUtil.GetUIString("AvatarReset_Title");
			this.uiDesc.gameObject.SetActive(true);
			this.uiDesc.text = StringUtil.GetUIString("AvatarReset_Confirm");
			this.uiInputDesc.gameObject.SetActive(false);
			this.connectT.gameObject.SetActive(false);
			break;
		case AccountWidget.AccountWidgetState.Connect:
			this.title.text = StringUtil.GetUIString("LoadAccount_Title");
			this.uiDesc.gameObject.SetActive(false);
			this.uiInputDesc.gameObject.SetActive(false);
			this.connectT.gameObject.SetActive(true);
			this.btnGoogle.gameObject.SetActive(true);
			this.btnApple.gameObject.SetActive(false);
			this.connectT.Find("Desc").GetComponent<UILabel>().text = StringUtil.GetUIString("LoadAccount_Desc");
			// Connect hides the Child/Buttons group and ConnectInput shows it again. No other
			// state changes it, so it stays as the last of those two left it.
			base.transform.Find("Child/Buttons").gameObject.SetActive(false);
			break;
		case AccountWidget.AccountWidgetState.ConnectInput:
			this.title.text = StringUtil.GetUIString("LoadAccount_Title");
			this.uiDesc.gameObject.SetActive(false);
			this.uiInputDesc.gameObject.SetActive(true);
			this.uiInputDesc.text = StringUtil.GetUIString("LoadAccount_Confirm");
			this.connectT.gameObject.SetActive(false);
			base.transform.Find("Child/Buttons").gameObject.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// CreateDesc and InputDesc step to Create and Input with a redraw, and those second steps
	/// close. ConnectInput has no case, so submit does nothing there.
	/// </summary>
	public void OnClickSubmit()
	{
		switch (this.state)
		{
		case AccountWidget.AccountWidgetState.CreateDesc:
			this.state = AccountWidget.AccountWidgetState.Create;
			this.OnUpdateView();
			break;
		case AccountWidget.AccountWidgetState.Create:
			this.OnClickClose();
			break;
		case AccountWidget.AccountWidgetState.InputDesc:
			this.state = AccountWidget.AccountWidgetState.Input;
			this.OnUpdateView();
			break;
		case AccountWidget.AccountWidgetState.Input:
			// A null or empty entry keeps the popup open with no feedback.
			if (string.IsNullOrEmpty(this.uiInput.value))
			{
				return;
			}
			this.OnClickClose();
			break;
		case AccountWidget.AccountWidgetState.Reset:
			this.OnClickClose();
			ManagerBase<UIManager>.Instance.ChangeState(new UIStateChangeAvatar());
			break;
		case AccountWidget.AccountWidgetState.ResetConfirm:
		{
			// When the avatar change widget exists, the outfit is sent and this popup stays open.
			// Without it, close runs the ResetConfirm path, which also switches to the basic UI
			// state.
			AvatarChangeWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<AvatarChangeWidget>("Avatar Change Widget");
			if (widget != null)
			{
				widget.SendOutfit();
			}
			else
			{
				this.OnClickClose();
			}
			break;
		}
		case AccountWidget.AccountWidgetState.Connect:
			this.OnClickClose();
			break;
		}
	}

	public void OnClickGoogle()
	{
		// An already logged-in basic external account is checked; otherwise a login is started.
		// The popup stays open either way.
		if (CylarixHubMain.IsLoginBasicExternalAccount())
		{
			CylarixHubMain.Instance.CheckExternalBaseAccount();
		}
		else
		{
			CylarixHubMain.Instance.LoginBasicExternalAccount();
		}
	}

	public void OnClickFacebook()
	{
		// This handler hides the popup before the Facebook check or login. A logged-in user's ID
		// is passed on as a string.
		this.Hide();
		if (FacebookHelper.IsLoggedIn())
		{
			CylarixHubMain.Instance.CheckExternalFacebookAccount(FacebookHelper.GetUserId().ToString());
		}
		else
		{
			FacebookHelper.FBLogin();
		}
	}

	public void OnClickGameCenter()
	{
		// Takes the same basic external account path as OnClickGoogle.
		if (CylarixHubMain.IsLoginBasicExternalAccount())
		{
			CylarixHubMain.Instance.CheckExternalBaseAccount();
		}
		else
		{
			CylarixHubMain.Instance.LoginBasicExternalAccount();
		}
	}

	public void OnClickClose()
	{
		AccountWidget.AccountWidgetState accountWidgetState = this.state;
		// Only ResetConfirm needs cleanup: the avatar change widget's original parts are restored,
		// the popup hides, then the UI returns to its basic state.
		if (accountWidgetState != AccountWidget.AccountWidgetState.ResetConfirm)
		{
			this.Hide();
		}
		else
		{
			AvatarChangeWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<AvatarChangeWidget>("Avatar Change Widget");
			if (widget != null)
			{
				widget.ResetOrgPart();
			}
			this.Hide();
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
	}

	private void OnNavigateBack()
	{
		this.OnClickClose();
	}
}
