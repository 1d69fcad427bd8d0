/*
 * Sets up the game at startup and handles the back key. Awake registers the manager singletons
 * with GameManager under a SceneType tag (none in map tool mode), initializes
 * PayloadJobDispatcher, and subscribes to scene loads so that JobHelper is resumed after each one.
 * Update runs each frame and routes the Escape key to TBackNavigation, unless the console is
 * exiting or a UI element holds the input selection. OnNavigateBack walks a fixed priority chain
 * of town UI states, undoes the first one it finds, and otherwise asks whether to quit the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMain : MonoBehaviour {

    /// <summary>
    /// Do initialization
    /// </summary>
    private void Awake() {
        //Initialize manager
        RegisterManagers();

        //Initialize payload job (바이너리 데이터 처리하는 job)
        PayloadJobDispatcher.Initialize();

        //Regist scene loaded callback
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    //Initialize by sequence for inter-dependency
    private void RegisterManagers() {
        // In map tool mode the method returns before any RegisterManager call, so none of the
        // managers in this list are registered here.
        if (GameManager.IsMapToolMode()) {
            return;
        }

        // Each call passes the SceneType the manager is tagged with and its Instance. The calls
        // run in the written order, so a new manager belongs after the ones it relies on. This
        // first group is tagged SceneType.All.
        GameManager.RegisterManager(SceneType.All, InputManager.Instance);
        GameManager.RegisterManager(SceneType.All, WorldEventManager.Instance);
        GameManager.RegisterManager(SceneType.All, NetworkManager.Instance);
        GameManager.RegisterManager(SceneType.All, SysJobManager.Instance);
        GameManager.RegisterManager(SceneType.All, JobManager.Instance);

        // TimerManager is the only Town-tagged entry placed ahead of DataManager and
        // ResourceManager; the other two lines of this block are tagged All.
        GameManager.RegisterManager(SceneType.Town, TimerManager.Instance);
        GameManager.RegisterManager(SceneType.All, DataManager.Instance);
        GameManager.RegisterManager(SceneType.All, ResourceManager.Instance);

        GameManager.RegisterManager(SceneType.All, EventLogManager.Instance);

        GameManager.RegisterManager(SceneType.Town, GridSystem.Instance);
        GameManager.RegisterManager(SceneType.Town, SkyManager.Instance);

        GameManager.RegisterManager(SceneType.All, UIJobManager.Instance);
        GameManager.RegisterManager(SceneType.All, WidgetManager.Instance);

        GameManager.RegisterManager(SceneType.All, UIManager.Instance);
        GameManager.RegisterManager(SceneType.All, SoundManager.Instance);

        GameManager.RegisterManager(SceneType.Town, AssetChangesetManager.Instance);

        GameManager.RegisterManager(SceneType.Town, TriggerManager.Instance);
        GameManager.RegisterManager(SceneType.Town, DialogManager.Instance);
        GameManager.RegisterManager(SceneType.Town, PerceptionManager.Instance);
        GameManager.RegisterManager(SceneType.Town, QuestManager.Instance);
        GameManager.RegisterManager(SceneType.Town, CutsceneManager.Instance);
        GameManager.RegisterManager(SceneType.Town, PropFXManager.Instance);

        // Outdoor-tagged managers come next. After them come the Indoor group and then the four
        // Town-tagged managers from AvatarManager to CreatureManager.
        GameManager.RegisterManager(SceneType.Outdoor, SiteManager.Instance);
        GameManager.RegisterManager(SceneType.Outdoor, ShellfishManager.Instance);
        GameManager.RegisterManager(SceneType.Outdoor, BuildingManager.Instance);
        GameManager.RegisterManager(SceneType.Outdoor, FarmManager.Instance);
        GameManager.RegisterManager(SceneType.Outdoor, RanchManager.Instance);
        GameManager.RegisterManager(SceneType.Outdoor, FactoryManager.Instance);
        GameManager.RegisterManager(SceneType.Outdoor, FieldDecoManager.Instance);
        GameManager.RegisterManager(SceneType.Outdoor, FloorTileManager.Instance);
        GameManager.RegisterManager(SceneType.Outdoor, AnimalManager.Instance);
        GameManager.RegisterManager(SceneType.Outdoor, LivestockManager.Instance);
        GameManager.RegisterManager(SceneType.Outdoor, FishManager.Instance);
        GameManager.RegisterManager(SceneType.Outdoor, WildFishManager.Instance);
        GameManager.RegisterManager(SceneType.Outdoor, TreeManager.Instance);
        GameManager.RegisterManager(SceneType.Outdoor, LetterManager.Instance);
        GameManager.RegisterManager(SceneType.Outdoor, PackageManager.Instance);
        GameManager.RegisterManager(SceneType.Outdoor, PosyManager.Instance);
        GameManager.RegisterManager(SceneType.Outdoor, SpecialtyMakerManager.Instance);
        GameManager.RegisterManager(SceneType.Outdoor, NamePlateManager.Instance);
        GameManager.RegisterManager(SceneType.Outdoor, FacilityManager.Instance);

        GameManager.RegisterManager(SceneType.Indoor, InteriorManager.Instance);
        GameManager.RegisterManager(SceneType.Indoor, FurnitureManager.Instance);
        GameManager.RegisterManager(SceneType.Indoor, AquaFishManager.Instance);

        // AvatarManager, NPCManager, AgentManager and CreatureManager are registered after every
        // scene-specific manager above them.
        GameManager.RegisterManager(SceneType.Town, AvatarManager.Instance);
        GameManager.RegisterManager(SceneType.Town, NPCManager.Instance);
        GameManager.RegisterManager(SceneType.Town, AgentManager.Instance);
        GameManager.RegisterManager(SceneType.Town, CreatureManager.Instance);
    }

    /// <summary>
    /// Runs for every scene load, additive ones included, since sceneMode is not checked; each load
    /// calls JobHelper.Resume.
    /// </summary>
    private void OnSceneLoaded(Scene scene, LoadSceneMode sceneMode) {
        JobHelper.Resume();
    }

    private void Update() {
        // A pending console exit takes the whole frame: the console is closed and no key handling
        // happens until the next Update.
        if(ConsoleManager.Instance.HasToExit()) {
            ConsoleManager.Instance.Close();
            return;
        }

        // While a UI element holds UIInput.selection, Escape is ignored, so pressing it in that
        // state does not trigger back navigation.
        if (UIInput.selection != null)
            return;

        // Unity also reports the Android back button as KeyCode.Escape, so this one check serves
        // both inputs. The back handling itself is left to TBackNavigation.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            TBackNavigation.OnPressBackKey();
            return;
        }
    }

    /// <summary>
    /// Handles one back press by undoing at most one UI state and then returning. In a configured
    /// town scene the checks run in this order: close the current dialog (skipped in tutorial mode
    /// or for a BubbleTalkDialog), hide HUD tips, hide the social sub menu, collapse the emotion
    /// widget, collapse the chat widget. If none of these applies, or the scene is not a configured
    /// town, the quit question is shown.
    /// </summary>
    private void OnNavigateBack() {
        // Before WidgetManager is ready the press is dropped, since every later step looks up or
        // shows widgets through it.
        if (!WidgetManager.Instance.IsReady()) {
            return;
        }

        if (GameManager.IsTownScene() && GameManager.IsTownConfigured()) {
            // 튜토리얼 끝나지 전까지는 튜토리얼 안내 dialog가 exclusive dialog이기 때문에
            // exclusive로 오픈하지 않은 dialog를 닫는다.
            if (UIManager.Instance.IsTutorialMode() == false) {
                IDialog currentDialog = DialogManager.Instance.Current;
                // A BubbleTalkDialog is passed over, so an open bubble talk does not use up the
                // back press and the chain goes on to the HUD checks.
                if (currentDialog != null && !(currentDialog is BubbleTalkDialog)) {
                    DialogManager.Instance.Close();
                    return;
                }
            }

            if (UIManager.Instance.IsActiveHudTips()) {
                UIManager.Instance.HideHudTips();
                return;
            }

            // Widgets are looked up by their name strings. A lookup that returns null skips that
            // step and does not end the chain.
            MainHUDWidget main = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
            if (main != null && main.GetSubMenu().IsActive()) {
                main.HideSocialMenu(); ;
                return;
            }

            EmotionWidget emo = WidgetManager.Instance.GetWidget<EmotionWidget>("Emotion Widget");
            if (emo != null && emo.IsExpanded()) {
                emo.OnNavigateBack();
                return;
            }

            ChatWidget chat = WidgetManager.Instance.GetWidget<ChatWidget>("Chat Widget");
            if (chat != null && chat.IsExpanded()) {
                chat.OnNavigateBack();
                return;
            }
        }

        // Reached only when no earlier step returned. The question is filled in after ShowWidget
        // returns, and the callback is attached with OnAlways. Only a Yes result calls
        // Application.Quit; any other result leaves the game running.
        var question = WidgetManager.Instance.ShowWidget("Question Widget") as QuestionWidget;
        question.questionText = StringUtil.GetAppUIString("Question_ApplicationQuit");
        question.applicationQuit = true;
        question.resultCallback = GOAction<QuestionResult>.New()
                                                          .OnAlways((result) => {
                                                              if (result == QuestionResult.Yes) {
                                                                  Application.Quit();
                                                              }
                                                          }
                                                          );
    }
}
