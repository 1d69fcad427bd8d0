/*
 * Coordinates the town's touch input, UI state machine and on-screen feedback as a manager reached
 * through UIManager.Instance. Touches flow OnTouchBegin, OnTouchMove, OnTouchEnd; each one first
 * offers the touch to the current UIStateBase and then maintains a single selected object, which
 * TargetActionController resolves into actions on touch end, while Update times long presses and
 * watches for cinematic changes. World and widget events enter through OnMessage, again state
 * first. Permission queries (camera, zoom, avatar move, touch, net sync) combine the current
 * UIState with cinematic and tutorial flags. It also renders avatar and prop portraits into
 * RenderTextures through camera rigs spawned at a height of 5000, shows notification and shop
 * widgets, and turns SystemResult codes into system popups with callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;
using BehaviorTree;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// Receives world and widget events through EventListener.OnMessage and touch, zoom and rotate
/// input through InputListener; both are registered in Awake. The fields currentActionTarget,
/// hasTouchTarget, longTouchStart and longPressUI are shared between the input handlers, Update and
/// the selection helpers, so a change to one path must keep the others' expectations about these
/// flags.
/// </summary>
public class UIManager : ManagerBase<UIManager>, EventListener, InputListener, IUpdatable
{
    /// <summary>
    /// Holds the current UI state; GetCurrentState and GetUIStateBase read its current state's ID
    /// or cast it, so a state must be present at all times, which the constructor ensures by
    /// entering UIStateIdle.
    /// </summary>
    private StateManager stateManager = new StateManager();

    /* Input系 */
    private bool isTouchBegin = false;
    
    // 別のシーンへ行く予定とかでタッチイベントを即時に捕捉できない問題を
    // 踏むのを避けるためにいったんタッチ対象を記録しておく
    private bool hasTouchTarget = false;

    // 現在選択中のオブジェクト
    private GameObject currentActionTarget = null;

    // 現在選択中のオブジェクトに対するアクション
    private TargetActionController actionCtrl = new TargetActionController();

    // 現在のプレイヤーキャラ
    private PlayerCharacter playerCharacter = null;

    /// <summary>
    /// Last SCENE_CHANGED payload, kept so later callers can read the scene type through
    /// LastSceneChangedEventArgs even after the switch to a basic state was deferred.
    /// </summary>
    private SceneChangedEventArgs sceneChangedEventArgs = null;

    /// <summary>
    /// Cinematic request made through SetCinematicMode, as opposed to the cinematic that
    /// IsCinematicMode derives from the player character's state; UnloadTown clears it.
    /// </summary>
    private bool isUserCinematicMode = false;
    /// <summary>
    /// The cinematic value Update last acted on; when IsCinematicMode differs from it, Update calls
    /// ChangeToBasicState once and flips this flag so the change is handled a single time.
    /// </summary>
    private bool cinematicModeOn = false;

    // ui改善
    private TutorialWhitelistElement whitelist = new TutorialWhitelistElement();

    /// <summary>
    /// When set, IsObjectTangible accepts only this object and ignores cinematic and UI state, so
    /// everything else in the scene becomes untouchable.
    /// </summary>
    private GameObject exclusiveTouchTarget = null;

    // アイテムドラッグ中を示すフラグ
    private bool isItemDragging = false;

    // エフェクト
    private bool touchMove = false;
    /// <summary>
    /// Move-destination marker, spawned lazily by SetMoveTarget and afterwards only shown or
    /// hidden, never destroyed here.
    /// </summary>
    private GameObject touchMoveTarget = null;
    /// <summary>
    /// Lazily spawned marker reused by ShowPositionIndicator; HidePositionIndicator only
    /// deactivates it.
    /// </summary>
    private GameObject positionIndicator = null;

    /// <summary>
    /// Fishing marker; ClearFishingTarget nulls this at once while the old object shrinks and
    /// destroys itself, so the next SetFishingTarget spawns a fresh instance.
    /// </summary>
    private GameObject touchFishingTarget = null;

    /// <summary>
    /// Armed on touch begin when the touched object supports long press; Update shows the
    /// long-press widget once 0.2 s have passed and clears this flag.
    /// </summary>
    private bool longTouchStart = false;
    /// <summary>
    /// True while the long-press widget is visible; Update fires the long-press action once 0.5 s
    /// have passed since the touch began.
    /// </summary>
    private bool longPressUI = false;
    // アバター
    public RenderTexture myAvatarRT = null;
    /// <summary>
    /// Resident's portrait; in the player's own town it is the very same RenderTexture object as
    /// myAvatarRT, not a copy.
    /// </summary>
    public RenderTexture residentAvatarRT = null;
    /// <summary>
    /// The portrait currently in use, pointing at either myAvatarRT or residentAvatarRT as
    /// PrepareResidentAvatarPicture decides.
    /// </summary>
    public RenderTexture currentAvatarRT = null;

    // アバター画像をタッチして表示
    public GameObject profileCam = null;
    public GameObject socialInfoCam = null;
    public RenderTexture characterViewRT = null;

    // ランキングスクロール
    public GameObject dwellerCam = null;
    public RenderTexture dwellerViewRT = null;

    // オーナー情報登録
    public GameObject rankerCam = null;
    public RenderTexture rankerViewRT = null;

    // メガホン情報収集
    public GameObject megaphoneCam = null;
    public RenderTexture specialMegaphoneAvatarRT = null;

    // Prop
    public GameObject propStoreCam = null;
    public RenderTexture propStoreViewRT = null;

    /// <summary>
    /// Created lazily by GetStoreUIData and reset to null on every SCENE_CHANGED, so each scene
    /// starts with fresh store data.
    /// </summary>
    private StoreUIData storeUIData = null;

    /// <summary>
    /// Fame hall rigs and their textures are keyed by the same index; StopFameHallLookView removes
    /// an entry from both, which keeps StartFameHallLookView's Add calls from throwing on duplicate
    /// keys.
    /// </summary>
    public Dictionary<int, GameObject> fameHallCamDic = new Dictionary<int, GameObject>();
    public Dictionary<int, RenderTexture> fameHallRenderTexDic = new Dictionary<int, RenderTexture>();

    // イベントポップアップ
    public List<EventData> popupEvents = null;
    /// <summary>
    /// Set by ShowEventPopUp before its first call to ShowFameEffect, so fame changes are shown at
    /// most once until this flag is reset.
    /// </summary>
    public bool isShowFameEffect = false;

    // 各ウィジェットのタブインデックスを保存
    private int[] tabIndexes = new int[9];

    // 各ウィジェットのパネルのオフセットポジションを保存
    private Vector2 panelOffset = new Vector2();

    // constructor
    public UIManager()
    {
        // Entering UIStateIdle here ensures GetCurrentState and GetUIStateBase have a state to
        // read from the first call onward.
        ChangeState(new UIStateIdle());
    }


    //
    // property
    // ==================================

    /// <summary>
    ///  [Interface]
    ///  アクションの参照
    /// </summary>
    ///
    public TargetActionController ActionCtrl
    {
        get { return this.actionCtrl; }
    }

    public SceneChangedEventArgs LastSceneChangedEventArgs
    {
        get { return this.sceneChangedEventArgs; }
    }


    //
    // ManageBase
    // ==================================
    /// <summary>
    ///  Initialize, register listener
    /// </summary>
    /// <remarks>イベントリスナー登録を行う。一部のイベントはここで登録</remarks>
    public override void Awake()
    {
        // Input listener first, then world events; both route into this object's handlers, which
        // in turn forward to the current UI state.
        InputManager.Instance.AddInputListener(this, true);
        WorldEventManager.Instance.AddEventListener(this);
    }

    public override void Start()
    {
        // Clears any leftover actions before the scene starts; the player character is looked up
        // only in town, so outside town playerCharacter stays null and IsCinematicMode and
        // IsPlayerActionable fall back to their non-player results.
        this.actionCtrl.Reset();

        if (GameManager.IsTownScene())
        {
            this.playerCharacter = AvatarManager.Instance.GetPlayerCharacter();
        }
    }

    /// <summary>
    /// アクションターゲットとタッチターゲットの記録をクリア
    /// </summary>
    /// 
    private void ClearActionTarget()
    {
        // Clears only the bookkeeping; unlike DeselectObject it neither stops the selection VFX
        // nor calls actionCtrl.OnDeselect, so callers that need the visuals reset must use
        // DeselectObject.
        this.currentActionTarget = null;
        this.hasTouchTarget = false;
        this.longTouchStart = false;
    }

    /// <summary>
    /// Update UIState
    /// </summary>
    public void Update()
    {
        // The state machine ticks before the town check, so states keep updating outside town even
        // though long-press timing and cinematic tracking below run only in town.
        this.stateManager.Update();

        // townにしか存在しないUIステートがある。townのときだけUIStateを切り替える
        if (!GameManager.IsTownScene())
        {
            return;
        }

        switch (this.GetCurrentState())
        {
            // In these transition, full-screen, dialog and place-selection states the long-press
            // and cinematic checks below are skipped entirely, so a cinematic change that happens
            // while one of them is active is picked up only after the state leaves this list.
            case UIState.Transition:
            case UIState.TransitionPre:
            case UIState.TransitionPost:
            case UIState.TownLeave:
            case UIState.GUIView:
            case UIState.FullScreenView:
            case UIState.Dialog:
            case UIState.PlaceOutdoorSelect:
            case UIState.PlaceIndoorSelect:
                return;
        }

        // センターロングプレスによる文字出し
        if (this.currentActionTarget != null)
        {
            if (this.longTouchStart == true)
            {
                // Both timers count from InputManager.TouchBeginAt rather than from when the
                // widget appeared; for a touch at t = 10.0 the widget shows on the first frame
                // after 10.2, and the long press fires on the first frame after 10.5.
                if (InputManager.Instance.TouchBeginAt + 0.2f < Time.realtimeSinceStartup)
                {
                    // ShowLongPressWidget clears longTouchStart and sets longPressUI, so on the
                    // following frames the else branch takes over and waits for the 0.5 s mark.
                    this.ShowLongPressWidget();
                }
            }
            else if (this.longPressUI == true)
            {
                if (InputManager.Instance.TouchBeginAt + 0.5f < Time.realtimeSinceStartup)
                {
                    // The widget is hidden before HandleLongPress runs, which also clears
                    // longPressUI, so the action fires only once per touch.
                    this.HideLongPressWidget();

                    this.actionCtrl.HandleLongPress(this.currentActionTarget);
                }
            }
        }
        else
        {
            if (this.longPressUI == true)
            {
                // Losing the target, for example through a drag past the cancel distance, removes
                // a widget that is still showing.
                this.HideLongPressWidget();
            }
        }

        if (this.cinematicModeOn != this.IsCinematicMode())
        {
            // Re-evaluates the basic state with the new cinematic value, choosing Cinematic,
            // Tutorial or Normal; the flag flip afterwards keeps this from running again on the
            // next frame.
            UIManager.Instance.ChangeToBasicState();
            this.cinematicModeOn = !this.cinematicModeOn;
        }
    }


    ///
    /// EventListener #################################################################
    /// 

    /// <summary>
    ///  [Interface]
    ///  グローバルイベントを受け取るリスナー
    /// </summary>
    /// <param name="msg">イベントデータ</param>
    /// <returns>true: listenerで処理済み false:listenerで処理済みだがbubbleさせる</returns>
    public bool OnMessage(EventBase msg)
    {
        // 遷移中、現在のステートがUIStateBaseを継承していれば そちらにメッセージを流す
        UIStateBase iuistate = this.stateManager.GetCurrentState() as UIStateBase;

        // The current state gets the message first and returning true stops further handling, so a
        // state can override the manager's own reactions below.
        if ((null != iuistate) && iuistate.OnMessage(msg))
        {
            return true;
        }

        // UIMgr固有の処理
        // => ウィジェット発生イベント
        if (msg is WidgetEvent)
        {
            // Widget events are fully decided by OnWidgetEventMessage; the world event switch
            // below is not reached for them.
            return OnWidgetEventMessage(msg as WidgetEvent);
        }

        // => ワールドマネージャー発生イベント
        if (msg is WorldEvent)
        {
            switch ((E_WORLD_EVENT)msg.MsgType)
            {
                case E_WORLD_EVENT.SCENE_CHANGED:
                    // Store UI data is dropped on every scene change so GetStoreUIData builds a
                    // fresh instance for the new scene.
                    SetStoreUIData(null);
                    sceneChangedEventArgs = (SceneChangedEventArgs)msg.GetParam(0);

                    // 遷移中はすぐに切り替えず、遷移完了時に切り替えに行く
                    if (GetCurrentState() == UIState.Transition)
                    {
                        // During Transition only the arguments are stored; no basic state is
                        // chosen here.
                        break;
                    }

                    if (sceneChangedEventArgs.sceneType != SceneType.Town)
                    {
                        // Non-town scenes keep their current UI state, since the basic states are
                        // chosen only for the town.
                        break;
                    }

                    ChangeToBasicState();
                    break;

                case E_WORLD_EVENT.CHARACTER_GAVE: // fall through
                case E_WORLD_EVENT.CHARACTER_RECEIVED:
                    // Giving or receiving a character ends the user-requested cinematic;
                    // SetCinematicMode still leaves Cinematic active if the player character's own
                    // state keeps IsCinematicMode true.
                    UIManager.Instance.SetCinematicMode(false);
                    break;

                case E_WORLD_EVENT.UI_MY_PROFILE_PICTURE_UPLOADED:
                    if (GameManager.IsTownScene() && DataManager.Instance.IsInMyTown())
                    {
                        // The thumbnail is refreshed only when the player is in town and in their
                        // own town; DownloadResidentPicture checks its conditions again once the
                        // download finishes.
                        DownloadResidentPicture(DataManager.Instance.GetMyAvatarID());
                    }
                    break;

            }
        }

        // Unhandled world events and widget events are reported as not consumed so they bubble to
        // other listeners.
        return false;
    }

    /// <summary>
    ///  ウィジェット生成/操作イベント (UIManager固有の処理)
    /// </summary>
    /// <param name="msg">ウィジェットイベント</param>
    /// <returns>true: listenerで処理済み false:listenerで処理済みだがbubbleさせる</returns>
    private bool OnWidgetEventMessage(WidgetEvent msg)
    {
        switch ((E_WIDGET_EVENT)msg.MsgType)
        {
            case E_WIDGET_EVENT.USER_ACTION_BUTTON_CLICKED:
                // The first parameter must be the ITargetAction of the clicked button; the direct
                // cast throws if another type is sent with this event.
                this.actionCtrl.OnClick((ITargetAction)msg.GetParam(0));
                return true;
        }

        return false;
    }

    public override void UnloadTown()
    {
        // Only the resident portrait and town-scoped flags are reset on leaving a town; myAvatarRT
        // survives until UnloadGame.
        residentAvatarRT = null;

        SceneHelper.SelectVFX.Reset();

        this.isUserCinematicMode = false;
    }

    public override void UnloadGame()
    {
        // Clearing these references makes PrepareResidentAvatarPicture render new portraits the
        // next time it runs, and ClearTabIndex sends every widget back to its first tab.
        myAvatarRT = null;
        residentAvatarRT = null;
        currentAvatarRT = null;

        ClearTabIndex();
    }

    /// <summary>
    ///  [Interface]
    ///  現在の状態がシネマティック状態であるかを取得
    /// </summary>
    /// <returns>true: シネマティック状態</returns>
    public bool IsCinematicMode()
    {
        // A user request wins; otherwise the player character's GIVE, RECEIVE, TRAIN_GET_ON and
        // TRAIN_RUN states count as cinematic, and with no player character the answer is false.
        if (this.isUserCinematicMode)
        {
            return true;
        }

        // プレイヤーキャラのステートで判定
        if (this.playerCharacter != null)
        {
            switch (this.playerCharacter.GetCurrentCharacterState())
            {
                case E_CHARACTER_STATE.GIVE:
                case E_CHARACTER_STATE.RECEIVE:
                case E_CHARACTER_STATE.TRAIN_GET_ON:
                case E_CHARACTER_STATE.TRAIN_RUN:
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    ///  [Interface]
    ///  シネマティック状態への遷移/解除を指定
    /// </summary>
    /// <param name="cinematicMode">true: シネマティック状態に遷移 false: シネマティック状態を解除</param>
    /// <remarks>連続で呼び出し可能。チュートリアル中などが例外</remarks>
    public void SetCinematicMode(bool cinematicMode)
    {
        // The flag is stored even when the state is left unchanged below, so Update's cinematic
        // check or a later ChangeToBasicState still honours it.
        this.isUserCinematicMode = cinematicMode;

        switch (GetCurrentState())
        {
            // 遷移状態では何もしない
            case UIState.Transition:
                // Transition and Dialog keep their state; the stored flag is applied once Update
                // runs again in a basic state.
                return;

            case UIState.Dialog:
                return;

            // 現在が別のシネマティック状態ならば何もしない
            default:
                // IsCinematicMode is re-read rather than using the argument, so passing false
                // while the player is in a GIVE or train state still keeps or enters Cinematic.
                if (this.IsCinematicMode())
                {
                    if (this.GetUIStateBase().ID != (int)UIState.Cinematic)
                    {
                        ChangeState(new UIStateCinematic());
                    }
                }
                else
                {
                    // フラグが解除されている場合、シネマティックならリセット
                    if (this.GetUIStateBase().ID == (int)UIState.Cinematic)
                    {
                        ChangeToBasicState();
                    }
                }
                break;
        }
    }

    public bool IsTutorialMode()
    {
        // Tutorial mode means a cutscene is playing right now, while HasTutorial asks whether a
        // tutorial is pending; ChangeToBasicState treats either as a reason for the Tutorial
        // state.
        return CutsceneManager.Instance.IsPlaying;
    }

    public bool HasTutorial()
    {
        // With the UseTutorial build flag off, no tutorial is reported anywhere, so
        // ChangeToBasicState never picks the Tutorial state on account of a pending tutorial.
        if (!GameConfig.Build.UseTutorial)
        {
            return false;
        }

        return GameManager.IsTownScene() && CutsceneManager.Instance.HasTutorial();
    }

    public QuavaRix.TutorialState GetTutorialState()
    {
        // Returns Undefined outside town or when the avatar or its tutorial data is missing.
        QuavaRix.Tutorial tutorial = DataManager.Instance.GetMyAvatar() != null ? DataManager.Instance.GetMyAvatar().Tutorial : null;
        if (GameManager.IsTownScene() && DataManager.Instance.GetMyAvatar() != null && tutorial != null)
        {
            return tutorial.State;
        }
        return QuavaRix.TutorialState.Undefined;
    }

    // ui改善
    public TutorialWhitelistElement GetTutorialWhitelist()
    {
        return this.whitelist;
    }

    public void SetTutorialWhitelist(TutorialWhitelistElement whiteElem)
    {
        this.whitelist = whiteElem;
    }

    public void ClearTutorialWhitelist()
    {
        // Only widgetID, context and refID are reset; instanceID and count keep their values.
        // Because the struct is a value type this changes the stored field, while copies returned
        // earlier by GetTutorialWhitelist keep their old contents.
        this.whitelist.widgetID = String.Empty;
        this.whitelist.context = String.Empty;
        this.whitelist.refID = 0;
    }

    /// <summary>
    ///  [Interface]
    ///  現在のUIっぽい状態を返す
    /// </summary>
    /// <returns></returns>
    /// <remarks>ステートによっては該当がない場合もある</remarks>
    public UIState GetCurrentState()
    {
        // The state's numeric ID is cast to UIState, so a state whose ID has no UIState member
        // yields an unnamed enum value that falls into the default branches of the switches in
        // this class.
        return (UIState)this.stateManager.GetCurrentState().ID;
    }

    /// <summary>
    ///  [Interface]
    ///  現在のステートを返す
    /// </summary>
    /// <returns>ステートID</returns>
    public UIStateBase GetUIStateBase()
    {
        // A direct cast: it throws if the current state is a StateBase that does not derive from
        // UIStateBase.
        return (UIStateBase)this.stateManager.GetCurrentState();
    }

    /// <summary>
    ///  [Interface]
    ///  ステートを変更する
    /// </summary>
    /// <param name="state">ステートのインスタンス</param>
    public void ChangeState(UIStateBase state)
    {
        if (state != null)
        {
            // The state's type name is recorded as scene data before the switch, so the log
            // reflects the state being entered.
            EventLogManager.Instance.SetSceneData(EventKeys.UIState, state.GetType().ToString());
        }

        this.stateManager.ChangeState(state, true);
    }

    public void ChangeToGUIView(String widgetID, GUIViewOption options = GUIViewOption.Default, Core.Action<WidgetBase> initializer = null)
    {
        ChangeState(new UIStateGUIView(widgetID, options, initializer));
    }

    public void ChangeToGUIView<T>(String widgetID, GUIViewOption options = GUIViewOption.Default, Core.Action<T> initializer = null)
        where T : WidgetBase
    {
        if (initializer == null)
        {
            // With no initializer, a null of the non-generic delegate type is passed, so no
            // wrapper lambda is created.
            ChangeState(new UIStateGUIView(widgetID, options, (Core.Action<WidgetBase>)null));
        }
        else
        {
            // The wrapper casts with as, so if the created widget is not a T the initializer
            // receives null.
            ChangeState(new UIStateGUIView(widgetID, options, (WidgetBase a) => initializer(a as T)));
        }
    }

    public void ChangeToBasicState()
    {
        // Priority is Cinematic, then Tutorial, then Normal; each branch changes state only when
        // the target state isn't already active, so repeated calls don't rebuild or reset the
        // current state.
        if (this.IsCinematicMode())
        {
            // シネマティック状態
            if (this.GetUIStateBase().ID != (int)UIState.Cinematic)
            {
                ChangeState(new UIStateCinematic());
            }
        }
        else
        {
            if (this.IsTutorialMode() || this.HasTutorial())
            {
                // チュートリアル状態
                if (this.GetUIStateBase().ID != (int)UIState.Tutorial)
                {
                    ChangeState(new UIStateTutorial());
                }
            }
            else
            {
                // 通常状態
                if (this.GetUIStateBase().ID != (int)UIState.Normal)
                {
                    ChangeState(new UIStateNormal());
                }
            }
        }
    }

    public bool IsBasicState()
    {
        // Normal, Tutorial and Cinematic are the three states ChangeToBasicState can pick.
        return this.GetCurrentState() == UIState.Normal ||
            this.GetCurrentState() == UIState.Tutorial ||
            this.GetCurrentState() == UIState.Cinematic;
    }

    // UIステート(何かしてたり、余所いってたり)
    public bool IsFreeUIState()
    {
        // Free means the town is active, nothing cinematic is running, the state is none of the
        // busy ones listed below, no BubbleTalkDialog is current and the Dialog Widget is hidden;
        // IsAllowModelessPopup relies on this.
        if (!GameManager.IsTownActive()) return false;

        if (IsCinematicMode()) return false;

        switch (GetCurrentState())
        {
            case UIState.TreeHarvest:      // 木の実収穫中
            case UIState.CropSeed:         // 作物の種まき中
            case UIState.CropHarvest:      // 作物収穫中
            case UIState.LivestockFeed:    // 家畜エサやり中
            case UIState.LivestockGather:  // 家畜集合中
            case UIState.WildGather:       // 野生動物集合中
            case UIState.FishingFloatThrow:// 投げ餌
            case UIState.FishingResult:    // 釣り結果
            case UIState.PondFishing:      // 観光池釣り

            case UIState.Transition:       // 遷移中
            case UIState.TransitionPre:    // 遷移中
            case UIState.TransitionPost:   // 遷移中
            case UIState.Cinematic:        // 演出
            case UIState.TownLeave:        // 町から出る
            case UIState.GUIView:          //　GUI表示中
            case UIState.FullScreenView:   // 全画面表示中
            case UIState.Dialog:           // メッセージイベント表示中
                return false;

            default: // それ以外全ては条件あり
                IDialog dialog = DialogManager.Instance.Current;
                // A bubble-talk dialog blocks even states not listed above.
                if (dialog != null && dialog is BubbleTalkDialog)
                {
                    return false;
                }

                // ダイアログウィジェットが表示状態もアウトで。
                if (WidgetManager.Instance.IsWidgetActive("Dialog Widget"))
                {
                    return false;
                }

                break;
        }
        return true;
    }

    public bool IsPlayerActionable()
    {
        if (this.playerCharacter != null)
        {
            // Without a player character (outside town) this is false, and IsPlayerApproachable
            // and IsPlayerRangePerceptive return the same answer.
            return CharacterHelper.IsWalkableState(this.playerCharacter.GetCurrentCharacterState());
        }
        return false;
    }

    // 将来的に一部のステートだけ触ることがデザイン的にあるであろうから改修親切
    // あるステートで許可リストに該当するオブジェクトだけ触れるとか
    public bool IsObjectTangible(GameObject target)
    {
        // An exclusive target takes priority over cinematic and state checks; with one set, only
        // that object is tangible, even in a cinematic.
        if (this.exclusiveTouchTarget != null)
        {
            return target == this.exclusiveTouchTarget;
        }

        if (IsCinematicMode())
        {
            return false;
        }

        switch (GetCurrentState())
        {
            // Only the Normal state allows objects to be touched; Tutorial and every other state
            // return false unless an exclusive target is set.
            case UIState.Normal:
                break;

            default:
                return false;
        }

        return true;
    }

    // プレイヤーが操作可能かを判定
    public bool IsPlayerApproachable()
    {
        return this.IsPlayerActionable();
    }

    // プレイヤーが範囲可視化可能かを判定
    public bool IsPlayerRangePerceptive()
    {
        return this.IsPlayerActionable();
    }

    /// <summary>
    ///  カメラ移動許可判定
    /// </summary>
    /// <returns>true:許可 false:禁止</returns>
    public bool IsAllowCameraMove()
    {
        if (!GameManager.IsTownActive())
        {
            return false;
        }

        if (IsCinematicMode())
        {
            return false;
        }

        switch (GetCurrentState())
        {
            // Camera movement is allowed only in Normal and ScreenShot; the explicit Tutorial case
            // gives the same result as default.
            case UIState.Normal:
            case UIState.ScreenShot:
                break;

            case UIState.Tutorial:
                return false;

            default:
                return false;
        }

        return true;
    }

    /// <summary>
    ///  キャラクター移動許可判定
    /// </summary>
    /// <returns>true:許可 false:禁止</returns>
    public bool IsAllowAvatarMove()
    {
        if (!GameManager.IsTownActive())
        {
            return false;
        }

        if (IsCinematicMode())
        {
            return false;
        }

        // チュートリアル中は操作不可
        if (IsTutorialMode())
        {
            return false;
        }

        switch (GetCurrentState())
        {
            case UIState.Normal:
                break;

            default:
                return false;
        }

        // An active action button blocks avatar movement, as does any emotion state other than
        // NONE; the emotion check reads playerCharacter, which Start sets only in town.
        if (this.actionCtrl.IsButtonActive())
        {
            return false;
        }

        if (this.playerCharacter.GetEmotionState() != E_CHARACTER_EMOTION_STATE.NONE)
        {
            return false;
        }

        return true;
    }

    public bool IsAllowNetMoveSync()
    {
        switch (this.GetCurrentState())
        {
            // Network movement sync continues in these seven states, including Cinematic, Tutorial
            // and TownLeave, where local movement itself is blocked.
            case UIState.Normal:
            case UIState.Cinematic:
            case UIState.Tutorial:
            case UIState.TownLeave:
            case UIState.SelectMultiTarget:
            case UIState.BeautyShop:
            case UIState.PondFishing:
                break;

            default:
                return false;
        }

        return true;
    }

    /// <summary>
    ///  ズーム可否判定
    /// </summary>
    /// <returns>true:ズーム可 false:ズーム不可</returns>
    public bool IsAllowZoom()
    {
        // Zoom is refused during cinematics, tutorial cutscenes, GUIView and DisplayFurnitre;
        // every other state, including non-town ones, allows it.
        if (IsCinematicMode())
        {
            return false;
        }

        // チュートリアル中はズームさせない
        if (this.IsTutorialMode())
        {
            return false;
        }

        switch (this.GetCurrentState())
        {
            case UIState.GUIView:
            case UIState.DisplayFurnitre:
                return false;

            default:
                break;
        }

        return true;
    }
    // チュートリアルで複雑化して汎用的に処理できなくなったので汚いけど分けて書いちゃう
    // キャラとかここよりも対応が深い場所で独自に決めるべき
    public bool IsAllowSelectedFX(GameObject target)
    {
        // Characters never get the selection VFX, and a null target gets none either;
        // TryToUpdateSingleTargetSelection asks this before playing it.
        if (target == null || target.GetComponent<CharacterBase>() != null)
        {
            return false;
        }

        return true;
    }

    public void SetExclusiveTouchTarget(GameObject target)
    {
        this.exclusiveTouchTarget = target;
    }

    public void ClearExclusiveTouchTarget()
    {
        this.exclusiveTouchTarget = null;
    }

    // 選択オブジェクトの参照を取得
    public GameObject GetSelectedTarget()
    {
        return this.currentActionTarget;
    }

    // 選択オブジェクトを設定
    public void SelectTarget(GameObject target)
    {
        // Deselecting first stops the old target's VFX and tells actionCtrl and the fishing
        // marker, then the new target is resolved with an empty ray and a zero screen position.
        this.DeselectObject();
        this.currentActionTarget = target;
        this.TryToUpdateSingleTargetSelection(default(Ray), Vector3.zero);
    }

    public void DeselectTarget(GameObject target)
    {
        // A null target or the current selection means a full deselect; any other object only has
        // its selection VFX stopped and the current selection stays as it is.
        if (target == null || target == this.currentActionTarget)
        {
            this.DeselectObject();

            return;
        }

        SceneHelper.SelectVFX.Stop(target);
    }

    /// <summary>
    ///  [Interface]
    ///  現在選択しているオブジェクトを解除
    /// </summary>
    public void DeselectObject()
    {
        // Outside town nothing happens, so the selection and the fishing marker stay untouched.
        if (!GameManager.IsTownScene())
        {
            return;
        }

        if (this.currentActionTarget != null)
        {
            SceneHelper.SelectVFX.Stop(this.currentActionTarget);
            this.ClearActionTarget();
        }

        // actionCtrl.OnDeselect and ClearFishingTarget run even when no target is selected, so the
        // action UI and the fishing marker are always reset here.
        this.actionCtrl.OnDeselect();
        this.ClearFishingTarget();
    }

    /// <summary>
    /// インタラクションを起動したとき、ユーザーアクション範囲を見やすくするためにズーム度合いを調節する
    /// </summary>
    /// 
    private void SetUserInteractionZoomRate()
    {
        // The zoom rate is only raised to a minimum, 1.6 outdoors and 1.5 indoors, and never
        // lowered; outdoors a zoom of 1.2 becomes 1.6 while 2.0 stays 2.0.
        if (DataManager.Instance.IsOutdoor())
        {
            if (GameManager.Scene.CameraController.currentSetting.zoomRate.value < 1.6f)
            {
                GameManager.Scene.CameraController.SetZoomRate(1.6f);
            }
        }
        else
        {
            if (GameManager.Scene.CameraController.currentSetting.zoomRate.value < 1.5f)
            {
                GameManager.Scene.CameraController.SetZoomRate(1.5f);
            }
        }
    }

    /// <summary>
    /// シングルターゲット選択を選択アップデート
    /// </summary>
    /// 
    private bool TryToUpdateSingleTargetSelection(Ray ray, Vector3 screenPos)
    {
        if (!GameManager.IsTownActive())
        {
            return false;
        }

        // Returns false without touching any state when the town isn't active or no target is
        // held; callers treat false as nothing selected.
        if (this.currentActionTarget == null)
        {
            return false;
        }

        // この部分はToucableFXのようなオブジェクト固有の選択処理をさせる場合は
        // タッチオブジェクトをTouchableなものだけにできないなぁ。。

        TouchableFX touchable = currentActionTarget.GetComponent<TouchableFX>();
        if (touchable != null)
        {
            // TouchableFX objects handle the tap themselves and report success, skipping zoom, VFX
            // and actionCtrl.OnSelect.
            touchable.OnClick();
            // Selectを行わないのでここで帰る
            return true;
        }
        // Passing currentActionTarget by ref lets the controller swap the selection for a
        // different object, so the code below works on whatever target it left there.
        ActionState result
            = this.actionCtrl.QueryAvailableActions(ray, screenPos, this.playerCharacter, ref this.currentActionTarget);

        switch (result)
        {
            // RunAsDefault runs the first available action at once without selecting the object,
            // so no VFX is played and OnSelect isn't called.
            case ActionState.RunAsDefault:
                this.SetUserInteractionZoomRate();
                this.actionCtrl.AvailiableActions[0].Run();
                break;
            case ActionState.Active: // fall through
            case ActionState.Inactive:
                // Active and Inactive both select the object; the VFX is skipped for characters
                // while zoom and OnSelect still run.
                if (this.IsAllowSelectedFX(this.currentActionTarget))
                {
                    // 選択状態の演出
                    SceneHelper.SelectVFX.Play(this.currentActionTarget, false);
                }

                this.SetUserInteractionZoomRate();

                this.actionCtrl.OnSelect(this.currentActionTarget);
                break;
            case ActionState.Unavailable:
                // No action is available, so the target is dropped without VFX or OnSelect and the
                // method returns false.
                this.ClearActionTarget();
                break;
        }

        // True means the target was run or selected; OnTouchEnd then returns OverrideAndReturn so
        // the state's OnTouchEnd is skipped.
        return (result != ActionState.Unavailable);
    }

    /// <summary>
    ///  指定されたターゲットのシングル選択アップデートを強制する
    ///  => TouchableFXとかを見ない古い方法
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public bool TryToUpdateSingleTargetSelection(GameObject target)
    {
        // The previous selection isn't deselected first, so its VFX keeps playing unless the
        // caller stopped it; SelectTarget is the variant that deselects.
        this.currentActionTarget = target;
        return this.TryToUpdateSingleTargetSelection(default(Ray), Vector3.zero);
    }

    /// <summary>
    /// イベントが発生しているモードは、ネットがらみを完了してからステートを遷移して欲しい。
    /// そうしないと遷移先でネット絡みの後処理をしなければいけなくて複雑化する
    /// </summary>
    /// 
    public bool IsMultiTargetSelectionMode()
    {
        // These seven work states select several targets at once; ItemDragMove and ItemDragRelease
        // cast the current state to WorkStateBase only when this returns true.
        switch (this.GetCurrentState())
        {
            case UIState.TreeHarvest:
            case UIState.TreeCut:
            case UIState.CropSeed:
            case UIState.CropHarvest:
            case UIState.LivestockFeed:
            case UIState.LivestockGather:
            case UIState.WildGather:
                return true;
        }
        return false;
    }

    //
    // InputManager
    // ======================================================================
    public InputResult OnTouchBegin(GameObject hitObject, Ray ray, Vector3 screenPos)
    {
        // Until widgets are ready, during an item drag or in a cinematic, the touch is swallowed
        // before isTouchBegin is set, so the following OnTouchMove calls are rejected too.
        if (!WidgetManager.Instance.IsReady())
        {
            return InputResult.OverrideAndReturn;
        }

        // ドラッグ中はタッチを無効にする
        if (isItemDragging)
        {
            return InputResult.OverrideAndReturn;
        }

        // シネマティック中はタッチを無効にする
        if (this.IsCinematicMode())
        {
            return InputResult.OverrideAndReturn;
        }

        this.isTouchBegin = true;

        // Any long-press widget from an earlier touch is hidden and longTouchStart is disarmed
        // before the new touch is judged.
        this.HideLongPressWidget();

        // UIの状態による処理 => 選択オブジェクトの解除も子クラスの担当
        StateBase istate = this.stateManager.GetCurrentState();
        if (istate != null)
        {
            // InputResult is tested as flags; Override is checked first and returned as plain
            // Override, otherwise OverrideAndReturn is passed through, and either one stops the
            // selection logic below.
            InputResult result = ((UIStateBase)istate).OnTouchBegin(hitObject, ray, screenPos);
            if ((result & InputResult.Override) == InputResult.Override)
            {
                return InputResult.Override;
            }
            if ((result & InputResult.OverrideAndReturn) == InputResult.OverrideAndReturn)
            {
                return InputResult.OverrideAndReturn;
            }
        }

        // UIMgr側が現在の状態
        if (GameManager.IsTownActive() && istate.ID != (int)UIState.Transition)
        {
            // なにか触れているときは、そのオブジェクトに対する操作とみなす
            if (this.currentActionTarget != null)
            {
                // 違う物を触ったなら選択しなおす
                if (hitObject != null && this.currentActionTarget != hitObject && this.IsObjectTangible(hitObject))
                {
                    this.DeselectObject();
                    this.currentActionTarget = hitObject;
                }
                else
                {
                    // Touching the same or an untangible object clears the selection, except
                    // during a tutorial cutscene where the current selection is kept.
                    if (!UIManager.Instance.IsTutorialMode())
                    {
                        this.DeselectObject();
                    }
                }
            }
            else // 何も触っていないならオブジェクトを抽出
            {
                if (hitObject != null && this.IsObjectTangible(hitObject))
                {
                    this.currentActionTarget = hitObject;

                    // Tutorial cutscenes never arm the long press; otherwise actionCtrl decides
                    // whether this object supports one.
                    this.longTouchStart = this.IsTutorialMode() ? false : this.actionCtrl.CanHandleLongPress(hitObject);
                }
            }
            // Records whether anything was hit, even an untangible object, so OnTouchEnd knows to
            // confirm or clear the selection.
            this.hasTouchTarget = (hitObject != null);
        }

        return InputResult.Fallback;
    }

    public InputResult OnTouchMove(Ray ray, Vector3 screenPos)
    {
        if (!WidgetManager.Instance.IsReady())
        {
            return InputResult.OverrideAndReturn;
        }

        // ドラッグ中はタッチを無効にする
        if (isItemDragging)
        {
            return InputResult.OverrideAndReturn;
        }

        // タッチイベントと関係ないタッチムーブ(チュートリアルでの会話とか)を蹴る
        if (!this.isTouchBegin)
        {
            // A move without a tracked begin is ignored; SetTouchBegin lets scripted sequences
            // mark a touch as begun.
            return InputResult.OverrideAndReturn;
        }

        // シネマティック中はタッチを無効にする
        if (this.IsCinematicMode())
        {
            return InputResult.OverrideAndReturn;
        }

        // 規定の距離以上指が動いたらキャンセル扱い
        if (InputManager.Instance.TouchDragDistance > 25)
        {
            this.HideLongPressWidget();

            // 一応対象のフィルタリングもしておく
            // タッチが無効だが、選択ターゲットが絞られているならクリア
            if (this.hasTouchTarget)
            {
                this.ClearActionTarget();
            }
        }

        // UIの状態による処理
        StateBase istate = this.stateManager.GetCurrentState();
        if (istate != null)
        {
            // State handling runs on every accepted move, including moves past the cancel
            // distance.
            return ((UIStateBase)istate).OnTouchMove(ray, screenPos);
        }

        return InputResult.Fallback;
    }

    public InputResult OnTouchEnd(Ray ray, Vector3 screenPos)
    {
        // ありえない状態
        if (!WidgetManager.Instance.IsReady())
        {
            // Unlike the other handlers, these guards return Fallback so input falls through to
            // other listeners instead of being swallowed.
            return InputResult.Fallback;
        }

        // タウンシーンなのにタウン内に居ない = おかしい状態
        if (GameManager.IsTownScene() && !GameManager.IsTownActive())
        {
            return InputResult.Fallback;
        }

        // マップツールなら処理しない
        if (GameManager.IsMapToolMode())
        {
            return InputResult.Fallback;
        }

        // シネマティック中はタッチを無効にする
        if (IsCinematicMode())
        {
            // In a cinematic the touch ends before isTouchBegin is cleared, so the begin flag
            // stays set until the next accepted touch end or a SetTouchBegin call.
            return InputResult.OverrideAndReturn;
        }

        this.isTouchBegin = false;

        this.HideLongPressWidget();

        // ドラッグ中はタッチを無効にする
        if (isItemDragging)
        {
            // During an item drag the long press is still cleared above, but neither selection nor
            // state handling runs.
            return InputResult.OverrideAndReturn;
        }

        // ここでシングルターゲットが確定した
        if (this.hasTouchTarget)
        {
            bool targetSelected = false;

            // The object under the finger at release must equal the target chosen on touch begin;
            // a release over something else, or over nothing, clears the target.
            GameObject hitObject = InputManager.Instance.GetSelectedObject();

            if (hitObject != null && this.currentActionTarget == hitObject)
            {
                if (IsObjectTangible(hitObject))
                {
                    // The full selection pass runs only on release, and the state's OnTouchEnd is
                    // skipped only when it succeeds.
                    targetSelected = this.TryToUpdateSingleTargetSelection(ray, screenPos);
                }
            }
            else
            {
                this.ClearActionTarget();
            }

            // Reset whether or not selection succeeded, so the next touch starts fresh.
            this.hasTouchTarget = false;

            // シングルターゲットだと正しい
            if (targetSelected)
            {
                return InputResult.OverrideAndReturn;
            }
        }

        // UIの状態による処理
        StateBase istate = this.stateManager.GetCurrentState();
        if (istate != null)
        {
            return ((UIStateBase)istate).OnTouchEnd(ray, screenPos);
        }

        return InputResult.Fallback;
    }

    public InputResult OnZoom(float zoom_rate)
    {
        // Zoom and rotate gestures cancel any long press before the state handles them.
        this.HideLongPressWidget();

        // UIの状態による処理
        StateBase istate = this.stateManager.GetCurrentState();
        if (istate != null)
        {
            return ((UIStateBase)istate).OnZoom(zoom_rate);
        }

        return InputResult.Fallback;
    }

    public virtual InputResult OnRotate(float delta_angle)
    {
        this.HideLongPressWidget();

        // UIの状態による処理
        StateBase istate = this.stateManager.GetCurrentState();
        if (istate != null)
        {
            return ((UIStateBase)istate).OnRotate(delta_angle);
        }

        return InputResult.Fallback;
    }


    // アイテムドラッグ中かを返す
    public bool IsItemDragging()
    {
        return this.isItemDragging;
    }

    // ドラッグ開始
    public void ItemDragStart()
    {
        this.isItemDragging = true;
    }

    // アイテムドラッグ移動。移動先の情報を返す
    public GameObject ItemDragMove(Transform handle)
    {
        // Returns null when no drag is active or no handle is given; otherwise it returns whatever
        // the raycast hit, whether or not it was added to the multi selection.
        if (!this.isItemDragging)
        {
            return null;
        }

        if (handle == null)
        {
            return null;
        }

        // The handle's local UI position is turned into a world ray using the widget width, then
        // raycast with 40f as the limit passed to GetRaycastHitObject.
        Ray screenRay = GUIUtil.UIScreenPointToRay(WidgetManager.Instance.GetWidth(), handle.transform.localPosition);
        GameObject hitObj = InputManager.Instance.GetRaycastHitObject(screenRay, 40f);

        if (hitObj != null && this.IsMultiTargetSelectionMode())
        {
            WorkStateBase state = this.stateManager.GetCurrentState() as WorkStateBase;

            // An object joins the multi selection only when it is a candidate and both stuff and
            // storage suffice; the single selection is cleared first.
            if (state.CanMultiTargetCandidate(hitObj) &&
                state.MultiTargetEnoughStuff(hitObj) &&
                state.MultiTargetEnoughStorage(hitObj))
            {
                // とりあえずシングル選択解除
                UIManager.Instance.DeselectObject();

                state.TryToUpdateMultiTargetSelection(hitObj);
            }
        }

        return hitObj;
    }

    // ドラッグ停止
    public void ItemDragRelease()
    {
        // Clearing the flag first re-enables touch handling; in a multi-target state the collected
        // targets are then processed by TryAllTargets.
        this.isItemDragging = false;

        // マルチターゲット更新
        if (this.IsMultiTargetSelectionMode())
        {
            WorkStateBase state = this.stateManager.GetCurrentState() as WorkStateBase;
            if (state != null)
            {
                state.TryAllTargets();
            }
        }
    }

    // イベントシーケンスからのTouch開始処理
    public void SetTouchBegin(bool setValue)
    {
        // Lets scripted sequences open or close a touch so OnTouchMove's begin check accepts or
        // rejects later moves.
        this.isTouchBegin = setValue;
    }

    // タッチ移動エフェクト
    public bool IsInTouchMove()
    {
        return this.touchMove;
    }

    public void SetMoveTarget(Vector3 targetPos, Vector3 targetNormal)
    {
        Boolean isOutdoor = DataManager.Instance.IsOutdoor();
        // The physical position is converted to a grid cell; a non-walkable cell hides the marker
        // and clears touchMove instead of moving it.
        GridPos gp = MathFunctions.GetGridPosByPhysicPos(isOutdoor, targetPos);
        if (!GridSystem.Instance.IsWalkable(isOutdoor, gp.gridX, gp.gridY))
        {
            this.ClearMoveTarget();
            return;
        }

        // 未生成なら生成
        if (this.touchMoveTarget == null)
        {
            this.touchMoveTarget
                = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_MoveTarget", GameManager.Scene.FXGroup.transform);
        }

        this.touchMoveTarget.transform.position = targetPos;
        // The marker is always set upright, whatever targetNormal is passed.
        this.touchMoveTarget.transform.up = Vector3.up;
        this.touchMoveTarget.gameObject.SetActive(true);

        this.touchMove = true;
    }

    // クリア
    public void ClearMoveTarget()
    {
        // The marker object is deactivated but kept for reuse by SetMoveTarget.
        this.touchMove = false;

        if (this.touchMoveTarget != null)
        {
            this.touchMoveTarget.gameObject.SetActive(false);
        }
    }

    // ポジションインジケータ
    public PositionIndicator ShowPositionIndicator(Vector2 logicPos)
    {
        //インジケータが生成されていない場合は生成する
        if (this.positionIndicator == null)
        {
            this.positionIndicator
                = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_PositionIndicator", GameManager.Scene.FXGroup.transform);
        }

        // The logic position is mapped to a physical point by raycasting against the ground mask
        // for the current indoor or outdoor space.
        Vector3 physPos = MathFunctions.GetRayCastPhysicPosByLogicPos(DataManager.Instance.IsOutdoor(), logicPos, LayerDef.maskForGround);

        //インジケータアイテムに値（位置と法線）を設定して表示する
        this.positionIndicator.transform.position = physPos;
        this.positionIndicator.transform.up = Vector3.up;
        this.positionIndicator.gameObject.SetActive(true);

        //リセット
        this.positionIndicator.GetComponent<PositionIndicator>().Reset();

        // The component is reset on every show, so callers receive the same PositionIndicator
        // instance in its initial state.
        return this.positionIndicator.GetComponent<PositionIndicator>();
    }


    // クリア
    public void HidePositionIndicator()
    {
        if (this.positionIndicator == null)
        {
            return;
        }

        this.positionIndicator.SetActive(false);
    }

    // フィッシング・エフェクト
    public GameObject SetFishingTarget(Vector3 targetPos)
    {
        if (this.touchFishingTarget == null)
        {
            this.touchFishingTarget = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_TargetFishingA01", GameManager.Scene.FXGroup.transform);
            // On first spawn the marker is given an Identity typed FishingSpot and a
            // TraitTouchable component through GOHelper.GetComponent.
            Identity identity = GOHelper.GetComponent<Identity>(this.touchFishingTarget.gameObject);
            identity.instanceID.idType = IdentifierType.FishingSpot;
            GOHelper.GetComponent<TraitTouchable>(this.touchFishingTarget.gameObject);
        }
        this.touchFishingTarget.transform.position = targetPos;
        this.touchFishingTarget.transform.up = Vector3.up;
        this.touchFishingTarget.gameObject.SetActive(true);

        // エフェクトのスケール調整
        this.touchFishingTarget.transform.localScale = Vector3.zero;
        LeanTween.scale(this.touchFishingTarget, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutQuad);

        return this.touchFishingTarget;
    }

    public void ClearFishingTarget()
    {
        if (this.touchFishingTarget != null)
        {
            // エフェクトのスケール調整
            LeanTween.scale(this.touchFishingTarget, Vector3.zero, 0.5f).setEase(LeanTweenType.easeOutQuad).setDestroyOnComplete(true);

            this.touchFishingTarget = null;
        }
    }

    // ロングタッチウィジェット
    private void ShowLongPressWidget()
    {
        LongPressWidget widget
            = WidgetManager.Instance.ShowWidget("LongPress Widget") as LongPressWidget;

        if (widget != null)
        {
            TFollowObject followObj = widget.GetComponent<TFollowObject>();
            // The widget follows the selected target's transform at height 0; it is shown only
            // from Update while currentActionTarget is non-null.
            followObj.target = this.currentActionTarget.transform;
            followObj.height = 0.0f;
        }

        this.longPressUI = true;
        // Switching flags here moves Update from waiting to show the widget to waiting to fire the
        // long-press action.
        this.longTouchStart = false;
    }

    private void HideLongPressWidget()
    {
        // The widget is hidden only when this code showed it, but longTouchStart is always
        // disarmed, so a call also cancels a long press that hasn't shown yet.
        if (this.longPressUI == true)
        {
            WidgetManager.Instance.HideWidget("LongPress Widget");
            this.longPressUI = false;
        }

        this.longTouchStart = false;
    }

    // LINE通知を出す
    public void LineNotiMegaPhone(long userID, string nickName, string message, ChatType chatType)
    {
        //line noti
        if (!WidgetManager.Instance.IsReady())
            return; // widgetが出てない場合は出しても表示されない(wait機能の問題で通知が流れてくる


        // Notifications are dropped when widgets aren't ready, during GUIView or Dialog, and
        // during tutorial cutscenes; dropped notifications are not queued.
        if (GetCurrentState() == UIState.GUIView) // guiviewが出てる場合は無し
            return;

        if (GetCurrentState() == UIState.Dialog) // ダイアログ完全に上にあるのでだめそう
            return;

        if (IsTutorialMode())
            return;          // 演出中は無し


        // Megaphone notices replace gacha and specialty notices at once.
        WidgetManager.Instance.HideWidget("Line Noti Gacha Widget");
        WidgetManager.Instance.HideWidget("Line Noti Specialty Widget");

        if (chatType == ChatType.MEGAPHONE)
        {
            // A normal megaphone never replaces a visible special one, while a special one hides
            // the normal one below; special notices therefore take priority.
            if (WidgetManager.Instance.IsWidgetActive("Line Special Noti Chat Widget"))
                return; // すでに特別メガホンのノーティスがでてれば今は出ない
            LineNotiChatWidget widget = WidgetManager.Instance.GetWidget<LineNotiChatWidget>("Line Noti Chat Widget");
            // An existing chat widget is reused and only its contents updated, so a new message
            // replaces the old one in place.
            if (null != widget)  // チャットが出ていたら内容をセットするよ
                widget.SetChatInfo(nickName,message);
            else
            {                    // 無かったら作成してセットするよ
                widget = WidgetManager.Instance.ShowWidget("Line Noti Chat Widget") as LineNotiChatWidget;
                widget.SetChatInfo(nickName,message);
            }

        }
        else if (chatType == ChatType.SPECIALMEGAPHONE)
        {
            WidgetManager.Instance.HideWidget("Line Noti Chat Widget");
            LineSpecialNotiChatWidget widget = WidgetManager.Instance.GetWidget<LineSpecialNotiChatWidget>("Line Special Noti Chat Widget");
            if (null != widget)  // チャットが出ていたら内容をセットするよ
                widget.SetChatInfo(userID,nickName,message);
            else
            {                    // 無かったら作成してセットするよ
                widget = WidgetManager.Instance.ShowWidget("Line Special Noti Chat Widget") as LineSpecialNotiChatWidget;
                widget.SetChatInfo(userID,nickName,message);
            }

        }

    }

    public void LineNotiPosy(string sender, string receiver, int ticketRef, int count)
    {
        if (!WidgetManager.Instance.IsReady())
            return; // widgetが出てない場合は出しても表示されない(wait機能の問題で通知が流れてくる

        // The count is checked against the PosySpecialCount constant and the ticket reference
        // before the UI guards, so the chat line is posted even when the popup below is
        // suppressed.
        if(count >= BlueprintStorage.Instance.GetConstantInt(ConstantType.PosySpecialCount) && ticketRef == 7001)
        {
            string message = "[ff0000]" + StringUtil.GetUIString("RoseGift_Noti_Chat", receiver, (count).ToNumberString(), null, null);
            DialogManager.Instance.ChattingNormal(0, sender, 0, message, ChatType.GLOBAL_SYSTEM, NetworkManager.Instance.Now);
        }

        if (GetCurrentState() == UIState.GUIView) // guiviewが出てる場合は無し
            return;

        if (GetCurrentState() == UIState.Dialog) // ダイアログ完全に上にあるのでだめそう
            return;

        if (IsTutorialMode())
            return;          // 演出中は無し

        // A count below 100 yields to visible megaphone notices; 100 or more shows regardless and
        // replaces them.
        if (count < 100)
        {
            if (WidgetManager.Instance.IsWidgetActive("Line Special Noti Chat Widget"))
                return; // すでに特別メガホンのノーティスがでてれば今は出ない

            if (WidgetManager.Instance.IsWidgetActive("Line Noti Chat Widget"))
                return; // すでにメガホンのノーティスがでてれば今は出ない
        }

        WidgetManager.Instance.HideWidget("Line Noti Specialty Widget");
        WidgetManager.Instance.HideWidget("Line Noti Gacha Widget");

        LineNotiPosyWidget widget = WidgetManager.Instance.GetWidget<LineNotiPosyWidget>("Line Noti Posy Widget");
        if (null != widget) // チャットが出ていたら内容をセットするよ
        {
            // A visible widget holding a count of 100 or more is kept over a smaller one: with 120
            // showing, an incoming 30 is ignored, while an incoming 150 replaces it.
            if (widget.count >= 100 && count < 100) return; // 出現タイミング的にありえないはず

            widget.SetPosyInfo(sender,receiver,ticketRef,count);
        }
        else
        {                    // 無かったら作成してセットするよ
            widget = WidgetManager.Instance.ShowWidget("Line Noti Posy Widget") as LineNotiPosyWidget;
            widget.SetPosyInfo(sender,receiver,ticketRef,count);
        }


    }

    public void LineNotiGacha(string nickname, GachaItemType type, int itemRef, short grade)
    {
        if (!WidgetManager.Instance.IsReady())
            return; // widgetが出てない場合は出しても表示されない(wait機能の問題で通知が流れてくる

        if (GetCurrentState() == UIState.GUIView) // guiviewが出てる場合は無し
            return;

        if (GetCurrentState() == UIState.Dialog) // ダイアログ完全に上にあるのでだめそう
            return;

        if (IsTutorialMode())
            return;          // 演出中は無し

        // Gacha notices have the lowest priority and appear only when no special chat, chat, posy
        // or specialty notice is visible.
        if (WidgetManager.Instance.IsWidgetActive("Line Special Noti Chat Widget"))
            return; // すでに特別メガホンのノーティスがでてれば今は出ない

        if (WidgetManager.Instance.IsWidgetActive("Line Noti Chat Widget"))
            return; // すでにメガホンのノーティスがでてれば今は出ない

        if (WidgetManager.Instance.IsWidgetActive("Line Noti Posy Widget"))
            return; // すでにポジのノーティスがでてれば今は出ない

        if (WidgetManager.Instance.IsWidgetActive("Line Noti Specialty Widget"))
            return; // すでに今バフノーティスがでてれば今は出ない

        LineNotiGachaWidget widget = WidgetManager.Instance.GetWidget<LineNotiGachaWidget>("Line Noti Gacha Widget");
        if (null != widget) // チャットが出ていたら内容をセットするよ
        {
            // A visible gacha widget is updated in place with the newest result.
            widget.SetGachaInfo(nickname,type,itemRef,grade);
        }
        else
        {                    // 無かったら作成してセットするよ
            widget = WidgetManager.Instance.ShowWidget("Line Noti Gacha Widget") as LineNotiGachaWidget;
            widget.SetGachaInfo(nickname,type,itemRef,grade);
        }

    }

    // 新しいドウェラーが仲間になったか
    public bool IsNewDweller()
    {
        // ドールリスト
        TicketData tickets = DataManager.Instance.GetMyAvatar().Ticket;
        // Without any tickets no dweller can be recruited or upgraded, so the answer is false.
        if (tickets == null || tickets.Items.Count == 0) return false;

        // サーバー側のデータ
        TownData td = DataManager.Instance.GetTown();
        List<Int32> haveIDs = new List<Int32>();
        if (td.Dwellers != null && td.Dwellers.Count > 0)
        {
            for (Int32 i = 0; i < td.Dwellers.Count; i++)
            {
                // Owned group IDs are collected here so the second loop skips dwellers already
                // owned.
                haveIDs.Add(td.Dwellers[i].DwellerRef.GroupID);

                foreach (KeyValuePair<int, QuavaRix.Blueprint.Dweller> data in BlueprintStorage.Instance.Tables.Dweller.Records)
                {
                    // For each owned dweller, any blueprint record one grade above it counts if
                    // enough tickets of the owned dweller's ticket are held; an owned grade 1 with
                    // a grade-2 record needing 10 tickets and 12 held returns true.
                    if ((Int32)td.Dwellers[i].DwellerRef.Grade + 1 != (Int32)data.Value.Grade)
                    {
                        continue;
                    }
                    Int32 itemNum = tickets.FindItemByRefID(td.Dwellers[i].DwellerRef.TicketID);
                    if (data.Value.TicketAmount <= itemNum)
                    {
                        return true;
                    }
                }
            }
        }


        // Second pass: any blueprint dweller whose group isn't owned counts as new once the held
        // amount of its own ticket reaches its TicketAmount.
        for (Int32 i = 0; i < tickets.Items.Count; i++)
        {
            foreach (KeyValuePair<int, QuavaRix.Blueprint.Dweller> data in BlueprintStorage.Instance.Tables.Dweller.Records)
            {
                if (haveIDs.Contains(data.Value.GroupID))
                {
                    continue;
                }

                Int32 itemNum = tickets.FindItemByRefID(data.Value.TicketID);
                if (data.Value.TicketAmount <= itemNum)
                {
                    return true;
                }
            }
        }

        return false;
    }

    // パン屋に報酬があるか
    public bool IsNewOrderReward()
    {
        List<QuavaRix.DwellerOrder> orders = DataManager.Instance.GetTown().DwellerOrders;
        if (orders == null) return false;

        for (Int32 i = 0; i < orders.Count; i++)
        {
            // Any order whose RewardAt lies before the network time has a reward ready; the first
            // one found ends the search.
            if (orders[i].RewardAt < NetworkManager.Instance.Now)
            {
                return true;
            }
        }
        return false;
    }

    // パン屋に受け付けられる依頼があるか
    public bool IsNewDwellerOrderSign()
    {
        List<DwellerData> dwellers = DataManager.Instance.GetTown().Dwellers;
        if (dwellers == null) return false;

        List<QuavaRix.DwellerOrder> orders = DataManager.Instance.GetTown().DwellerOrders;
        for (Int32 i = 0; i < dwellers.Count; i++)
        {
            // Dwellers busy running an order are skipped; for the others, any order blueprint
            // listed in their DwellerOrderStuff that the player holds stuff for counts as
            // acceptable.
            if (dwellers[i].ActionState == QuavaRix.DwellerActionState.Running)
            {
                continue;
            }

            foreach (KeyValuePair<int, QuavaRix.Blueprint.DwellerOrder> data in BlueprintStorage.Instance.Tables.DwellerOrder.Records)
            {
                if (!dwellers[i].DwellerRef.DwellerOrderStuff.Contains(data.Value.ID))
                {
                    continue;
                }
                if (DataManager.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(data.Value.ID) <= 0)
                {
                    continue;
                }
                return true;
            }
        }
        return false;
    }

    public void ShowAvatarInfo(Int64 avatarID)
    {
        this.ShowAvatarInfo(avatarID, false, false);
    }

    // 詳細情報ウィジェットの呼び出し
    public void ShowAvatarInfo(Int64 avatarID, Boolean isConnectFromFriend, Boolean isExistBackWidget)
    {
        // The player's own ID opens MySocialInfo Widget and any other ID opens SocialInfo Widget;
        // both are set up with the same three values through the typed initializer.
        if (avatarID == DataManager.Instance.GetMyAvatarID())
        {
            //自分
            ChangeToGUIView<MySocialInfoWidget>("MySocialInfo Widget", GUIViewOption.HUD, a =>
            {
                a.isConnectFromFriend = isConnectFromFriend;
                a.isExistBackWidget = isExistBackWidget;
                a.avatarID = avatarID;
            });
        }
        else
        {
            // 他
            ChangeToGUIView<SocialInfoWidget>("SocialInfo Widget", GUIViewOption.HUD, a =>
            {
                a.isConnectFromFriend = isConnectFromFriend;
                a.isExistBackWidget = isExistBackWidget;
                a.avatarID = avatarID;
            });
        }
   }

    //周期ミッションの予告ダイアログで『そっちへ案内する』を押したとき
    // 目的NPC選択
    public void SelectTimeOrderNpc(int npcID)
    {
        NPC npc = NPCManager.Instance.GetNPC(npcID);
        if (npc != null)
        {
            // Indoor player and outdoor NPC: only the warp arrow is shown. Outdoor player and
            // indoor NPC: basic state plus a shortcut to the NPC. Same space: the camera looks at
            // the NPC and a TimeTalk action is selected directly.
            if (!DataManager.Instance.GetMyAvatar().Position.IsOutdoor() && npc.isOutdoor)
            {
                // 屋外に行けと言ってる場合は命令を無視して普通に案内する
                ShortCutHelper.ShowArrowAtWarp();
            }
            else if (DataManager.Instance.GetMyAvatar().Position.IsOutdoor() && !npc.isOutdoor)
            {
                // 屋内に行けと言ってる場合は命令を無視して普通に案内する
                UIManager.Instance.ChangeToBasicState();
                ShortCutHelper.Npc(npcID);
            }
            else
            {
                // 同じ空間なら案内してくれる
                GameManager.Scene.CameraController.SetLookAtTarget(npc.transform);
                TargetActionController actionCtrl = UIManager.Instance.ActionCtrl;
                // The shared action list is replaced by a single TimeTalk action aimed at the NPC,
                // and OnSelect shows it as if the NPC had been tapped.
                actionCtrl.AvailiableActions.Clear();
                ITargetAction action = actionCtrl.GetAction(ActionButtonID.TimeTalk);
                InputTarget input = new InputTarget();
                input.target = npc.gameObject;
                input.identity = npc.identity;
                action.UpdateTarget(input);
                actionCtrl.AvailiableActions.Add(action);
                actionCtrl.OnSelect(npc.gameObject);
            }
        }
        else
        {
            // NPCがいない場合はワープ案内する
            UIManager.Instance.ChangeToBasicState();
            // The NPC is not loaded, so the player is taken there by shortcut after returning to a
            // basic state.
            ShortCutHelper.Npc(npcID);
        }
    }

    // ペーパークエストのデザインいろいろ変更
    public void ShowQuestInfo(QuestData questData)
    {
        if (WidgetManager.Instance.IsWidgetActive("Quest Info Widget"))
        {
            // The same quest already shown leaves the widget alone; a different quest hides and
            // reshows it with the new data without changing UI state.
            if (WidgetManager.Instance.GetWidget<QuestInfoWidget>("Quest Info Widget").data.refId == questData.refId)
            {
                return;
            }

            WidgetManager.Instance.HideWidget("Quest Info Widget");
            QuestInfoWidget widget = WidgetManager.Instance.ShowWidget("Quest Info Widget") as QuestInfoWidget;
            widget.data = questData;
        }
        else
        {
            // When no quest widget is visible, the GUIView is queued through JobHelper.PushUI
            // instead of switching state immediately.
            JobHelper.PushUI(false, () =>
            {
                ChangeToGUIView<QuestInfoWidget>("Quest Info Widget",
                    GUIViewOption.NoDim | GUIViewOption.Quest,
                    a => a.data = questData
                    );
            });
        }
    }

    // オーナー情報登録
    public void DownloadResidentPicture(Int64 avatarID)
    {
        // 自分の登録写真はサーバーからダウンロードで更新     
        GameManager.Tools.DownloadProfileThumbnail(avatarID, GOAction<Texture2D>.New(GameManager.Tools.gameObject)
           .OnLive(a =>
            {
                // The download finishes later, so scene, resident, own-town and widget checks run
                // again in the callback; the widget is updated only if it still shows this avatar.
                if (a != null &&
                    GameManager.IsTownScene() &&
                    DataManager.Instance.GetResident().ID == avatarID &&
                    DataManager.Instance.IsInMyTown() &&
                    WidgetManager.Instance.IsWidgetActive("SocialInfo Widget")
                    )
                {
                    SocialInfoWidget widget = WidgetManager.Instance.GetWidget<SocialInfoWidget>("SocialInfo Widget");
                    if (widget.avatarID == avatarID)
                    {
                        widget.UpdateMyProfileThumbnail(a);
                    }
                }
            }));
    }

    // アバター画像更新
    public void PrepareResidentAvatarPicture()
    {
        // The player's portrait is rendered once and reused until UnloadGame clears the reference.
        if (this.myAvatarRT == null)
        {
            TakeAvatarPicture(DataManager.Instance.GetMyAvatar().Appearence, ref myAvatarRT);
        }

        if (DataManager.Instance.IsInMyTown())
        {
            // アバター画像をコピーはね
            residentAvatarRT = myAvatarRT;
            currentAvatarRT = myAvatarRT;
        }
        else
        {
            // FBからCurrentTity単位で取るまで保持してくれ(退去時にクリアされる)
            if (this.residentAvatarRT == null )
            {
                TakeAvatarPicture(DataManager.Instance.GetResident().Appearence, ref residentAvatarRT);
            }
            currentAvatarRT = residentAvatarRT;
        }
    }

    // アバター画像生成
    // Residentアバター
    public void TakeAvatarPicture( CharacterAppearenceData appearenceData, ref RenderTexture profileRT)
    {
        float startAt = Time.realtimeSinceStartup;

        // カメラ格納オブジェクト生成.
        profileCam = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.UtilityObject, "Profile Camera");
        // The rig is placed at a height of 5000 and dressed with the given appearance before the
        // single render.
        profileCam.transform.position = new Vector3(0, 5000, 0);

        // アバターを飾る
        CharacterHelper.LoadEquip(profileCam.transform.Find("Character").GetComponent<EquipParts>(), appearenceData, false);
        // カメラ撮影
        Camera profileCamera = profileCam.GetComponentInChildren<Camera>();
        // テクスチャがあるなら使用する
        if (profileRT == null)
        {
            // テクスチャの生成
            profileRT = new RenderTexture(128, 128, 16, RenderTextureFormat.ARGB32);
            profileRT.antiAliasing = 1;
            profileRT.anisoLevel = 0;
            profileRT.autoGenerateMips = false;
            profileRT.filterMode = FilterMode.Trilinear;
        }
        profileCamera.targetTexture = profileRT;
        // ローカル操作なので其処分を使用
        profileCamera.Render();
        // The camera is rendered once by hand and detached, leaving the texture as a still image
        // once the rig is destroyed.
        profileCamera.targetTexture = null;
        // 写真撮れたのでカメラ不要.
        GameObject.Destroy(profileCam);
        profileCam = null;

        // A full garbage collection runs after each picture, which costs a pause on every call.
        System.GC.Collect();
    }

    // アバター画像生成
    // MyAvator
    public void TakeMyAvatarPicture()
    {
        // Re-renders into the existing myAvatarRT when there is one, so every field sharing that
        // object updates together.
        TakeAvatarPicture(DataManager.Instance.GetMyAvatar().Appearence, ref myAvatarRT);

        
        if (DataManager.Instance.IsInMyTown())
        {
            residentAvatarRT = myAvatarRT; // 在宅が自分の場合は同期
        }

        // マルチホーム改善
        WorldEventManager.Instance.SendEvent(E_WORLD_EVENT.TOWN_OWNER_OUTFIT_CHANGED);
    }

    // social ava
    public void StartAvatarLookView(CharacterAppearenceData appearenceData, Vector3 targetScreenPos, float viewportSize)
    {
        // Any previous look view is torn down first, so only one social avatar rig and one texture
        // exist at a time.
        StopAvatarLookView();

        // カメラ格納オブジェクト生成
        socialInfoCam = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.UtilityObject, "Social Avatar Camera");
        socialInfoCam.transform.position = new Vector3(0, 5000, 0); // アドレスの5000が新規っていうよ

        // アバターを飾る
        CharacterHelper.LoadEquip(socialInfoCam.transform.Find("Equip").GetComponent<EquipParts>(), appearenceData, false);
        // Sets up the human animation set for the appearance's gender, passing -1 as given.
        CharacterHelper.SetupAnimation(socialInfoCam.transform.Find("Equip").GetComponent<SetupAnimation>(), -1, "AnimSet_human", appearenceData.Gender);

        //撮影
        Camera socialInfoCamera = socialInfoCam.transform.Find("Camera").GetComponent<Camera>();

        // ユーザー画像ビューポート調整
        socialInfoCamera.orthographicSize = 1.0f;
        // The viewport is centred: a viewportSize of 0.8 gives the rect (0.1, 0.1, 0.8, 0.8).
        socialInfoCamera.rect = new Rect((1f-viewportSize)/2f,(1f-viewportSize)/2f, viewportSize,viewportSize);

        characterViewRT = new RenderTexture(512, 512, 16, RenderTextureFormat.ARGB32);
        characterViewRT.antiAliasing = 1;
        characterViewRT.anisoLevel = 0;
        characterViewRT.autoGenerateMips = false;
        characterViewRT.filterMode = FilterMode.Trilinear;;
        // The camera stays attached to the texture, so unlike TakeAvatarPicture the view keeps
        // rendering every frame until StopAvatarLookView.
        socialInfoCamera.targetTexture = characterViewRT;

        // 位置調整
        Transform model = socialInfoCam.GetComponentInChildren<EquipParts>().transform;
        // The model is moved down and back inside the rig to frame it for the camera.
        model.localPosition = new Vector3(0, -0.95f, -10);
    }

    public void StopAvatarLookView()
    {
        if (this.socialInfoCam != null)
        {
            // タッチシステムは解除してたっけ? Touchableで捉えられるオブジェクトにしてる場合はタッチシステムを解除して(Hide)やらないといけないのだ
            GameObject.Destroy(this.socialInfoCam);
            this.socialInfoCam = null;
        }
        if (this.characterViewRT != null)
        {
            // The texture is released before being destroyed and nulled, so a later Start
            // allocates a fresh one.
            this.characterViewRT.Release();
            GameObject.Destroy(this.characterViewRT);
            this.characterViewRT = null;
        }
    }

    // ランキングスクロール
    // dweller ava
    public void StartDwellerView(CharacterAppearenceData appearenceData, Vector3 targetScreenPos)
    {
        // Tears down the previous dweller rig before spawning a new one; the camera uses
        // orthographic size 1.05 and renders continuously into dwellerViewRT.
        StopDwellerView();

        // カメラ格納オブジェクト生成
        dwellerCam = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.UtilityObject, "Dweller Camera");
        dwellerCam.transform.position = new Vector3(0, 5000, 0); // アドレスの5000が新規っていうよ
       
        // アバターを飾る
        CharacterHelper.LoadEquip(dwellerCam.transform.Find("Equip").GetComponent<EquipParts>(), appearenceData, false);
        CharacterHelper.SetupAnimation(dwellerCam.transform.Find("Equip").GetComponent<SetupAnimation>(), -1, "AnimSet_human", appearenceData.Gender);

        //撮影
        Camera dwellerCamera = dwellerCam.transform.Find("Camera").GetComponent<Camera>();
        dwellerCamera.orthographicSize = 1.05f;
        dwellerViewRT = new RenderTexture(512, 512, 16, RenderTextureFormat.ARGB32);
        dwellerViewRT.antiAliasing = 1;
        dwellerViewRT.anisoLevel = 0;
        dwellerViewRT.autoGenerateMips = false;
        dwellerViewRT.filterMode = FilterMode.Trilinear;;
        dwellerCamera.targetTexture = dwellerViewRT;

        // 位置調整
        Transform model = dwellerCam.GetComponentInChildren<EquipParts>().transform;
        model.localPosition = new Vector3(0, -1f, -10);
    }


    // ランキングスクロール
    // dweller ava
    public void StartDwellerUpgradeAnim(CharacterAppearenceData appearenceData)
    {
        // Depends on a rig created by StartDwellerView, since it reads dwellerCam directly.
        SetupAnimation sa = dwellerCam.transform.Find("Equip").GetComponent<SetupAnimation>();

        string nextAnimation = null;
        // Female appearances play w_chang01 and every other gender plays m_chang01, once.
        if (appearenceData.Gender == Gender.Female)
        {
            nextAnimation = "w_chang01";
        }
        else // Male
        {
            nextAnimation = "m_chang01";
        }
        sa.PlayOnce(nextAnimation);

        GameObject vfxObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_Chr_Create", GameManager.Scene.FXGroup.transform);
        // The effect is spawned 1.6 units above the animated model inside the scene's FX group.
        vfxObj.transform.position = sa.transform.position + Vector3.up * 1.6f;
    }


    public void StopDwellerView()
    {
        if (this.dwellerCam != null)
        {
            // タッチシステムは解除してたっけ? Touchableで捉えられるオブジェクトにしてる場合はタッチシステムを解除して(Hide)やらないといけないのだ
            GameObject.Destroy(this.dwellerCam);
            this.dwellerCam = null;
        }
    }
    //FameHall Icon
    public void StartFameHallLookView(CharacterAppearenceData appearenceData, Vector3 targetScreenPos, int index)
    {
        // Clearing this index first keeps the dictionary Add calls below from throwing on a
        // repeated index.
        StopFameHallLookView(index);

        // カメラ格納オブジェクト生成
        GameObject cam = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.UtilityObject, "Ranker Camera");
        // Each index gets its own height so the rigs don't see each other: index 0 sits at 5000,
        // index 1 at 10000, index 2 at 15000.
        cam.transform.position = new Vector3(0, 5000 + index * 5000, 0); //recycle用
        
        // アバターを飾る
        CharacterHelper.LoadEquip(cam.transform.Find("Equip").GetComponent<EquipParts>(), appearenceData, false);
        CharacterHelper.SetupAnimation(cam.transform.Find("Equip").GetComponent<SetupAnimation>(), -1, "AnimSet_human", appearenceData.Gender);

        //撮影
        Camera camera = cam.transform.Find("Camera").GetComponent<Camera>();
        camera.orthographicSize = 1.15f;

        RenderTexture renderTexture = new RenderTexture(512, 512, 16, RenderTextureFormat.ARGB32);
        renderTexture.antiAliasing = 1;
        renderTexture.anisoLevel = 0;
        renderTexture.autoGenerateMips = false;
        renderTexture.filterMode = FilterMode.Trilinear;;
        camera.targetTexture = renderTexture;

        // 位置調整
        Transform model = cam.GetComponentInChildren<EquipParts>().transform;
        model.localPosition = new Vector3(0, -1f, -10);

        // Both dictionaries take the same key so StopFameHallLookView can remove the rig and its
        // texture together.
        fameHallCamDic.Add(index, cam);
        fameHallRenderTexDic.Add(index, renderTexture);
    }

    public void StopFameHallLookView(int index)
    {
        // Either dictionary may lack the index; missing entries are skipped and Remove on an
        // absent key does nothing.
        if (this.fameHallCamDic.ContainsKey(index))
        {
            if(this.fameHallCamDic[index] != null)
            {
                GameObject.Destroy(this.fameHallCamDic[index]);
                this.fameHallCamDic[index] = null;
            }
            this.fameHallCamDic.Remove(index);
        }
        RenderTexture oldTexture;
        if (this.fameHallRenderTexDic.TryGetValue(index, out oldTexture) && oldTexture != null)
        {
            oldTexture.Release();
            GameObject.Destroy(oldTexture);
        }
        this.fameHallRenderTexDic.Remove(index);
    }

    public void ClearAllFameHallLookView()
    {   
        // The loops only destroy the objects and textures. Both dictionaries are cleared after
        // them, because changing a Dictionary while enumerating it would throw.
        foreach(int key in fameHallCamDic.Keys) 
        { 
            GameObject.Destroy(fameHallCamDic[key]); 
        }
        foreach(RenderTexture texture in fameHallRenderTexDic.Values)
        {
            if (texture != null)
            {
                texture.Release();
                GameObject.Destroy(texture);
            }
        }
        fameHallCamDic.Clear();
        fameHallRenderTexDic.Clear();

        // The ranker rig is torn down with the fame hall views.
        this.StopRankerLookView();
    }
    // オーナー情報登録
    // ranker ava
    public void StartFameHallAnim(int index, string playClip)
    {
        // The clip plays only when a rig exists for this index; otherwise the call does nothing.
        if(this.fameHallCamDic.ContainsKey(index) && this.fameHallCamDic[index] != null)
        {
            SetupAnimation sa = this.fameHallCamDic[index].transform.Find("Equip").GetComponent<SetupAnimation>();
            sa.PlayOnce(playClip);
        }
    }

    // オーナー情報登録
    // ranker ava
    public void StartRankerLookView(CharacterAppearenceData appearenceData, Vector3 targetScreenPos)
    { 
        // Only one ranker rig exists at a time; the camera uses orthographic size 1.0 and renders
        // continuously into rankerViewRT.
        StopRankerLookView();

        // カメラ格納オブジェクト生成
        rankerCam = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.UtilityObject, "Ranker Camera");
        rankerCam.transform.position = new Vector3(0, 5000, 0); // アドレスの5000が新規っていうよ

        // アバターを飾る
        CharacterHelper.LoadEquip(rankerCam.transform.Find("Equip").GetComponent<EquipParts>(), appearenceData, false);
        CharacterHelper.SetupAnimation(rankerCam.transform.Find("Equip").GetComponent<SetupAnimation>(), -1, "AnimSet_human", appearenceData.Gender);

        //撮影
        Camera rankerCamera = rankerCam.transform.Find("Camera").GetComponent<Camera>();

        rankerCamera.orthographicSize = 1.0f;

        rankerViewRT = new RenderTexture(512, 512, 16, RenderTextureFormat.ARGB32);
        rankerViewRT.antiAliasing = 1;
        rankerViewRT.anisoLevel = 0;
        rankerViewRT.autoGenerateMips = false;
        rankerViewRT.filterMode = FilterMode.Trilinear;;
        rankerCamera.targetTexture = rankerViewRT;

        // 位置調整
        Transform model = rankerCam.GetComponentInChildren<EquipParts>().transform;
        model.localPosition = new Vector3(0, -1f, -10);
    }

    // オーナー情報登録
    // ranker ava
    public void StopRankerLookView()
    {
        if (this.rankerCam != null )
        {
            // タッチシステムは解除してたっけ? Touchableで捉えられるオブジェクトにしてる場合はタッチシステムを解除して(Hide)やらないといけないのだ
            GameObject.Destroy(this.rankerCam);
            this.rankerCam = null;
        }
    }



    // 特別なメガホンを送る際のアバター画像撮影
    public void TakeMegaphonePicture(CharacterAppearenceData appearenceData)
    {
        // カメラ格納オブジェクト生成.
        megaphoneCam = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.UtilityObject, "Megaphone Camera");
        // Same single-shot capture as TakeAvatarPicture, but into specialMegaphoneAvatarRT, which
        // is created on first use and reused afterwards.
        megaphoneCam.transform.position = new Vector3(0, 5000, 0);

        // アバターを飾る
        CharacterHelper.LoadEquip(megaphoneCam.transform.Find("Equip").GetComponent<EquipParts>(), appearenceData, false);

        // カメラ撮影
        Camera profileCamera = megaphoneCam.transform.Find("Camera").GetComponent<Camera>();
        if(specialMegaphoneAvatarRT == null)
        { 
            // テクスチャの生成
            specialMegaphoneAvatarRT = new RenderTexture(128, 128, 16, RenderTextureFormat.ARGB32);
            specialMegaphoneAvatarRT.antiAliasing = 1;
            specialMegaphoneAvatarRT.anisoLevel = 0;
            specialMegaphoneAvatarRT.autoGenerateMips = false;
            specialMegaphoneAvatarRT.filterMode = FilterMode.Trilinear;
        }
        profileCamera.targetTexture = specialMegaphoneAvatarRT;
        // ローカル操作なので其処分を使用
        profileCamera.Render();
        profileCamera.targetTexture = null;
        // 写真撮れたのでカメラ不要.
        GameObject.Destroy(megaphoneCam);
        megaphoneCam = null;

        System.GC.Collect();
    }


    // アイテムハテナに表示するプロパティアセットのアニメ設定
    public void StartPropStoreLookView(Artifact itemData, bool isBlockView)
    {
        // Prop, specialty and furniture views share propStoreCam and propStoreViewRT, so starting
        // any of them replaces whichever one is showing.
        StopPropStoreLookView();

        // カメラ格納オブジェクト生成
        this.propStoreCam = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.UtilityObject, "PropStore Camera");
        this.propStoreCam.transform.position = new Vector3(0, 5000, 0); // アドレスの5000が新規っていうよ

        // アバターを飾る
        float orthographicSize = this.propStoreCam.transform.Find("Prop").GetComponent<PropDisplay>().SetPropData(itemData);
        // 撮影
        Camera propStoreCamera = this.propStoreCam.transform.Find("Camera").GetComponent<Camera>();
        propStoreCamera.orthographicSize = orthographicSize;


        this.propStoreViewRT = new RenderTexture(512, 512, 16, RenderTextureFormat.ARGB32);
        this.propStoreViewRT.antiAliasing = 1;
        this.propStoreViewRT.anisoLevel = 0;
        this.propStoreViewRT.autoGenerateMips = false;
        this.propStoreViewRT.filterMode = FilterMode.Trilinear;;
        propStoreCamera.targetTexture = this.propStoreViewRT;


        // 位置調整
        this.propStoreCam.transform.Find("Camera/BackGroundPannel").gameObject.SetActive(!isBlockView);

    }

    // アイテムハテナに表示するプロパティアセットのアニメ設定
    public void StartSpecialtyStoreLookView(Specialty itemData)
    {
        StopPropStoreLookView();

        // カメラ格納オブジェクト生成
        this.propStoreCam = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.UtilityObject, "PropStore Camera");
        this.propStoreCam.transform.position = new Vector3(0, 5000, 0); // アドレスの5000が新規っていうよ

        // Same set-up as the prop view, sized by the specialty data, with no background toggle.
        float orthographicSize = this.propStoreCam.transform.Find("Prop").GetComponent<PropDisplay>().SetSpecialtyData(itemData);

        // 撮影
        Camera propStoreCamera = this.propStoreCam.transform.Find("Camera").GetComponent<Camera>();
        propStoreCamera.orthographicSize = orthographicSize;

        this.propStoreViewRT = new RenderTexture(512, 512, 16, RenderTextureFormat.ARGB32);
        this.propStoreViewRT.antiAliasing = 1;
        this.propStoreViewRT.anisoLevel = 0;
        this.propStoreViewRT.autoGenerateMips = false;
        this.propStoreViewRT.filterMode = FilterMode.Trilinear;;
        propStoreCamera.targetTexture = this.propStoreViewRT;
    }

    // アイテムハテナに表示するプロパティアセットのアニメ設定
    public void StartFurnitureLookView(Furniture itemData)
    {
        StopPropStoreLookView();

        // カメラ格納オブジェクト生成
        this.propStoreCam = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.UtilityObject, "PropStore Camera");
        this.propStoreCam.transform.position = new Vector3(0, 5000, 0); // アドレスの5000が新規っていうよ

        // Same set-up sized by the furniture data; the background panel is left as the prefab has
        // it.
        float orthographicSize = this.propStoreCam.transform.Find("Prop").GetComponent<PropDisplay>().SetFurnitureData(itemData);

        // 撮影
        Camera propStoreCamera = this.propStoreCam.transform.Find("Camera").GetComponent<Camera>();
        propStoreCamera.orthographicSize = orthographicSize;

        this.propStoreViewRT = new RenderTexture(512, 512, 16, RenderTextureFormat.ARGB32);
        this.propStoreViewRT.antiAliasing = 1;
        this.propStoreViewRT.anisoLevel = 0;
        this.propStoreViewRT.autoGenerateMips = false;
        this.propStoreViewRT.filterMode = FilterMode.Trilinear;;
        propStoreCamera.targetTexture = this.propStoreViewRT;

    }

    // アイテムハテナに表示するプロパティアセットのアニメ設定
    public void OnDragPropStoreLookView(bool rotate)
    {
        if (this.propStoreCam != null)
        {
            // Turns the displayed item's auto rotation on or off; without an active view the call
            // does nothing.
            this.propStoreCam.transform.Find("Prop").GetComponent<PropDisplay>().AutoRotate(rotate);
        }
    }

    // アイテムハテナに表示するプロパティアセットのアニメ設定
    public void StopPropStoreLookView()
    {
        if (this.propStoreCam != null )
        {
            // タッチシステムは解除してたっけ? Touchableで捉えられるオブジェクトにしてる場合はタッチシステムを解除して(Hide)やらないといけないのだ
            this.propStoreCam.transform.Find("Prop").GetComponent<PropDisplay>().DestoryProp();
            GameObject.Destroy(this.propStoreCam);
            this.propStoreCam = null;
        }
        if (this.propStoreViewRT != null)
        {
            // The texture is released and destroyed so the next view allocates a new one.
            this.propStoreViewRT.Release();
            GameObject.Destroy(this.propStoreViewRT);
            this.propStoreViewRT = null;
        }
    }

    // system message -------------------------
    public void ProcessSystemResult(SystemResult result)
    {
        float time = 0;

        // debug.log
        if (result is SystemResultWithMessage)
        {
            SystemResultWithMessage res = result as SystemResultWithMessage;
            LCon.LogError("[ERR] {0} ==> {1}", result.resultCode, res.message);
        }
        else if (result is SystemResultWithException)
        {
            SystemResultWithException res = result as SystemResultWithException;
            Exception ex = res.exception.InnerException != null ? res.exception.InnerException : res.exception;
            LCon.LogError("[ERR] {0} ==> {1} ", result.resultCode, ex.Message);
        }
        else if (result is SystemResultOnCylarixHub)
        {
            SystemResultOnCylarixHub res = result as SystemResultOnCylarixHub;

            switch (res.resultCode)
            {
                // pass to popup
                case SystemResultCode.CylarixHub_TesterCodeFailed:
                case SystemResultCode.CylarixHub_ClientVersionMessage:
                case SystemResultCode.CylarixHub_LoginPopupMessage:
                case SystemResultCode.CylarixHub_GetConuntryInfoFailed:
                case SystemResultCode.CylarixHub_SetShardInfoFailed:
                case SystemResultCode.CylarixHub_Login_BlockedSignIn:
                case SystemResultCode.CylarixHub_Login_BlockedLogin:
                case SystemResultCode.CylarixHub_Login_UnsupportedDevice:
                    break;

                default:
                    LCon.LogError("[ERR] {0} ==> {1}", result.resultCode, res.message);
                    break;
            }
        }

        // open popup --------------------------
        BehaviorTree.Blackboard exprBoard = new BehaviorTree.Blackboard();
        // By default dismissing the popup quits the application; the cases below replace this
        // callback, or set it to null, where the app should continue.
        Core.Action<GameObject> callback = (GameObject obj) =>
        {
            Application.Quit();
        };

        String messageUIContext = String.Empty;
        switch (result.resultCode)
        {
            // CylarixHub -------------------
            case SystemResultCode.CylarixHub_InitFailed:
                {
                    SystemResultOnCylarixHub res = result as SystemResultOnCylarixHub;
                    // The system string for the code is used as a template and filled with the
                    // code number plus "-S" and the status code, for example code 12 with status
                    // 500 gives "12-S500".
                    messageUIContext
                        = exprBoard.GetStringFromExpr(
                            AppBlueprintStorage.Instance.GetSystemString(result.resultCode.ToString()),
                            ((int)result.resultCode).ToString() + "-S" + res.statusCode.ToString(),
                            null, null, null, null);
                }
                break;

            case SystemResultCode.CylarixHub_LoginFailed:
                {
                    SystemResultOnCylarixHub res = result as SystemResultOnCylarixHub;
                    messageUIContext
                        = exprBoard.GetStringFromExpr(
                            AppBlueprintStorage.Instance.GetSystemString(result.resultCode.ToString()),
                            ((int)result.resultCode).ToString() + "-S" + res.statusCode.ToString(),
                            null, null, null, null);
                }
                break;

            case SystemResultCode.CylarixHub_TesterCodeFailed:
                {
                    // A failed tester code goes back to the front-end menu instead of quitting,
                    // and keeps the default message lookup.
                    callback
                        = (GameObject obj) =>
                        {
                            SceneHelper.BackToFrontendMenu();
                        };
                }
                break;

            case SystemResultCode.CylarixHub_Failed:
                {
                    SystemResultOnCylarixHub res = result as SystemResultOnCylarixHub;
                    messageUIContext
                        = exprBoard.GetStringFromExpr(
                            AppBlueprintStorage.Instance.GetSystemString(result.resultCode.ToString()),
                            ((int)result.resultCode).ToString() + "-S" + res.statusCode.ToString(),
                            null, null, null, null);
                    // A null callback means nothing runs when this popup is dismissed.
                    callback = null;
                }
                break;

            case SystemResultCode.CylarixHub_ClientVersionMessage: // fall through
            case SystemResultCode.CylarixHub_LoginPopupMessage:
                {
                    SystemResultOnCylarixHub hubResult = result as SystemResultOnCylarixHub;
                    messageUIContext = hubResult.message;
                    // The hub's own message is shown; on dismissal a URL, if one is given, is
                    // opened and quitting is queued through JobHelper.Push instead of running at
                    // once.
                    callback
                        = (GameObject obj) =>
                        {
                            if (!String.IsNullOrEmpty(hubResult.url))
                            {
                                Application.OpenURL(hubResult.url);
                            }

                            JobHelper.Push(
                                () =>
                                {
                                    Application.Quit();
                                });
                        };
                }
                break;

            case SystemResultCode.CylarixHub_Login_BlockedSignIn:
                {
                    SystemResultOnCylarixHub res = result as SystemResultOnCylarixHub;
                    messageUIContext
                        = exprBoard.GetStringFromExpr(
                            AppBlueprintStorage.Instance.GetSystemString(result.resultCode.ToString()),
                            ((int)result.resultCode).ToString() + "-S" + res.statusCode.ToString(),
                            null, null, null, null);
                }
                break;

            case SystemResultCode.CylarixHub_Login_BlockedLogin:
                {
                    SystemResultOnCylarixHub res = result as SystemResultOnCylarixHub;
                    messageUIContext = res.message;
                }
                break;

            case SystemResultCode.CylarixHub_Login_UnsupportedDevice:
                {
                    SystemResultOnCylarixHub res = result as SystemResultOnCylarixHub;
                    messageUIContext
                        = exprBoard.GetStringFromExpr(
                            AppBlueprintStorage.Instance.GetSystemString(result.resultCode.ToString()),
                            ((int)result.resultCode).ToString() + "-S" + res.statusCode.ToString(),
                            null, null, null, null);
                }
                break;

            // Store link
            case SystemResultCode.EntryPoint_BadClientVer: // fall through
            case SystemResultCode.EntryPoint_BadProtocolVersion:
            case SystemResultCode.EntryPoint_BadAssetBundleVersion:
            case SystemResultCode.EntryPoint_BadRevision:

            case SystemResultCode.DS_BadClientVer:
            case SystemResultCode.DS_BadProtocolVersion:
            case SystemResultCode.DS_BadAssetBundleVersion:
            case SystemResultCode.DS_BadRevision:

            case SystemResultCode.TS_BadClientVer:
            case SystemResultCode.TS_BadProtocolVersion:
            case SystemResultCode.TS_BadAssetBundleVersion:
            case SystemResultCode.TS_BadRevision:
                {
                    // The store link is requested early so it may be ready when the user dismisses
                    // the popup; if it is still missing then, the callback neither opens a link
                    // nor quits.
                    if (CylarixHubMain.Instance.GetStoreLinkUrl() == null)
                    {
                        CylarixHubMain.Instance.RequestStoreLinkUrl();
                    }

                    callback
                        = (GameObject obj) =>
                        {
                            string storeURL = CylarixHubMain.Instance.GetStoreLinkUrl();
                            if (storeURL != null)
                            {
                                Application.OpenURL(storeURL);
                                Application.Quit();
                            }
                        };
                }
                break;

            // network
            case SystemResultCode.Network_Disconnected:
                // RELEASE on the TS socket is treated as a disconnect the app started itself;
                // within 3000 ms of regaining focus no popup is shown and the game returns to the
                // front-end menu unless the Avatar scene is current.
                if (NetworkManager.Instance.GetConnectionState(TSocketType.TS) == TConnectionState.RELEASE)
                {
                    // ネットワーク接続単体が原因の切断ではない(何かのタイミングで自発的に切断している)場合

                    // 起動して3秒以内の再接続ならリトライに任せてだんまりを決め込む
                    if ((DateTime.Now - GameManager.applicationFocusedAt).TotalMilliseconds < 3000)
                    {
                        // 屋内外シーン限定ではなくやりなおして
                        if (GameManager.CurrentScene != SceneType.Avatar)
                        {
                            SceneHelper.BackToFrontendMenu();
                        }
                        return;
                    }
                }

                callback
                    = (GameObject obj) =>
                    {
                        // The connection state is read again when the popup is dismissed, so the
                        // player returns to the menu only if the socket is still released then.
                        if (NetworkManager.Instance.GetConnectionState(TSocketType.TS) == TConnectionState.RELEASE)
                        {
                            // ネットワーク接続単体が原因の切断ではない(何かのタイミングで自発的に切断している)場合、警告
                            SceneHelper.BackToFrontendMenu();
                        }
                    };
                break;

            case SystemResultCode.TS_DuplicatedLogin:
                callback
                    = (GameObject obj) =>
                    {
                        SceneHelper.BackToFrontendMenu();
                    };
                break;

            case SystemResultCode.DS_BadTownId:
                // close
                callback = null;
                break;

            // 他オーナーに世話掛け中
            case SystemResultCode.DS_OverflowBooking:
                // Over-booking returns to a basic state in town and quits elsewhere.
                callback
                    = (GameObject obj) =>
                    {
                        // Online
                        if (GameManager.IsTownScene())
                        {
                            UIManager.Instance.ChangeToBasicState();
                        }
                        // タイトルで来た時は終了
                        else
                        {
                            Application.Quit();
                        }
                    };
                break;

            // 重複セッション
            case SystemResultCode.DS_DuplicatedSession:
            case SystemResultCode.TS_DuplicatedSession:
            case SystemResultCode.DS_DuplicatedBooking:
                // A time of 3 is passed to the popup for duplicated sessions and bookings, and
                // dismissal returns to the front-end menu.
                time = 3;
                callback
                    = (GameObject obj) =>
                    {
                        SceneHelper.BackToFrontendMenu();
                    };
                break;

            case SystemResultCode.DS_BannedBooking:
                // close
                callback = null;
                break;

            case SystemResultCode.EntryPoint_UnderMaintenance:
                // The maintenance template receives only the code number, without a status suffix.
                messageUIContext
                    = exprBoard.GetStringFromExpr(
                            AppBlueprintStorage.Instance.GetSystemString(result.resultCode.ToString()),
                            ((int)result.resultCode).ToString(),
                            null, null, null, null);
                break;

            case SystemResultCode.AppleAppStore_PurchaseProductItemFailed:
                // This code must arrive as a SystemResultWithMessage, since the direct cast throws
                // otherwise; its message is shown and nothing runs on dismissal.
                messageUIContext = ((SystemResultWithMessage)result).message;
                callback = null;
                break;
        }

        // default Message
        if (String.IsNullOrEmpty(messageUIContext))
        {
            // Codes without a custom message use their system string filled with the code number,
            // or the enum name when no string exists.
            String blueprintSystemString = AppBlueprintStorage.Instance.GetSystemString(result.resultCode.ToString());
            if (!String.IsNullOrEmpty(blueprintSystemString))
            {
                messageUIContext
                    = exprBoard.GetStringFromExpr(
                        blueprintSystemString,
                        ((int)result.resultCode).ToString(),
                        null, null, null, null);
            }
            else
            {
                messageUIContext = result.resultCode.ToString();
            }
        }

        // エラーコードそのまま
        if (String.IsNullOrEmpty(messageUIContext))
        {
            // Covers a template that produced an empty string, so the popup never shows an empty
            // message.
            messageUIContext = result.resultCode.ToString();
        }

        WidgetManager.Instance.SysMessagePopup(SystemMessageWidget.MessageType.Info, messageUIContext, time, 0, callback);
    }

    // 各ウィジェットのタブインデックスを記憶するためのメソッド
    public void SetTabIndex(UITabs tabType, int tabIndex)
    {
        // The UITabs value indexes a nine-slot array, so only values 0 to 8 are valid and any
        // other throws IndexOutOfRangeException.
        this.tabIndexes[(int)tabType] = tabIndex;
    }

    public int GetTabIndex(UITabs tabType)
    {
        return this.tabIndexes[(int)tabType];
    }

    //各周期(ツリー/作物/家畜/野生動物)のウィジェットをすべて閉じたときに呼び出される。
    private void ClearTabIndex()
    {
        for (int i = 0; i < this.tabIndexes.Length; i++)
        {
            // Every widget returns to tab 0; UnloadGame calls this.
            this.tabIndexes[i] = 0;
        }
    }

    public void SetPanelOffset(Vector2 pos)
    {
        this.panelOffset = pos;
    }

    public Vector2 GetPanelOffset()
    {
        return this.panelOffset;
    }

    public void SetStoreUIData(StoreUIData storeUIData)
    {
        this.storeUIData = storeUIData;
    }

    public StoreUIData GetStoreUIData()
    {
        if (storeUIData == null)
        {
            // Created lazily and kept until SetStoreUIData replaces it or a scene change clears
            // it.
            storeUIData = new StoreUIData();
        }
        return storeUIData;
    }

    // HudTipsが出ているとき
    public bool IsActiveHudTips()
    {
        // True if any of the nine hud tips is visible; HideHudTips hides the same nine widgets.
        return WidgetManager.Instance.IsWidgetActive("Hudtip Field Point")
            || WidgetManager.Instance.IsWidgetActive("Hudtip Heart")
            || WidgetManager.Instance.IsWidgetActive("Hudtip Interior Point")
            || WidgetManager.Instance.IsWidgetActive("Hudtip Watering")
            || WidgetManager.Instance.IsWidgetActive("Hudtip Fish Feed")
            || WidgetManager.Instance.IsWidgetActive("Hudtip Letter")       // メッセージボックス
            || WidgetManager.Instance.IsWidgetActive("Hudtip Package")      // レシート箱
            || WidgetManager.Instance.IsWidgetActive("Hudtip Rose")         // ポジ
            || WidgetManager.Instance.IsWidgetActive("Hudtip Specialty");   // 特産品
    }

    public void HideHudTips()
    {
        WidgetManager.Instance.HideWidget("Hudtip Field Point");
        WidgetManager.Instance.HideWidget("Hudtip Heart");
        WidgetManager.Instance.HideWidget("Hudtip Interior Point");
        WidgetManager.Instance.HideWidget("Hudtip Watering");
        WidgetManager.Instance.HideWidget("Hudtip Fish Feed");
        WidgetManager.Instance.HideWidget("Hudtip Letter");       // メッセージボックス
        WidgetManager.Instance.HideWidget("Hudtip Package");      // レシート箱
        WidgetManager.Instance.HideWidget("Hudtip Rose");         // ポジ
        WidgetManager.Instance.HideWidget("Hudtip Specialty");    // 特産品
    }

    // ハテナマーク演出条件
    public bool IsAllowModelessPopup()
    {
        // Modeless popups are refused during tutorial cutscenes and otherwise follow
        // IsFreeUIState.
        if (IsTutorialMode()) return false;
        return IsFreeUIState();
    }

    // スキル表示中
    public bool IsActiveModelessPopup()
    {
        if (WidgetManager.Instance.IsWidgetActive("OneToOneNoti Widget"))
        {
            return true;
        }

        return false;
    }

    // スキルパネル(一対一通知)非表示
    public void HideAllModelessPopups()
    {
        WidgetManager.Instance.HideWidget("OneToOneNoti Widget");
    }

    // ストレージ満杯
    public void StorageFull(StuffType storageType)
    {
        // 中身が指定されていない
        if (storageType == StuffType.Undefined)
        {
            // An unspecified type is resolved by checking room for one item: a full seed storage
            // gives Silo first, then a full stuff storage gives Barn; with room in both it stays
            // Undefined.
            MyAvatarData myAvatarData = DataManager.Instance.GetMyAvatar();

            if (myAvatarData.SeedStorage.CanInsertToStorage(1) == false)
            {
                storageType = StuffType.Silo;
            }
            else if (myAvatarData.StuffStorage.CanInsertToStorage(1) == false)
            {
                storageType = StuffType.Barn;
            }
        }

        // Opens the widget through a GUIView state change, unlike StorageFullOnGUI, which shows
        // the widget directly.
        ChangeToGUIView<StorageFullWidget>("Storage Full Widget", GUIViewOption.Default,
            a => a.storageType = storageType
        );
    }

    // 満杯UI表示 : OnGUI内で使う場合
    public void StorageFullOnGUI(StuffType storageType)
    {
        // Returns early if the widget is already visible, so repeated calls don't reset it.
        if (WidgetManager.Instance.IsWidgetActive("Storage Full Widget"))
        {
            return;
        }

        // 中身が指定されていない
        if (storageType == StuffType.Undefined)
        {
            MyAvatarData myAvatarData = DataManager.Instance.GetMyAvatar();

            if (myAvatarData.SeedStorage.CanInsertToStorage(1) == false)
            {
                storageType = StuffType.Silo;
            }
            else if (myAvatarData.StuffStorage.CanInsertToStorage(1) == false)
            {
                storageType = StuffType.Barn;
            }
        }

        StorageFullWidget widget
            = WidgetManager.Instance.ShowWidget("Storage Full Widget").GetComponent<StorageFullWidget>();

        widget.storageType = storageType;
    }

    // 一時的にサイド機能isOpenを閉じる
    public void HideSideWidgets(bool questView = false, bool chatView = false)
    {
        // The optional flags keep the quest or chat widget open; emotion, event banner and
        // modeless popups are always hidden.
        if(!questView) WidgetManager.Instance.HideWidget("Quest Widget");
        if(!chatView) WidgetManager.Instance.HideWidget("Chat Widget");
        WidgetManager.Instance.HideWidget("Emotion Widget");
        WidgetManager.Instance.HideWidget("EventBanner Widget");
        HideAllModelessPopups();
    }

    // イベントポップアップ
    public void AddEventPopup()
    {
        // The list is built once; because ShowEventPopUp clears it rather than setting it to null,
        // later calls return here as well.
        if (this.popupEvents != null)
        {
            return;
        }

        // ログインイベントリスト構築
        //--------------------------------------
        this.popupEvents = new List<EventData>();
        DateTime lastPopup = DataManager.Instance.GetLocal().GetTimeData(PlayerLocalData.Key.EventPopup_Time);
        // Daily popups are shown only when the last popup date differs from today's date.
        bool showDailyPopup = lastPopup.Date != DateTime.Now.Date;
        foreach (var pair in BlueprintStorage.Instance.Tables.UIEvent.Records)
        {
            var data = pair.Value;
            if (data.ShowType != (int)UIEventShowType.POPUP)
            {
                continue;
            }
            // The record's type string is parsed ignoring case; Enum.Parse throws on an unknown
            // name.
            object eventtype = System.Enum.Parse(typeof(PayEventType), data.Type, true);
            if (eventtype != null)
            {
                MyAvatarData ad = DataManager.Instance.GetMyAvatar();
                if (data.EventID == 0)
                {
                    // EventID 0 takes the first matching event of the type; IsNew records match
                    // events flagged new, other records only on the first popup of the day, and
                    // completed events never match.
                    EventData evData
                        = ad.EventData.EventList.Find(
                            (EventData a) => a.EventType == (PayEventType)eventtype
                                && (
                                    (data.IsNew == false && showDailyPopup) ||
                                    (data.IsNew == true && a.IsNew())
                                )
                                && !a.isComplete());
                    if (evData != null)
                    {
                        popupEvents.Add(evData);
                    }
                }
                else
                {
                    // A specific EventID adds every matching event of that type and ID under the
                    // same new-or-daily and not-complete rules.
                    List<EventData> evDataList
                        = ad.EventData.EventList.FindAll(
                            (EventData a) => a.EventType == (PayEventType)eventtype
                                && a.EventId == data.EventID
                                && (
                                    (data.IsNew == false && showDailyPopup) ||
                                    (data.IsNew == true && a.IsNew())
                                )
                                && !a.isComplete());
                    if (evDataList != null && evDataList.Count > 0)
                    {
                        popupEvents.AddRange(evDataList);
                    }
                }
            }

        }
        if (showDailyPopup)
        {
            // Today's time is saved only when daily popups were collected, so a later day triggers
            // them again.
            DataManager.Instance.GetLocal().SetData(PlayerLocalData.Key.EventPopup_Time, DateTime.Now);
        }
    }

    // ログインイベントポップアップ
    public void ShowEventPopUp()
    {
        // チュートリアル中は表示させない
        if (HasTutorial() || UIManager.Instance.IsTutorialMode())
        {
            return;
        }

        // Nothing is shown until all assets are loaded and the avatar is above level 5.
        if (ResourceHelper.IsFullAssetsLoaded() == false || DataManager.Instance.GetMyAvatar().Level <= 5)
        {
            return;
        }

        if (popupEvents != null && popupEvents.Count > 0)
        {
            foreach (var popupEvent in popupEvents)
            {
                // Each event queues its own Login Event Widget through JobHelper.PushUI, so they
                // appear one after another with that event's tab forced open.
                JobHelper.PushUI(false, () =>
                {
                    this.ChangeToGUIView<LoginEventWidget>("Login Event Widget", GUIViewOption.HUD,
                        a =>
                        {
                            a.SetForceActivateTab(popupEvent.EventType, true, popupEvent.EventId);
                            a.isFirstTry = true;
                        });
                });
            }
            // The list is emptied after queuing so the same events are not shown twice.
            popupEvents.Clear();
        }
        if (!isShowFameEffect)
        {
            isShowFameEffect = true;
            ShowFameEffect();
        }
    }

    // 変更を見せる
    private void ShowFameEffect()
    {
        MyAvatarData avatarData = DataManager.Instance.GetMyAvatar();
        if (avatarData.FameChangeList != null)
        {
            // Fame changes are applied to the avatar data in list order; at the first rank change
            // the effect widget is queued and the method returns, so later entries are not
            // applied.
            foreach (FameChangeBase changeInfo in avatarData.FameChangeList)
            {
                if (changeInfo.FameChangeFame != null)
                {
                    FameChangeFame changeSet = changeInfo.FameChangeFame;
                    if (avatarData.AvatarFame == null)
                    {
                        // The fame record is created on demand before the new points and rank are
                        // written.
                        avatarData.AvatarFame = new QuavaRix.AvatarFame();
                    }
                    avatarData.AvatarFame.FamePoint = changeSet.NewFamePoint;
                    avatarData.AvatarFame.FameRef = changeSet.NewFameRef;

                    if (changeSet.OldFameRef != changeSet.NewFameRef)
                    {
                        JobHelper.PushUI(false, () =>
                        {
                            this.ChangeToGUIView<FameEffectWidget>("Fame Effect Widget", GUIViewOption.Default,
                                a =>
                                {
                                    a.oldFameRef = changeSet.OldFameRef;
                                });
                        });
                        return;
                    }
                }
            }
        }
    }

    public WidgetBase ShowDiamondShopWidget()
    {
        // Both shop methods show the shop only in the player's own town; elsewhere they show an
        // alert and return null.
        if (DataManager.Instance.IsInMyTown())
        {
            WidgetBase widget = WidgetManager.Instance.ShowWidget("Diamond Shop Widget");
            return widget;
        }
        else
        {
            WidgetManager.Instance.Alert(AlertMessageType.Info, "Alert_NotEnoughCrystal");
            return null;
        }

    }

    public WidgetBase ShowCoinShopWidget()
    {
        if (DataManager.Instance.IsInMyTown())
        {
            WidgetBase widget =WidgetManager.Instance.ShowWidget("Coin Shop Widget");
            return widget;
        }
        else
        {
            WidgetManager.Instance.Alert(AlertMessageType.Info, "Alert_NotEnoughCoin");
            return null;
        }
    }

    // 見知りノーティス
    public void ShowNoticeWidget()
    {
        RealTimeNotice noticeData = DataManager.Instance.GetRealtimeNotice();
        if (noticeData == null) return;

        // The notice is shown only when both title and content exist for the current language, and
        // only if the widget is not already present.
        if (!noticeData.Title.ContainsKey(GameConfig.GetLanguage()) || !noticeData.Content.ContainsKey(GameConfig.GetLanguage()))
        {
            return;
        }
        NoticeWidget noticeWidget = WidgetManager.Instance.GetWidget<NoticeWidget>("Notice Widget");
        if (noticeWidget == null)
        {
            WidgetManager.Instance.ShowWidget("Notice Widget");
        }
    }

    /// <summary>
    /// Value type: GetTutorialWhitelist returns a copy, so changes must be stored back through
    /// SetTutorialWhitelist.
    /// </summary>
    public struct TutorialWhitelistElement
    {
        public String widgetID;
        public String context;
        public Int32 refID;
        public Int64 instanceID;
        public Int32 count;
    }

}
