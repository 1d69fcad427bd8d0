/*
 * Runs the frontend scene from app launch to game login. Awake restores saved settings and the
 * screen resolution. Start then runs a chain of steps through Observable.Concat: each step is
 * subscribed only after the previous one completes, and the first OnError stops the chain and goes
 * to the GameObserver. The steps fetch and cache entry metadata, bring up the SDK and hub
 * services, log in, check the version and accounts, connect to the entry server and begin an auth
 * session. The static entryMeta, entryMetaUpdatedAt and startUserID pass data between steps and
 * survive reloads of the scene. ContinueToLoadAssets runs a second chain that loads or downloads
 * asset bundles, preloads data and enters the town.
 */
using Core;
using QuavaRix;
using DateTime = System.DateTime; using String = System.String; using TimeSpan = System.TimeSpan; // not all of System: its IObservable and IObserver clash with UniRx's
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The public Transforms and GameObjects are wired in the scene and used without null checks, so
/// each one must be assigned before Awake runs.
/// </summary>
public class FrontendSceneMain : MonoBehaviour
{
    public GameObject background;

    /// <summary>
    /// Its activeSelf also records that the title has already been shown, because LoadGameTitle
    /// does nothing once it is active.
    /// </summary>
    public GameObject title;                            // GameTitle. under scene
    /// <summary>
    /// Expected to hold a child "Progress" with a UIProgressBar, which in turn holds "Label" and
    /// "StartUp". The Find paths below rely on these exact names.
    /// </summary>
    public Transform progressView;

    public Transform version;
    public Transform inputID;                           // 아이디 입력 UI
    public Transform inputTesterCode;
    public Transform inputUrl;

    /// <summary>
    /// When set, Update hides background for as long as this screen reports an opaque background.
    /// </summary>
    private DownloadScreen downloadScreen;

    /// <summary>
    /// Time at which the cached entryMeta was fetched. It is static, so the cache outlives this
    /// scene object and is reused on later visits to the scene.
    /// </summary>
    static DateTime entryMetaUpdatedAt = DateTime.MinValue;
    static EntryMeta entryMeta = null;
    /// <summary>
    /// Polled every frame by WaitForPauseFlag. While it is true, the login chain holds at that
    /// step.
    /// </summary>
    private bool pause = false;
    /// <summary>
    /// Filled only by OnSubmitTesterCode. A non-empty value makes a successful hub login delete the
    /// saved user data.
    /// </summary>
    private string submitedCode;
    /// <summary>
    /// UserID recorded after the first entry-server connect. ConnectEntryServerIfAccountSwitched
    /// compares against it to detect a change of account during the account checks.
    /// </summary>
    private static long startUserID;

    public void Awake()
    {
        // Runs before GameManager.Awake, so the saved settings and the resolution change are
        // already in place when GameManager.Awake is called.
        LoadSavedSetting();

        GameManager.SetCurrentTownScenePhase(TownScenePhase.None); 
        GameManager.Awake(this);        

        // The screen and safe-area rectangles are only logged here, not applied to any UI.
        Rect safeArea = GUIUtil.GetSafeArea();
        UnityEngine.Debug.LogFormat("Screen: {0},{1},{2},{3}", 0, 0, Screen.width, Screen.height);
        UnityEngine.Debug.LogFormat("SafeArea: {0},{1},{2},{3}", safeArea.xMin, safeArea.yMin, safeArea.xMax, safeArea.yMax);

        // All three input panels start hidden. Of them, only inputTesterCode is used later in this
        // class, for reading, validating and hiding again.
        inputID.gameObject.SetActive(false);
        inputUrl.gameObject.SetActive(false);
        inputTesterCode.gameObject.SetActive(false);
    }

