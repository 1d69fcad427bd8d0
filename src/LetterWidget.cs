/*
 * Shows a single letter popup in one of two modes. Read mode fills in the sender, the text, the
 * send time and a per-second auto-delete countdown from a LetterDetail, and allows delete, profile
 * info and a town visit. Write mode shows the player's own profile, an editable message box with a
 * character counter and an OK button that drops the letter at the player's grid position. The
 * readMode flag set by SetReadMode or SetWriteMode decides what UpdateWriteButtonView, OnClickInfo
 * and OnClickVisit do, and both setters need childView, which Awake finds.
 */
using System;
using System.Collections;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;

public class LetterWidget : PopupBaseType1
{
	#region Member variables
	/// <summary>
	/// Root of the popup's UI, found by the name "Child" in Awake; every later Find in this class
	/// is relative to it.
	/// </summary>
	UnityEngine.Transform childView = null;
	bool readMode = false;
	/// <summary>
	/// Set on the first delete click, so later clicks return before sending another remove request.
	/// </summary>
	bool isLockDelete = false;
	/// <summary>
	/// Letter number passed to SetReadMode; used both to look up the letter's removal time and in
	/// the remove request.
	/// </summary>
	int letterNo = 0;
	LetterDetail letterDetail = null;
	#endregion

	#region Behaviours
	protected override void Awake()
	{
		base.Awake();

		childView = this.transform.Find("Child");
	}

	protected override void Start()
	{
		base.Start();

		SetupViewTransform(childView);
	}

	protected override void OnUpdateView()
	{

	}
	#endregion

	#region Public api
	public void SetReadMode(int letterNo, LetterDetail detail)
	{
		this.readMode = true;
		this.letterNo = letterNo;
		this.letterDetail = detail;

		childView.Find("From/Who").GetComponent<UILabel>().text = detail.Nickname;
		// In both modes the recipient shown is the resident from DataManager.
		childView.Find("To/Who").GetComponent<UILabel>().text = ManagerBase<DataManager>.Instance.GetResident().Nickname;

		UnityEngine.Transform time = childView.Find("Time");
		time.gameObject.SetActive(true);
		time.Find("WroteAt").GetComponent<UILabel>().text = StringUtil.GetPastTimeSpanString(ManagerBase<NetworkManager>.Instance.Now, this.letterDetail.SendAt);
		// The countdown coroutine runs on this widget and ends by itself once the removal time has
		// passed.
		StartCoroutine(UpdateAutoDeleteTime(time.Find("DeleteAt").GetComponent<UILabel>()));

		UnityEngine.Transform view = childView.Find("Message");
		// With the collider off, the message box gets no clicks in read mode; write mode turns it
		// back on.
		view.GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
		view.Find("Count").gameObject.SetActive(false);
		view.Find("Text").GetComponent<UILabel>().text = detail.Text;

		childView.Find("Delete").gameObject.SetActive(true);
		childView.Find("OK").gameObject.SetActive(false);

		// The Visit button is shown only when the avatar's level reaches the TownTrip permit
		// level; OnClickVisit checks this again before leaving.
		bool isLowerUseableTownTripLevel = ManagerBase<DataManager>.Instance.GetMyAvatar().Level < BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.TownTrip);
		childView.Find("Profile/Visit").gameObject.SetActive(!isLowerUseableTownTripLevel);

