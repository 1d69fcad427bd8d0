/*
 * A popup with two tabs. Tab 0 lists recommended friends and offers a search by ID; tab 1 offers
 * invites through a shared store link or Facebook. Lists arrive from outside through
 * SetRecommendFriends and SetSearchedFriends, and UpdateRecommendFriends then rebuilds the grid. A
 * search result takes precedence over the recommendations until a refresh or a failed search
 * clears it. The wait panel runs while a request is pending and stops when the grid is rebuilt or
 * the invite tab is chosen.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Collections;
using QuavaRix;
using Core;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class FriendRecommendWidget : PopupBaseType1
{
	public GameObject recommendSlot;
	public UIGrid uiGrid;
	public GameObject refreshButton;
	public GameObject searchView;
	public GameObject searchButton;
	public GameObject inviteView;
	public UIInput searchInput;

	/// <summary>
	/// Null means the grid shows recommendations; otherwise it holds the single search result.
	/// </summary>
	private List<FriendRecommendation> searchedList = null;
	private const int MinNickName = 2;
	/// <summary>
	/// UpdateRecommendFriends and UpdateFBStatus check this tab index, so a response arriving for
	/// the other tab draws nothing.
	/// </summary>
	private int currentTab = 0;
	private List<FriendRecommendation> recommandList = new List<FriendRecommendation>();

	#region MonoBehaviour
	
	protected override void Start()
	{	
		base.Start();

		SetupViewTransform(transform.Find("Child"));

		// Setup recommanded friends
		ActivateTab(0);
	}
	
	protected override void OnUpdateView()
	{
		Transform friendCountText = transform.Find("Child/FriendText");
		friendCountText.gameObject.SetActive(false);
		refreshButton.GetComponent<TButtonEnabler>().enableButton = true;
	}
	
	protected override void OnBeginShrink()
	{
		StopAllCoroutines();
	}

	#endregion

	/// <summary>
	/// Only stores the reference; the grid changes only when UpdateRecommendFriends is called.
	/// </summary>
	public void SetRecommendFriends(List<FriendRecommendation> recommandList)
	{
		this.recommandList = recommandList;
	}
	
	public void UpdateRecommendFriends()
	{
		if (currentTab != 0)
			return;

		viewTransform.Find("WaitPanel").GetComponent<TWaitPanel>().Stop();

		UpdateFriendsCount();

		// Children are collected first so destroying them does not disturb the loop over the
		// grid's transform. They are also unparented so Reposition does not lay them out, since
		// Destroy takes effect only at the end of the frame.
		List<Transform> trashList = new List<Transform>();

		foreach (Transform t in uiGrid.transform)
		{
			trashList.Add(t);
		}

		for (int i = 0; i < trashList.Count; i++)
		{
			trashList[i].parent = null;
			Destroy(trashList[i].gameObject);
			trashList[i] = null;
		}

		
		if (searchedList != null) {

			for (short i = 0 ; i < searchedList.Count ; i++)
			{
				// The player's own avatar is skipped in search results. Slots are named by list
				// index, so a skipped entry leaves a gap in the names.
				if (searchedList[i].AvatarId == DataManager.Instance.GetMyAvatarID())
					continue;
					
				GameObject slot = NGUITools.AddChild(uiGrid.gameObject, recommendSlot);
				slot.name = i.ToString();
				
				slot.GetComponent<FriendRecommendSlot>().UpdateView(searchedList[i], new EventDelegate(this, "OnAddFriend"), FindExistFriend(searchedList[i].AvatarId));
			}
		}
		else if (recommandList != null) {

			for (short i = 0 ; i < recommandList.Count ; i++)
			{
				GameObject slot = NGUITools.AddChild(uiGrid.gameObject, recommendSlot);
				slot.name = i.ToString();
				
				slot.GetComponent<FriendRecommendSlot>().UpdateView(recommandList[i], new EventDelegate(this, "OnAddFriend"), FindExistFriend(recommandList[i].AvatarId));
			}
		}
		
		// Resets the scroll panel to the top before the grid is laid out again.
		uiGrid.transform.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
		uiGrid.transform.parent.localPosition = Vector3.zero;
		
		uiGrid.Reposition();
	}
	
	public void SetSearchedFriends(FriendRecommendation searched)
	{
		if (searched == null)
		{
			// A failed search alerts and falls back to recommendations at the next rebuild;
			// neither branch redraws the grid.
			WidgetManager.Instance.Alert(AlertMessageType.Prohibition, "Alert_FriendSearchFail");
			searchedList = null;
		}
		else
		{
			searchedList = new List<FriendRecommendation>(){searched};
		}
	}

	/// <summary>
	/// Scans every friend page and item, so the cost grows with the friend count; pages without an
	/// item list are skipped.
	/// </summary>
	private bool FindExistFriend(long friendId)
	{
		FriendListData friendList =  DataManager.Instance.GetFriend();
		foreach (KeyValuePair<short, FriendPaper> pair in friendList.FriendList)
		{
			if (pair.Value.ItemList != null)
			{
				foreach (FriendPaperItem item in pair.Value.ItemList)
				{
					if (item.AvatarId == friendId)
						return true;
				}
			}
		}

		return false;
	}
	
	public void OnCloseRecommend()
	{
		UIManager.Instance.ChangeState(new UIStateGUIView("Friend Widget", GUIViewOption.Default | GUIViewOption.NoDim | GUIViewOption.CloseOnTouchBG, null));
	}
	
	private void OnNavigateBack()
	{
		OnCloseRecommend();
	}

	#region OnClick
	public void OnRefreshRecommend()
	{
		// Refreshing drops any search result and disables the button for 5 seconds. OnBeginShrink
		// stops that coroutine, and OnUpdateView enables the button again.
		searchedList = null;
		NetworkHelper.SendFriendRecommendationList();
		refreshButton.GetComponent<TButtonEnabler>().enableButton = false;
		StartCoroutine(EnableRefreshButton());
	}

	IEnumerator EnableRefreshButton()
	{
		yield return new WaitForSeconds(5.0f);
		refreshButton.GetComponent<TButtonEnabler>().enableButton = true;
	}
	
	public void OnChangeInput()
	{
		if (string.IsNullOrEmpty(searchInput.value))
		{
			searchButton.GetComponent<TButtonEnabler>().enableButton = false;
			return;
		}
		
		// Input shorter than MinNickName keeps search disabled, so "A" is rejected and "AB" is
		// accepted.
		if (searchInput.value.Length < MinNickName)
		{
			searchButton.GetComponent<TButtonEnabler>().enableButton = false;
			return;
		}
		
		searchButton.GetComponent<TButtonEnabler>().enableButton = true;
	}
	
	public void OnClickSearchButton()
	{
		viewTransform.Find("WaitPanel").GetComponent<TWaitPanel>().Play();

		// Trimming and upper-casing mean surrounding spaces and letter case do not change the
		// converted ID.
		string avatarIdString = searchInput.value.Trim().ToUpper();
		long avatarId = DataHelper.ChageBase32ToLong(avatarIdString);
		if (Regex.IsMatch(avatarId.ToString(), @"[0-9]"))
		{
			NetworkHelper.SendFriendSearch(avatarId);
		}
		else
		{
			viewTransform.Find("WaitPanel").GetComponent<TWaitPanel>().Stop();
			WidgetManager.Instance.Alert(AlertMessageType.Prohibition, "Friend_Alert_InvalidID");
		}

		searchInput.defaultText = StringUtil.GetUIString("Friend_InputID");
	}
	
	private void UpdateFriendsCount()
	{
		short count = DataManager.Instance.GetMyAvatar().GameFriendCount;
		int max = BlueprintStorage.Instance.GetConstantInt(ConstantType.GameFriendCountMax);
		Transform friendCountText = transform.Find("Child/FriendText");
		friendCountText.gameObject.SetActive(true);
		friendCountText.GetComponent<UILabel>().text = count.ToString() + " / " + max.ToString();
	}

	public void OnAddFriend(GameObject slot)
	{
		// Adding is blocked only when the count equals the configured maximum. The confirmation
		// text is built before the request, and it shows when the request finishes, whatever the
		// outcome.
		short count = DataManager.Instance.GetMyAvatar().GameFriendCount;
		int max = BlueprintStorage.Instance.GetConstantInt(ConstantType.GameFriendCountMax);
		if (count == max)
		{
			WidgetManager.Instance.Alert(AlertMessageType.Prohibition, "Alert_FriendCountMax");
			return;
		}
		
		TWaitSprite wait = slot.transform.Find("Add").GetComponent<TWaitSprite>();
		wait.Play();

		FriendRecommendSlot component = slot.GetComponent<FriendRecommendSlot>();
		string alert = StringUtil.GetUIString("Alert_Friend_Added", component.friendName, null, null, null);
		NetworkHelper.SendFriendAdd(component.avatarId, wait, GOAction.New(gameObject).OnAlways(delegate() {
			WidgetManager.Instance.AlertWithString(AlertMessageType.Info, alert);
		}));
	}

	public void OnClickRecommendTab()
	{
		ActivateTab(0);
	}

	public void OnClickSerachTab()
	{
		ActivateTab(1);
	}

	/// <summary>
	/// Tab 0 shows the refresh button, search view and grid, and tab 1 shows the invite view. The
	/// scroll panel is reset on every switch.
	/// </summary>
	private void ActivateTab(int tabIndex)
	{
		refreshButton.SetActive(tabIndex == 0);
		searchView.SetActive(tabIndex == 0);
		uiGrid.gameObject.SetActive(tabIndex == 0);

		inviteView.SetActive(tabIndex == 1);

		currentTab = tabIndex;

		// Reset uiGrid
		uiGrid.transform.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
		uiGrid.transform.parent.localPosition = Vector3.zero;

		if (tabIndex == 0)
		{
			// Switch tab bg image
			viewTransform.Find("Tabs/0/Off").gameObject.SetActive(false);
			viewTransform.Find("Tabs/0/On").gameObject.SetActive(true);
			viewTransform.Find("Tabs/1/Off").gameObject.SetActive(true);
			viewTransform.Find("Tabs/1/On").gameObject.SetActive(false);

			// Enable search input
			searchInput.enabled = true;
			searchInput.defaultText = StringUtil.GetUIString("Friend_InputID");
			// Recomputes the search button state for whatever text the input already holds.
			OnChangeInput();

			// Recommendations are requested only when none are cached; otherwise the cached list
			// is drawn at once.
			if (recommandList == null || recommandList.Count == 0)
			{
				viewTransform.Find("WaitPanel").GetComponent<TWaitPanel>().Play();
				NetworkHelper.SendFriendRecommendationList();
			}
			else
			{
				UpdateRecommendFriends();
			}
		}
		else
		{
			// Switch tab bg image
			viewTransform.Find("Tabs/0/Off").gameObject.SetActive(true);
			viewTransform.Find("Tabs/0/On").gameObject.SetActive(false);
			viewTransform.Find("Tabs/1/Off").gameObject.SetActive(false);
			viewTransform.Find("Tabs/1/On").gameObject.SetActive(true);

			viewTransform.Find("WaitPanel").GetComponent<TWaitPanel>().Stop();

			// Update facebook state
			UpdateFBStatus();
		}
	}

	/// <summary>
	/// If the store link is not available yet, it is requested and WaitForUrl polls every frame
	/// until a URL appears or the coroutine is stopped.
	/// </summary>
	public void OnClickShare()
	{
		string url = CylarixHubMain.Instance.GetStoreLinkUrl();
		if (url == null)
		{
			CylarixHubMain.Instance.RequestStoreLinkUrl();
			StartCoroutine(WaitForUrl());
		}
		else
		{
			ShareMessage(url);
		}
	}

	private void ShareMessage(string url)
	{
		string message = StringUtil.GetUIString("FriendInvite_Message", url, null, null, null);
		TNativeCalls.ShareMessage(message);
		EventLogManager.Instance.OnFriendInvite();
	}

	private IEnumerator WaitForUrl()
	{
		while (true)
		{
			string url = CylarixHubMain.Instance.GetStoreLinkUrl();
			if (url != null)
			{
				ShareMessage(url);
				yield break;
			}
			
			yield return null;
		}
		
	}
	#endregion

	#region Facebook
	public void UpdateFBStatus()
	{
		if (currentTab != 1)
			return;

		Transform trans = inviteView.transform.Find("FBLogin");
		// Looks up the reward row one past the avatar's recorded reference; every use below treats
		// a null row as no reward.
		FacebookFriendReward rw = BlueprintStorage.Instance.Tables.FacebookFriendReward[DataManager.Instance.GetMyAvatar().FacebookFriendRewardRef + 1];

		Transform table = trans.transform.Find("Table");
		
		Transform icon = table.Find("Icon");
		Transform count = table.Find("Icon/Count");

		// The first positive reward among coin, crystal, heart and ticket sets the icon: a row
		// with Coin 0 and Crystal 5 shows the crystal icon and 5.
		if (rw != null && rw.Coin > 0)
		{
			icon.gameObject.SetActive(true);
			icon.GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Coin");
			count.GetComponent<UILabel>().text = rw.Coin.ToNumberString();
		}
		else if (rw != null && rw.Crystal > 0)
		{
			icon.gameObject.SetActive(true);
			icon.GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Crystal");
			count.GetComponent<UILabel>().text = rw.Crystal.ToNumberString();
		}
		else if (rw != null && rw.Heart > 0)
		{
			icon.gameObject.SetActive(true);
			icon.GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Heart");
			count.GetComponent<UILabel>().text = rw.Heart.ToNumberString();
		}
		else if (rw != null && rw.Ticket != null && rw.Ticket.Count > 0)
		{
			icon.gameObject.SetActive(true);
			icon.GetComponent<UITexture>().mainTexture = ResourceHelper.GetTicketIconTextureById(rw.Ticket.ItemRef);
			count.GetComponent<UILabel>().text = rw.Ticket.Count.ToNumberString();
		}
		else
		{
			icon.gameObject.SetActive(false);
		}

		string desc = string.Empty;
		string fbBtnText = string.Empty;
		string buttonSprite = null;
		
		// The button has three states: connect when logged out, collect when the next reward's
		// FriendQty is 0, otherwise invite. OnClickFBInvite checks the same conditions, so each
		// label matches its action.
		if (!FacebookHelper.IsLoggedIn())
		{
			fbBtnText = StringUtil.GetUIString("Friend_Facebook_Connect");
			desc = rw == null ? StringUtil.GetUIString("Friend_Facebook_ConnectLabel") : rw.L10N().Title;
			buttonSprite = "BtBgH68Blue";
		}
		else if (rw != null && rw.FriendQty == 0)
		{
			fbBtnText = StringUtil.GetUIString("Friend_Facebook_ConnectReward");
			desc = rw.L10N().Title;
			buttonSprite = "BtBgH69Green";
		}
		else
		{
			fbBtnText = StringUtil.GetUIString("Friend_Facebook_Invite");
			desc = rw == null ? StringUtil.GetUIString("Friend_Facebook_InviteLabel") : rw.L10N().Title;
			buttonSprite = "BtBgH68Blue";
		}

		table.Find("ButtonView/Label").GetComponent<UILabel>().text = desc;
		table.Find("ButtonView/Connect/Label").GetComponent<UILabel>().text = fbBtnText;
		table.Find("ButtonView/Connect/BG").GetComponent<UISprite>().spriteName = buttonSprite;
	}
	
	public void OnClickFBInvite()
	{
		// Uses the same reward row as UpdateFBStatus; collecting sends that row's index to the
		// server.
		FacebookFriendReward rw = BlueprintStorage.Instance.Tables.FacebookFriendReward[DataManager.Instance.GetMyAvatar().FacebookFriendRewardRef + 1];

		if (!FacebookHelper.IsLoggedIn())
		{
			FacebookHelper.FBLogin();
		}
		else if (rw != null && rw.FriendQty == 0)
		{
			// Reward
			NetworkHelper.SendFacebookFriendRewardCollect(DataManager.Instance.GetMyAvatar().FacebookFriendRewardRef + 1);
		}
		else
		{
			string url = CylarixHubMain.Instance.GetStoreLinkUrl();
			if (url == null)
			{
				CylarixHubMain.Instance.RequestStoreLinkUrl();
				StartCoroutine(FBWaitForUrl());
			}
			else
			{
				FacebookHelper.FriendInvite(url);
			}
		}
	}

	/// <summary>
	/// Like WaitForUrl, but hands the URL to the Facebook invite instead of the native share.
	/// </summary>
	private IEnumerator FBWaitForUrl()
	{
		while (true)
		{
			string url = CylarixHubMain.Instance.GetStoreLinkUrl();
			if (url != null)
			{
				FacebookHelper.FriendInvite(url);
				yield break;
			}
			
			yield return null;
		}
	}

	#endregion
}
