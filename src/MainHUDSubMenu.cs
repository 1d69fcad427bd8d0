/*
 * Runs the expandable HUD sub-menu. It picks which child buttons show in the current town, slides
 * them up or down with LeanTween, slides the setting group sideways, and lights "New" badges from
 * avatar and local data. Each child's running tween ID sits in subMenuTweenIDs at that child's
 * sibling index, and every path that cancels a tween or finishes one sets the slot back to zero.
 * Toggle flips subMenuToggle and then calls ShowSetting and ShowMenu with it, while Hide snaps
 * everything back without animating. AttachSubMenuFX and DetachSubMenuFX keep a per-child count
 * that makes ShowMenu leave raised children alone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix.Blueprint;

public class MainHUDSubMenu : MonoBehaviour
{
	/// <summary>
	/// Root object that every Show*View method switches on before picking buttons.
	/// </summary>
	public Transform menu;
	/// <summary>
	/// Parent of the menu buttons; a child's position among its siblings is its slot in both arrays
	/// below.
	/// </summary>
	public Transform subMenu;
	
	/// <summary>
	/// Easing curve for every expand tween, loaded once in Awake.
	/// </summary>
	private AnimationCurve subMenuTweenCurve;

	/// <summary>
	/// Time for the setting group to cross the whole 380-unit span between its two rest points;
	/// also used as the expand time for children.
	/// </summary>
	private const float SettingDuration = 0.3f;
	private const float SubMenuActiveDuration = 0.3f;
    private const float SubMenuInactiveDuration = 0.2f;
	/// <summary>
	/// The setting group rests at X = -190 when open and X = +190 when closed.
	/// </summary>
	private const float SettingDistanceX = 190;
	/// <summary>
	/// Child Y when raised (140) or lowered (0); UpdateViewInPosition and Hide snap to these
	/// values.
	/// </summary>
	private const float SubMenuChildExpandY = 140;
	private const float SubMenuChildShrinkY = 0;

	/// <summary>
	/// Set by ShowMenu(true) and cleared by ShowMenu(false) or Hide, so it can differ from
	/// subMenuToggle after a Hide.
	/// </summary>
	private bool	isSubMenuActive;
	private bool	subMenuToggle;
    private MyAvatarData avatarData = null;
	
	// LeanTween IDs
	private int		settingTweenID;
	
	/// <summary>
	/// subMenu must have no more than this many children, because both arrays are indexed by child
	/// position.
	/// </summary>
	private const int MaxSubMenus = 10;
	private int[] subMenuTweenIDs = new int[MaxSubMenus];
	/// <summary>
	/// Attach calls minus detach calls for each child; while this is above zero, ShowMenu neither
	/// moves that child nor changes its FX.
	/// </summary>
	private int[] subMenuFxAttaches = new int[MaxSubMenus];
	
	private void Awake()
	{
		isSubMenuActive = false;
	    // Loaded in Awake so the curve exists before ShowMenu or AttachSubMenuFX can tween.
	    subMenuTweenCurve = (Resources.Load("AnimCurves/PopupExpandSlideV", typeof(TAnimationCurve)) as TAnimationCurve).curve;
    }

    private void OnEnable()
    {
        // Fetched again on each enable; the Show*View, Is* and badge checks read this cached
        // reference.
        this.avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
    }

    // 하위 메뉴가 활성화 되어 있는 지 체크
	public bool IsActive()
	{
		return isSubMenuActive;
	}
	
	public bool IsToggleOn()
	{
		return subMenuToggle;
	}
	
	// 내 동네에서 표시되어야 하는 서브 메뉴
	public void ShowMyTownView()
	{
		menu.gameObject.SetActive(true);
		// Keepnet and random box visibility come from IsFishKeepnetEnable and IsRandomBoxEnable
		// below.
		GetFishKeepnetTarget().gameObject.SetActive(this.IsFishKeepnetEnable());
		GetRandomBoxTarget().gameObject.SetActive(this.IsRandomBoxEnable());
		GetStorageTarget().gameObject.SetActive(true);

		// Each permit gate compares the avatar level with a blueprint threshold, so level 5
		// against a threshold of 6 hides the button.
		GetRoseTarget().gameObject.SetActive(this.avatarData.Level >= BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.Rose));
		// Dweller needs both an outdoor check and the level gate.
		GetDwellerTarget().gameObject.SetActive(ManagerBase<DataManager>.Instance.IsOutdoor() && (this.avatarData.Level >= BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.DwellerInvitation)));
	    GetMailBoxTarget().gameObject.SetActive(this.avatarData.Level >= BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.Mail));
		// The parent is toggled because ShowSetting and Hide move the parent, not the Setting
		// object itself.
		GetSettingTarget().parent.gameObject.SetActive(true);
        GetFriendTarget().gameObject.SetActive(this.avatarData.Level >= BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.TownTrip));
    }

    // 거주지에서 표시되어야 하는 서브 메뉴
    public void ShowResidentTownView()
	{
		menu.gameObject.SetActive(true);
		GetFishKeepnetTarget().gameObject.SetActive(false);
		GetRandomBoxTarget().gameObject.SetActive(false);
		GetStorageTarget().gameObject.SetActive(true);
		
		GetDwellerTarget().gameObject.SetActive(false);
		GetRoseTarget().gameObject.SetActive(this.avatarData.Level >= BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.Rose));
	    GetMailBoxTarget().gameObject.SetActive(false);
        GetFriendTarget().gameObject.SetActive(this.avatarData.Level >= BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.TownTrip));
        GetSettingTarget().parent.gameObject.SetActive(false);
	}

	public void ShowNpcTownView()
	{
		menu.gameObject.SetActive(true);
		GetFishKeepnetTarget().gameObject.SetActive(false);
		GetRandomBoxTarget().gameObject.SetActive(false);
		GetStorageTarget().gameObject.SetActive(true);
		
		GetDwellerTarget().gameObject.SetActive(false);
		GetRoseTarget().gameObject.SetActive(false);
	    GetMailBoxTarget().gameObject.SetActive(false);
        GetFriendTarget().gameObject.SetActive(this.avatarData.Level >= BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.TownTrip));
        GetSettingTarget().parent.gameObject.SetActive(false);
	}
		
	public void UpdateViewInPosition()
	{
        // My town wins first; otherwise town ref 2007 gets the NPC view and every other town gets
        // the resident view.
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
            ShowMyTownView();
        else if (ManagerBase<DataManager>.Instance.GetTown().TownRefID == 2007)
            ShowNpcTownView();
        else
            ShowResidentTownView();
		
		// Y values are saved before Reposition lays the children out again, so a child still
		// mid-tween can be put back at the Y it had reached.
		List<float> childLocalPositionYList = new List<float>();
		foreach (Transform childMenu in subMenu)
		{
			childLocalPositionYList.Add(childMenu.localPosition.y);
		}
		
		subMenu.GetComponent<UIGrid>().Reposition();
		
		
		// X comes from the grid layout. Y is restored for a child with a live tween; otherwise it
		// snaps to 140 when the menu is open and 0 when it is closed. Index i matches the saved
		// list because both loops walk children in the same order.
		for (int i = 0; i < subMenu.transform.childCount; ++i)
		{
			Transform childMenu = subMenu.transform.GetChild(i);
			
			if (subMenuTweenIDs[i] != 0)
			    childMenu.localPosition = new Vector3(childMenu.localPosition.x, childLocalPositionYList[i], childMenu.localPosition.z);
            else if (isSubMenuActive)
			    childMenu.localPosition = new Vector3(childMenu.localPosition.x, SubMenuChildExpandY, childMenu.localPosition.z);
            else
				childMenu.localPosition = new Vector3(childMenu.localPosition.x, SubMenuChildShrinkY, childMenu.localPosition.z);
		}
	}
		
	// 데이터가 갱신될 때만 업데이트 필요
	public void UpdateView()
	{
		// Shown only when the survey list is non-null and the avatar reports support. The menu is
		// then closed and subMenuToggle cleared, since Hide alone leaves the toggle untouched.
		GetSurveyTarget().gameObject.SetActive(ManagerBase<DataManager>.Instance.GetMyAvatar().SurveyList != null && ManagerBase<DataManager>.Instance.GetMyAvatar().IsSupportedSurvey());
        Hide();
        subMenu.GetComponent<UIGrid>().Reposition();
        subMenuToggle = false;
    }
	
	// 설문 조사 할 필요 없어지면 즉시 숨김
	public void HideSurveyButton()
	{
		GetSurveyTarget().gameObject.SetActive(false);
	}

    // 새로 획득한 의상이 있는지 체크
    private bool IsExistNewCostume()
    {
        PlayerLocalData localData = ManagerBase<DataManager>.Instance.GetLocal();

		// A null list counts as empty, so one non-empty list among the three is enough to return
		// true.
		if ((localData.GetListData<int>(PlayerLocalData.Key.List_NewBodyCloth) != null && localData.GetListData<int>(PlayerLocalData.Key.List_NewBodyCloth).Count > 0)
         || (localData.GetListData<int>(PlayerLocalData.Key.List_NewHeadAcc) != null && localData.GetListData<int>(PlayerLocalData.Key.List_NewHeadAcc).Count > 0)
         || (localData.GetListData<int>(PlayerLocalData.Key.List_NewBodyAcc) != null && localData.GetListData<int>(PlayerLocalData.Key.List_NewBodyAcc).Count > 0))
            return true;

        return false;
    }
	
	// New 아이콘 갱신하고 갱신 결과 반환
	public bool UpdateNewIcons()
	{
        List<QuavaRix.FishKeepnet> keepnets = ManagerBase<DataManager>.Instance.GetMyAvatar().Keepnet;
        // Any fish in the keepnet counts as new; a null list counts as none.
        bool isNewKeepnet = keepnets != null ? keepnets.Count > 0 : false;

        bool isNewCost = IsExistNewCostume();
        bool isNewRandomBox = IsNewRandomBox();
        bool isNewMailBox = this.avatarData.MailBoxList != null && this.avatarData.MailBoxList.Count > 0;
        // Both dweller flags are forced false while the dweller button is hidden in the hierarchy.
        bool isNewDweller = GetDwellerTarget().gameObject.activeInHierarchy ? 
            ManagerBase<UIManager>.Instance.IsNewDweller() || ManagerBase<UIManager>.Instance.IsNewOrderReward() : false;

        System.DateTime newDwellerTimestamp = ManagerBase<DataManager>.Instance.GetLocal().GetTimeData(PlayerLocalData.Key.Timestamp_NewDweller);
        System.DateTime dwellerMissionTimestamp = ManagerBase<DataManager>.Instance.GetLocal().GetTimeData(PlayerLocalData.Key.Timestamp_DwellerMission);
        System.DateTime dwellerActionTimestamp = ManagerBase<DataManager>.Instance.GetLocal().GetTimeData(PlayerLocalData.Key.Timestamp_DwellerAction);
        // Lit when the new-dweller time is not earlier than either the mission time or the action
        // time.
        bool isOutdoor = GetDwellerTarget().gameObject.activeInHierarchy ?
            newDwellerTimestamp >= dwellerMissionTimestamp || newDwellerTimestamp >= dwellerActionTimestamp : false;

        // Each badge button must have a child named "New"; Find returns null if it is missing and
        // the access throws.
        GetFishKeepnetTarget().Find("New").gameObject.SetActive(isNewKeepnet);
		GetClothBagTarget().Find("New").gameObject.SetActive(isNewCost);
		GetRandomBoxTarget().Find("New").gameObject.SetActive(isNewRandomBox);
		GetMailBoxTarget().Find("New").gameObject.SetActive(isNewMailBox);
		GetDwellerTarget().Find("New").gameObject.SetActive(isNewDweller || isOutdoor);
		
		return isNewKeepnet || isNewCost || isNewMailBox || isNewDweller || isOutdoor || isNewRandomBox;
	}
	
	public void Toggle()
	{
		subMenuToggle = !subMenuToggle;
		ShowSetting(subMenuToggle);
		ShowMenu(subMenuToggle);
		if (subMenuToggle)
			ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-HudMenu-Expand", 0.4f, false);
        else
			ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-HudMenu-Shrink", 0.3f, false);
	}
	
	public void Hide()
	{
		// Hide always recentres the setting group at X = 0, midway between its two rest points,
		// even when the menu is already closed.
		Transform settingTarget = GetSettingTarget().parent;
		settingTarget.localPosition = new Vector3(0, settingTarget.localPosition.y, 0);
		
		if (settingTweenID != 0)
			LeanTween.cancel(settingTweenID);
		
		// When the menu is already closed, children keep their current positions and tweens.
		if (!isSubMenuActive)
			return;
		
		for (int i = 0; i < subMenu.childCount; i++)
		{
			Transform childMenu = subMenu.GetChild(i);
			// Children snap to the origin, and every live tween is cancelled and its slot cleared.
			childMenu.localPosition = new Vector3(0, 0, 0);
			if (subMenuTweenIDs[i] != 0)
			{
				LeanTween.cancel(subMenuTweenIDs[i]);
				subMenuTweenIDs[i] = 0;
			}
		}
		isSubMenuActive = false;
	}

    private void ShowSetting(bool active)
	{
		Transform settingTarget = GetSettingTarget().parent;

		if (settingTweenID != 0)
			LeanTween.cancel(settingTweenID);
		
		if (active)
		{
            // Time scales with the distance left to -190, which is 190 + x out of 380. From x =
            // 190 it is 0.3 * 380 / 380 = 0.3 s, from x = 0 it is 0.15 s, and from x = -190 it is
            // 0.
            float duration = SettingDuration * (SettingDistanceX + settingTarget.localPosition.x) / (SettingDistanceX * 2);
			// The completion callback clears the ID, so a zero means no setting tween is running.
			settingTweenID = LeanTween.moveLocalX(settingTarget.gameObject, -SettingDistanceX, duration)
				.setEase(LeanTweenType.easeOutQuad)
				.setOnComplete(() =>
				{
					settingTweenID = 0;
				}).id;
		}
		else
		{
			// Mirror of the open case with a distance of 190 - x, so from x = -190 it takes the
			// full 0.3 s.
			float duration = SettingDuration * (SettingDistanceX - settingTarget.localPosition.x) / (SettingDistanceX * 2);
			settingTweenID = LeanTween.moveLocalX(settingTarget.gameObject, SettingDistanceX, duration)
				.setEase(LeanTweenType.easeOutQuad)
				.setOnComplete(() =>
				{
					settingTweenID = 0;
				}).id;
		}
	}
		
	public void ShowMenu(bool active)
	{	
		// Start delay, increased after each child to stagger the motion.
		float waitTime = 0;
		
		if (active)
		{
			isSubMenuActive = true;
			
			int count = 0;
			// Random 0 or 1 that decides whether the even-counted or the odd-counted visible
			// children get LeafFX.
			int seed = Random.Range(0, 2);
			bool isFromBottom = false;
			// Opening walks from the last child to the first, so the last child moves first.
			for (int i = subMenu.childCount - 1; i >= 0; --i)
			{
				Transform child = subMenu.GetChild(i);
				
				// Hidden children and children held up by attached FX are left as they are.
				if (!child.gameObject.activeSelf)
					continue;	
	
				if (subMenuFxAttaches[i] > 0)
					continue;

                // LeanTween.cancel의 문제로 지역 변수 활용 방안
                int index = i;

                if (subMenuTweenIDs[index] != 0)
				{
					LeanTween.cancel(subMenuTweenIDs[index]);
					subMenuTweenIDs[index] = 0;
				}
				// A child already above 120 (near the raised 140) adds no delay. Three children at
				// Y 0 start at 0, 0.03 and 0.06 s.
				isFromBottom = child.localPosition.y > 120; // 아래에서 올라오는거 체크
				// Restores the normal panel depth and enabled collider, in case the child was left
				// in FX mode.
				SetSubMenuNormal(child);
				subMenuTweenIDs[index] = LeanTween.moveLocalY(child.gameObject, SubMenuChildExpandY, SettingDuration)
					.setDelay(waitTime)
					.setEase(subMenuTweenCurve)
					.setOnComplete(() =>
					{
						subMenuTweenIDs[index] = 0;
					}).id;
				
				// 일렁일렁 FX
				Transform fx = child.Find("LeafFX");
				// With seed 1, the second, fourth and later odd-counted visible children get
				// LeafFX. An FX already playing is not restarted, and the others are turned off at
				// once. Each child needs a "LeafFX" child.
				if (count % 2 == seed)
				{
					if (!fx.gameObject.activeSelf)
					{
						fx.gameObject.SetActive(true);
						StartCoroutine(PlaySpriteAnimation(fx.GetComponent<UISpriteAnimation>()));
					}
				}
				else
				{
					fx.gameObject.SetActive(false);
				}
				
                count++;

                if (!isFromBottom)	// 아래에서 올라오는건 딜레이 없음
					waitTime += 0.03f;
            }
			
			// Opening hides the chat and emotion widgets; closing does not show them again here.
			ManagerBase<WidgetManager>.Instance.HideWidget("Chat Widget");
			ManagerBase<WidgetManager>.Instance.HideWidget("Emotion Widget");
        }
		else
		{
			bool isToBottom = false;
			// Closing walks from the first child to the last and lowers each to 0 over 0.2 s.
			for (int i = 0; i < subMenu.childCount; ++i)
			{
				Transform child = subMenu.GetChild(i);
				
				if (!child.gameObject.activeSelf)
					continue;
				
				if (subMenuFxAttaches[i] > 0)
					continue;

                // LeanTween.cancel의 문제로 지역 변수 활용 방안
                int index = i;

                if (subMenuTweenIDs[index] != 0)
				{
					LeanTween.cancel(subMenuTweenIDs[index]);
					subMenuTweenIDs[index] = 0;
				}
				// A child already below 20 adds no delay.
				isToBottom = child.localPosition.y < 20; // 아래로 내려가는건지 체크
				subMenuTweenIDs[index] = LeanTween.moveLocalY(child.gameObject, SubMenuChildShrinkY, SubMenuInactiveDuration)
					.setDelay(waitTime)
					.setEase(LeanTweenType.easeOutQuad)
					.setOnComplete(() =>
					{
						subMenuTweenIDs[index] = 0;
					}).id;
				if (!isToBottom) // 아래로 내려가는건 딜레이 없음
					waitTime += 0.03f;
			}
			
			isSubMenuActive = false;
		}

        // The floating pond auto button is shown only while the menu is closed.
        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Floating Pond Message"))
        {
            var floatingPond = ManagerBase<WidgetManager>.Instance.GetWidget<FloatingPondMessage>("Floating Pond Message");
            floatingPond.ShowAutoButton(!active);
        }
    }
    
	// 서브 메뉴에 FX를 붙일 경우
	public void AttachSubMenuFX(Transform menuTarget)
	{
        // menuTarget must be a direct child of subMenu so its sibling index matches the array
        // slot. The count goes up even when the menu is open, which keeps it balanced with
        // DetachSubMenuFX.
        int index = menuTarget.GetSiblingIndex();
		subMenuFxAttaches[index]++;
		
		// 이미 떠 있는 경우 굳이 붙일 필요 없음
		if (isSubMenuActive)
			return;
		
		// 그런데 떠있지도 않고, 처음 FX 붙여진 애ㅇ면?
		if (subMenuFxAttaches[index] == 1)
		{
			if (subMenuTweenIDs[index] != 0)
			{
				LeanTween.cancel(subMenuTweenIDs[index]);
				subMenuTweenIDs[index] = 0;
			}

            SetSubMenuFXMode(menuTarget);
            subMenuTweenIDs[index] = LeanTween.moveLocalY(menuTarget.gameObject, SubMenuChildExpandY, SettingDuration)
				.setEase(subMenuTweenCurve)
				.setOnComplete(() =>
				{
					subMenuTweenIDs[index] = 0;
				}).id;
		}
	}
	
	// 서브 메뉴에 FX를 제거했을 경우
	public void DetachSubMenuFX(Transform menuTarget)
	{
        int index = menuTarget.GetSiblingIndex();
		// With the menu open, the child only goes back to normal mode and stays raised. With the
		// menu closed and the count back at zero, it drops after a 0.5 s delay and returns to
		// normal mode when the drop finishes.
		subMenuFxAttaches[index]--;
		
		// 이미 활성화되어 있는데 FX 제거?
		if (isSubMenuActive)
		{
			SetSubMenuNormal(menuTarget);
		}
		// FX 빠지고, MainHUD가 사라지려는 중이면?
		else if (subMenuFxAttaches[index] == 0)
		{
			if (subMenuTweenIDs[index] != 0)
			{
				LeanTween.cancel(subMenuTweenIDs[index]);
				subMenuTweenIDs[index] = 0;
			}
			subMenuTweenIDs[index] = LeanTween.moveLocalY(menuTarget.gameObject, SubMenuChildShrinkY, SettingDuration)
				.setDelay(0.5f)
				.setEase(LeanTweenType.easeOutQuad)
				.setOnComplete(() =>
				{
					subMenuTweenIDs[index] = 0;
					SetSubMenuNormal(menuTarget);
				}).id;
		}
	}
	
	// 일반 상태에선 다시 원래 Panel로 돌아가 숨겨질 수 있어야 한다.
	private void SetSubMenuNormal(Transform subMenu)
	{
		// The button's parent holds the UIPanel, and its depth is set back to the parent panel's
		// depth only while that panel object is active.
		UIPanel panel = subMenu.parent.GetComponent<UIPanel>();
		if (panel != null && panel.gameObject.activeSelf)
		{
			panel.depth = panel.parentPanel.depth;
		}

        // Each button needs a "BG" child; its collider is enabled again here after
        // SetSubMenuFXMode disabled it.
        Collider2D collider = subMenu.Find("BG").GetComponent<Collider2D>();
        if (collider != null)
            collider.enabled = true;
	}

	// FX 상태에선 잠시 Overlay에 올라 올 수 있다
	private void SetSubMenuFXMode(Transform subMenu)
	{
		UIPanel panel = subMenu.parent.GetComponent<UIPanel>();
		if (panel != null)
		{
			// Puts the button's panel at a fixed depth and disables its collider while in FX mode.
			panel.depth = 299;
		}

        Collider2D collider = subMenu.Find("BG").GetComponent<Collider2D>();
        if (collider != null)
            collider.enabled = false;
    }
		
	public Transform GetFishKeepnetTarget()
	{
		// Each getter looks its child up by name on every call and returns null if the child has
		// been renamed.
		return subMenu.Find("1-FishKeepnet");
	}
	
	public Transform GetRandomBoxTarget()
	{
		return subMenu.Find("2-RandomBox");
	}

    public Transform GetRoseTarget()
	{
		return subMenu.Find("3-Rose");
	}

    public Transform GetMailBoxTarget()
    {
        return this.subMenu.Find("4-MailBox");
    }

    public Transform GetDwellerTarget()
	{
		return subMenu.Find("5-Dweller");
	}
	
	public Transform GetStorageTarget()
	{
		return subMenu.Find("6-Storage");
	}
	
	public Transform GetClothBagTarget()
    {
		return subMenu.Find("7-ClothBag");
	}
	
	public Transform GetFriendTarget()
	{
		return subMenu.Find("A-Friend");
	}
	
	public Transform GetSettingTarget()
	{
		// Setting and Survey are found under this object rather than under subMenu.
		return transform.Find("RBUnsafe/H/H/Setting");
	}
	
	public Transform GetSurveyTarget()
	{
		return transform.Find("RBUnsafe/H/H/Survey");
	}

	public void PlayStorageFX()
	{
		Transform target = GetStorageTarget();
		// The effect plays only on a button that is active itself.
		if (!target.gameObject.activeSelf)
			return;

		Transform fx = target.Find("FX");
		fx.gameObject.SetActive(true);
		StartCoroutine(PlaySpriteAnimation(fx.GetComponent<UISpriteAnimation>()));
	}
	
	public void PlayEquipmentFX()
	{
		Transform target = GetClothBagTarget();
		if (!target.gameObject.activeSelf)
            return;
        Transform fx = target.Find("FX");
		fx.gameObject.SetActive(true);
		StartCoroutine(PlaySpriteAnimation(fx.GetComponent<UISpriteAnimation>()));
    }

    /// <summary>
    /// Polls once per frame until the animation stops, then hides the FX object. The coroutine runs
    /// on this component, so disabling it leaves the FX showing.
    /// </summary>
    private IEnumerator PlaySpriteAnimation(UISpriteAnimation anim)
	{
		anim.Play();
		while(anim.isPlaying)
		{
			yield return null;
		}
		
		anim.gameObject.SetActive(false);
	}

    private bool IsRandomBoxEnable()
    {
        // Available when the box is in the Normal state or the ticket lookup returns a positive
        // value.
        if (this.avatarData.RandomBox != null && this.avatarData.RandomBox.State == BoxState.Normal)
            return true;

        if (this.avatarData.Ticket != null &&this.avatarData.Ticket.FindItemByRefType(TicketType.RandomBox, null) > 0)
            return true;

        return false;
    }

    private bool IsFishKeepnetEnable()
    {
        // A missing keepnet list counts as empty.
        return this.avatarData.Level >= BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.Fishing) && this.avatarData.Keepnet != null && this.avatarData.Keepnet.Count > 0;
    }

    private bool IsNewRandomBox()
    {
        // The badge appears only while the button is visible. It is lit when a Normal box has
        // expired before the network's current time, or when the newest ticket time is not earlier
        // than the last menu-open time.
        if(!GetRandomBoxTarget().gameObject.activeInHierarchy)
            return false;
        
        if(this.avatarData.RandomBox != null && this.avatarData.RandomBox.State == BoxState.Normal
            && this.avatarData.RandomBox.ExpireAt < ManagerBase<NetworkManager>.Instance.Now)
            return true;
        
        System.DateTime newTicketTimestamp = ManagerBase<DataManager>.Instance.GetLocal().GetTimeData(PlayerLocalData.Key.Timestamp_NewRandomTicket);
        System.DateTime roomOpenTimestamp = ManagerBase<DataManager>.Instance.GetLocal().GetTimeData(PlayerLocalData.Key.Timestamp_RandomMenuOpen);
        if(newTicketTimestamp >= roomOpenTimestamp)
            return true;

        return false;
    }
}
