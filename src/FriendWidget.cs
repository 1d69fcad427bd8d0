/*
 * Slide-up social popup that shows one of six lists in a single reusable horizontal grid: friends,
 * followers, helpers, supply and hand help needers, and Facebook friends. FetchDataToGrids is the
 * core path. For the current tab and page it reads DataManager's paged cache: it fills cells when
 * the page is fresh, shows the wait panel while syncing, and sends a network request when the page
 * has expired. UpdateSyncedData takes a page number back from outside, stops the wait panel once
 * the active list has stopped syncing, and fetches again. currentTabIndex and currentPage are
 * shared by all of this. Changing tab or refreshing the view restarts at page 1, and OnDragSlot
 * appends the next page when scrolling reaches the end. The Facebook tab also places an invite and
 * reward panel after the last cell.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Core;

using UnityEngine;

using QuavaRix;
using QuavaRix.Blueprint;

using Thrift;
using Vector3 = UnityEngine.Vector3;
public class FriendWidget : PopupBaseSlideV
{
    /// <summary>
    /// Set when a visit starts, so back navigation no longer closes the popup while the town change
    /// is under way.
    /// </summary>
    bool IsLeaveTown;

    public GameObject friendView;
    public GameObject facebookView;

    /// <summary>
    /// Ranges 0 to 5 and must match the numeric names of the tab objects; it is saved under
    /// UITabs.Social when the popup shrinks.
    /// </summary>
    int currentTabIndex;

    UIReuseGrid uiGrid;

    /// <summary>
    /// Page most recently loaded into the grid; pages start at 1, and OnDragSlot asks for the one
    /// after this.
    /// </summary>
    short currentPage;

    const int TabFacebook = 5;

    protected override void Awake()
    {
        UIPanel panel = friendView.GetComponent<UIPanel>();
        // The panel is stretched to the screen width before base.Awake runs.
        panel.SetRect(0, 0, ManagerBase<WidgetManager>.Instance.GetWidth(), panel.height);

        base.Awake();
    }

    protected override void OnSetupViewTransform()
    {
        expandCurve = (Resources.Load("AnimCurves/MenuExpandSlideV", typeof(TAnimationCurve)) as TAnimationCurve).curve;
        shrinkCurve = (Resources.Load("AnimCurves/MenuShrinkSlideV", typeof(TAnimationCurve)) as TAnimationCurve).curve;

        expandDuration = 0.6f;
        shrinkDuration = 0.3f;

        heightRange = 440f;
        // Starting offset is heightRange times (curve(0) - 1): a curve starting at 0 puts the view
        // 440 below its rest position, and a curve starting at 1 leaves it in place.
        viewTransform.localPosition = new Vector3(0, heightRange * (expandCurve.Evaluate(0) - 1), 0);

        uiGrid = GOHelper.FindChild(friendView, "Slots", false).GetComponent<UIReuseGrid>();
    }

    protected override void Start()
    {
        base.Start();

        SetupViewTransform(transform.Find("Child"));

        currentTabIndex = ManagerBase<UIManager>.Instance.GetTabIndex(UITabs.Social);

        // The saved Facebook tab is restored only in the player's own town or when logged in;
        // otherwise tab 0 is used, matching SetTabView, which hides tab 5 in that case.
        if (!ManagerBase<DataManager>.Instance.IsInMyTown() && !FacebookHelper.IsLoggedIn() && currentTabIndex == TabFacebook)
        {
            currentTabIndex = 0;
        }
    }

    protected override void OnUpdateView()
    {
        // Every view update rebuilds the current tab from page 1.
        FetchDataToGrids(1);
    }



    public void OnClickClose()
    {
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    void OnNavigateBack()
    {
        if (IsLeaveTown)
            return;

        OnClickClose();
    }

    public void ChangeTab(GameObject tab)
    {
        // Tab objects must be named with their integer index; int.Parse throws on any other name.
        int tabNo = int.Parse(tab.name);
        currentTabIndex = tabNo;

        FetchDataToGrids(1);

        // The Facebook friend list is requested on tab switch only when logged in and in the
        // player's own town.
        if (FacebookHelper.IsLoggedIn() && currentTabIndex == TabFacebook && ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            FacebookHelper.FBGameFriendList();
        }
    }

    protected override void OnBeginExpand()
    {
        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-HudMenu-SlideUp", 0.3f, false);
    }

    protected override void OnBeginShrink()
    {
        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-HudMenu-SlideDown", 0.5f, false);
    }

    protected override void OnEndShrink()
    {
        // Saves the tab so the next Start reopens it.
        ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Social, currentTabIndex);
    }

    public void UpdateNoSyncedData()
    {
        viewTransform.Find("WaitPanel").GetComponent<TWaitPanel>().Stop();
    }

    public void UpdateSyncedData(short pageNo)
    {
        var isSynced = false;

        // Only the active tab's list is checked; FetchDataToGrids below sets the wait panel again
        // from that list's own syncing state.
        switch (currentTabIndex)
        {
            case 0:
                isSynced = (!ManagerBase<DataManager>.Instance.GetFriend().IsServerSyncing);
                break;
            case 1:
                isSynced = (!ManagerBase<DataManager>.Instance.GetFollower().IsServerSyncing);
                break;
            case 2:
                isSynced = (!ManagerBase<DataManager>.Instance.GetHelper().IsServerSyncing);
                break;
            case 3:
                isSynced = (!ManagerBase<DataManager>.Instance.GetSupplyHelpNeeder().IsServerSyncing);
                break;
            case 4:
                isSynced = (!ManagerBase<DataManager>.Instance.GetHandHelpNeeder().IsServerSyncing);
                break;
            case 5:
                isSynced = (!ManagerBase<DataManager>.Instance.GetFBFriend().IsServerSyncing);
                break;
        }

        if (isSynced)
        {
            viewTransform.Find("WaitPanel").GetComponent<TWaitPanel>().Stop();
        }
        FetchDataToGrids(pageNo);
    }

    void FetchDataToGrids(short pageNo)
    {
        // Page 1 is a full rebuild that resets scrolling and clears the cells; later pages append,
        // so Index keeps counting across pages.
        currentPage = pageNo;

        if (pageNo == 1)
        {
            uiGrid.ResetPosition();
            uiGrid.ClearItem();
        }

        var needServerSync = false;
        var isServerSyncing = false;

        facebookView.SetActive(currentTabIndex == TabFacebook);

        // Hidden on the Facebook tab; the other tabs set it again after counting their cells.
        viewTransform.Find("Empty").gameObject.SetActive(currentTabIndex != TabFacebook);

        if (currentTabIndex == 0)
        {
            // The NPC-town placeholder (AvatarId and TownId -1) goes first on tab 0, even while
            // friends are still syncing, so the item count never drops to zero here and Empty
            // stays hidden.
            uiGrid.AddItem(new FriendCellData(uiGrid.Items.Count, new FriendPaperItem { AvatarId = -1, TownId = -1, LevelPoint = 60 }, false)
            {
                OnClickVisit = new EventDelegate(this, "OnClickVisit"),
                OnClickInfo = new EventDelegate(this, "OnClickInfo"),
            });

            FriendListData friend = ManagerBase<DataManager>.Instance.GetFriend();
            // Each tab follows the same three-way rule: while syncing, only wait; with a fresh
            // cached page, fill from it (a null ItemList adds nothing); with an expired page,
            // request it.
            if (friend.IsServerSyncing)
            {
                isServerSyncing = true;
            }
            else if (!friend.IsCacheExpired(pageNo))
            {
                if (friend.FriendList[pageNo].ItemList != null)
                {
                    foreach (FriendPaperItem item in friend.FriendList[pageNo].ItemList)
                    {
                        // The dormant flag is currentTabIndex == 0. It is true only in this branch
                        // and false in the identical calls of the other tabs.
                        uiGrid.AddItem(new FriendCellData(uiGrid.Items.Count, item, currentTabIndex == 0)
                        {
                            OnClickVisit = new EventDelegate(this, "OnClickVisit"),
                            OnClickInfo = new EventDelegate(this, "OnClickInfo"),
                        });
                    }
                }
            }
            else
            {
                needServerSync = true;
            }

            viewTransform.Find("Empty").GetComponent<UILabel>().text = StringUtil.GetUIString("FriendView_Empty");
            viewTransform.Find("Empty").gameObject.SetActive(uiGrid.Items.Count == 0);
            viewTransform.Find("FriendText/Add").gameObject.SetActive(ManagerBase<DataManager>.Instance.IsInMyTown());
            // The Add button appears only in the player's own town, and the background width
            // switches between 316 and 178 with it.
            viewTransform.Find("FriendText/BG").GetComponent<UIWidget>().width = ManagerBase<DataManager>.Instance.IsInMyTown() ? 316 : 178;
        }
        else if (currentTabIndex == 1)
        {
            FollowerListData follower = ManagerBase<DataManager>.Instance.GetFollower();
            if (follower.IsServerSyncing)
            {
                isServerSyncing = true;
            }
            else if (!follower.IsCacheExpired(pageNo))
            {
                if (follower.FollowerList[pageNo].ItemList != null)
                {
                    foreach (FriendPaperItem item in follower.FollowerList[pageNo].ItemList)
                    {
                        uiGrid.AddItem(new FriendCellData(uiGrid.Items.Count, item, currentTabIndex == 0)
                        {
                            OnClickVisit = new EventDelegate(this, "OnClickVisit"),
                            OnClickInfo = new EventDelegate(this, "OnClickInfo"),
                        });
                    }
                }
            }
            else
            {
                needServerSync = true;
            }

            viewTransform.Find("Empty").GetComponent<UILabel>().text = StringUtil.GetUIString("FriendView_Empty1");
            viewTransform.Find("Empty").gameObject.SetActive(uiGrid.Items.Count == 0);
        }
        else if (currentTabIndex == 2)
        {
            HelperListData helper = ManagerBase<DataManager>.Instance.GetHelper();
            if (helper.IsServerSyncing)
            {
                isServerSyncing = true;
            }
            else if (!helper.IsCacheExpired(pageNo))
            {
                if (helper.HelperList[pageNo].ItemList != null)
                {
                    foreach (FriendPaperItem item in helper.HelperList[pageNo].ItemList)
                    {
                        uiGrid.AddItem(new FriendCellData(uiGrid.Items.Count, item, currentTabIndex == 0)
                        {
                            OnClickVisit = new EventDelegate(this, "OnClickVisit"),
                            OnClickInfo = new EventDelegate(this, "OnClickInfo"),
                        });
                    }
                }
            }
            else
            {
                // In the player's own town an expired page is always requested. Elsewhere only the
                // first expired fetch requests and sets the flag; later expired fetches send
                // nothing and leave the tab empty.
                if (ManagerBase<DataManager>.Instance.IsInMyTown() || !helper.isFirstHelperReq)
                {
                    helper.isFirstHelperReq = true;
                    needServerSync = true;
                }
            }

            viewTransform.Find("Empty").GetComponent<UILabel>().text = StringUtil.GetUIString("FriendView_Empty2");
            viewTransform.Find("Empty").gameObject.SetActive(uiGrid.Items.Count == 0);
        }
        else if (currentTabIndex == 3)
        {
            HelpSupplyNeederListData supplyHelpNeederLists = ManagerBase<DataManager>.Instance.GetSupplyHelpNeeder();
            if (supplyHelpNeederLists.IsServerSyncing)
            {
                isServerSyncing = true;
            }
            else if (!supplyHelpNeederLists.IsCacheExpired(pageNo))
            {
                if (supplyHelpNeederLists.HelpSupplyNeederList[pageNo].ItemList != null)
                {
                    foreach (FriendPaperItem item in supplyHelpNeederLists.HelpSupplyNeederList[pageNo].ItemList)
                    {
                        uiGrid.AddItem(new FriendCellData(uiGrid.Items.Count, item, currentTabIndex == 0)
                        {
                            OnClickVisit = new EventDelegate(this, "OnClickVisit"),
                            OnClickInfo = new EventDelegate(this, "OnClickInfo"),
                        });
                    }
                }
            }
            else
            {
                // Same once-only request rule as the helper tab, using the supply needer flag.
                if (ManagerBase<DataManager>.Instance.IsInMyTown() || !supplyHelpNeederLists.isFirstSupplyNeederReq)
                {
                    supplyHelpNeederLists.isFirstSupplyNeederReq = true;
                    needServerSync = true;
                }
            }

            viewTransform.Find("Empty").GetComponent<UILabel>().text = StringUtil.GetUIString("FriendView_Empty3");
            viewTransform.Find("Empty").gameObject.SetActive(uiGrid.Items.Count == 0);
        }
        else if (currentTabIndex == 4)
        {
            HelpHandNeederListData handHelpNeederLists = ManagerBase<DataManager>.Instance.GetHandHelpNeeder();
            if (handHelpNeederLists.IsServerSyncing)
            {
                isServerSyncing = true;
            }
            else if (!handHelpNeederLists.IsCacheExpired(pageNo))
            {
                if (handHelpNeederLists.HelpHandNeederList[pageNo].ItemList != null)
                {
                    foreach (FriendPaperItem item in handHelpNeederLists.HelpHandNeederList[pageNo].ItemList)
                    {
                        uiGrid.AddItem(new FriendCellData(uiGrid.Items.Count, item, currentTabIndex == 0)
                        {
                            OnClickVisit = new EventDelegate(this, "OnClickVisit"),
                            OnClickInfo = new EventDelegate(this, "OnClickInfo"),
                        });
                    }
                }
            }
            else
            {
                // Same once-only request rule, using the hand needer flag.
                if (ManagerBase<DataManager>.Instance.IsInMyTown() || !handHelpNeederLists.isFirstHandNeederReq)
                {
                    handHelpNeederLists.isFirstHandNeederReq = true;
                    needServerSync = true;
                }
            }

            // Tabs 3 and 4 share one empty-list message key.
            viewTransform.Find("Empty").GetComponent<UILabel>().text = StringUtil.GetUIString("FriendView_Empty3");
            viewTransform.Find("Empty").gameObject.SetActive(uiGrid.Items.Count == 0);
        }
        else if (currentTabIndex == 5)
        {
            FriendListData friend = ManagerBase<DataManager>.Instance.GetFBFriend();
            if (friend.IsServerSyncing)
            {
                isServerSyncing = true;
            }
            else if (!friend.IsCacheExpired(pageNo))
            {
                if (friend.FriendList[pageNo].ItemList != null)
                {
                    foreach (FriendPaperItem item in friend.FriendList[pageNo].ItemList)
                    {
                        uiGrid.AddItem(new FriendCellData(uiGrid.Items.Count, item, currentTabIndex == 0)
                        {
                            OnClickVisit = new EventDelegate(this, "OnClickVisit"),
                            OnClickInfo = new EventDelegate(this, "OnClickInfo"),
                        });
                    }
                }
            }
            else
            {
                // Without a Facebook login nothing is requested, and the invite panel prompts a
                // connect instead.
                if (FacebookHelper.IsLoggedIn())
                {
                    needServerSync = true;
                }
            }
        }

        uiGrid.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
        uiGrid.UpdateAll();

        if (currentTabIndex == TabFacebook)
        {
            // Places the Facebook panel just after the last cell: with 3 cells 200 wide and the
            // grid at x -300, it goes to x 300.
            float posX = uiGrid.Items.Count * uiGrid.m_cellWidth + uiGrid.transform.localPosition.x;
            facebookView.transform.localPosition = new Vector3(posX, facebookView.transform.localPosition.y, 0);

            UpdateFBStatus();

            // The scroll bounds are set by hand. They span from the grid origin to a point 630
            // units past the end of the cells, so the panel can be scrolled into view; the
            // scrollbars and position are then updated and clamped to these bounds.
            var gridBounds = new Bounds(new Vector3((uiGrid.transform.localPosition.x + uiGrid.Items.Count * uiGrid.m_cellWidth) + 630, -uiGrid.transform.localPosition.y, -uiGrid.transform.transform.localPosition.z), Vector3.one);
            gridBounds.Encapsulate(uiGrid.transform.localPosition);

            uiGrid.m_ReuseScrollView.bounds = gridBounds;
            uiGrid.m_ReuseScrollView.UpdateScrollbars(true);
            uiGrid.m_ReuseScrollView.RestrictWithinBounds(true);
        }

        UpdateFriendsCount();

        SetTabView();

        // The request is sent after the grid and labels are refreshed, and the syncing flag then
        // makes the wait panel play.
        if (needServerSync)
        {
            switch (currentTabIndex)
            {
                case 0:
                    NetworkHelper.SendFriendList(pageNo);
                    break;
                case 1:
                    NetworkHelper.SendFriendFollowerList(pageNo);
                    break;
                case 2:
                    NetworkHelper.SendFriendHelperList(pageNo);
                    break;
                case 3:
                    NetworkHelper.SendFriendSupplyHelpNeederPaper(pageNo);
                    break;
                case 4:
                    NetworkHelper.SendFriendHandHelpNeederPaper(pageNo);
                    break;
                case 5:
                    NetworkHelper.SendFacebookFriendList(pageNo);
                    break;
            }
            isServerSyncing = true;
        }

        if (isServerSyncing)
        {
            viewTransform.Find("WaitPanel").GetComponent<TWaitPanel>().Play();
        }
        else
        {
            viewTransform.Find("WaitPanel").GetComponent<TWaitPanel>().Stop();
        }

        // Rebound on every fetch; OnDragSlot decides when momentum scrolling loads the next page.
        uiGrid.m_ReuseScrollView.onMomentumMove = OnDragSlot;
    }

    void SetTabView()
    {
        // Without own-town access or a Facebook login, both On and Off states of the Facebook tab
        // are hidden. That tab is matched by child position while isOn matches by name, so child
        // order must follow the names.
        var lacksAccount = !ManagerBase<DataManager>.Instance.IsInMyTown() && !FacebookHelper.IsLoggedIn();

        Transform tabs = transform.Find("Child/Tabs");
        for (int i = 0; i < tabs.childCount; ++i)
        {
            var isOn = (tabs.GetChild(i).name == currentTabIndex.ToString());
            if (i == TabFacebook && lacksAccount)
            {
                tabs.GetChild(i).FindChild("On").gameObject.SetActive(false);
                tabs.GetChild(i).FindChild("Off").gameObject.SetActive(false);
            }
            else
            {
                tabs.GetChild(i).FindChild("On").gameObject.SetActive(isOn);
                tabs.GetChild(i).FindChild("Off").gameObject.SetActive(!isOn);
            }
        }

        // The description key is "FriendView_Desc" plus the tab index, such as FriendView_Desc3.
        viewTransform.Find("Desc").GetComponent<UILabel>().text = StringUtil.GetUIString("FriendView_Desc" + currentTabIndex);
    }

    public void UpdateFriendsCount()
    {
        var fCountSprite = transform.Find("Child/FriendText/Text");

        UIPanel friendPanel = friendView.GetComponent<UIPanel>();

        if (currentTabIndex == 0)
        {
            fCountSprite.parent.gameObject.SetActive(true);
            var friendCount = ManagerBase<DataManager>.Instance.GetMyAvatar().GameFriendCount;
            var maxCount = BlueprintStorage.Instance.GetConstantInt(ConstantType.GameFriendCountMax);
            // Shows current over maximum, such as "12/50", only on tab 0.
            fCountSprite.GetComponent<UILabel>().text = friendCount.ToString() + "/" + maxCount.ToString();
        }
        else
        {
            fCountSprite.parent.gameObject.SetActive(false);
        }

        var newWidth = ManagerBase<WidgetManager>.Instance.GetWidth();
        // The panel is resized only when its width is more than 10 off the screen width: 1275
        // against 1280 is left alone, and 1136 against 1280 is resized and the grid position
        // reset.
        if (Mathf.Abs(friendPanel.width - newWidth) > 10f)
        {
            friendPanel.SetRect(0, 0, ManagerBase<WidgetManager>.Instance.GetWidth(), friendPanel.height);
            uiGrid.ResetPosition();
        }
    }

    public void OnClickVisit(GameObject slot)
    {
        FriendSlot slotInfo = slot.GetComponent<FriendSlot>();
        // LevelPoint must be strictly above the minimum constant; a level equal to the limit shows
        // the alert.
        if (slotInfo.cellData.Data.LevelPoint <= BlueprintStorage.Instance.GetConstantInt(ConstantType.TownVisitLevelLimitMin))
        {
            ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "Aert_NotEnough_Level");
            return;
        }

        // Set before leaving, so OnNavigateBack ignores back presses during the scene change.
        IsLeaveTown = true;
        SceneHelper.LeaveTown(slotInfo.cellData.Data.TownId);
    }

    public void OnClickInfo(GameObject slot)
    {
        FriendSlot slotInfo = slot.GetComponent<FriendSlot>();
        // The NPC-town placeholder has no avatar to show.
        if (slotInfo.cellData.Data.AvatarId == -1)
        {
            return;
        }

        ManagerBase<UIManager>.Instance.ShowAvatarInfo(slotInfo.cellData.Data.AvatarId);
    }

    public void OnDragSlot()
    {
        // Only tabs 1 and 5 load further pages. They also stop while syncing or once LastPageNo is
        // not beyond currentPage; the other tabs show only the first page.
        if (currentTabIndex == 0)
        {
            return;
        }
        else if (currentTabIndex == 1)
        {
            if (ManagerBase<DataManager>.Instance.GetFollower().IsServerSyncing)
            {
                return;
            }

            if (ManagerBase<DataManager>.Instance.GetFollower().LastPageNo <= currentPage)
            {
                return;
            }
        }
        else if (currentTabIndex == 2)
        {
            return;
        }
        else if (currentTabIndex == 3)
        {
            return;
        }
        else if (currentTabIndex == 4)
        {
            return;
        }
        else if (currentTabIndex == TabFacebook)
        {
            if (ManagerBase<DataManager>.Instance.GetFBFriend().IsServerSyncing)
            {
                return;
            }

            if (ManagerBase<DataManager>.Instance.GetFBFriend().LastPageNo <= currentPage)
            {
                return;
            }
        }

        // The next page loads once the visible right edge passes the content width: 10 cells of
        // 200 give 2000, and a clip offset of 1300 with a width of 800 reaches 2100, so
        // currentPage + 1 is fetched.
        if (uiGrid.m_ReuseScrollView.panel.clipOffset.x + uiGrid.m_ReuseScrollView.panel.width > uiGrid.Items.Count * uiGrid.m_cellWidth)
        {
            FetchDataToGrids((short)(currentPage + 1));
        }
    }

    public void OnClickAddFriend()
    {
        ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Friend Recommend Widget"));
    }


    // FB Begin
    public void OnClickFBInvite()
    {
        // The next reward row is FacebookFriendRewardRef + 1, looked up only in the player's own
        // town; elsewhere there is no reward.
        FacebookFriendReward reward = ManagerBase<DataManager>.Instance.IsInMyTown() ? BlueprintStorage.Instance.Tables.FacebookFriendReward[ManagerBase<DataManager>.Instance.GetMyAvatar().FacebookFriendRewardRef + 1] : null;

        // Facebook friends are counted over every cached page, skipping pages with no item list.
        int fbFriendCount = 0;
        if (ManagerBase<DataManager>.Instance.GetFBFriend().FriendList != null)
        {
            foreach (var item in ManagerBase<DataManager>.Instance.GetFBFriend().FriendList)
            {
                if (item.Value.ItemList != null)
                {
                    fbFriendCount += item.Value.ItemList.Count;
                }
            }
        }

        // Not logged in leads to login in the player's own town and an alert elsewhere; a reached
        // reward threshold claims the reward; otherwise friends are invited.
        if (!FacebookHelper.IsLoggedIn())
        {
            if (ManagerBase<DataManager>.Instance.IsInMyTown())
            {
                FacebookHelper.FBLogin();
            }
            else
            {
                ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "Alert_AvailableInMyTown");
            }
        }
        else if (reward != null && reward.FriendQty <= fbFriendCount)
        {
            // A FriendQty of 0 is always reached, so a zero-friend reward is claimed right after
            // connecting.
            NetworkHelper.SendFacebookFriendRewardCollect(ManagerBase<DataManager>.Instance.GetMyAvatar().FacebookFriendRewardRef + 1);
        }
        else
        {
            // Inviting needs the store link; when it is not cached yet, it is requested and
            // WaitForUrl polls for it.
            var url = CylarixHubMain.Instance.GetStoreLinkUrl();
            if (url != null)
            {
                FacebookHelper.FriendInvite(url);
            }
            else
            {
                CylarixHubMain.Instance.RequestStoreLinkUrl();
                StartCoroutine(WaitForUrl());
            }
        }
    }

    /// <summary>
    /// Checks once per frame until the store link exists, sends the invite once, then ends.
    /// </summary>
    IEnumerator WaitForUrl()
    {
        while(true)
        {
            var url = CylarixHubMain.Instance.GetStoreLinkUrl();
            if (url != null)
            {
                FacebookHelper.FriendInvite(url);
                break;
            }
            yield return null;
        }
    }

    public void UpdateFBStatus()
    {
        if (currentTabIndex == TabFacebook)
        {
            FacebookFriendReward reward = ManagerBase<DataManager>.Instance.IsInMyTown() ? BlueprintStorage.Instance.Tables.FacebookFriendReward[ManagerBase<DataManager>.Instance.GetMyAvatar().FacebookFriendRewardRef + 1] : null;

            var itemTransform = facebookView.transform.Find("Table");
            Transform rewardIconTransform = itemTransform.Find("Icon");
            Transform rewardValueTransform = itemTransform.Find("Icon/Count");
            // The reward icon shows the first positive value in this order: coin, crystal, heart,
            // then ticket. A reward with 0 coin and 5 crystal shows the crystal.
            if (reward != null && reward.Coin > 0)
            {
                rewardIconTransform.gameObject.SetActive(true);
                rewardIconTransform.GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Coin");
                rewardValueTransform.GetComponent<UILabel>().text = reward.Coin.ToNumberString();
            }
            else if (reward != null && reward.Crystal > 0)
            {
                rewardIconTransform.gameObject.SetActive(true);
                rewardIconTransform.GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Crystal");
                rewardValueTransform.GetComponent<UILabel>().text = reward.Crystal.ToNumberString();
            }
            else if (reward != null && reward.Heart > 0)
            {
                rewardIconTransform.gameObject.SetActive(true);
                rewardIconTransform.GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Heart");
                rewardValueTransform.GetComponent<UILabel>().text = reward.Heart.ToNumberString();
            }
            else if (reward != null && reward.Ticket != null && reward.Ticket.Count > 0)
            {
                rewardIconTransform.gameObject.SetActive(true);
                rewardIconTransform.GetComponent<UITexture>().mainTexture = ResourceHelper.GetTicketIconTextureById(reward.Ticket.ItemRef);
                rewardValueTransform.GetComponent<UILabel>().text = reward.Ticket.Count.ToNumberString();
            }
            else
            {
                rewardIconTransform.gameObject.SetActive(false);
            }

            var Title = "";
            var ConnectTitle = "";
            string BtSprite = null;

            int fbFriendCount = 0;
            if (ManagerBase<DataManager>.Instance.GetFBFriend().FriendList != null)
            {
                foreach (var item in ManagerBase<DataManager>.Instance.GetFBFriend().FriendList)
                {
                    if (item.Value.ItemList != null)
                    {
                        fbFriendCount += item.Value.ItemList.Count;
                    }
                }
            }

            // Button state mirrors OnClickFBInvite's branches: connect in blue when logged out,
            // claim in green for a zero-friend reward or a reached threshold, and invite in blue
            // otherwise.
            if (!FacebookHelper.IsLoggedIn())
            {
                ConnectTitle = StringUtil.GetUIString("Friend_Facebook_Connect");
                Title = reward == null ? StringUtil.GetUIString("Friend_Facebook_ConnectLabel") : reward.L10N().Title;
                BtSprite = "BtBgH68Blue";
            }
            else if (reward != null && reward.FriendQty == 0)
            {
                ConnectTitle = StringUtil.GetUIString("Friend_Facebook_ConnectReward");
                Title = reward.L10N().Title;
                BtSprite = "BtBgH69Green";
            }
            else if (reward != null && reward.FriendQty <= fbFriendCount)
            {
                ConnectTitle = StringUtil.GetUIString("Friend_Facebook_InviteReward");
                Title = reward.L10N().Title;
                BtSprite = "BtBgH69Green";
            }
            else
            {
                ConnectTitle = StringUtil.GetUIString("Friend_Facebook_Invite");
                Title = reward == null ? StringUtil.GetUIString("Friend_Facebook_InviteLabel") : reward.L10N().Title;
                BtSprite = "BtBgH68Blue";
            }

            itemTransform.Find("ButtonView/Label").GetComponent<UILabel>().text = Title;
            itemTransform.Find("ButtonView/Connect/Label").GetComponent<UILabel>().text = ConnectTitle;
            itemTransform.Find("ButtonView/Connect/BG").GetComponent<UISprite>().spriteName = BtSprite;

            // Lays the table out again after the icon and label changes.
            itemTransform.GetComponent<UITable>().Reposition();
        }
    }
    // FB End
}