		// A blank texture is shown first, and the downloaded thumbnail replaces it only when the
		// download returns a texture; the callback is tied to childView's game object.
		childView.Find("Profile").GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");
		GameManager.Tools.DownloadProfileThumbnail(detail.SenderId, GOAction<UnityEngine.Texture2D>.New(childView.gameObject).OnLive((a) =>
			{
				if (a != null)
				{
					childView.Find("Profile").GetComponent<UITexture>().mainTexture = a;
				}
			}));
	}

	/// <summary>
	/// Counts down against the server clock to the letter's RemoveAt and truncates the remaining
	/// time to whole seconds, so 90.7 s is shown as 90. When the time reaches zero or less, the
	/// loop ends and the label is cleared.
	/// </summary>
	IEnumerator UpdateAutoDeleteTime(UILabel label)
	{
		LetterData data = ManagerBase<DataManager>.Instance.GetLetter(letterNo);

		while (true)
		{
			TimeSpan ts = data.RemoveAt - ManagerBase<NetworkManager>.Instance.Now;
			int totalSec = (int)ts.TotalSeconds;
			if (totalSec <= 0)
			{
				break;
			}
			label.text = StringUtil.GetUIString("Letter_AutoDeleteAfter", StringUtil.GetShortTimeSpanString(TimeSpan.FromSeconds(totalSec)));
			// The realtime wait keeps the countdown ticking when the time scale changes.
			yield return new UnityEngine.WaitForSecondsRealtime(1f);
		}

		label.text = string.Empty;
	}

	public void SetWriteMode()
	{
		this.readMode = false;

		childView.Find("From/Who").GetComponent<UILabel>().text = ManagerBase<DataManager>.Instance.GetMyAvatar().Nickname;
		childView.Find("To/Who").GetComponent<UILabel>().text = ManagerBase<DataManager>.Instance.GetResident().Nickname;

		childView.Find("Time").gameObject.SetActive(false);

		UnityEngine.Transform view = childView.Find("Message");
		view.GetComponent<UnityEngine.BoxCollider2D>().enabled = true;

		UnityEngine.Transform message = view.Find("Count");
		message.gameObject.SetActive(true);

		UIInput input = view.GetComponent<UIInput>();
		// This limit, from the LetterTextLengthMax constant, is also the denominator shown by
		// UpdateMessageCount.
		input.characterLimit = BlueprintStorage.Instance.GetConstantInt(ConstantType.LetterTextLengthMax);
		input.selectAllTextOnFocus = false;

		childView.Find("Delete").gameObject.SetActive(false);

		childView.Find("Profile/Visit").gameObject.SetActive(false);

		childView.Find("Profile").GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");
		GameManager.Tools.DownloadProfileThumbnail(ManagerBase<DataManager>.Instance.GetMyAvatarID(), GOAction<UnityEngine.Texture2D>.New(childView.gameObject).OnLive((a) =>
			{
				if (a != null)
				{
					childView.Find("Profile").GetComponent<UITexture>().mainTexture = a;
				}
			}));

		// The counter and the OK button are refreshed now, so the view is correct before the first
		// edit.
		UpdateMessageCount();
		UpdateWriteButtonView();
	}

	/// <summary>
	/// Does nothing in read mode; in write mode it shows the OK button and its text with the
	/// double-click behaviour switched off.
	/// </summary>
	public void UpdateWriteButtonView()
	{
		if (readMode)
		{
			return;
		}

		UnityEngine.Transform target = childView.Find("OK");
		target.gameObject.SetActive(true);
		target.Find("Text").gameObject.SetActive(true);
		target.GetComponent<TDoubleClickButton>().enabled = false;
	}

	void UpdateMessageCount()
	{
		UnityEngine.Transform view = childView.Find("Message");
		UIInput input = view.GetComponent<UIInput>();

		// Shows the typed length over the limit; 12 characters with a limit of 100 reads 12/100.
		view.Find("Count").GetComponent<UILabel>().text = string.Format("{0}/{1}", input.value.Length, input.characterLimit);
	}

	public void OnSubmitMessge()
	{
	}

	public void OnChangeMessage()
	{
		UpdateMessageCount();
	}

	public void OnClickClose()
	{
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	void OnNavigateBack()
	{
		OnClickClose();
	}

	public void OnClickOkay()
	{
		// If the player's current cell cannot take a letter, the letter guide opens instead and
		// nothing is sent.
		if (!IsEnableDrop())
		{
			ManagerBase<UIManager>.Instance.ChangeToGUIView<LetterGuideWidget>("Letter Guide Widget",
				GUIViewOption.Default, (a) =>
				{
					a.SetMode(UILetterType.Letter);
				});

			return;
		}

		MyAvatarData myAvatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
		myAvatarData.UpdateLetterPaper();

		UnityEngine.Transform view = childView.Find("Message");
		UIInput input = view.GetComponent<UIInput>();

		// An empty message only focuses the input. Otherwise the text is run through the chat
		// filter, sent with the player's grid position, and the popup closes.
		if (string.IsNullOrEmpty(input.value))
		{
			input.isSelected = true;
		}
		else
		{
			string text = input.value.ApplyFilter(ManagerBase<DataManager>.Instance.GetChatFilter());
			GrPos pos = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().CurrentGridPos.ToProtocolPos();
			NetworkHelper.SendLetterAdd(text, pos);
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
	}

	/// <summary>
	/// True only when the player stands on a cell that is both Droppable and walkable; a null
	/// current grid gives false.
	/// </summary>
	public bool IsEnableDrop()
	{
		PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		Grid grid = player.currentGrid;

		if (grid != null)
		{
			if (grid.TestGridAttribute(GridAttributes.Droppable) == true && grid.IsWalkable())
			{
				return true;
			}
		}
		return false;
	}

	public void OnClickDelete()
	{
		if (isLockDelete)//중복 요청 방지
		{
			return;
		}

		isLockDelete = true;

		// The popup closes only in the success callback passed to SendLetterRemove.
		NetworkHelper.SendLetterRemove(letterNo,
			() =>
			{
				ManagerBase<UIManager>.Instance.ChangeToBasicState();
			});
	}

	public void OnClickInfo()
	{
		if (readMode == true)
		{
			ManagerBase<WidgetManager>.Instance.ShowAvatarInfo(letterDetail.SenderId, false, true);
		}
		else
		{
			ManagerBase<WidgetManager>.Instance.ShowAvatarInfo(ManagerBase<DataManager>.Instance.GetMyAvatarID(), false, true);
		}
	}

	public void OnClickVisit()
	{
		if (!readMode)
		{
			return;
		}

		// A visit needs read mode, an expanded popup and the TownTrip permit level; it then leaves
		// for the sender's town and hides the popup.
		if (!IsExpanded())
		{
			return;
		}

		bool isLowerUseableTownTripLevel = ManagerBase<DataManager>.Instance.GetMyAvatar().Level < BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.TownTrip);

		if (isLowerUseableTownTripLevel)
		{
			return;
		}

		SceneHelper.LeaveTown(letterDetail.TownId);
		Hide();
	}
	#endregion
}
