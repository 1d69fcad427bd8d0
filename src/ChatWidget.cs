/*
 * Runs a sliding chat panel with a global channel tab (0) and a town tab (1), each shown in a
 * recycling list view that reads its rows from DataManager's chat buffers. On each
 * UpdateWidgetState tick, the buffers' lastUpdatedAt values are compared with stored baselines.
 * When one has moved, the list is repositioned, or a preview banner is shown if the player has
 * scrolled away from the scrollbar's zero end. While scrolled away, OnScroll locks that tab's data
 * in DataManager; TableReposition unlocks it and first merges the temp buffer into the current
 * tab. Sending on the global tab starts a cooldown that a coroutine counts down on a lock overlay,
 * and the same overlay enforces the chat level requirement.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

public class ChatWidget : PopupBaseSlideH
{
	public CUIListView globalChatListView;
	public CUIListView townChatListView;
	public Transform globalView;
	public Transform townView;

	public VisitorView visitorView;
	public GameObject channelPrefab;
	public GameObject visitorPrefab;
	public GameObject notiMsg;
	public GameObject tooltipChannel;
	public UIInput chatInput;
	public UIScrollBar townScrollBar;
	public UIScrollBar globalScrollBar;

	/// <summary>
	/// Slang word list loaded in Awake and applied by DataHelper.ApplyFilter to each outgoing
	/// message in OnSubmit.
	/// </summary>
	List<string> chatFilter = new List<string>();

	/// <summary>
	/// When true, the next OnUpdateView resets the town list, re-fetches town data and sets the
	/// town scrollbar to full size, then clears the flag.
	/// </summary>
	public bool clearDirty = false;
	/// <summary>
	/// While true, OnClickChannel does nothing, so the channel tooltip cannot open;
	/// RefreshChatChannel clears it.
	/// </summary>
	public bool channelLock = false;
	private TownChatData townChatData;
	private GlobalChatData globalChatData;
	private TempChatData tempChatData;
	/// <summary>
	/// Baselines compared with each buffer's lastUpdatedAt in UpdateWidgetState; a differing value
	/// means messages arrived since the last handled update.
	/// </summary>
	private DateTime lastTownChatUpdatedAt;
	private DateTime lastGlobalChatUpdatedAt;
	private DateTime lastTempChatUpdatedAt;
	/// <summary>
	/// Gate for UpdateWidgetState: ResetChat sets it and OnBeginShrink clears it, so buffers are
	/// polled only after a tab has been set up.
	/// </summary>
	bool initialized = false;
	/// <summary>
	/// Requests a one-time Reset of the current list, applied by UpdateWidgetState only on a tick
	/// with no new messages to handle.
	/// </summary>
	bool posInitDirty = false;
	/// <summary>
	/// Drag and momentum events of either scroll view set this, and stopping clears it; while true,
	/// incoming messages do not trigger TableReposition.
	/// </summary>
	bool isDragMoving = false;
	/// <summary>
	/// True while the current tab's scrollbar sits above 0.01 (see OnScroll); incoming messages
	/// then show the banner instead of repositioning, except the player's own.
	/// </summary>
	private bool needNotiMsg;
	/// <summary>
	/// Earliest time the global channel accepts another message; DateTime.MinValue means no
	/// cooldown, so LockCountDown unlocks on its first step.
	/// </summary>
	private DateTime canSendAt = DateTime.MinValue;

	GameObject townTabNewIcon;
	GameObject globalTabNewIcon;
	
	/// <summary>
	/// Tab indices 0 (global) and 1 (town) must match the child names under Child/Tabs and
	/// Child/TabViews, since OnClickTab parses the name and ActiveTab compares against it.
	/// </summary>
	int currentTab;
	const int globalChatTab = 0;
	const int townChatTab = 1;
	/// <summary>
	/// Height per row of the channel tooltip background; RefreshChatChannel multiplies it by the
	/// channel count plus one.
	/// </summary>
	const int channelBGH = 65;

	protected override void Awake()
	{
		chatFilter = ManagerBase<DataManager>.Instance.GetChatFilter();
	}

	protected override void Start() 
	{
		base.Start();

		SetupViewTransform(transform.Find("Child"));

		// The New badges sit under each tab's Off state, which ActiveTab shows only for tabs that
		// are not selected.
		globalTabNewIcon = viewTransform.Find("Tabs/0/Off/New").gameObject;
		townTabNewIcon = viewTransform.Find("Tabs/1/Off/New").gameObject;

		currentTab = 0;

		// Both lists share the drag, momentum and stop handlers, so isDragMoving reflects
		// whichever view was scrolled last.
		globalChatListView.OnUpdateItem = OnGlobalUpdateItem;
		globalChatListView.OnGetItemCount = OnGetGlobalItemCount;
		globalChatListView.m_scItemList.GetComponent<UIScrollView>().onStoppedMoving += MoveComplete;
		globalChatListView.m_scItemList.GetComponent<UIScrollView>().onMomentumMove += MoveStart;
		globalChatListView.m_scItemList.GetComponent<UIScrollView>().onDragStarted += DragStart;
		globalChatListView.Init();
			
		townChatListView.OnUpdateItem = OnTownUpdateItem;
		townChatListView.OnGetItemCount = OnGetTownItemCount;
		townChatListView.m_scItemList.GetComponent<UIScrollView>().onStoppedMoving += MoveComplete;
		townChatListView.m_scItemList.GetComponent<UIScrollView>().onMomentumMove += MoveStart;
		townChatListView.m_scItemList.GetComponent<UIScrollView>().onDragStarted += DragStart;
		townChatListView.Init();

		// Builds the channel tooltip slots, sets the channel label and queues a reposition.
		RefreshChatChannel();
	}


	public void DragStart()
	{
		isDragMoving = true;
	}
	public void MoveStart()
	{
		isDragMoving = true;
	}
	public void MoveComplete()
	{
		isDragMoving = false;
	}

	/// <summary>
	/// The row index goes straight to the buffer's Peek, so list order follows buffer order;
	/// nothing is drawn while the data reference is still null.
	/// </summary>
	public void OnGlobalUpdateItem(int index, GameObject go)
	{
		if( globalChatData != null )
			go.GetComponent<ChatSlot>().UpdateView(globalChatData.buffer.Peek( index ), globalChatListView.m_scItemList.GetComponent<UIScrollView>() );
	}

	/// <summary>
	/// Returns 0 until OnUpdateView has fetched the data, so the list starts empty on Init.
	/// </summary>
	public int OnGetGlobalItemCount()
	{
		if( globalChatData != null )
			return globalChatData.buffer.GetCount();

		return 0;
	}

	public void OnTownUpdateItem(int index, GameObject go)
	{
		if( townChatData != null )
			go.GetComponent<ChatSlot>().UpdateView(townChatData.buffer.Peek( index ), townChatListView.m_scItemList.GetComponent<UIScrollView>() );
	}
	
	public int OnGetTownItemCount()
	{
		if( townChatData != null )
			return townChatData.buffer.GetCount();

		return 0;
	}

    /// <summary>
    /// Starts the panel at slideFromX, with 0.3 second expand and shrink tweens.
    /// </summary>
    protected override void OnSetupViewTransform()
    {
		expandDuration = 0.3f;
		shrinkDuration = 0.3f;

		viewTransform.localPosition = new Vector3(slideFromX, 0, 0);
    }

    /// <summary>
    /// Re-fetches all three chat buffers on every view update, then re-applies the tab stored in
    /// UIManager; ActiveTab in turn calls ResetChat, which sets initialized.
    /// </summary>
    protected override void OnUpdateView()
    {
		chatInput.defaultText = StringUtil.GetUIString("Tutorial_ClickHere");

		townChatData = ManagerBase<DataManager>.Instance.GetTownChat();
		globalChatData = ManagerBase<DataManager>.Instance.GetGlobalChat();
		tempChatData = ManagerBase<DataManager>.Instance.GetTempChat();

		if( clearDirty )
		{
			townChatListView.Reset();
			townChatData = ManagerBase<DataManager>.Instance.GetTownChat();
			townScrollBar.barSize = 1f;
			clearDirty = false;
		}

		int newTabIndex = ManagerBase<UIManager>.Instance.GetTabIndex( UITabs.Chat );
		ActiveTab( newTabIndex );
	}

	/// <summary>
	/// Both branches show the town tab and then its visitor list; a shrunken panel is expanded
	/// first.
	/// </summary>
	public void OpenVisitorView()
	{
		if( currentState == WidgetState.Shrinked )
		{
			Expand();
			ActiveTab(1);
			OnClickVisitor();
		}
		else
		{
			ActiveTab(1);
			OnClickVisitor();
		}
	}

    override protected void OnBeginExpand()
    {
		ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").HideSocialMenu();
		ManagerBase<WidgetManager>.Instance.HideWidget("Emotion Widget");
		// The emotion button is hidden while the UI state is pond fishing.
		transform.Find("Child/Emotion").gameObject.SetActive(ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.PondFishing);

		// A reposition is queued only if the shown tab has at least one message; a null or empty
		// buffer leaves posInitDirty false.
		if( currentTab == 1 )
			posInitDirty = ( townChatData != null && townChatData.buffer != null && townChatData.buffer.GetCount() != 0 ) ? true : false;
		else if( currentTab == 0 )
			posInitDirty = ( globalChatData != null && globalChatData.buffer != null && globalChatData.buffer.GetCount() != 0 ) ? true : false;

		OnHideNotiMsg();
    }

    protected override void OnBeginShrink()
    {
		// Stops UpdateWidgetState from polling until a tab is activated again, and lifts both
		// DataManager chat locks while the panel is closed.
		initialized = false;

		ManagerBase<DataManager>.Instance.SetLockGloablChat(false);
		ManagerBase<DataManager>.Instance.SetLockTownChat(false);

		MainHUDWidget hudWidget = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
		if( hudWidget != null )
			hudWidget.GetRSideMenu().UpdateLastChatTime();
    }

    /// <summary>
    /// Handles at most one change per tick, in priority order: the current tab's buffer, then the
    /// temp buffer, otherwise the New badges and any queued reposition. Example: on the global tab
    /// with both global and temp changed, only AddChatGlobalMsg runs now, and the temp change is
    /// seen on a later tick.
    /// </summary>
    override protected void UpdateWidgetState()
	{
		base.UpdateWidgetState();

		if( initialized == false ) return;

		if( currentTab == 1 && townChatData.lastUpdatedAt != lastTownChatUpdatedAt )
		{
			AddChatTownMsg();
		} 
		else if( currentTab == 0 && globalChatData.lastUpdatedAt != lastGlobalChatUpdatedAt )
		{
			AddChatGlobalMsg();
		} 
		else if( tempChatData.lastUpdatedAt != lastTempChatUpdatedAt ) 
		{
			AddChatTempMsg();
		} 
		else 
		{
			// Badges use > so they appear only for newer data on a tab not being viewed;
			// UpdateTabNewIcon ignores calls aimed at the current tab.
			UpdateTabNewIcon( currentTab != 1 && townChatData.lastUpdatedAt > lastTownChatUpdatedAt, 1 );
			UpdateTabNewIcon( currentTab != 0 && globalChatData.lastUpdatedAt > lastGlobalChatUpdatedAt, 0 );

			if( posInitDirty )
			{
				TableReposition(true);
				posInitDirty = false;
			}
		}
	}

	/// <summary>
	/// Unlocks both buffers, merges pending temp messages into the current tab's data, then either
	/// Resets (resetPos true) or Refreshes the current list view.
	/// </summary>
	void TableReposition(bool resetPos)
	{
		ManagerBase<DataManager>.Instance.SetLockGloablChat(false);
		ManagerBase<DataManager>.Instance.SetLockTownChat(false);

		// Runs before Reset/Refresh so the list's item count already includes the merged messages.
		CopyFromTempData();


		if( currentTab == 0 )
		{
			if( resetPos )
				globalChatListView.Reset();
			else
				globalChatListView.Refresh();
		}
		else if( currentTab == 1 )
		{
			if( resetPos )
				townChatListView.Reset();
			else
				townChatListView.Refresh();
		}
	}

	/// <summary>
	/// Replays the temp buffer into the tab named by currentTab, walking from the last index down
	/// to 0; global messages are added without chatAddAt, while town messages keep it. Example:
	/// with 3 temp messages, indices 2, 1 and 0 are added in that order, then the temp buffer is
	/// cleared. An empty temp buffer returns before the clear.
	/// </summary>
	void CopyFromTempData()
	{
		int tempChatCount = tempChatData.buffer.GetCount();
		if( tempChatCount == 0 )
			return;

		for(int i = tempChatCount-1; i > -1; --i)
		{
			if( currentTab == 0 )
			{
				ChatMessage chatMessage = tempChatData.buffer.Peek(i);
				globalChatData.Add(chatMessage.senderID, chatMessage.nickname, chatMessage.message, chatMessage.level, chatMessage.chatType);
			}
			else if( currentTab == 1 )
			{
				ChatMessage chatMessage = tempChatData.buffer.Peek(i);
				townChatData.Add(chatMessage.senderID, chatMessage.nickname, chatMessage.message, chatMessage.level, chatMessage.chatType, chatMessage.chatAddAt);
			}
		}

		ManagerBase<DataManager>.Instance.ClearTempChat();
	}

	/// <summary>
	/// Takes a fresh timestamp baseline for the current tab, queues a reposition and marks the
	/// widget initialized so UpdateWidgetState starts polling.
	/// </summary>
	void ResetChat()
	{
		if( currentTab == 1 )
		{
			ResetTownChat();

			//대화시작 온오프
			UpdateDoChatButton();
		}
		else if( currentTab == 0 )
		{
			ResetGlobalChat();
		}

		initialized = true;
	}

	void ResetTownChat()
	{
		lastTownChatUpdatedAt = townChatData.lastUpdatedAt;
		posInitDirty = true;
	}

	void ResetGlobalChat()
	{
		lastGlobalChatUpdatedAt = globalChatData.lastUpdatedAt;
		posInitDirty = true;
	}

	/// <summary>
	/// Uses the entry at index 0 for the banner text and the own-message check, whether or not the
	/// buffer has reached GameConfig.TownChatMaxCount, then moves the baseline.
	/// </summary>
	void AddChatTownMsg()
	{
		int townChatCount = townChatData.buffer.GetCount();
		bool isMyMsg = false;
		string lastChatMsg = string.Empty;

		if( townChatCount >= GameConfig.TownChatMaxCount )
		{
			for (int i = GameConfig.TownChatMaxCount - 1; i > -1; --i)
			{
				ChatMessage chatMessage = townChatData.buffer.Peek(i);
				if (chatMessage != null && i == 0)
				{
					lastChatMsg = chatMessage.message;
					isMyMsg = (chatMessage.senderID == ManagerBase<DataManager>.Instance.GetMyAvatarID());
				}
			}
		} else {
			ChatMessage chatMessage = townChatData.buffer.Peek(0);
			if( chatMessage != null )
			{
				isMyMsg = (chatMessage.senderID == ManagerBase<DataManager>.Instance.GetMyAvatarID());
				lastChatMsg = chatMessage.message;
			}
		}

		lastTownChatUpdatedAt = townChatData.lastUpdatedAt;

		// The list is Reset only for the player's own message or when not scrolled away, and never
		// during a drag; otherwise the message waits until OnScroll or OnClickNotiMsg queues a
		// reposition.
		if( isMyMsg || !needNotiMsg ) 
		{
			if(!isDragMoving) 
				TableReposition(true);
		}
		
		if( needNotiMsg ) 
			OnShowNotiMsg(lastChatMsg);
	}

	/// <summary>
	/// Same flow as AddChatTownMsg, using the global buffer and GameConfig.GlobalChatMaxCount.
	/// </summary>
	void AddChatGlobalMsg()
	{
		int globalChatCount = globalChatData.buffer.GetCount();
		bool isMyMsg = false;
		string lastChatMsg = string.Empty;

		if( globalChatCount >= GameConfig.GlobalChatMaxCount )
		{
			for (int i = GameConfig.GlobalChatMaxCount - 1; i > -1; --i) 
			{
				ChatMessage chatMessage = globalChatData.buffer.Peek(i);
				if (chatMessage != null && i == 0) 
				{
					lastChatMsg = chatMessage.message;
					isMyMsg = (chatMessage.senderID == ManagerBase<DataManager>.Instance.GetMyAvatarID());
				}
			}
		} else {
			ChatMessage chatMessage = globalChatData.buffer.Peek(0);
			if(chatMessage != null )
			{
				isMyMsg = (chatMessage.senderID == ManagerBase<DataManager>.Instance.GetMyAvatarID());
				lastChatMsg = chatMessage.message;
			}
		}

		lastGlobalChatUpdatedAt = globalChatData.lastUpdatedAt;

		if( isMyMsg || !needNotiMsg )
		{
			if(!isDragMoving)
				TableReposition(true);
		}

		if(needNotiMsg)
			OnShowNotiMsg(lastChatMsg);
	}

	/// <summary>
	/// Temp messages only update the banner and may trigger TableReposition, which moves them into
	/// the current tab's buffer; here the banner is shown before the reposition.
	/// </summary>
	void AddChatTempMsg()
	{
		bool isMyMsg = false;
		string lastChatMsg = string.Empty;

		ChatMessage chatMessage = tempChatData.buffer.Peek(0);
		if(chatMessage != null)
		{	
			isMyMsg = (chatMessage.senderID == ManagerBase<DataManager>.Instance.GetMyAvatarID());
			lastChatMsg = chatMessage.message;
		}

		lastTempChatUpdatedAt = tempChatData.lastUpdatedAt;

		if( needNotiMsg )
			OnShowNotiMsg(lastChatMsg);

		if( isMyMsg || !needNotiMsg )
		{
			if(!isDragMoving)
				TableReposition(true);
		}
	}

	/// <summary>
	/// Empty input is ignored. Both tabs filter the text and clear the input; only the global tab
	/// then locks input for ChatChannelSendCoolTimeSec seconds counted from NetworkManager.Now.
	/// </summary>
	public void OnSubmit()
	{
		if (string.IsNullOrEmpty(chatInput.value))
			return;

		string slangFilterMessage = DataHelper.ApplyFilter( chatInput.value, chatFilter );

		if( currentTab == 1 )
		{
			NetworkHelper.SendChatGroupSend(slangFilterMessage);
			chatInput.value = string.Empty;
			// Both the UIInput value and the label it displays are cleared.
			chatInput.transform.GetComponent<UILabel>().text = string.Empty;
		}
		else if( currentTab == 0 )
		{
			NetworkHelper.SendChatChannelSend(slangFilterMessage);
			chatInput.value = string.Empty;
			chatInput.transform.GetComponent<UILabel>().text = string.Empty;

			// Example: with a cooldown of 5, canSendAt becomes Now plus 5 seconds and
			// LockCountDown shows the remaining time.
			ChannelLockView( true, ManagerBase<NetworkManager>.Instance.Now + new TimeSpan(0,0,BlueprintStorage.Instance.GetConstantInt(ConstantType.ChatChannelSendCoolTimeSec)) );
		}
	}

	/// <summary>
	/// Tab object names must parse as integers; a non-numeric name throws FormatException.
	/// </summary>
	public void OnClickTab(GameObject tab)
	{
		int tabIndex = int.Parse(tab.name);
		ActiveTab(tabIndex);
	}

	/// <summary>
	/// Switches the On/Off visuals and the matching TabViews child, then flushes temp data and
	/// resets the baseline before storing the new index.
	/// </summary>
	void ActiveTab(int tabIndex)
	{
		Transform tabs = transform.Find("Child/Tabs");
		Transform tabViews = transform.Find("Child/TabViews");

		foreach (Transform t in tabs)
		{
			if(t.name == tabIndex.ToString())
			{
				t.Find("On").gameObject.SetActive(true);
				t.Find("Off").gameObject.SetActive(false);
				tabViews.Find(t.name).gameObject.SetActive(true);
			}
			else
			{
				t.Find("On").gameObject.SetActive(false);
				t.Find("Off").gameObject.SetActive(true);
				tabViews.Find(t.name).gameObject.SetActive(false);
			}
		}

		// These two calls act on the tab being left, because currentTab is assigned only below.
		CopyFromTempData();
		ResetChat();

		OnHideNotiMsg();

		currentTab = tabIndex;

		// Saved in UIManager so OnUpdateView restores the same tab next time.
		ManagerBase<UIManager>.Instance.SetTabIndex( UITabs.Chat, currentTab );

		if( currentTab == 1 )
		{
			transform.Find("Child/Frame/Title").gameObject.SetActive(true);
			transform.Find("Child/Frame/Title").GetComponent<TLocalizedString>().stringID = "Title_Chatting";
			transform.Find("Child/Frame/Title").GetComponent<TLocalizedString>().UpdateString();
			transform.Find("Child/Frame/Channel").gameObject.SetActive(false);

			//방문하기 초기화
			townView.gameObject.SetActive(true);
			// GetVisitorView creates the visitor view on first use; selecting the town tab always
			// returns to the chat view rather than the visitor list.
			GetVisitorView().gameObject.SetActive(false);

			//대화시작 온오프
			UpdateDoChatButton();
		}
		else
		{
			transform.Find("Child/Frame/Title").gameObject.SetActive(false);
			transform.Find("Child/Frame/Channel").gameObject.SetActive(true);
		}

		transform.Find("Child/Buttons/Megaphone").gameObject.SetActive( (currentTab == 0 || currentTab == 1) );
		// Background and input are hidden only while the town tab shows the visitor list, that is,
		// while townView is inactive.
		transform.Find("Child/ChatBG").gameObject.SetActive( (currentTab == 1 && !townView.gameObject.activeSelf) == false );
		transform.Find("Child/ChatInput").gameObject.SetActive( (currentTab == 1 && !townView.gameObject.activeSelf) == false );
		// The lock overlay is always shown on the global tab and never on the town tab. With no
		// pending cooldown, a player at or above the chat level unlocks at once, because
		// StartCoroutine runs LockCountDown up to its first yield and finds the time already past.
		ChannelLockView( currentTab == 0, canSendAt );

	}

	/// <summary>
	/// Changes only the badge of a tab other than the current one.
	/// </summary>
	void UpdateTabNewIcon( bool show, int targetTab )
	{
		if( currentTab != 1 && targetTab == 1 )
			townTabNewIcon.SetActive(show);
		else if( currentTab != 0 && targetTab == 0 )
			globalTabNewIcon.SetActive(show);
	}

	/// <summary>
	/// Ignored unless the panel is expanded; restores the HUD side menu and closes the channel
	/// tooltip before shrinking.
	/// </summary>
	public void OnClickClose()
	{
		if (IsExpanded() == false)
			return;

		MainHUDWidget hudWidget = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
		if(hudWidget != null)
			hudWidget.GetRSideMenu().Show();
		
		OnHideChannelTooltip();
		Shrink();
	}

	/// <summary>
	/// Back only dismisses an open channel tooltip; the panel closes on a later back.
	/// </summary>
	public void OnNavigateBack()
	{
		if( tooltipChannel.activeSelf )
		{
			//채널 안바꿀꺼임.
			OnHideChannelTooltip();
			return;
		}

		OnClickClose();
	}

	public void OnClickEmotionBtn()
	{
		MainHUDWidget hudWidget = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
		
		if(hudWidget != null)
			hudWidget.OnClickEmotion();
	}

	public void OnClickChannel()
	{
		if( !channelLock )
		{			
			tooltipChannel.SetActive(true);
			RepositionChatSlots();
		}
	}
	
	void RepositionChatSlots()
	{
		Transform parent = tooltipChannel.transform.Find("Panel/Slots");
		parent.GetComponent<UIGrid>().Reposition();
	}

	public void OnHideChannelTooltip()
	{
		tooltipChannel.SetActive(false);
	}

	public void OnClickRegion()
	{
	}

	/// <summary>
	/// Rebuilds one slot per ChatChannel table record, labels the current channel and sizes the
	/// tooltip background.
	/// </summary>
	public void RefreshChatChannel()
	{
		channelLock = false;

		Transform parent = tooltipChannel.transform.Find("Panel/Slots");
		List<Transform> children = new List<Transform>();
		foreach (Transform t in parent)
		{
			children.Add(t);
		}
		
		// Children are gathered first because this loop detaches them from parent; each is
		// detached before Destroy, since Unity destroys objects only at frame end.
		for (int i = 0; i < children.Count; ++i) 
		{
			children[i].parent = null;
			Destroy(children[i].gameObject);
			children[i] = null;
		}

		int channelCount = 0;
		foreach (var chatChannel in BlueprintStorage.Instance.Tables.ChatChannel.Records)
		{
			GameObject chatChannelObj = NGUITools.AddChild(parent.gameObject, channelPrefab);
			// Two-digit names keep alphabetical order equal to creation order for up to 100 slots,
			// such as 00, 01, … 09, 10.
			chatChannelObj.name = channelCount.ToString("D2");
			chatChannelObj.GetComponent<ChatChannelSlot>().UpdateView(chatChannel.Value);

			channelCount++;
		}

		QuavaRix.Blueprint.ChatChannel currentChatChannel = BlueprintStorage.Instance.Tables.ChatChannel[ManagerBase<DataManager>.Instance.chatChannel];
		// Falls back to the text CH when the stored channel id has no record.
		transform.Find("Child/Frame/Channel").GetComponent<UILabel>().text = (currentChatChannel != null) ? currentChatChannel.L10N().ChannelName : "CH" ;

		posInitDirty = true;
		OnHideNotiMsg();

		Transform backgroundObj = tooltipChannel.transform.Find("BG");
		float channelCountFloat = channelCount;
		// Example: 4 channels give 65 * (4 + 1) = 325; CeilToInt leaves a whole count unchanged.
		int hValue = channelBGH * (Mathf.CeilToInt(channelCountFloat) + 1);
		
		backgroundObj.GetComponent<UISprite>().height = hValue;
	}

	/// <summary>
	/// Sets needNotiMsg and locks the current tab's buffer while its bar is visible and above 0.01.
	/// Returning to the zero end hides the banner and queues a reposition, but only when
	/// needNotiMsg was true.
	/// </summary>
	public void OnScroll()
	{
		if( currentTab == 0 && globalScrollBar.gameObject.activeInHierarchy && globalScrollBar.value > 0.01f && globalScrollBar.alpha > 0 ) //스크롤 올라가는건 -이니까. 일정이상 스크롤 올라가면 noti ui 보이도록. zero를 정확히 체크하지 못해서 탑점이 애매무이
		{
			needNotiMsg = true;
			ManagerBase<DataManager>.Instance.SetLockGloablChat(true);
		}
		else if( currentTab == 1 && townScrollBar.gameObject.activeInHierarchy && townScrollBar.value > 0.01f && townScrollBar.alpha > 0 )
		{
			needNotiMsg = true;
			ManagerBase<DataManager>.Instance.SetLockTownChat(true);
		}
		else
		{
			if(needNotiMsg)
			{
				needNotiMsg = false;
				OnHideNotiMsg();
				posInitDirty = true;
			}
			else
				needNotiMsg = false;
		}		
	}

	/// <summary>
	/// Setting the bar to 0 moves the view to the zero end, and the queued reposition then Resets
	/// the list on the next quiet tick.
	/// </summary>
	public void OnClickNotiMsg()
	{
		posInitDirty = true;

		if( currentTab == 0 )
		{
			globalScrollBar.value = 0;
		}
		else if( currentTab == 1 )
		{
			townScrollBar.value = 0;
		}

		OnHideNotiMsg();
	}

	public void OnHideNotiMsg()
	{
		notiMsg.SetActive(false);
	}

	void OnShowNotiMsg( string msg )
	{
		notiMsg.SetActive(true);
		notiMsg.transform.Find("Label").GetComponent<UILabel>().text = msg;
	}

	/// <summary>
	/// When active, the Lock overlay is shown and canSubmitAt is stored in canSendAt. At or above
	/// the Chat permit level a countdown runs, with StopAllCoroutines keeping only one; below it
	/// the label shows the required level. Turning the lock off clears the input.
	/// </summary>
	public void ChannelLockView( bool active, DateTime canSubmitAt )
	{
		Transform normalObj = transform.Find("Child/ChatInput/Normal");
		Transform lockObj = transform.Find("Child/ChatInput/Lock");

		normalObj.gameObject.SetActive(!active);
		lockObj.gameObject.SetActive(active);

		canSendAt = canSubmitAt;

		if( active )
		{
			int chatLockLv = BlueprintStorage.Instance.GetActionPermitLevel( PermitActionType.Chat );
			if( ManagerBase<DataManager>.Instance.GetMyAvatar().Level >= chatLockLv )
			{
				StopAllCoroutines();
				StartCoroutine( LockCountDown(lockObj.Find("Text")) );
			} else {
				lockObj.Find("Text").GetComponent<UILabel>().text = StringUtil.GetLevel(chatLockLv);
			}
		} else {
			chatInput.value = string.Empty;
			chatInput.transform.GetComponent<UILabel>().text = string.Empty;
		}
	}

	/// <summary>
	/// Updates the label every half second and unlocks once under 1 second remains. Example: with
	/// 2.4 seconds left, the time is shown at 2.4, 1.9 and 1.4, and the lock opens at 0.9.
	/// </summary>
	IEnumerator LockCountDown(Transform lockText)
	{
		UILabel label = lockText.GetComponent<UILabel>();
		
		while (true) {
			if( transform.Find("Child/ChatInput/Lock").gameObject.activeInHierarchy == false )
			{
				yield return null;
			} 

			TimeSpan spTime = canSendAt - ManagerBase<NetworkManager>.Instance.Now;
			if( spTime.TotalSeconds < 1 )
			{
				ChannelLockView(false, DateTime.MinValue);
				yield break;
			}  
			
			label.text = StringUtil.GetShortTimeSpanString(spTime, false);
			yield return new WaitForSeconds(0.5f);
		}
	}

	public void OnClickMegaphone()
	{
		ManagerBase<UIManager>.Instance.DeselectObject();

		ManagerBase<WidgetManager>.Instance.ShowWidget("Megaphone Widget");
	}

	/// <summary>
	/// Only players who meet the chat level get the time-limit alert; below it, tapping the lock
	/// does nothing here.
	/// </summary>
	public void OnClickChatLock()
	{
		int chatLockLv = BlueprintStorage.Instance.GetActionPermitLevel( PermitActionType.Chat );
		if( ManagerBase<DataManager>.Instance.GetMyAvatar().Level >= chatLockLv )
		{
			ManagerBase<WidgetManager>.Instance.Alert( AlertMessageType.Prohibition, "Alert_ChatLimitTime" );
		}
	}

	/// <summary>
	/// Creates the visitor view lazily and reparents it under Tabs/1/On; it starts active only if
	/// the town tab is current and the chat view is hidden.
	/// </summary>
	public VisitorView GetVisitorView()
	{
		if( visitorView == null )
		{
			GameObject visitorObj = NGUITools.AddChild(transform.Find("Child").gameObject, visitorPrefab);
			visitorObj.name = "VisitorView";
			visitorObj.transform.parent = viewTransform.Find("Tabs/1/On");

			visitorView = visitorObj.GetComponent<VisitorView>();
			visitorView.gameObject.SetActive( currentTab == 1 && townView.gameObject.activeSelf == false );
		}

		return visitorView;
	}

	/// <summary>
	/// Hides the chat input, background and town chat, shows the visitor list and clears the
	/// visitor New badge.
	/// </summary>
	public void OnClickVisitor()
	{
		transform.Find("Child/ChatInput").gameObject.SetActive(false);
		transform.Find("Child/ChatBG").gameObject.SetActive(false);
		townView.gameObject.SetActive(false);
		GetVisitorView().gameObject.SetActive(true);
		townView.Find("Buttons/Visitor/New").gameObject.SetActive(false);
	}

	/// <summary>
	/// ResetChat re-takes the town baseline and queues a list Reset for the returning chat view.
	/// </summary>
	public void OnClickReturnChat()
	{
		transform.Find("Child/ChatInput").gameObject.SetActive(true);
		transform.Find("Child/ChatBG").gameObject.SetActive(true);
		townView.gameObject.SetActive(true);
		visitorView.gameObject.SetActive(false);

		ResetChat();
	}

	public void OnClickDoChat()
	{
		NetworkHelper.SendChatGroupUpdate(ChatGroupState.On);
	}
	
	public void OnClickDoNotChat()
	{
		NetworkHelper.SendChatGroupUpdate(ChatGroupState.Off);
	}

	/// <summary>
	/// ChatGroupState.On shows the DoNotChat button and Off shows DoChat; neither appears outside
	/// the player's own town. The list panel size index is 1 in the own town and 0 elsewhere.
	/// </summary>
	public void UpdateDoChatButton()
	{
		bool chatPaused = ( ManagerBase<DataManager>.Instance.GetTown().ChatGroupState == ChatGroupState.On );
		townView.Find("DoNotChat").gameObject.SetActive( ManagerBase<DataManager>.Instance.IsInMyTown() && chatPaused );
		townView.Find("DoChat").gameObject.SetActive( ManagerBase<DataManager>.Instance.IsInMyTown() && !chatPaused );

		TPanelSizeSelector panelSelector = townChatListView.m_scItemList.GetComponent<TPanelSizeSelector>();
		if(panelSelector != null)
			panelSelector.UpdatePanel( ManagerBase<DataManager>.Instance.IsInMyTown() ? 1 : 0 );
	}

	/// <summary>
	/// Flags an existing visitor view to refresh without creating one. When isNew is false, it is
	/// derived from any online friend marked IsNew; the badge shows only while the visitor view is
	/// absent or hidden.
	/// </summary>
	public void UpdateTownVisitor( bool isNew = false )
	{
		if(visitorView != null)
			GetVisitorView().updateVisitorNow = true;

		if( isNew == false )
		{
			List<AvatarData> onlineFriendsArray = ManagerBase<AvatarManager>.Instance.GetOnlineFriends();
			if (onlineFriendsArray != null)
				isNew = onlineFriendsArray.Exists(a => a.IsNew == true);
		}

		townView.Find("Buttons/Visitor/New").gameObject.SetActive( isNew && (visitorView == null || !visitorView.gameObject.activeSelf) );
	}
}