    private void LoadSavedSetting()
    {
        // Each read passes the current GameConfig value as the default, so a key that was never
        // saved leaves that setting unchanged.
        GameConfig.CurrentSetting.BackgroundMusic = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.Setting_Music, GameConfig.CurrentSetting.BackgroundMusic);
        GameConfig.CurrentSetting.FXSound = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.Setting_FXSound, GameConfig.CurrentSetting.FXSound);
        GameConfig.CurrentSetting.DiaDoubleTouch = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.Setting_DiaDoubleTouch, GameConfig.CurrentSetting.DiaDoubleTouch);
        GameConfig.CurrentSetting.ScreenResMode = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.Setting_ScreenResolutionMode, GameConfig.CurrentSetting.ScreenResMode);
        // Unlike the other settings, ScreenWidth falls back to the current Screen.width rather
        // than to its GameConfig value.
        GameConfig.CurrentSetting.ScreenWidth = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.Setting_ScreenWidth, Screen.width);
        GameConfig.CurrentSetting.AsyncLoading = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.Setting_AsyncLoading, GameConfig.CurrentSetting.AsyncLoading);
        GameConfig.CurrentSetting.KeepAlive = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.Setting_KeepAlive, GameConfig.CurrentSetting.KeepAlive);
        GameConfig.CurrentSetting.ShowPosyRain = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.Setting_ShowPosyRain, GameConfig.CurrentSetting.ShowPosyRain);

        // The app stops updating while in the background, and the device is kept from dimming or
        // sleeping while the app is in front.
        Application.runInBackground = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        SetScreenResolution();
    }

    private void SetScreenResolution()
    {
        // Candidate widths in ascending order. Mode 1 picks from these, while mode 2 uses a stored
        // width instead.
        int[] resolutions = { 1280, 1600, 1920, 2560 };

        // Mode 1 only acts on screens wider than 1920. It picks the largest candidate strictly
        // below the screen width. For example, a 2560x1440 screen gives 1920, because 2560 is not
        // below itself. Since 1920 always qualifies in this branch, idx never stays -1 here.
        if (GameConfig.CurrentSetting.ScreenResMode == 1 && Screen.width > 1920)
        {
            int idx = -1;

            for(int i = resolutions.Length - 1; i >= 0; --i)
            {
                if(resolutions[i] < Screen.width)
                {
                    idx = i;
                    break;
                }
            }

            if(idx != -1)
            {
                int w = resolutions[idx];
                // Height keeps the screen's aspect ratio, with integer division truncating. For
                // example, w=1920 on 2560x1440 gives 1920*1440/2560 = 1080.
                int h = (w * Screen.height) / Screen.width;

                // The third argument is the fullscreen flag, passed as false.
                Screen.SetResolution(w, h, false);
            }
        }
        else if (GameConfig.CurrentSetting.ScreenResMode == 2)
        {
            // Mode 2 uses the saved ScreenWidth and scales the height by the same aspect rule. Any
            // other mode, including mode 1 on screens of 1920 or less, leaves the resolution
            // untouched.
            int w = GameConfig.CurrentSetting.ScreenWidth;
            int h = (w * Screen.height) / Screen.width;

            Screen.SetResolution(w, h, false);
        }
    }

    private void LoadGameTitle()
    {
        // Guarded by activeSelf, so calling it again after the title is shown does not reload or
        // re-fade it.
        if (!title.activeSelf)
        {
            title.SetActive(true);

            // Looks up a per-language texture under Resources. When the current language has none,
            // it falls back to the Language.en folder.
            Texture2D tex = Resources.Load<Texture2D>(string.Format("Textures/{0}/GameTitle", Locale.Current.Lang));

            if (tex == null)
            {
                tex = Resources.Load<Texture2D>(string.Format("Textures/{0}/GameTitle", Language.en));
            }

            var pTexture = title.GetComponent<UITexture>();
            pTexture.mainTexture = tex;
            // Alpha starts at 0 and MakePixelPerfect sizes the widget to the texture before the
            // fade runs.
            pTexture.alpha = 0;
            pTexture.MakePixelPerfect();

            // Fades the title from alpha 0 to 1 over 0.5 seconds with a cubic ease-out.
            LeanTween.value(gameObject, (float xVal) => {
                pTexture.alpha = xVal;
            }, pTexture.alpha, 1, 0.5f).setEaseOutCubic();
        }
    }

    private void DisplayVersion()
    {
        UILabel pLabel = version.GetComponent<UILabel>();
        pLabel.text = GameConfig.GetVersionString();
    }

    private void StartStartUpProgress()
    {
        // Shows the bar and tweens it from 0 to full over 0.6 seconds. This is a fixed animation,
        // not tied to any real progress.
        progressView.gameObject.SetActive(true);

        UIProgressBar pbar = progressView.Find("Progress").GetComponent<UIProgressBar>();
        pbar.value = 0;
        LeanTween.value(gameObject, (float xVal) => {
            pbar.value = xVal;
        }, pbar.value, 1, 0.6f).setEaseOutCubic();

        // During start-up the "StartUp" child is shown in place of the numeric "Label";
        // StartLoadingProgress swaps them back.
        progressView.Find("Progress/Label").gameObject.SetActive(false);
        progressView.Find("Progress/StartUp").gameObject.SetActive(true);
    }

    private void StartLoadingProgress()
    {
        // Resets the bar to 0 for asset loading but does not activate progressView.
        // LoadAndDownloadAssets shows it only when a download actually starts.
        UIProgressBar pbar = progressView.Find("Progress").GetComponent<UIProgressBar>();
        pbar.value = 0;
        progressView.Find("Progress/Label").gameObject.SetActive(true);
        progressView.Find("Progress/StartUp").gameObject.SetActive(false);
    }

    private void UpdateProgress(string bundleName, AssetBundleLoader.AssetProgress abProgress)
    {
        // Reports with a negative progress are ignored and leave the bar where it was.
        if (abProgress.progress >= 0)
        {
            Transform progress = progressView.Find("Progress");

            AssetBundleLoader loader = ResourceHelper.GetAssetBundleLoader();

            // Overall fraction equals the bytes already finished plus the current bundle's share,
            // divided by the loader's total. For example, with 40 of 100 MB already done and a 20
            // MB bundle at 0.5, the result is (40 + 10) / 100 = 0.5.
            float val = (abProgress.totalDownloadedSize + (abProgress.progress * abProgress.size)) / loader.totalDownloadSize;
            progress.GetComponent<UIProgressBar>().value = val;
        }
    }

    void Start()
    {
        // Input is re-enabled and the progress view hidden before GameManager.Start, so the scene
        // starts in a clean state.
        ManagerBase<InputManager>.Instance.EnableAllInput();

        progressView.gameObject.SetActive(false);

        GameManager.Start();

        ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.SCENE_CHANGED, new SceneChangedEventArgs(SceneType.FrontendMenu));
                
        JobHelper.Resume();
        ManagerBase<SoundManager>.Instance.PlayBgmAndAmbienceSound();

        // Materials 를 로드한다.
        if (!AppBlueprintStorage.Instance.IsLoaded())
        {
            // Loaded only once per process. A later visit to this scene skips the load if the
            // storage already reports loaded.
            AppBlueprintStorage.Instance.Load();
        }

        DisplayVersion();

        // Started before the chain so it can initialise in parallel. CheckFacebookExternalAccount
        // later waits for it to finish.
        FacebookHelper.FBInit();

        // Order matters. InitializeCylarixHub and ConnectEntryServer read entryMeta, which the
        // first step fills. SaveStartUserID must follow the first entry connect, and the account
        // checks must run before the switched-account reconnect.
        Observable.Concat(
                GetObservable_DownloadEntryMeta(),          // 최초의 EntryPoint 정보 다운로드 ip/port 및 assets URL
                GetObservable_InstallFunplusSdk(),          // Funplus 설치
                GetObservable_InitializeCylarixHub(),        // Selvashub 초기화
                GetObservable_ShowGameTitle(),              // 게임 타이틀 표시, UI 초기 설정 임시 테스터 아이디 ~ etc
                GetObservable_LoginCylarixHub(),             // Selvashub Login
                GetObservable_GetCountryList(),             // CountryList 획득 ( 태국에 관한 정보 )
                GetObservable_CheckClientVersion(),         // 클라이언트 버전 체크
                GetObservable_CheckLoginPopup(),            
                GetObservable_ConnectEntryServer(),         // Entry Point 접속 및 Option 정보 획득
                GetObservable_SaveToHubIfNewShardID(),      // 필요하다면 획득한 유저 정보를 Selvas에 저장한다. 이미 존재하는 경우에는 Selvas에 저장하지 않는다.
                GetObservable_SaveStartUserID(),            // 기존 계정과 다른 계정으로 로그인을 한 경우 Entry Point에 다시 Connect 한다.
                GetObservable_CheckNativePlatformAccount(), // selvashub의 stat 정보를 Native(Selvashub) 저장한 계정과 동기화 한다.
                GetObservable_CheckFacebookExternalAccount(),
                GetObservable_ConnectEntryServerIfAccountSwitched(),// Entry Point 접속 및 Option 정보 획득
                GetObservable_WaitForPauseFlag(),           // 가장 마지막 일정 : Selvashub을 실행하다가 나온 상태를 대비하여, Pause Flag 대기
                GetObservable_ShowEventPopup(),             // EventPopUp를 보인다.
                GetObservable_LoginGame()                   // Login Game 진행
            ).Subscribe(GameObserver.GetGameObserver());
    }

    public void ContinueToLoadAssets(AuthCtxStart authCtx)
    {
        // Continues after login with the same GameObserver. A failed step stops the chain, so the
        // town is not loaded after an asset error.
        Observable.Concat(
                GetObservable_LoadAndDownloadAssets(),               // Asset bundle 사용할 경우 asset 다운로드 & 로딩
                GameObservable.GetObservable_PreloadGameData(),      // 외부 데이터를 로딩한다.
                GameObservable.GetObservable_VisitTown(authCtx)      // Town Scene으로 Load
            ).Subscribe(GameObserver.GetGameObserver());
    }

    void Update()
    {
        GameManager.Update();
        if (downloadScreen != null)
        {
            bool isOpaque = downloadScreen.IsOpaqueBackground();
            // The comparison avoids calling SetActive every frame when the state is unchanged.
            if (background.activeSelf != (!isOpaque))
            {
                background.SetActive(!isOpaque);
            }
        }
    }

    void OnApplicationFocus(bool focus)
    {
        GameManager.OnApplicationFocus(focus);
    }

    void OnApplicationPause(bool pause)
    {
        GameManager.OnApplicationPause(pause);
    }

    void OnApplicationQuit()
    {
        GameManager.OnApplicationQuit();
    }

    public void OnSubmitTesterCode()
    {
        // Stores the submitted code. LoginCylarixHub acts on it only when it is non-empty.
        submitedCode = inputTesterCode.GetComponentInChildren<UIInput>().value;
    }

    public void OnChangeTesterCode()
    {
        // The submit button is enabled only while the typed value is exactly 8 characters long.
        inputTesterCode.GetComponentInChildren<TButtonEnabler>().enableButton = (((UIInput)UIInput.current).value.Length == 8);
    }

    public void OnClickActivationCode()
    {
        Application.OpenURL("http://code.example/?t=ttale");
    }

    private IObservable<SystemResult> GetObservable_DownloadEntryMeta()
    {
        // Each GetObservable_ wrapper turns a coroutine into a cold observable. The coroutine
        // starts only when Concat subscribes, and it signals through the observer it is given.
        return Observable.FromCoroutine<SystemResult>((observer, cancellationToken) => DownloadEntryMeta(observer, cancellationToken));
    }

    private IEnumerator DownloadEntryMeta(IObserver<SystemResult> observer, CancellationToken cancellationToken)
    {
        // Refetches when nothing is cached or the cache is more than 8 hours old. For example,
        // data fetched at 09:00 is reused at 16:59 and refetched at 17:01.
        if (entryMeta == null || (DateTime.Now - entryMetaUpdatedAt > TimeSpan.FromHours(8)))
        {
            UnityWebRequest www = UnityWebRequest.Get(GameConfig.GetEntryMetaUrl());
            // Waits for the request to finish before checking the result.
            yield return www.Send();

            // A transport error and any status other than 200 are both treated as failure. The
            // step then fails with EntryMeta_Failed even if an older entryMeta is still cached.
            if (www.isError == false && www.responseCode == 200)
            {                
                entryMeta = JsonUtility.FromJson<EntryMeta>(www.downloadHandler.text);
                entryMetaUpdatedAt = DateTime.Now;

                // The asset URL from the metadata replaces the asset bundle URL list used later by
                // the asset loader.
                ResourceHelper.SetAssetBundleUrls(new List<string>() { entryMeta.AssetUrl });
                LCon.Log(" | AssetUrl: " + entryMeta.AssetUrl);
            }
            else
            {
                observer.OnError(new SystemResultException(new SystemResult(SystemResultCode.EntryMeta_Failed)));
                yield break;
            }
        }
        observer.OnNext(SystemResult.Success);
        observer.OnCompleted();
    }

    private IObservable<SystemResult> GetObservable_InstallFunplusSdk()
    {
        return Observable.FromCoroutine<SystemResult>((observer, cancellationToken) => InstallFunplusSdk(observer, cancellationToken));
    }

    private IEnumerator InstallFunplusSdk(IObserver<SystemResult> observer, CancellationToken cancellationToken)
    {
        SystemResult funsdkResult = null;
        // Install reports back through a callback. A non-null init error becomes a failed result
        // that carries its localised message.
        FunplusAdapter.Install(GameManager.Tools.GetComponentInChildren<FunplusAdapter>(), GOAction<string, Funplus.FunplusError>.New(gameObject)
            .OnLive((configId, initError) =>
            {
                if (initError != null)
                {
                    funsdkResult = new SystemResultWithMessage(SystemResultCode.Funplus_InitFailed, initError.ErrorLocalizedMsg);
                }
                else
                {
                    funsdkResult = new SystemResult(SystemResultCode.Success);
                }
            }));
        // Polls once per frame until the callback fills funsdkResult. The step does not end until
        // that happens.
        while (funsdkResult == null)
        {
            yield return null;
        }

        if (funsdkResult.resultCode != SystemResultCode.Success)
        {
            observer.OnError(new SystemResultException(funsdkResult));
            yield break;
        }

        observer.OnNext(SystemResult.Success);
        observer.OnCompleted();
    }

    private IObservable<SystemResult> GetObservable_ShowGameTitle()
    {
        // Observable.Create runs this body synchronously on subscribe and completes at once, so
        // there is nothing to dispose.
        return Observable.Create<SystemResult>((observer) =>
        {
            // 테스트용 ID 부여
            if (!GameConfig.Build.UseCylarixHub && GameManager.Account.UserID == 0)
            {
                // Without the hub, a user with no ID gets one derived from the hash of the device
                // identifier.
                GameManager.Account.UserID = SystemInfo.deviceUniqueIdentifier.GetHashCode();
            }

            Locale.Detect();
            StartStartUpProgress();
            LoadGameTitle();

            observer.OnNext(SystemResult.Success);
            observer.OnCompleted();

            return Disposable.Empty;
        });
    }

    private IObservable<SystemResult> GetObservable_InitializeCylarixHub()
    {
        return Observable.FromCoroutine<SystemResult>((observer, cancellationToken) => InitializeCylarixHub(observer, cancellationToken));
    }

    private IEnumerator InitializeCylarixHub(IObserver<SystemResult> observer, CancellationToken cancellationToken)
    {
        // Relies on entryMeta being non-null, which holds because DownloadEntryMeta either fills
        // it or fails the chain first. The initialisation is skipped when the hub is already
        // initialised from an earlier visit.
        if (GameConfig.Build.UseCylarixHub && !CylarixHubMain.Instance.IsInitialized())
        {
            CylarixHubMain.Instance.Initialize(entryMeta.CylarixHubUrl, entryMeta.CylarixHubStatUrl);
            yield return StartCoroutine(CylarixHubMain.Instance.WaitForResult());

            if (CylarixHubMain.Instance.GetResult().resultCode != SystemResultCode.Success)
            {
                observer.OnError(new SystemResultException(CylarixHubMain.Instance.GetResult()));
                yield break;
            }

            // The Igaworks component is initialised only after the hub initialisation succeeds.
            GameManager.Tools.GetComponentInChildren<Igaworks>().Initialize();
        }

        observer.OnNext(SystemResult.Success);
        observer.OnCompleted();
    }

    private IObservable<SystemResult> GetObservable_LoginCylarixHub()
    {
        return Observable.FromCoroutine<SystemResult>((observer, cancellationToken) => LoginCylarixHub(observer, cancellationToken));
    }

    IEnumerator LoginCylarixHub(IObserver<SystemResult> observer, CancellationToken cancellationToken)
    {
        if (GameConfig.Build.UseCylarixHub)
        {
            var testerCode = ManagerBase<DataManager>.Instance.GetLocal().GetData(PlayerLocalData.Key.TesterCode, string.Empty);
            testerCode = String.Empty;
            CylarixHubMain.Instance.Login();
            yield return StartCoroutine(CylarixHubMain.Instance.WaitForResult());

            Locale.Detect();
            
            if (CylarixHubMain.Instance.GetResult().resultCode != SystemResultCode.Success)
            {
                if (!String.IsNullOrEmpty(testerCode))
                {
                    ManagerBase<DataManager>.Instance.GetLocal().SetData(PlayerLocalData.Key.TesterCodeHistory, testerCode);
                    ManagerBase<DataManager>.Instance.GetLocal().DeleteData(PlayerLocalData.Key.TesterCode);
                }
                observer.OnError(new SystemResultException(CylarixHubMain.Instance.GetResult()));
                yield break;
            }

            // The SDK login uses the hub user ID, so it has to come after a successful hub login.
            FunplusAdapter.SetLoginUser(GameManager.Account.UserID.ToString());

            // Hides the tester-code panel for good once the hub login succeeds.
            inputTesterCode.gameObject.SetActive(false);
            // 코드입력 기능 제거
            if (!string.IsNullOrEmpty(submitedCode))
            {
                // A code submitted during this session wipes the saved user data before the tester
                // code is stored.
                ManagerBase<DataManager>.Instance.DeleteSavedUserData();
            }

            // Tester Code 정보는 selvashub의 login을 통해 성공한 후 저장한다.
            ManagerBase<DataManager>.Instance.GetLocal().SetData(PlayerLocalData.Key.TesterCode, testerCode);
            // Save persists the local data after the value above has been set.
            ManagerBase<DataManager>.Instance.GetLocal().Save();
        }

        observer.OnNext(SystemResult.Success);
        observer.OnCompleted();
    }

    private IObservable<SystemResult> GetObservable_GetCountryList()
    {
        return Observable.FromCoroutine<SystemResult>((observer, cancellationToken) => GetCountryList(observer, cancellationToken));
    }

    private IEnumerator GetCountryList(IObserver<SystemResult> observer, CancellationToken cancellationToken)
    {
        if (GameConfig.Build.UseCylarixHub)
        {
            CylarixHubMain.Instance.GetCountryList();
            yield return StartCoroutine(CylarixHubMain.Instance.WaitForResult());

            if (CylarixHubMain.Instance.GetResult().resultCode != SystemResultCode.Success)
            {
                observer.OnError(new SystemResultException(CylarixHubMain.Instance.GetResult()));
                yield break;
            }
        }

        observer.OnNext(SystemResult.Success);
        observer.OnCompleted();
    }

    private IObservable<SystemResult> GetObservable_CheckClientVersion()
    {
        return Observable.FromCoroutine<SystemResult>((observer, cancellationToken) => CheckClientVersion(observer, cancellationToken));
    }

    private IEnumerator CheckClientVersion(IObserver<SystemResult> observer, CancellationToken cancellationToken)
    {
        if (GameConfig.Build.UseCylarixHub)
        {
            CylarixHubMain.Instance.CheckClientVersion();
            yield return StartCoroutine(CylarixHubMain.Instance.WaitForResult());

            if (CylarixHubMain.Instance.GetResult().resultCode != SystemResultCode.Success)
            {
                observer.OnError(new SystemResultException(CylarixHubMain.Instance.GetResult()));
                yield break;
            }
        }

        observer.OnNext(SystemResult.Success);
        observer.OnCompleted();        
    }

    private IObservable<SystemResult> GetObservable_SaveToHubIfNewShardID()
    {
        return Observable.FromCoroutine<SystemResult>((observer, cancellationToken) => SaveToHubIfNewShardID(observer, cancellationToken));
    }

    private IEnumerator SaveToHubIfNewShardID(IObserver<SystemResult> observer, CancellationToken cancellationToken)
    {
        if (GameConfig.Build.UseCylarixHub)
        {
            if (GameManager.Account.NewShardID)
            {
                // Sends the user ID to the hub only when the account flags a new shard ID.
                CylarixHubMain.Instance.SetShardId(GameManager.Account.UserID);
                yield return StartCoroutine(CylarixHubMain.Instance.WaitForResult());

                if (CylarixHubMain.Instance.GetResult().resultCode != SystemResultCode.Success)
                {
                    observer.OnError(new SystemResultException(CylarixHubMain.Instance.GetResult()));
                    yield break;
                }

                // The flag is cleared only after a successful save, so a failure leaves it set and
                // the save is tried again on the next run.
                GameManager.Account.NewShardID = false;
            }
        }

        observer.OnNext(SystemResult.Success);
        observer.OnCompleted();
    }

    private IObservable<SystemResult> GetObservable_SaveStartUserID()
    {
        return Observable.Create<SystemResult>((observer) =>
        {
            // Captures the UserID at this point in the chain. It runs on subscribe, so it reflects
            // the result of the first entry connect.
            startUserID = GameManager.Account.UserID;

            observer.OnNext(SystemResult.Success);
            observer.OnCompleted();

            return Disposable.Empty;
        });
    }

    private IObservable<SystemResult> GetObservable_CheckNativePlatformAccount()
    {
        return Observable.FromCoroutine<SystemResult>((observer, cancellationToken) => CheckNativePlatformAccount(observer, cancellationToken));
    }

    private IEnumerator CheckNativePlatformAccount(IObserver<SystemResult> observer, CancellationToken cancellationToken)
    {
        if (GameConfig.Build.UseCylarixHub)
        {
            // stat value와 Native 저장된 계정이 다르다. stat과 Native 저장 정보를 일치
            // 어떤 경우라도 load하는 것이므로 Check가 아닌 load
            if (!CylarixHubMain.IsLoginBasicExternalAccount())
            {
                // With no basic external login yet, the account is always loaded from the hub.
                CylarixHubMain.Instance.LoginBasicExternalAccount();
                yield return StartCoroutine(CylarixHubMain.Instance.WaitForResult());

                if (CylarixHubMain.Instance.GetResult().resultCode != SystemResultCode.Success)
                {
                    observer.OnError(new SystemResultException(CylarixHubMain.Instance.GetResult()));
                    yield break;
                }                  
            }
            else 
            {
                // External ID가 비어있는 이유는 validator 컴포넌트에 validate state 3 미만의 이유로 인한 것이다.
                if (!String.IsNullOrEmpty(GameManager.Account.ExternalID))
                {
                    // Skipped when ExternalID is empty, so an account without an external ID
                    // passes this step unchecked.
                    CylarixHubMain.Instance.CheckExternalBaseAccount();
                    yield return StartCoroutine(CylarixHubMain.Instance.WaitForResult());

                    if (CylarixHubMain.Instance.GetResult().resultCode != SystemResultCode.Success)
                    {
                        observer.OnError(new SystemResultException(CylarixHubMain.Instance.GetResult()));
                        yield break;
                    }
                }                                
            }
        }

        observer.OnNext(SystemResult.Success);
        observer.OnCompleted();
    }

    private IObservable<SystemResult> GetObservable_CheckFacebookExternalAccount()
    {
        return Observable.FromCoroutine<SystemResult>((observer, cancellationToken) => CheckFacebookExternalAccount(observer, cancellationToken));
    }

    private IEnumerator CheckFacebookExternalAccount(IObserver<SystemResult> observer, CancellationToken cancellationToken)
    {
        if (GameConfig.Build.UseCylarixHub)
        {            
            // Waits frame by frame for the FBInit call made in Start to finish.
            while(FacebookHelper.IsInit() == false)
            {
                yield return null;
            }

            // Only a logged-in user's ID is checked against the hub. Otherwise the step succeeds
            // without any request.
            if (FacebookHelper.IsInit() && FacebookHelper.IsLoggedIn())
            {
                CylarixHubMain.Instance.CheckExternalFacebookAccount(FacebookHelper.GetUserId().ToString());
                yield return StartCoroutine(CylarixHubMain.Instance.WaitForResult());

                if (CylarixHubMain.Instance.GetResult().resultCode != SystemResultCode.Success)
                {
                    observer.OnError(new SystemResultException(CylarixHubMain.Instance.GetResult()));
                    yield break;
                }
            }
        }

        observer.OnNext(SystemResult.Success);
        observer.OnCompleted();
    }

    private IObservable<SystemResult> GetObservable_CheckLoginPopup()
    {
        return Observable.FromCoroutine<SystemResult>((observer, cancellationToken) => CheckLoginPopup(observer, cancellationToken));
    }

    private IEnumerator CheckLoginPopup(IObserver<SystemResult> observer, CancellationToken cancellationToken)
    {
        if (GameConfig.Build.UseCylarixHub)
        {
            CylarixHubMain.Instance.CheckLoginPopup();
            yield return StartCoroutine(CylarixHubMain.Instance.WaitForResult());

            if (CylarixHubMain.Instance.GetResult().resultCode != SystemResultCode.Success)
            {
                observer.OnError(new SystemResultException(CylarixHubMain.Instance.GetResult()));
                yield break;
            }
        }

        observer.OnNext(SystemResult.Success);
        observer.OnCompleted();
    }

    private IObservable<SystemResult> GetObservable_ConnectEntryServer()
    {
        return Observable.FromCoroutine<SystemResult>((observer, cancellationToken) => ConnectEntryServer(observer, cancellationToken));
    }

    private IEnumerator ConnectEntryServer(IObserver<SystemResult> observer, CancellationToken cancellationToken)
    {
        // A fresh client is made on each call, because this runs once in the main chain and again
        // if the account switched. Its result is read only after RequestEntryServer finishes.
        EntryPointClient entryPoint = new EntryPointClient();
        yield return StartCoroutine(entryPoint.RequestEntryServer(entryMeta.EntryUrl));

        if (entryPoint.GetResult().resultCode != SystemResultCode.Success)
        {
            observer.OnError(new SystemResultException(entryPoint.GetResult()));
            yield break;
        }

        observer.OnNext(SystemResult.Success);
        observer.OnCompleted();
    }

    /// <summary>
    /// The comparison is deferred until this step is subscribed, which is after the account
    /// checks have run in the Concat.
    /// </summary>
    private IObservable<SystemResult> GetObservable_ConnectEntryServerIfAccountSwitched()
    {
        return Observable.Defer(() =>
        {
            // Compared only when Concat reaches this step, so a user ID changed by the account
            // checks leads to a second entry connect.
            if (GameManager.Account.UserID != startUserID)
            {
                return Observable.FromCoroutine<SystemResult>((observer, cancellationToken) => ConnectEntryServer(observer, cancellationToken));
            }
            else
            {
                // Empty completes without OnNext, and Concat moves straight on to the next step.
                return Observable.Empty<SystemResult>();
            }
        });
    }

    private IObservable<SystemResult> GetObservable_WaitForPauseFlag()
    {
        return Observable.FromCoroutine<SystemResult>((observer, cancellationToken) => WaitForPauseFlag(observer, cancellationToken));
    }

    private IEnumerator WaitForPauseFlag(IObserver<SystemResult> observer, CancellationToken cancellationToken)
    {
        // Also stops waiting when the subscription is cancelled.
        while (pause && cancellationToken.IsCancellationRequested == false)
        {
            yield return null;
        }

        // A cancelled wait ends without OnNext or OnCompleted.
        if (cancellationToken.IsCancellationRequested)
        {
            yield break;
        }

        observer.OnNext(SystemResult.Success);
        observer.OnCompleted();
    }

    private IObservable<SystemResult> GetObservable_ShowEventPopup()
    {
        return Observable.Create<SystemResult>((observer) =>
        {
            // The hub language is set from the current locale before the event popup opens.
            CylarixHubPlugin.SetLanguage(Locale.Current.GetCylarixHubLanguage());
            CylarixHubMain.Instance.ShowEventPopUp(true);

            observer.OnNext(SystemResult.Success);
            observer.OnCompleted();

            return Disposable.Empty;
        });
    }

    private IObservable<SystemResult> GetObservable_LoginGame()
    {
        return Observable.Create<SystemResult>((observer) =>
        {
            // Runs synchronously and completes the chain right after the auth session begins.
            LoginGame();

            observer.OnNext(SystemResult.Success);
            observer.OnCompleted();

            return Disposable.Empty;
        });
    }

    private void LoginGame()
    {
        GameManager.ResetGameMode();
        JobHelper.Clear();

        ConnectionMode connectionMode = ConnectionMode.Unknown;

        // The first login of the account is a game start. Any later call, such as re-entering this
        // scene, is sent as a reconnection after connection loss.
        if (GameManager.Account.LoginCount == 0)
        {
            connectionMode = ConnectionMode.GameStart;
            
        }
        else
        {
            connectionMode = ConnectionMode.ConnectionLoss;
        }
        // The counter is incremented after the mode is chosen, so the value checked is the count
        // from before this login.
        GameManager.Account.LoginCount++;

        // Starts the auth session with an AuthCtxStart, the same type that ContinueToLoadAssets
        // takes.
        ManagerBase<NetworkManager>.Instance.BeginDSAuthSession(new AuthCtxStart(connectionMode));
    }

    private IObservable<SystemResult> GetObservable_LoadAndDownloadAssets()
    {
        return Observable.FromCoroutine<SystemResult>((observer, cancellationToken) => LoadAndDownloadAssets(observer, cancellationToken));
    }

    private IEnumerator LoadAndDownloadAssets(IObserver<SystemResult> observer, CancellationToken cancellationToken)
    {
        // The progress bar is reset even when asset bundles are not used.
        StartLoadingProgress();

        if (GameConfig.Build.UseAssetBundle)
        {
            // In Mixed mode the account level picks the source: levels up to 5 use built-in
            // bundles, higher levels use OTA. For example, level 5 is built-in and level 6 is OTA.
            // Outside Mixed mode both flags are false.
            bool mixedUsingBuiltIn = (GameConfig.Build.AssetBundleSrc == GameConfig.Build.AssetBundleSource.Mixed) && GameManager.Account.Level <= 5;
            bool mixedUsingOta = (GameConfig.Build.AssetBundleSrc == GameConfig.Build.AssetBundleSource.Mixed) && GameManager.Account.Level > 5;

            AssetBundleLoader loader = ResourceHelper.GetAssetBundleLoader();

            // Load Meta
            if (GameConfig.Build.UseAssetBundleFromStreamingAssets || mixedUsingBuiltIn)
            {
                // The second argument tells the loader the meta is for the mixed built-in case.
                yield return StartCoroutine(loader.LoadMetaFileFromStreammingAssets(GameConfig.GetAssetBundleMetaFilename(), mixedUsingBuiltIn));

                if (loader.GetState() == AssetBundleLoader.LoaderStates.Meta_Failed)
                {
                    observer.OnError(new SystemResultException(loader.GetResult()));
                    yield break;
                }

                // When the built-in bundles are not loaded, the loader switches to download mode
                // and downloads them. Blueprints are reset after a download.
                if (loader.IsAssetBundleLoaded() == false)
                {
                    loader.SwitchToDownloadMode();

                    progressView.gameObject.SetActive(true);

                    // Uses a Full build when streaming assets are in use without Mixed, and an OTA
                    // build for mixed built-in.
                    AssetBundleBuildType assetBuildType = (mixedUsingBuiltIn == false ? AssetBundleBuildType.Full : AssetBundleBuildType.OTA);
                    yield return StartCoroutine(loader.DownloadAssetBundles(assetBuildType, (bundleName, progress) =>
                    {
                        UpdateProgress(bundleName, progress);
                    }));

                    // download 했으면 reset
                    BlueprintStorage.Instance.Reset();
                }

                // Hidden again whether or not a download took place.
                progressView.gameObject.SetActive(false);
            }
            else if (GameConfig.Build.UseAssetBundleFromWWW || mixedUsingOta)
            {
                // Mixed OTA and plain web modes fetch the meta through different loader calls,
                // then share the same handling below.
                if (mixedUsingOta)
                    yield return StartCoroutine(loader.DownloadMetaFileForMixedOtaMode(GameConfig.GetAssetBundleMetaFilename()));
                else
                    yield return StartCoroutine(loader.DownloadMetaFile(GameConfig.GetAssetBundleMetaFilename()));

                if (loader.GetState() == AssetBundleLoader.LoaderStates.Meta_Failed)
                {
                    observer.OnError(new SystemResultException(loader.GetResult()));
                    yield break;
                }

                // 필요한 assettbundle이 존재하지 않는다.
                if (loader.HasToDownloadNewAssetBundle())
                {
                    // New bundles require the player's consent, which is asked for along with the
                    // total size.
                    long downloadSize = loader.GetTotalDownloadableSize();
                    var widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Question Widget") as QuestionWidget;
                    // Shows the size in MB with one decimal, truncated and not rounded. For
                    // example, 1,500,000 bytes: *10 = 15,000,000, /1024 = 14648, /1024 = 14, then
                    // /10 gives 1.4MB.
                    widget.questionText = StringUtil.GetAppUIString("ABProgress_Confirm", ((float)(downloadSize * 10 / 1024 / 1024)) / 10 + "MB");
                                        
                    // Waits frame by frame until the question widget has an answer.
                    while (widget.result == QuestionResult.None)
                    {
                        yield return null;
                    }

                    // Any answer other than Yes quits the application.
                    if (widget.result != QuestionResult.Yes)
                    {
                        Application.Quit();
                        yield break;
                    }

                    // downloadscene으로 넘어간다.
                    SceneHelper.LoadDownloadScene();

                    // After the download scene is loaded, the step ends without OnNext or
                    // OnCompleted, so PreloadGameData and VisitTown in this chain never run.
                    yield break;
                }
                // local에 저장된 것이 있다.
                else if (loader.IsAssetBundleLoaded() == false)
                {
                    // Bundles already stored locally but not yet loaded are loaded through
                    // download mode with a Full build, followed by a blueprint reset.
                    loader.SwitchToDownloadMode();

                    progressView.gameObject.SetActive(true);

                    yield return StartCoroutine(loader.DownloadAssetBundles(AssetBundleBuildType.Full, (bundleName, progress) =>
                    {
                        UpdateProgress(bundleName, progress);
                    }));

                    // download 했으면 reset
                    BlueprintStorage.Instance.Reset();
                }

                progressView.gameObject.SetActive(false);

                // Local에 저장하지 못 했거나, 다운로드에 실패했다.
                if (loader.GetState() == AssetBundleLoader.LoaderStates.AssetBundle_Failed)
                {
                    // Fails the chain when the loader reports a bundle failure, which happens
                    // after the progress view is hidden.
                    observer.OnError(new SystemResultException(loader.GetResult()));
                    yield break;
                }
            }
        }

        // Also reached when UseAssetBundle is off, in which case the step succeeds without loading
        // anything.
        observer.OnNext(SystemResult.Success);
        observer.OnCompleted();
    }
}
