/*
 * Drives the main heads-up display. Awake caches seven child HUD panels and registers for world
 * events. Update rebuilds the layout whenever one of the static dirty flags is set, choosing an
 * own-town, resident-town or NPC-town layout. Twelve screen regions slide with LeanTween between a
 * shown position and a safe-area-adjusted hidden position, and each tween's duration scales with
 * the distance still left to travel. Menu buttons carry animated "New" badges, and a
 * reference-counted decoration effect raises the bottom-left panel and fades an overlay. The
 * public OnClick handlers check UI state and tutorial mode before they open widgets or change UI
 * state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class MainHUDWidget : WidgetBase , EventListener
{
    /// <summary>
    /// Child panel components found once in Awake, inactive children included; the view methods and
    /// button handlers all use them, so Awake must run before any of those.
    /// </summary>
    private MainHUDStats hudStats;
    private MainHUDMoney hudMoney;
    private MainHUDLSideMenu hudLSideMenu;
    private MainHUDTopMenu hudTopMenu;
    private MainHUDRSideMenu hudRSideMenu;
    private MainHUDSubMenu hudSubMenu;
    private MainHUDEventMenu hudEventMenu;

    /// <summary>
    /// Fallback fame reference that UpdateResidentTownFame substitutes when the resident's FameRef
    /// is 0.
    /// </summary>
    private const int DefauleFameRef = 1;

    public Transform profile;
    public Transform residentProfile;

    private MyAvatarData avatarData;        // the reference must be updated at Awake()!
    private TownData townData;              // the reference must be updated at Awake()!
    /// <summary>
    /// The three dirty flags are static, so any code can request a refresh through the static
    /// setters below without a widget reference; Update consumes them on the next frame in which
    /// the HUD is enabled.
    /// </summary>
    private static bool dirtyView = false;
    private static bool dirtyNewIcon = false;
    private static bool dirtySubMenu = false;
    /// <summary>
    /// Set in Awake so that the first LTHoriz expand to finish plays the point-icon flip; cleared
    /// when the flip ends or when no point icon is active.
    /// </summary>
    private bool dirtyPointIcon = false;

    /// <summary>
    /// Refreshed every frame by UpdateNetworkAntenna from the TS socket's offline state.
    /// </summary>
    private bool isNetworkLow = false;

    /// <summary>
    /// False between SCENE_BEFORE_CHANGING and SCENE_CHANGED; while it is false, Update skips every
    /// view refresh.
    /// </summary>
    private bool hudEnabled;

    // const for residen friend/follow info
    private const string myFollow = "Frd_02You";
    /// <summary>
    /// These are sprite names set on the resident profile's Relation icon by UpdateResidentInfo:
    /// myFollow when only the Follower flag is set, myFriend when only Friend is set, and weFriend
    /// when both are set.
    /// </summary>
    private const string myFriend = "Frd_03I";
    private const string weFriend = "Frd_04We";

    // Main HUD Anim
    private enum HUDAnimTarget
    {
        /// <summary>
        /// Each value is an index into the parallel per-region arrays below and into hudTweenIDs,
        /// so the order of these values must match the order of those array entries.
        /// </summary>
        LTVert = 0,
        LTHoriz,
        LTHButton,
        RT,
        LB,
        RBSafe,
        RBUnsafe,
        T,
        B,
        L,
        RSafe,
        RUnsafe
    };

    /// <summary>
    /// Safe-area side per region, indexed by HUDAnimTarget and passed to
    /// GUIUtil.GetPixelOffsetOfSafeArea, so each hidden position is shifted by the offset on the
    /// side that region is anchored to.
    /// </summary>
    private TAnchor.Side[] hudAnimTargetToTAnchorSide = new TAnchor.Side[] { TAnchor.Side.Top, TAnchor.Side.Left,  TAnchor.Side.Left,  // LTVert, LTHoriz, LTHButton
                                                                             TAnchor.Side.Top, TAnchor.Side.Left,                   // RT, LB
                                                                             TAnchor.Side.Right, TAnchor.Side.Right,                // RBSafe, RBUnsafe
                                                                             TAnchor.Side.Top, TAnchor.Side.Bottom,                 // T, B
                                                                             TAnchor.Side.Left, TAnchor.Side.Right, TAnchor.Side.Right };          // L, RSafe, RUnsafe

    /// <summary>
    /// Shown local position per region. The last entry in this and the following arrays sits at
    /// index 12, past the last HUDAnimTarget value (RUnsafe = 11), so ExpandHUD and ShrinkHUD read
    /// only the first twelve entries.
    /// </summary>
    private Vector2[] hudExpandPositions = new Vector2[] { new Vector2(0f,   0f),     // LTVert
                                                           new Vector2(0f,   0f),     // LTHoriz
                                                           new Vector2(0f,   0f),     // LTHButton
                                                           new Vector2(0f,   0f),     // RT
                                                           new Vector2(0f,   0f),     // LB
                                                           new Vector2(0f,   0f),     // RBSafe
                                                           new Vector2(0f,   0f),     // RBUnsafe
                                                           new Vector2(0f,   0f),     // T
                                                           new Vector2(0f,   0f),     // B
                                                           new Vector2(0f,   0f),     // L
                                                           new Vector2(0f,   0f),     // RSafe
                                                           new Vector2(0f,   0f),     // RUnsafe
                                                           new Vector2(340f, -100f)};

    // show setting
    private float[] hudExpandTimes = new float[] { 0.5f,      // LTVert
                                                   0.5f,      // LTHoriz
                                                   0.5f,      // LTHButton
                                                   0.5f,      // RT
                                                   0.5f,      // LB
                                                   0.5f,      // RBSafe
                                                   0.5f,      // RBUnsafe
                                                   0.5f,      // T
                                                   0.5f,      // B
                                                   0.5f,      // L
                                                   0.5f,      // RSafe
                                                   0.5f,      // RUnsafe
                                                   0.5f       // Q&A
                                                 };

    /// <summary>
    /// Easing per region for expand tweens. All of them are linear, so the distance-scaled
    /// durations in ExpandHUD keep the slide speed the same whether a move starts from fully hidden
    /// or part-way.
    /// </summary>
    private LeanTweenType[] hudExpandTweens = new LeanTweenType[] { LeanTweenType.linear,       // LTVert
                                                                    LeanTweenType.linear,       // LTHoriz
                                                                    LeanTweenType.linear,       // LTHButton
                                                                    LeanTweenType.linear,       // RT
                                                                    LeanTweenType.linear,       // LB
                                                                    LeanTweenType.linear,       // RBSafe
                                                                    LeanTweenType.linear,       // RBUnsafe
                                                                    LeanTweenType.linear,       // T
                                                                    LeanTweenType.linear,       // B
                                                                    LeanTweenType.linear,       // L
                                                                    LeanTweenType.linear,       // RSafe
                                                                    LeanTweenType.linear,       // RUnsafe
                                                                    LeanTweenType.linear        // Q&A
                                                                  };

    // hide setting
    private Vector2[] hudShrinkPositions = new Vector2[] { new Vector2(  0.0f, 100.0f),     // LTVert
                                                           new Vector2(-300.0f,   0.0f),     // LTHoriz
                                                           new Vector2(-300.0f,   0.0f),     // LTHButton
                                                           new Vector2(   0.0f, 100.0f),     // RT
                                                           new Vector2(-300.0f,   0.0f),     // LB
                                                           new Vector2( 200.0f,   0.0f),     // RBSafe
                                                           new Vector2( 200.0f,   0.0f),     // RBUnsafe
                                                           new Vector2(   0.0f, 100.0f),     // T
                                                           new Vector2(   0.0f,-100.0f),     // B
                                                           new Vector2(-200.0f,   0.0f),     // L
                                                           new Vector2( 380.0f,   0.0f),     // RSafe
                                                           new Vector2( 380.0f,   0.0f),     // RUnsafe
                                                           new Vector2(  20.0f,-100.0f)};    // Q&A

    /// <summary>
    /// Full-distance shrink durations. The hidden positions above become the tween target for
    /// shrinks and the source for expands once AdjustShrinkPosition has subtracted the safe-area
    /// offset.
    /// </summary>
    private float[] hudShrinkTimes = new float[] { 0.5f,      // LTVert
                                                   0.5f,      // LTHoriz
                                                   0.5f,      // LTHButton
                                                   0.5f,      // RT
                                                   0.5f,      // LB
                                                   0.5f,      // RBSafe
                                                   0.5f,      // RBUnsafe
                                                   0.5f,      // T
                                                   0.5f,      // B
                                                   0.5f,      // L
                                                   0.5f,      // RSafe
                                                   0.5f,      // RUnsafe
                                                   0.5f       // Q&A
                                                 };

    /// <summary>
    /// Easing per region for shrink tweens; like the expand tweens they are all linear, so a
    /// partial shrink moves at the same speed as a full one.
    /// </summary>
    private LeanTweenType[] hudShrinkTweens = new LeanTweenType[] { LeanTweenType.linear,       // LTVert
                                                                    LeanTweenType.linear,       // LTHoriz
                                                                    LeanTweenType.linear,       // LTHButton
                                                                    LeanTweenType.linear,       // RT
                                                                    LeanTweenType.linear,       // LB
                                                                    LeanTweenType.linear,       // RBSafe
                                                                    LeanTweenType.linear,       // RBUnsafe
                                                                    LeanTweenType.linear,       // T
                                                                    LeanTweenType.linear,       // B
                                                                    LeanTweenType.linear,       // L
                                                                    LeanTweenType.linear,       // RSafe
                                                                    LeanTweenType.linear,       // RUnsafe
                                                                    LeanTweenType.linear        // Q&A
                                                                  };

    /// <summary>
    /// LeanTween uniqueId of the running move per region, or 0 for none. ExpandHUD and ShrinkHUD
    /// cancel the stored tween before starting another, so two moves never drive one transform at
    /// once, and each completion handler resets its slot to 0.
    /// </summary>
    private int[] hudTweenIDs = new int[13];

	/// <summary>
	/// Unity creates components itself; all setup happens in Awake, not here.
	/// </summary>
	public MainHUDWidget()
	{
	}

    protected override void Awake()
    {
        base.Awake();

        // Registers this widget so world events reach OnMessage; OnDestroy removes the same
        // listener, so the two calls must stay paired.
        ManagerBase<WorldEventManager>.Instance.AddEventListener(this);

        // cache widget object list
        hudStats = gameObject.GetComponentInChildren<MainHUDStats>(true);
        hudMoney = gameObject.GetComponentInChildren<MainHUDMoney>(true);
        hudLSideMenu = gameObject.GetComponentInChildren<MainHUDLSideMenu>(true);
        hudTopMenu = gameObject.GetComponentInChildren<MainHUDTopMenu>(true);
        hudRSideMenu = gameObject.GetComponentInChildren<MainHUDRSideMenu>(true);
        hudSubMenu = gameObject.GetComponentInChildren<MainHUDSubMenu>(true);
        hudEventMenu = gameObject.GetComponentInChildren<MainHUDEventMenu>(true);

        // The view methods, ExpandB and ExpandL read the avatar and town references cached here.
        CacheInfo();            // cache data info

        // Puts every region at its hidden position instantly, with no tween, so the HUD starts
        // hidden until something expands it.
        HideAll();              // hide all hud

        // init update
        SetDirtyView();
        dirtyPointIcon = true;  // to trigger point icon update

        // Set last so that the first Update performs the initial refresh requested above.
        hudEnabled = true;
    }

    /// <summary>
    /// Accessors for the child panels cached in Awake; they return null if called before Awake has
    /// run.
    /// </summary>
    public MainHUDTopMenu GetTopMenu() { return hudTopMenu; }
    public MainHUDRSideMenu GetRSideMenu() { return hudRSideMenu; }
    public MainHUDSubMenu GetSubMenu() { return hudSubMenu; }

    public MainHUDStats GetStats() { return hudStats; }
    public MainHUDMoney GetMoney() { return hudMoney; }
    public MainHUDLSideMenu GetLSideMenu() { return hudLSideMenu; }
    public MainHUDEventMenu GetEventMenu() { return hudEventMenu; }

    /// <summary>
    /// Switches all seven child components together and mirrors the result in hudEnabled, which
    /// gates the refresh work in Update.
    /// </summary>
    private void SetHUDComponentsEnabled(bool enabled)
    {
        hudStats.enabled = enabled;
        hudMoney.enabled = enabled;
        hudLSideMenu.enabled = enabled;
        hudTopMenu.enabled = enabled;
        hudRSideMenu.enabled = enabled;
        hudSubMenu.enabled = enabled;
        hudEventMenu.enabled = enabled;

        hudEnabled = enabled;
    }

    // set dirty view update
    public static void SetDirtyView() { dirtyView = true; }
    public static void SetDirtyNewIcon() { dirtyNewIcon = true; }
    public static void SetDirtySubMenu() { dirtySubMenu = true; }

    /// <summary>
    /// Only Awake calls this in this class, so the references stay the objects DataManager returned
    /// at that moment.
    /// </summary>
    private void CacheInfo()
    {
        avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
        townData = ManagerBase<DataManager>.Instance.GetTown();
    }

    private void OnEnable()
    {
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Unregisters the listener added in Awake so no world event reaches a destroyed widget.
        ManagerBase<WorldEventManager>.Instance.RemoveEventListener(this);
    }

    /// <summary>
    /// Chooses one of three layouts: the player's own town is tested first, then a town whose ID is
    /// -1 gets the NPC layout, and any other town gets the resident layout. The ID test is reached
    /// only when the player is not in their own town.
    /// </summary>
    private void UpdateView()
    {
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            SetMyTownView();
        } 
        else if (ManagerBase<DataManager>.Instance.GetTown().ID == -1L)
        {
            SetNpcTownView();
        } 
        else
        {
            SetResidentTownView();
        }

        // The deco overlay is switched off on every rebuild; AttachDecoFX switches it back on when
        // the effect starts.
        GetDecoFXTarget().gameObject.SetActive(false);

        UpdateCompass();

        // reflash menu bar
        hudSubMenu.UpdateView();

        // Flags the scene's environment controller to refresh now, alongside the HUD rebuild.
        GameManager.Scene.EnvironmentController.updateNow = true;

        // Cleared last. Each view method also clears dirtyNewIcon through UpdateNewIconButtons,
        // while dirtySubMenu stays set and is handled on a later frame.
        dirtyView = false;
    }

    private void SetMyTownView()
    {
        UpdateAvatarPic();
        UpdateFameIcon();

        // editEnable is true only indoors, when the current house exists and its InteriorId equals
        // the scene's interior. Outdoors it stays false; in an interior whose ID differs from the
        // house's, it is also false.
        bool editEnable = false;
        if (!ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            HouseData myHouse = ManagerBase<DataManager>.Instance.GetHouse();
            editEnable = (myHouse != null) && (myHouse.InteriorId == ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID);
        }

        // Passes true plus editEnable and its negation, so exactly one of the last two flags is
        // true.
        hudStats.Show(true, !editEnable, editEnable);
        hudMoney.Show();

        hudLSideMenu.ShowInMyTown(ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID.idType == IdentifierType.HouseInterior);
        // The ranking flag is on once the avatar level reaches the Ranking permit level from the
        // blueprint tables; the event flag comes from HasAnyEvent.
        hudTopMenu.Show(avatarData.Level >= BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.Ranking), HasAnyEvent(), false);
        hudRSideMenu.Show();
        hudSubMenu.ShowMyTownView();

        // editMenu is true outdoors or inside any house-type interior.
        bool editMenu = ManagerBase<DataManager>.Instance.IsOutdoor() 
                        || (ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID.idType == IdentifierType.HouseInterior);

        // The prop store needs both the LuckyShop permit level and editMenu, so even a high-level
        // avatar inside a non-house interior gets no prop store button.
        GetPropStoreTarget().gameObject.SetActive(avatarData.Level >= BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.LuckyShop) && editMenu);
        GetEditTarget().gameObject.SetActive(editMenu);
        // Re-lays the grid after the prop store and edit buttons have changed visibility.
        RepositionEditButton();

        UpdateNewIconButtons();
        UpdateFieldDecoButton(true);
        UpdateHomeDecoButton(true);
        // The back-to-my-town button is hidden while already in the player's own town.
        UpdateBackMyTownButton(false);
    }

    /// <summary>
    /// Follows the same steps as SetMyTownView, but ranking and events are off, the prop store and
    /// edit buttons are always hidden, and the back-to-my-town button is shown.
    /// </summary>
    private void SetResidentTownView()
    {
        UpdateAvatarPic();
        UpdateResidentInfo();
        UpdateFameIcon();
        // The resident's fame is looked up here; the argument says whether the player is outdoors.
        UpdateResidentTownFame(ManagerBase<DataManager>.Instance.IsOutdoor());

        bool editEnable = false;
        if (!ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            HouseData myHouse = ManagerBase<DataManager>.Instance.GetHouse();
            editEnable = (myHouse != null) && (myHouse.InteriorId == ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID);
        }

        // Only the third flag varies here: it is true when the current house exists and matches
        // the scene's interior.
        hudStats.Show(false, false, editEnable);
        hudMoney.Show();

        // The left side menu receives the outdoor state and whether the current interior is an
        // aquarium.
        hudLSideMenu.ShowInResidentTown(ManagerBase<DataManager>.Instance.IsOutdoor(), ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID.idType == IdentifierType.AquariumInterior);
        hudTopMenu.Show(false, false, false);
        hudRSideMenu.Show();
        hudSubMenu.ShowResidentTownView();

        GetPropStoreTarget().gameObject.SetActive(false);
        GetEditTarget().gameObject.SetActive(false);
        RepositionEditButton();

        UpdateNewIconButtons();
        UpdateFieldDecoButton(false);
        UpdateHomeDecoButton(false);        // not supported now
        UpdateBackMyTownButton(true);
    }

    /// <summary>
    /// NPC towns hide the stats and the left side menu; the money display, right side menu and
    /// back-to-my-town button stay visible.
    /// </summary>
    private void SetNpcTownView()
    {
        UpdateAvatarPic();
        UpdateResidentInfo();

        hudStats.Hide();
        hudMoney.Show();

        hudLSideMenu.Hide();
        hudTopMenu.Show(false, false, false);
        hudRSideMenu.Show();
        hudSubMenu.ShowNpcTownView();

        GetPropStoreTarget().gameObject.SetActive(false);
        GetEditTarget().gameObject.SetActive(false);
        RepositionEditButton();

        UpdateNewIconButtons();
        UpdateFieldDecoButton(false);
        UpdateHomeDecoButton(false);
        UpdateBackMyTownButton(true);
    }

    /// <summary>
    /// Reads the resident's FameRef, logs it, and replaces 0 with DefauleFameRef, so a FameRef of 0
    /// becomes 1 in the local value.
    /// </summary>
    private void UpdateResidentTownFame(bool isShow)
    {
        int fameRef = 0;

        ResidentData residentData = ManagerBase<DataManager>.Instance.GetResident();
		Debug.Log("residentData fameRef : "+residentData.FameRef);
        fameRef = residentData.FameRef;

        if (fameRef == 0)
        {
            fameRef = DefauleFameRef;
        }
    }

    /// <summary>
    /// Opens the fame info widget only in UIState.Normal; clicks in any other state are ignored.
    /// </summary>
    public void OnClickFameInfo()
    {
		if(ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal){
			ManagerBase<WidgetManager>.Instance.ShowWidget("Fame Info Widget");
		}
    }

    public void UpdateFameIcon()
    {
        hudTopMenu.UpdateFameIcons();
    }

    public void UpdateAvatarPic()
    {
        // Shows the player's profile block in the own town and the resident block elsewhere,
        // turning the other off; both inspector fields must be assigned.
        Transform enableProfile = null;
        Transform disableProfile = null;

        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            enableProfile = profile;
            disableProfile = residentProfile;
        }
        else
        {
            enableProfile = residentProfile;
            disableProfile = profile;
        }

        enableProfile.gameObject.SetActive(true);
        disableProfile.gameObject.SetActive(false);

        // Inside the visible block, the ProfilePic child is hidden and AvatarPic is shown; both
        // children must exist under those names.
        enableProfile.Find("ProfilePic").gameObject.SetActive(false);
        enableProfile.Find("AvatarPic").gameObject.SetActive(true);
        UITexture tex = enableProfile.Find("AvatarPic").GetComponent<UITexture>();

        // Uses the UIManager's current avatar render texture sized to 90x90; when there is none,
        // the texture is cleared.
        if (ManagerBase<UIManager>.Instance.currentAvatarRT != null)
        {
            tex.mainTexture = ManagerBase<UIManager>.Instance.currentAvatarRT;
            tex.width = 90;
            tex.height = 90;
        }
        else
        {
            tex.mainTexture = null;
        }
    }

    private void UpdateResidentInfo()
    {
        ResidentData residentData = ManagerBase<DataManager>.Instance.GetResident();
        residentProfile.Find("TownName").GetComponent<UILabel>().text = residentData.Nickname;
        residentProfile.Find("Lv/Value").GetComponent<UILabel>().text = residentData.Level.ToString();

        // AvatarRelation is a flag set, so Friend and Follower are tested independently with
        // bitwise AND.
        AvatarRelation relation = ManagerBase<DataManager>.Instance.GetTown().AvatarRelation;
        bool isFriend = (relation & AvatarRelation.Friend) != 0;
        bool isFollower = (relation & AvatarRelation.Follower) != 0;
        residentProfile.Find("Favor").gameObject.SetActive(isFriend && isFollower);   // both friend and follower

        // With neither flag set, the relation icon is hidden; otherwise at least one flag is set,
        // so one of the three branches below always picks a sprite name.
        if (!isFriend && !isFollower)
        {
            residentProfile.Find("Relation").gameObject.SetActive(false);
        }
        else
        {
            string relationTextKey = string.Empty;

            // Both flags pick weFriend, a follower-only relation picks myFollow, and a friend-only
            // relation picks myFriend.
            if (isFriend && isFollower)
            {
                relationTextKey = weFriend;
            }
            else if (isFollower)
            {
                relationTextKey = myFollow;
            }
            else if (isFriend)
            {
                relationTextKey = myFriend;
            }

            residentProfile.Find("Relation").gameObject.SetActive(true);
            residentProfile.Find("Relation").GetComponent<UISprite>().spriteName = relationTextKey;
        }
    }

    private void RepositionEditButton()
    {
        // The Edit button's parent carries the UIGrid; Reposition re-lays its children after their
        // visibility has changed.
        GetEditTarget().parent.GetComponent<UIGrid>().Reposition();
    }

    private void UpdateNewIconButtons()
    {
        // The top menu refreshes its own badges; the submenu result then drives the MenuBar badge
        // below.
        hudTopMenu.UpdateNewIcons();

        // The submenu reports whether anything is new, and no count is passed, so the badge shows
        // "N".
        UpdateNewIconOnMenu(HudMenuType.MenuBar, hudSubMenu.UpdateNewIcons(), 0);

        // Cleared here so that Update does not repeat this refresh; every view rebuild calls this
        // method too.
        dirtyNewIcon = false;
    }

    private void UpdateFieldDecoButton(bool active)
    {
        if (active)
        {
            // The badge count is the prop manager's total new count; because the active flag is
            // false, the badge shows only when that count is above 0.
            int newPropCount = ManagerBase<DataManager>.Instance.GetPropManage().GetAllNewCount();
            UpdateNewIconOnMenu(HudMenuType.FieldDeco, false, newPropCount);
        }

        // 동네에 있지 않는 경우에는 항상 비활성화
        GetFieldDecoTarget().gameObject.SetActive(active && ManagerBase<DataManager>.Instance.IsOutdoor());
    }

    private void UpdateHomeDecoButton(bool active)
    {
        // The home deco button shows only when requested, when the player is indoors, and when
        // GetMyHouse returns a house whose interior matches the scene's current interior.
        active = active && !ManagerBase<DataManager>.Instance.IsOutdoor();
        if (active)
        {
            HouseData myHouse = ManagerBase<DataManager>.Instance.GetMyHouse();
            active = myHouse != null && myHouse.InteriorId == ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID;
        }

        GetHomeDecoTarget().gameObject.SetActive(active);
    }

    private void UpdateBackMyTownButton(bool active)
    {
        GetBackMyTownTarget().gameObject.SetActive(active);
    }

    private bool HasAnyEvent()
    {
        // True only when all assets are loaded, the level is strictly above 5 (6 passes, 5 fails),
        // tutorial mode is off, and the event list is non-null and non-empty.
        MyAvatarData myAvatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
        // 이벤트 버튼 활성화 조건
        // 1) 리소스가 로드되고
        // 2) 모든 이벤트 중 하나라도 조건이 맞으면 활성화
        return ResourceHelper.IsFullAssetsLoaded() && ManagerBase<DataManager>.Instance.GetMyAvatar().Level > 5
                            && !ManagerBase<UIManager>.Instance.IsTutorialMode() && myAvatarData.EventData.EventList != null && myAvatarData.EventData.EventList.Count > 0;
    }

    protected override void Update()
    {
        base.Update();

        // Runs before the hudEnabled check, so the network alert keeps updating during scene
        // changes.
        UpdateNetworkAntenna();

        if (!hudEnabled)
        {
            return;
        }

        // A full view rebuild takes priority over the smaller refreshes; dirtySubMenu stays set
        // and is handled on a later frame in which dirtyView is false.
        if (dirtyView)
        {
            UpdateView();
        }
        else
        {
            if (dirtyNewIcon)
            {
                UpdateNewIconButtons();
            }

            if (dirtySubMenu)
            {
                // Repositions the submenu without a full rebuild, then clears its flag.
                hudSubMenu.UpdateViewInPosition();
                dirtySubMenu = false;
            }
        }
    }
    
    public bool OnMessage(EventBase msg)
    {
        // Only WorldEvent messages are handled, by casting MsgType to E_WORLD_EVENT; the method
        // returns false for every message, handled or not.
        if (msg is WorldEvent)
        {
            E_WORLD_EVENT eventID = (E_WORLD_EVENT)msg.MsgType;

            switch (eventID)
            {
            // Level-up and field-prop changes both rebuild the view; on a level-up in the own
            // town, the prop list is also refreshed.
            case E_WORLD_EVENT.PLAYER_LEVEL_UP:
            case E_WORLD_EVENT.TOWN_FIELDPROP_CHANGED:
                SetDirtyView();
                if (eventID == E_WORLD_EVENT.PLAYER_LEVEL_UP && ManagerBase<DataManager>.Instance.IsInMyTown())
                {
                    ManagerBase<DataManager>.Instance.GetPropManage().RefreshDataList(); // 레벨 업 시 도감의 New Tag 표시를 위해서
                }
                break;

            case E_WORLD_EVENT.TOWN_OWNER_OUTFIT_CHANGED:
                SetDirtyNewIcon();
                break;

            // Disabling here keeps Update from rebuilding the view while the scene is switching.
            case E_WORLD_EVENT.SCENE_BEFORE_CHANGING:
                SetHUDComponentsEnabled(false);
                break;

            // Marks the view dirty before re-enabling, so the first enabled Update rebuilds the
            // layout for the new scene.
            case E_WORLD_EVENT.SCENE_CHANGED:
                SetDirtyView();
                SetHUDComponentsEnabled(true);
                break;
            }
        }

        return false;
    }

    public void UpdateCompass()
    {
        Transform compass = GetCompassTarget();

        if (ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            compass.parent.gameObject.SetActive(true);
            // Rotate is relative, so the icon's current z angle is subtracted to land it on yaw
            // minus 145. Example: yaw 200 and z 30 give (200 - 145 - 30) % 360 = 25, which leaves
            // z at 55. C# % keeps the sign, so a negative result turns the icon the other way.
            compass.Rotate(Vector3.forward * ((GameManager.Scene.CameraController.currentSetting.yaw.value - 145.0f - compass.localEulerAngles.z) % 360.0f));
        }
        else
        {
            // Indoors, the whole compass parent is hidden.
            compass.parent.gameObject.SetActive(false);
        }
    }

    private Transform GetCompassTarget()
    {
        return transform.Find("RT/V/Compass/Icon");
    }

    private void UpdateNetworkAntenna()
    {
        isNetworkLow = ManagerBase<NetworkManager>.Instance.IsOffline(TSocketType.TS);

        // Show Network Alert
        if (isNetworkLow)
        {
            // The IsWidgetActive checks keep the alert from being shown or hidden again every
            // frame while the socket state stays the same.
            if (!ManagerBase<WidgetManager>.Instance.IsWidgetActive("Network Alert Widget"))
            {
                ManagerBase<WidgetManager>.Instance.ShowWidget("Network Alert Widget");
            }
        }
        else
        {
            if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Network Alert Widget"))
            {
                ManagerBase<WidgetManager>.Instance.HideWidget("Network Alert Widget");
            }
        }
    }

    public void HideSocialMenu()
    {
        // Toggles only while the submenu is active, so this call can only close it.
        if (hudSubMenu.IsActive())
        {
            ToggleMenu(HudMenuType.MenuBar);
        }
    }

    public void ShowShopButton()
    {
        // The shop and back-to-town buttons both live in the LB region, so each of these methods
        // simply expands that region.
        ExpandLB();
    }

    public void ShowSocialButton()
    {
        ExpandRB();
    }

    public void ShowBackMyTownButton() 
    {
        ExpandLB();
    }

    private Vector2 AdjustShrinkPosition(HUDAnimTarget targetIndex)
    {
        int index = (int)targetIndex;
        // Hidden position minus the safe-area pixel offset for the region's anchor side. Example:
        // if the offset for LTVert were (0, 44), the hidden position (0, 100) would become (0,
        // 56).
        Vector2 offset = GUIUtil.GetPixelOffsetOfSafeArea(this.gameObject, hudAnimTargetToTAnchorSide[index]);
        return hudShrinkPositions[index] - offset;
    }

    private Vector2 AdjustExpandPosition(HUDAnimTarget targetIndex)
    {
        int index = (int)targetIndex;

        // Shown positions are used as stored, without any safe-area adjustment.
        return hudExpandPositions[index];
    }

    public void HideAll()
    {
        // Instant hide of every region. The instant RB path also hides the submenu, ShrinkLB
        // clears lbActive, and LTHButton is left in place in PondFishing state.
        ShrinkLTVert(true);
        ShrinkLTHoriz(true);
        ShrinkLTHButton(true);

        ShrinkRT(true);
        ShrinkLB(true);

        ShrinkRB(true);
        ShrinkT(true);
        ShrinkB(true);
        ShrinkL(true);
        ShrinkR(true);
    }

    public void ExpandAll()
    {
        // Each region has its own tween slot and moves independently; ExpandB and ExpandL may do
        // nothing, depending on the cached town data.
        ExpandLTVert();
        ExpandLTHoriz();
        ExpandLTHButton();

        ExpandRT();
        ExpandLB();

        ExpandRB();
        ExpandT();
        ExpandB();
        ExpandL();
        ExpandR();

        // set notice button state
        if (!ManagerBase<WidgetManager>.Instance.IsWidgetActive("Emotion Widget"))
        {
            // The right side menu stays hidden while the Emotion widget is open.
            GetRSideMenu().Show();
        }
    }

    public void ShrinkAll()
    {
        // Tweened counterpart of HideAll; the tweened RB path calls ShowMenu(false) on the submenu
        // instead of hiding it.
        ShrinkLTVert(false);
        ShrinkLTHoriz(false);
        ShrinkLTHButton(false);

        ShrinkRT(false);
        ShrinkLB(false);

        ShrinkRB(false);
        ShrinkT(false);
        ShrinkB(false);
        ShrinkL(false);
        ShrinkR(false);
    }

    public void ExpandBottom()
    {
        // Expands LB, the bottom and both side regions, leaving the top and left-top regions as
        // they are.
        ExpandLB();

        ExpandRB();
        ExpandB();
        ExpandL();
        ExpandR();
    }

    public void ShrinkBottom(bool expandOthers = false)
    {
        ShrinkLB();

        ShrinkRB();
        ShrinkB();
        ShrinkL();
        ShrinkR();

        // With expandOthers, the top and left-top regions come back and the right side menu is
        // shown, without the Emotion widget check that ExpandR makes.
        if (expandOthers)
        {
            ExpandLTVert();
            ExpandLTHoriz();
            ExpandLTHButton();

            ExpandRT();
            ExpandT();

            GetRSideMenu().Show();
        }
    }

    /// <summary>
    /// T is never shrunk here. expandChat keeps the right regions in place, which also skips
    /// ShrinkR's chat widget setup, and expandOthers additionally expands T.
    /// </summary>
    public void ShrinkExceptTop(bool expandOthers = false, bool expandChat = false)
    {
        ShrinkLB();

        ShrinkRB();
        ShrinkB();

        ShrinkLTVert();
        ShrinkLTHoriz();
        ShrinkLTHButton();

        ShrinkRT();

        ShrinkL();
        if (!expandChat)
        {
            ShrinkR();
        }

        if (expandOthers)
        {
            ExpandT();
        }
    }

    private void HideHUD(Transform target, HUDAnimTarget targetIndex)
    {
        // Snaps to the adjusted hidden position and deactivates, without starting a tween or
        // touching the tween slot.
        target.localPosition = AdjustShrinkPosition(targetIndex);
        target.gameObject.SetActive(false);
    }

    private void ExpandHUD(Transform target, HUDAnimTarget targetIndex)
    {
        int index = (int)targetIndex;

        // Cancels any move still running on this region so the new expand starts from the current
        // position.
        if (hudTweenIDs[index] != 0)
        {
            LeanTween.cancel(hudTweenIDs[index]);
        }

        Vector2 srcPosition = AdjustShrinkPosition(targetIndex);
        Vector2 dstPosition = AdjustExpandPosition(targetIndex);

        // Activated before the tween so the slide is visible; it starts from wherever the region
        // currently sits.
        target.gameObject.SetActive(true);
        
        // Duration scales with the distance left: at the hidden position the ratio is 0 and the
        // full time is used. Example for LTVert with no safe-area offset: at (0, 50) the ratio is
        // 50/100 = 0.5, so the time is Lerp(0.5, 0, 0.5) = 0.25 s.
        float tweenTime = Mathf.Lerp(hudExpandTimes[index], 0.0f, Vector2.Distance(target.localPosition, srcPosition) / Vector2.Distance(dstPosition, srcPosition));

        hudTweenIDs[index] = LeanTween.moveLocal(target.gameObject, dstPosition, tweenTime).setEase(hudExpandTweens[index]).setOnComplete((_) => 
        {
            hudTweenIDs[index] = 0;
            // Only the LTHoriz region triggers the point-icon flip when its expand finishes.
            if (targetIndex == HUDAnimTarget.LTHoriz) 
            {
                CheckPointIconTransition();
            }
        }).uniqueId;
    }

    private void ShrinkHUD(Transform target, HUDAnimTarget targetIndex, Core.Action handler = null)
    {
        int index = (int)targetIndex;

        if (hudTweenIDs[index] != 0)
        {
            LeanTween.cancel(hudTweenIDs[index]);
        }

        Vector2 srcPosition = AdjustShrinkPosition(targetIndex);
        Vector2 dstPosition = AdjustExpandPosition(targetIndex);

        // Mirror of ExpandHUD: the ratio measures distance from the hidden position, so a fully
        // shown region (ratio 1) takes the full shrink time and one already hidden takes 0.
        // Example: LTHoriz at (-150, 0) with no offset gives 150/300 = 0.5, so 0.25 s.
        float tweenTime = Mathf.Lerp(0f, hudShrinkTimes[index], Vector2.Distance(target.localPosition, srcPosition) / Vector2.Distance(dstPosition, srcPosition));

        hudTweenIDs[index] = LeanTween.moveLocal(target.gameObject, srcPosition, tweenTime).setEase(hudShrinkTweens[index]).setOnComplete((_) => {
            // A handler replaces the deactivation, so the region stays active unless the handler
            // turns it off.
            if (handler == null)
            {
                target.gameObject.SetActive(false);
            }
            else
            {
                handler();
            }

            hudTweenIDs[index] = 0;
        }).uniqueId;
    }

    //
    // LTVert
    //

    private void ExpandLTVert()
    {
        // Each region's pair of methods looks up its transform by a child path under this widget;
        // that path must match the prefab hierarchy.
        ExpandHUD(transform.Find("LT/V"), HUDAnimTarget.LTVert);
    }

    private void ShrinkLTVert(bool noTween = false)
    {
        // noTween snaps the region hidden at once instead of sliding it.
        if (noTween)
        {
            HideHUD(transform.Find("LT/V"), HUDAnimTarget.LTVert);
            return;
        }

        ShrinkHUD(transform.Find("LT/V"), HUDAnimTarget.LTVert);
    }

    //
    // LTHoriz
    //

    private void ExpandLTHoriz()
    {
        ExpandHUD(transform.Find("LT/H"), HUDAnimTarget.LTHoriz);
    }

    private void ShrinkLTHoriz(bool noTween = false)
    {
        if (noTween)
        {
            HideHUD(transform.Find("LT/H"), HUDAnimTarget.LTHoriz);
            return;
        }

        ShrinkHUD(transform.Find("LT/H"), HUDAnimTarget.LTHoriz);
    }

    //
    // LTHButton
    //

    private void ExpandLTHButton()
    {
        ExpandHUD(transform.Find("LT/HButton"), HUDAnimTarget.LTHButton);
    }

    private void ShrinkLTHButton(bool noTween = false)
    {
        // In PondFishing state the button row is never hidden, whether by tween or instantly.
        if (ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.PondFishing)
        {
            if (noTween)
            {
                HideHUD(transform.Find("LT/HButton"), HUDAnimTarget.LTHButton);
                return;
            }

            ShrinkHUD(transform.Find("LT/HButton"), HUDAnimTarget.LTHButton);
        }
    }

    //
    // RT
    //

    private void ExpandRT()
    {
        ExpandHUD(transform.Find("RT/V"), HUDAnimTarget.RT);
    }

    private void ShrinkRT(bool noTween = false)
    {
        if (noTween)
        {
            HideHUD(transform.Find("RT/V"), HUDAnimTarget.RT);
            return;
        }

        ShrinkHUD(transform.Find("RT/V"), HUDAnimTarget.RT);
    }

    private Transform GetLBTarget()
    {
        return transform.Find("LB/H");
    }

    //
    // LB
    //

    private void ExpandLB(bool fxMode = false)
    {
        // Expansions in fxMode come from AttachDecoFX and leave lbActive unchanged, so
        // DetachDecoFX can tell whether the region was also opened for its own sake.
        if (!fxMode)
        {
            lbActive = true;
        }

        ExpandHUD(GetLBTarget(), HUDAnimTarget.LB);
    }

    private void ShrinkLB(bool noTween = false, Core.Action onComplete = null)
    {
        Transform t = GetLBTarget();
        // Any shrink clears lbActive, whether it is tweened or instant.
        lbActive = false;
        if (noTween)
        {
            HideHUD(t, HUDAnimTarget.LB);
            // The instant path calls onComplete right away, matching what the tweened path's
            // completion handler does.
            if (onComplete != null)
            {
                onComplete();
            }
            return;
        }

        ShrinkHUD(t, HUDAnimTarget.LB, onComplete);
    }

    //
    // RB
    //

    private void ExpandRB()
    {
        // RB is made of two regions that are moved together.
        ExpandHUD(transform.Find("RBSafe/H"), HUDAnimTarget.RBSafe);
        ExpandHUD(transform.Find("RBUnsafe/H"), HUDAnimTarget.RBUnsafe);

        // reopen submenu
        if (hudSubMenu.IsToggleOn() && GetMenuBarTarget().gameObject.activeSelf)
        {
            // The submenu reopens only when it was toggled on and the MenuBar button is active.
            hudSubMenu.ShowMenu(true);
        }
    }

    private void ShrinkRB(bool noTween = false)
    {
        if (noTween)
        {
            HideHUD(transform.Find("RBSafe/H"), HUDAnimTarget.RBSafe);
            HideHUD(transform.Find("RBUnsafe/H"), HUDAnimTarget.RBUnsafe);

            // The instant hide closes the submenu outright; the tweened path calls ShowMenu(false)
            // instead.
            hudSubMenu.Hide();
        }
        else
        {
            ShrinkHUD(transform.Find("RBSafe/H"), HUDAnimTarget.RBSafe);
            ShrinkHUD(transform.Find("RBUnsafe/H"), HUDAnimTarget.RBUnsafe);

            hudSubMenu.ShowMenu(false); 
        }
    }

    //
    // T (= Top)
    //

    private void ExpandT()
    {
        ExpandHUD(transform.Find("T/V"), HUDAnimTarget.T);
    }

    private void ShrinkT(bool noTween = false)
    {
        if (noTween)
        {
            HideHUD(transform.Find("T/V"), HUDAnimTarget.T);
            return;
        }

        ShrinkHUD(transform.Find("T/V"), HUDAnimTarget.T);
    }

    //
    // B (= Bottom)
    //

    private void ExpandB()
    {
        // The bottom region expands only with cached town data whose pond fishing has started;
        // otherwise the call does nothing.
        if (townData == null)
        {
            return;
        }

        if (!townData.IsPondFishingStarted())
        {
            return;
        }

        ExpandHUD(transform.Find("B/V"), HUDAnimTarget.B);
    }

    private void ShrinkB(bool noTween = false)
    {
        if (noTween)
        {
            HideHUD(transform.Find("B/V"), HUDAnimTarget.B);
            return;
        }

        ShrinkHUD(transform.Find("B/V"), HUDAnimTarget.B);
    }

    //
    // L (= Left)
    //

    public void ExpandL()
    {
        // The left region needs cached town data; without it the call does nothing.
        if (townData == null)
        {
            return;
        }

        ExpandHUD(transform.Find("L/H"), HUDAnimTarget.L);
    }

    private void ShrinkL(bool noTween = false)
    {
        if (noTween)
        {
            HideHUD(transform.Find("L/H"), HUDAnimTarget.L);
            return;
        }

        ShrinkHUD(transform.Find("L/H"), HUDAnimTarget.L);
    }

    //
    // R (= Right)
    //

    public void ExpandR()
    {
        ExpandHUD(transform.Find("RSafe/H"), HUDAnimTarget.RSafe);
        ExpandHUD(transform.Find("RUnsafe/H"), HUDAnimTarget.RUnsafe);

        // As in ExpandAll, the right side menu is shown only while the Emotion widget is closed.
        if (!ManagerBase<WidgetManager>.Instance.IsWidgetActive("Emotion Widget"))
        {
            GetRSideMenu().Show();
        }
    }

    private void ShrinkR(bool noTween = false)
    {
        if (noTween)
        {
            HideHUD(transform.Find("RSafe/H"), HUDAnimTarget.RSafe);
            HideHUD(transform.Find("RUnsafe/H"), HUDAnimTarget.RUnsafe);
        }
        else
        {
            ShrinkHUD(transform.Find("RSafe/H"), HUDAnimTarget.RSafe);
            ShrinkHUD(transform.Find("RUnsafe/H"), HUDAnimTarget.RUnsafe);
        }

        // Runs on both paths: when GetWidget returns null, the chat widget is shown and shrunk at
        // once, so a chat widget exists after any right-side shrink.
        ChatWidget chatWidget = ManagerBase<WidgetManager>.Instance.GetWidget<ChatWidget>("Chat Widget");
        if (chatWidget == null)
        {
            chatWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("Chat Widget") as ChatWidget;
            chatWidget.Shrink();
        }
    }

    private void CheckPointIconTransition()
    {
        // The interior point icon has priority over the field point icon; when neither is active,
        // the pending flag is dropped without playing the effect.
        if (dirtyPointIcon)
        {
            Transform interiorPointTarget = hudStats.GetInteriorPointTarget();
            if (interiorPointTarget.gameObject.activeSelf)
            {
                StartCoroutine(PlayPointIconFX(interiorPointTarget));
            }
            else
            {
                Transform fieldPointTarget = hudStats.GetFieldPointTarget();
                if (fieldPointTarget.gameObject.activeSelf)
                {
                    StartCoroutine(PlayPointIconFX(fieldPointTarget));
                }
                else
                {
                    dirtyPointIcon = false;
                }
            }
        }
    }

    private IEnumerator PlayPointIconFX(Transform pointTarget)
    {
        var pointIcon = pointTarget.Find("Icon");
        // The flip waits 0.1 s, turns to 180 degrees on Y at 1.1 scale over 0.4 s, then returns to
        // 0 degrees at scale 1 over 0.4 s; the pending flag clears only after that.
        yield return new WaitForSeconds(0.1f);
        LeanTween.rotateY(pointIcon.gameObject, 180.0f, 0.4f);
        LeanTween.scale(pointIcon.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.4f);
        yield return new WaitForSeconds(0.4f);
        LeanTween.rotateY(pointIcon.gameObject, 0.0f, 0.4f);
        LeanTween.scale(pointIcon.gameObject, Vector3.one, 0.4f);

        dirtyPointIcon = false;
    }

    private void ExpandNewIcon(Transform newIcon, int count)
    {
        UILabel l = newIcon.Find("Anim/Text").GetComponent<UILabel>();
        int oldcount = 0;

        // The pulse starts only when the old label parses as a number and the new count is larger.
        // Example: "2" followed by count 3 starts it, while "N" fails to parse, so "N" followed by
        // 3 does not.
        if (int.TryParse(l.text, out oldcount) && count > oldcount)
        {
            StartNewAnimation(newIcon);
        }

        // A count of 0 means new but uncounted and shows "N"; positive counts are formatted with
        // ToNumberString.
        if (count > 0)
        {
            l.text = count.ToNumberString();
        }
        else
        {
            l.text = "N";
        }

        // A badge that was hidden pops from zero to full scale over 0.3 s with easeOutBack; a
        // badge that is already visible only gets new text.
        if (!newIcon.gameObject.activeSelf)
        {
            newIcon.gameObject.SetActive(true);
            newIcon.localScale = Vector3.zero;
            LeanTween.scale(newIcon.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBack);
        }
    }

    private void ShrinkNewIcon(Transform newIcon)
    {
        // Scales the badge to zero over 0.3 s and then deactivates it; this runs even if the badge
        // is already hidden.
        LeanTween.scale(newIcon.gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInBack).setOnComplete(
            (_) => { newIcon.gameObject.SetActive(false); }
        );
    }

    private void StartNewAnimation(Transform newIcon)
    {
        if (newIcon == null)
        {
            return;
        }

        // Looping keeps the pulse running until StopNewAnimation; playAutomatically is set here
        // and cleared there.
        newIcon.Find("Anim").GetComponent<Animation>().clip.wrapMode = WrapMode.Loop;
        newIcon.Find("Anim").GetComponent<Animation>().Play();
        newIcon.Find("Anim").GetComponent<Animation>().playAutomatically = true;
    }

    private void StopNewAnimation(Transform newIcon)
    {
        if (newIcon == null)
        {
            return;
        }

        // Clears playAutomatically and stops the pulse started by StartNewAnimation.
        newIcon.Find("Anim").GetComponent<Animation>().playAutomatically = false;
        newIcon.Find("Anim").GetComponent<Animation>().Stop();
    }

    public Transform GetPropStoreTarget()
    {
        // PropShop and Edit sit inside the LB grid that RepositionEditButton re-lays; the
        // remaining LB targets are direct children of LB/H.
        return transform.Find("LB/H/Grid/PropShop");
    }

    public Transform GetEditTarget()
    {
        return transform.Find("LB/H/Grid/Edit");
    }

    public Transform GetFieldDecoTarget()
    {
        return transform.Find("LB/H/FieldDeco");
    }

    public Transform GetHomeDecoTarget()
    {
        return transform.Find("LB/H/HomeDeco");
    }

    public Transform GetDecoFXTarget()
    {
        return transform.Find("LB/H/DecoFX");
    }

    public Transform GetBackMyTownTarget()
    {
        return transform.Find("LB/H/MyTown");
    }

    public Transform GetMenuBarTarget()
    {
        return transform.Find("RBSafe/H/MenuBar");
    }

    public void ToggleMenu(HudMenuType menuType)
    {
        // The MenuBar button toggles the submenu, while the deco buttons switch to the outdoor or
        // indoor placement-ready UI state.
        if (menuType == HudMenuType.MenuBar)
        {
            hudSubMenu.Toggle();
        }
        else if (menuType == HudMenuType.FieldDeco)
        {
            ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceOutdoorReady());
        }
        else if (menuType == HudMenuType.HomeDeco)
        {
            ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceIndoorReady());
        }

        // Opening any menu stops the pulse on that menu's "New" badge; GetMenu must map the type
        // to a button.
        StopNewAnimation(GetMenu(menuType).Find("New"));
    }

    public WidgetBaseEx.WidgetState GetMenuState(HudMenuType menuType)
    {
        // Expanded or Shrinked follows whether the matching widget or the submenu is active; menu
        // types not mapped here return Undefined.
        if (menuType == HudMenuType.FieldDeco)
        {
            if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("PropSelect Widget"))
            {
                return WidgetBaseEx.WidgetState.Expanded;
            }
            else
            {
                return WidgetBaseEx.WidgetState.Shrinked;
            }
        }
        else if (menuType == HudMenuType.MenuBar)
        {
            if (hudSubMenu.IsActive())
            {
                return WidgetBaseEx.WidgetState.Expanded;
            }
            else
            {
                return WidgetBaseEx.WidgetState.Shrinked;
            }
        }
        else if (menuType == HudMenuType.HomeDeco)
        {
            if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Place Indoor Widget"))
            {
                return WidgetBaseEx.WidgetState.Expanded;
            }
            else
            {
                return WidgetBaseEx.WidgetState.Shrinked;
            }
        }

        return WidgetBaseEx.WidgetState.Undefined;
    }

    private Transform GetMenu(HudMenuType menuType)
    {
        switch (menuType)
        {
            case HudMenuType.MenuBar:
                return GetMenuBarTarget();
            case HudMenuType.FieldDeco:
                return GetFieldDecoTarget();
            case HudMenuType.HomeDeco:
                return GetHomeDecoTarget();
        }

        // Menu types other than the three buttons map to null.
        return null;
    }

    private void UpdateNewIconOnMenu(HudMenuType menuType, bool active, int newCount)
    {
        Transform newIcon = GetMenu(menuType).Find("New");
        // The badge shows when the caller flags news or the count is positive. Example: FieldDeco
        // with count 4 shows "4", MenuBar with active true and count 0 shows "N", and false with 0
        // shrinks the badge.
        if (active || newCount > 0)
        {
            ExpandNewIcon(newIcon, newCount);
        }
        else
        {
            ShrinkNewIcon(newIcon);
        }
    }

    //
    // hud deco fx
    //
    private int decoTweenID = 0;
    /// <summary>
    /// Nesting count of AttachDecoFX/DetachDecoFX calls: the first attach switches the effect on
    /// and a return to 0 switches it off. decoTweenID holds the overlay fade tween's id, or 0 when
    /// no fade is running.
    /// </summary>
    private int decoFxAttachCount = 0;

    public void AttachDecoFX()
    {
        decoFxAttachCount++;

        // Only the first attach does any work; nested attaches after it only increment the count.
        if (decoFxAttachCount == 1)
        {
            // Raises the LB panel's depth before expanding it, so the region draws above others
            // while the effect lasts.
            SetDecoFXMode();

            ExpandLB(true);

            // The overlay fades in only when neither deco button is visible; a running fade is
            // cancelled first, and the panel then goes from alpha 0 to 1 over 0.5 s.
            if (!GetFieldDecoTarget().gameObject.activeSelf && !GetHomeDecoTarget().gameObject.activeSelf)
            {
                if (decoTweenID != 0)
                {
                    LeanTween.cancel(decoTweenID);
                }

                UIPanel panel = GetDecoFXTarget().GetComponent<UIPanel>();
                panel.gameObject.SetActive(true);
                panel.alpha = 0.0f;

                decoTweenID = LeanTween.value(gameObject, (float a) =>
                {
                    panel.alpha = a;
                }, panel.alpha, 1.0f, 0.5f).setOnComplete(() =>
                {
                    decoTweenID = 0;
                }).id;
            }
        }
    }

    /// <summary>
    /// True when LB was expanded normally, i.e. not through AttachDecoFX; DetachDecoFX reads it.
    /// </summary>
    private bool lbActive = false;
    public void DetachDecoFX()
    {
        decoFxAttachCount--;

        // The overlay fades out only when the last attach is released.
        if (decoFxAttachCount == 0)
        {
            DisappearDecoFX();
        }

        // 원래 On 상태였으면 복구시키지 않고 Off 상태였으면 Off 시킨다.
        if (lbActive)
        {
            // LB was open before the effect started, so only the depth is restored and the region
            // stays shown.
            SetDecoNormal();
        }
        else
        {
            if (decoFxAttachCount == 0)
            {
                // LB was opened only for the effect, so after the last detach it slides back and
                // the depth is restored when the slide ends; because a handler is passed,
                // ShrinkHUD leaves the LB object active.
                ShrinkLB(false, () =>
                {
                    SetDecoNormal();
                });
            }
        }
    }

    private void DisappearDecoFX()
    {
        // Fades the overlay from its current alpha to 0 over 0.5 s and then deactivates it, under
        // the same both-buttons-hidden condition as the fade-in.
        if (!GetFieldDecoTarget().gameObject.activeSelf && !GetHomeDecoTarget().gameObject.activeSelf)
        {
            if (decoTweenID != 0)
            {
                LeanTween.cancel(decoTweenID);
            }

            UIPanel panel = GetDecoFXTarget().GetComponent<UIPanel>();
            decoTweenID = LeanTween.value(gameObject, (float a) =>
            {
                panel.alpha = a;
            }, panel.alpha, 0.0f, 0.5f).setOnComplete(() =>
            {
                panel.gameObject.SetActive(false);
                decoTweenID = 0;
            }).id;
        }
    }

    private bool IsDecoFXMode()
    {
        return decoFxAttachCount > 0;
    }

    private void SetDecoNormal()
    {
        Transform animTarget = GetLBTarget();
        UIPanel animPanel = animTarget.GetComponent<UIPanel>();
        // The depth is copied back from the parent panel only while LB is active.
        if (animPanel != null && animPanel.gameObject.activeSelf)
        {
            animPanel.depth = animPanel.parentPanel.depth;
        }
    }

    private void SetDecoFXMode()
    {
        Transform animTarget = GetLBTarget();
        UIPanel animPanel = animTarget.GetComponent<UIPanel>();
        if (animPanel != null)
        {
            // A fixed depth of 299 replaces the panel's depth until SetDecoNormal copies the
            // parent panel's depth back.
            animPanel.depth = 299;
        }
    }

    public void OnToggleMenu(GameObject menu)
    {
        // Finds out which button was pressed by comparing its transform with the three menu
        // targets; the deco buttons are ignored while the deco effect is active.
        if (menu.transform == GetMenuBarTarget())
        {
            ToggleMenu(HudMenuType.MenuBar);
        }
        else if (menu.transform == GetFieldDecoTarget())
        {
            if (IsDecoFXMode()) return;
            ToggleMenu(HudMenuType.FieldDeco);
        }
        else if (menu.transform == GetHomeDecoTarget())
        {
            if (IsDecoFXMode()) return;
            ToggleMenu(HudMenuType.HomeDeco);
        }
    }

    public void OnClickPropStore()
    {
        // Ignored during the deco effect, outside the Normal and Tutorial states, and outside the
        // player's own town.
        if (IsDecoFXMode()) return;
        if (ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Normal
            && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Tutorial)
        {
            return;
        }

        if (!ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            return;
        }

        ManagerBase<UIManager>.Instance.ChangeToGUIView("Prop Store Widget", GUIViewOption.Default, null);
    }

    public void OnClickPlaceMode()
    {
        // Blocked in tutorial mode and outside Normal state; picks outdoor or indoor placement
        // from the player's location, passing null and true to the select state.
        if (ManagerBase<UIManager>.Instance.IsTutorialMode())
        {
            return;
        }

        if (ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Normal)
        {
            return;
        }

        if (ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceOutdoorSelect(null, true));
        }
        else
        {
            ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceIndoorSelect(null, true));
        }
    }

    public void OnClickProfile()
    {
        // Allowed in the Normal and Tutorial states; NPC towns (ID -1) are skipped, and otherwise
        // the resident's info is shown.
        if (ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Normal
            && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Tutorial)
        {
            return;
        }

        if (ManagerBase<DataManager>.Instance.GetTown().ID == -1L)
        {
            return;
        }

        ManagerBase<UIManager>.Instance.ShowAvatarInfo(ManagerBase<DataManager>.Instance.GetResident().ID);
    }

    public void OnClickLevel()
    {
        if (ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Normal)
        {
            return;
        }

        // The level preview needs a table row for the next level: at level 10, row 11 is read, and
        // the preview for level 11 opens only when that row is non-null.
        UserLevel user_level = BlueprintStorage.Instance.Tables.UserLevel[this.avatarData.Level + 1];
        if (user_level != null) 
        {
            ManagerBase<UIManager>.Instance.ChangeToGUIView<LevelUpWidget>("Level Up Widget", GUIViewOption.Default, (LevelUpWidget a) => { a.viewType = LevelUpWidget.VIEW_TYPE.LEVEL_PREVIEW; a.level = this.avatarData.Level + 1; });
        }
    }

    public void OnClickAddFriend(GameObject button)
    {
        short gameFriendCount = ManagerBase<DataManager>.Instance.GetMyAvatar().GameFriendCount;
        int gameFriendCountMax = BlueprintStorage.Instance.GetConstantInt(ConstantType.GameFriendCountMax);
        // The cap check compares the short friend count with the configured maximum for exact
        // equality.
        if (gameFriendCount == gameFriendCountMax)
        {
            ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_FriendCountMax");
        }
        else 
        {
            QuestionWidget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Question Widget") as QuestionWidget;
            widget.questionText = StringUtil.GetUIString("Question_AddFriend");
            // On Yes, the add request is sent and the Add/Delete friend buttons under LT/H swap at
            // once, without waiting for a reply.
            widget.resultCallback = GOAction<QuestionResult>.New(base.gameObject).OnLive((QuestionResult result) =>
            {
                if (result == QuestionResult.Yes)
                {
                    NetworkHelper.SendFriendAdd(ManagerBase<DataManager>.Instance.GetResident().ID);
                    transform.Find("LT/H/AddFriend").gameObject.SetActive(false);
                    transform.Find("LT/H/DelFriend").gameObject.SetActive(true);
                }
            });
        }
    }

    public void OnClickDelFriend(GameObject button)
    {
        QuestionWidget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Question Widget") as QuestionWidget;
        widget.questionText = StringUtil.GetUIString("Question_RemoveFriend");
        // Mirror of OnClickAddFriend: on Yes, the remove request is sent and the two buttons swap
        // back immediately.
        widget.resultCallback = GOAction<QuestionResult>.New(base.gameObject).OnLive((QuestionResult result) =>
        {
            if (result == QuestionResult.Yes)
            {
                NetworkHelper.SendFriendRemove(ManagerBase<DataManager>.Instance.GetResident().ID);
                transform.Find("LT/H/AddFriend").gameObject.SetActive(true);
                transform.Find("LT/H/DelFriend").gameObject.SetActive(false);
            }
        });
    }

    public void OnClickWatering()
    {
        // Each HUD-tip handler from here on uses the same gate: it is ignored in tutorial mode or
        // while a HUD tip is active, and opens its tip only in Normal state.
        if (ManagerBase<UIManager>.Instance.IsTutorialMode())
        {
            return;
        }

        if(ManagerBase<UIManager>.Instance.IsActiveHudTips())
        {
            return;
        }

        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal)
        {
            ManagerBase<WidgetManager>.Instance.ShowWidget("Hudtip Watering");
        }
    }

    public void OnClickLetter(GameObject sender)
    {
        if (ManagerBase<UIManager>.Instance.IsTutorialMode())
        {
            return;
        }

		if(ManagerBase<UIManager>.Instance.IsActiveHudTips())
		{
			return;
		}

        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal)
        {
            ManagerBase<WidgetManager>.Instance.ShowWidget("Hudtip Letter");
        }
    }

    public void OnClickFeed()
    {
        if (ManagerBase<UIManager>.Instance.IsTutorialMode())
        {
            return;
        }

		if(ManagerBase<UIManager>.Instance.IsActiveHudTips())
		{
			return;
		}

        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal)
        {
            ManagerBase<WidgetManager>.Instance.ShowWidget("Hudtip Fish Feed");
        }
    }

    public void OnClickPackage()
    {
        if (ManagerBase<UIManager>.Instance.IsTutorialMode())
        {
            return;
        }

		if(ManagerBase<UIManager>.Instance.IsActiveHudTips())
		{
			return;
		}

        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal)
        {
            ManagerBase<WidgetManager>.Instance.ShowWidget("Hudtip Package");
        }
    }

    public void OnClickSpecialty()
    {
        if (ManagerBase<UIManager>.Instance.IsTutorialMode())
        {
            return;
        }
		if(ManagerBase<UIManager>.Instance.IsActiveHudTips())
		{
			return;
		}

        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal)
        {
            ManagerBase<WidgetManager>.Instance.ShowWidget("Hudtip Specialty");
        }
    }

    public void OnClickRose()
    {
        if (ManagerBase<UIManager>.Instance.IsTutorialMode())
        {
            return;
        }
		if(ManagerBase<UIManager>.Instance.IsActiveHudTips())
		{
			return;
		}

        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal)
        {
            ManagerBase<WidgetManager>.Instance.ShowWidget("Hudtip Rose");
        }
    }

    public void OnClickChatting()
    {
        // Allowed only in the Normal and PondFishing states, and never in tutorial mode.
        if (ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Normal && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.PondFishing)
        {
            return;
        }

        if (ManagerBase<UIManager>.Instance.IsTutorialMode())
        {
            return;
        }

		// When the chat button's NewT marker is visible, the chat widget is pointed at tab index 1
		// before it opens.
		if(GetRSideMenu().GetChattingTarget().Find("NewT").gameObject.activeInHierarchy == true)
		{
        	ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Chat, 1);
		}

        ManagerBase<WidgetManager>.Instance.ShowWidget("Chat Widget");

		// After the chat opens, the right side menu is hidden and its last-chat time and new-chat
		// icon are refreshed.
		hudRSideMenu.Hide();
		hudRSideMenu.UpdateLastChatTime();
		hudRSideMenu.UpdateNewChatIcon();
    }

    public void OnClickEmotion()
    {
        // Opens the Emotion widget only in Normal state outside tutorial mode; ExpandR and
        // ExpandAll then keep the right side menu hidden while it is open.
        if (ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Normal)
        {
            return;
        }

        if (ManagerBase<UIManager>.Instance.IsTutorialMode())
        {
            return;
        }

        ManagerBase<WidgetManager>.Instance.ShowWidget("Emotion Widget");
    }

    public void OnClickSetting()
    {
        // Opens the settings view without any state check.
        ManagerBase<UIManager>.Instance.ChangeToGUIView("Setting Widget", GUIViewOption.Default, null);
    }

    public void OnClickSurvey()
    {
        // The survey opens only when the list exists and the avatar reports survey support;
        // otherwise an expiry alert is shown and the survey button is removed.
        if (ManagerBase<DataManager>.Instance.GetMyAvatar().SurveyList != null && ManagerBase<DataManager>.Instance.GetMyAvatar().IsSupportedSurvey())
        {
            ManagerBase<UIManager>.Instance.ChangeToGUIView("Survey Widget", GUIViewOption.Default, null);
        }
        else
        {
            ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "Survey_Expired");
            hudSubMenu.HideSurveyButton();
        } 
    }

    public void OnClickRanking()
    {
		if(ManagerBase<UIManager>.Instance.IsTutorialMode()) 
			return;
        if (ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Normal)
        {
            return;
        }
        // Opens the ranking view already switched to fame ranking mode.
        ManagerBase<UIManager>.Instance.ChangeToGUIView<RankingWidget>("Ranking Widget", GUIViewOption.Default, (a) => { a.SetFameRankingMode(); });
    }

    public void OnClickLoginEvent()
    {
		if(ManagerBase<UIManager>.Instance.IsTutorialMode()) 
			return;
        if (ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Normal)
        {
            return;
        }
        // Opens the login event view with the Attendance tab forced active.
        ManagerBase<UIManager>.Instance.ChangeToGUIView<LoginEventWidget>("Login Event Widget", GUIViewOption.Default, (a) => { a.SetForceActivateTab(PayEventType.Attendance); });
    }


	public void OnClickRandomBox()
	{
		if(ManagerBase<UIManager>.Instance.IsTutorialMode()) 
			return;
		if(ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Normal) 
		{
			return;
		}
		ManagerBase<UIManager>.Instance.ChangeToGUIView("RandomBox Widget", GUIViewOption.Default, null);
	}

    // === 건진 물고기 ===
    public void OnClickKeepnet()
    {
		if(ManagerBase<UIManager>.Instance.IsTutorialMode()) 
		{
			return;
		}
		
        if (ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Normal)
        {
            return;
        }
        
        // 건진 물고기 있음
        List<FishKeepnet> keepnetList = ManagerBase<DataManager>.Instance.GetMyAvatar().Keepnet;
        // Only the first keepnet entry is shown; an empty keepnet opens the result state with zero
        // fish, grade and size.
        if (keepnetList.Count > 0)
        {
	        ManagerBase<UIManager>.Instance.ChangeState(new UIStateFishingResult(keepnetList[0].FishRef, keepnetList[0].FishGrade, keepnetList[0].FishSize));
        }
        // 건진 물고기 없음
        else
        {
			ManagerBase<UIManager>.Instance.ChangeState(new UIStateFishingResult(0, 0, 0));
        }
    }

    public void OnClickPondFishing()
    {
		if(ManagerBase<UIManager>.Instance.IsTutorialMode()) 
			return;
		
        if (ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Normal)
        {
            return;
        }
		
		// Every branch of the setup callback sets startTab to 0, so the widget opens on the first
		// tab whatever the pond fishing state is.
		ManagerBase<UIManager>.Instance.ChangeToGUIView<PondFishingWidget>("Pond Fishing Widget", GUIViewOption.Default, (a) =>
		{
			// 보상 획득 가능
			if (GetEventMenu().GetCurrentPondFishingState() == MainHUDEventMenu.PondFishingViewState.Rewardable)
			{
				a.startTab = 0;
			}
			// 예약마감 혹은 진행중에 누른 경우
			else if (GetEventMenu().GetCurrentPondFishingState() == MainHUDEventMenu.PondFishingViewState.Playing
				&& townData.IsJoinedPondFishing(avatarData.ID))
			{
				a.startTab = 0;
			}
			// 예약가능
			else
			{
				a.startTab = 0;
			}
		});
    }

    public void OnClickBackToMyTown()
    {
        // Ignored during the deco effect; in Normal state it leaves for the avatar's home town ID.
        if (IsDecoFXMode())
        {
            return;
        }

        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal)
        {
            SceneHelper.LeaveTown(ManagerBase<DataManager>.Instance.GetMyAvatar().HomeTownID);
        }
    }

    public void OnClickMailBox()
    {
        if (ManagerBase<UIManager>.Instance.IsTutorialMode())
        {
            return;
        }

        if (ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Normal)
        {
            return;
        }

        // Stores the network clock's current time under the mailbox-open key before the mailbox
        // opens.
        ManagerBase<DataManager>.Instance.GetLocal().SetData(PlayerLocalData.Key.Timestamp_MailBoxMenuOpen, ManagerBase<NetworkManager>.Instance.Now);

        ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("MailBox Widget", GUIViewOption.Default, null));
    }

    public void OnClickFriend()
    {
        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal
            || ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Tutorial)
        {
            // The friend view opens without dimming and closes on a touch on the background.
            ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Friend Widget", GUIViewOption.Default | GUIViewOption.NoDim | GUIViewOption.CloseOnTouchBG, null));
        }
    }

    public void OnClickCostume()
    {
        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal
            || ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Tutorial)
        {
            ManagerBase<UIManager>.Instance.ChangeState(new UIStateMyCostume());
        }
    }

    public void OnClickStorage()
    {
        if (ManagerBase<UIManager>.Instance.IsTutorialMode())
        {
            return;
        }

        if (ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Normal)
        {
            return;
        }

		ManagerBase<UIManager>.Instance.ChangeToGUIView<StorageWidget>("Storage Widget", GUIViewOption.Default, (a) => { a.hideTab = false; });
    }

    public void OnClickDweller()
    {
        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal
            || ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Tutorial)
        {
            ManagerBase<UIManager>.Instance.ChangeToGUIView("Dweller Widget", GUIViewOption.Default, null);
        }
    }

    public void OnClickAchieve()
    {
        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal)
        {
            ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Achieve Widget", GUIViewOption.Default, null));
        }
    }

    public void OnClickRoseInfo()
    {
        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal)
        {
            ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Rose Info Widget", GUIViewOption.Default, null));
        }
    }

    public void OnClickFieldPoint()
    {
		if(ManagerBase<UIManager>.Instance.IsActiveHudTips())
		{
			return;
		}
        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal)
        {
            ManagerBase<WidgetManager>.Instance.ShowWidget("Hudtip Field Point");
        }
    }

    public void OnClickInteriorPoint()
    {
		if(ManagerBase<UIManager>.Instance.IsActiveHudTips())
		{
			return;
		}
        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal)
        {
            ManagerBase<WidgetManager>.Instance.ShowWidget("Hudtip Interior Point");
        }
    }

    public void OnClickAddHeart()
    {
		if(ManagerBase<UIManager>.Instance.IsActiveHudTips())
		{
			return;
		}
        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal)
        {
            ManagerBase<WidgetManager>.Instance.ShowWidget("Hudtip Heart");
        }
    }

    public void OnClickAddCoin()
    {
        // Opens the coin shop only in Normal state and only when it is not already active.
        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal &&
            !ManagerBase<WidgetManager>.Instance.IsWidgetActive("Coin Shop Widget"))
        {
            ManagerBase<UIManager>.Instance.ShowCoinShopWidget();
        }
    }

    public void OnClickAddCrystal()
    {
        // Same gate for the diamond shop: Normal state, and not already active.
        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal &&
            !ManagerBase<WidgetManager>.Instance.IsWidgetActive("Diamond Shop Widget"))
        {
            ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
        }
    }

    public void OnClickExitPreview()
    {
        // Warps back without any state or tutorial check.
        SceneHelper.WarpBack();
    }

    public void OnClickCompass()
    {
        Transform compass = GetCompassTarget();
        // Resets the icon to 0 degrees and the camera yaw to 145, which is the yaw that
        // UpdateCompass maps to 0.
        compass.Rotate(Vector3.forward * -compass.localEulerAngles.z);

        CameraController controller = GameManager.Scene.CameraController;

        controller.SetYaw(145.0f);
    }

    public void OnClickSkill()
    {
        // Opens the skill view without any state check.
        ManagerBase<UIManager>.Instance.ChangeToGUIView("Skill Widget", GUIViewOption.Default, null);
    }
}
