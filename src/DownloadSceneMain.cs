/*
 * Runs the asset-download scene. Awake switches the asset bundle loader into download mode and
 * starts the download screen on a shuffled set of screenplay scene groups. Start announces the
 * scene, waits for the full bundle download while passing per-bundle progress to the screen, and
 * resets blueprint storage. It then chains game-data preload and an auth-session step with UniRx
 * Concat, so the session begins only after preload completes. A static observable lets the in-game
 * flow decide whether to send the player here for a mixed-mode download.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Core;

using Object = UnityEngine.Object;
using UniRx;

public class DownloadSceneMain : MonoBehaviour
{
    public DownloadScreen downloadScreen;

    void Awake()
    {
        GameManager.Awake(this);

        ResourceHelper.GetAssetBundleLoader().SwitchToDownloadMode();

        // Playing the downloading screen..
        DownloadScreenplay sp = downloadScreen.GetComponent<DownloadScreenplay>();

        // Each inner list is one group of scene factories. The lambdas create the screenplay
        // enumerators only when invoked, and Shuffle is called on the outer list of groups.
        var scenes = new List<List<Func<IEnumerator>>>();
        scenes.Add(new List<Func<IEnumerator>> { () => sp.Scene1(), () => sp.Scene2() });
        scenes.Add(new List<Func<IEnumerator>> { () => sp.Scene3(), () => sp.Scene4() });
        scenes.Add(new List<Func<IEnumerator>> { () => sp.Scene5() });
        scenes.Add(new List<Func<IEnumerator>> { () => sp.Scene6() });
        scenes.Add(new List<Func<IEnumerator>> { () => sp.Scene7() });
        scenes.Shuffle();
        downloadScreen.Play(scenes);
    }

    IEnumerator Start()
    {
        GameManager.Start();
        ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.SCENE_CHANGED, new SceneChangedEventArgs(SceneType.Download));

        yield return StartCoroutine(ResourceHelper.GetAssetBundleLoader().DownloadAssetBundles(AssetBundleBuildType.Full, (bundleName, progress) =>
        {
            // The screen is checked for null on every progress callback, because the callback can
            // run after the screen object is gone.
            if (downloadScreen != null)
            {
                downloadScreen.DisplayProgress(bundleName, progress);
            }
        }));

        // Blueprint storage is reset only after the download coroutine has finished.
        BlueprintStorage.Instance.Reset();

        Observable.Concat(
            GameObservable.GetObservable_PreloadGameData(), 
            GetObservable_ContinueAfterDownload())
            .Subscribe(GameObserver.GetGameObserver());
    }

    /// <summary>
    /// Emits Success and completes straight after starting the auth session. It does not wait for
    /// the session's result.
    /// </summary>
    private IObservable<SystemResult> GetObservable_ContinueAfterDownload()
    {
        return Observable.Create<SystemResult>(observer =>
        {
            ManagerBase<NetworkManager>.Instance.BeginDSAuthSession(new AuthCtxContinueAfterDownload(QuavaRix.ConnectionMode.GameStart));

            observer.OnNext(SystemResult.Success);
            observer.OnCompleted();

            return Disposable.Empty;
        });
    }

    public static IObservable<SystemResult> GetObservable_StartDownloadAssetsInGame()
    {
        return Observable.FromCoroutine<SystemResult>(StartDownloadAssetsInGame);
    }

    /// <summary>
    /// Only a build that uses asset bundles, with the Mixed source, and an account level above 5
    /// goes further. Every other case skips straight to emitting Success.
    /// </summary>
    private static IEnumerator StartDownloadAssetsInGame(IObserver<SystemResult> observer, CancellationToken cancellationToken)
    {
        if (GameConfig.Build.UseAssetBundle)
        {
            if (GameConfig.Build.AssetBundleSrc == GameConfig.Build.AssetBundleSource.Mixed)
            {
                if (GameManager.Account.Level > 5)
                {
                    AssetBundleLoader loader = ResourceHelper.GetAssetBundleLoader();

                    // Download meta file
                    yield return GameManager.GameMain.StartCoroutine(loader.DownloadMetaFileForMixedOtaMode(GameConfig.GetAssetBundleMetaFilename()));

                    // If the meta file fails to download, the error is raised and the method
                    // exits. No Success is emitted and the download scene is not loaded.
                    if (loader.GetState() == AssetBundleLoader.LoaderStates.Meta_Failed)
                    {
                        observer.OnError(new SystemResultException(loader.GetResult()));
                        yield break;
                    }
                    else
                    {
                        // Check downloadable size
                        long downloadSize = loader.GetTotalDownloadableSize();

                        if (downloadSize > 0)
                        {
                            QuestionWidget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Question Widget") as QuestionWidget;

                            widget.oneButtonMode = true;
                            // Shows megabytes truncated to one decimal through integer math. For
                            // example, 5,000,000 bytes gives 50,000,000/1024/1024 = 47, and
                            // 47/10.0 = 4.7MB.
                            widget.questionText = StringUtil.GetAppUIString("ABProgress_Confirm", string.Format("{0}MB", (downloadSize * 10 / 1024 / 1024) / 10.0f));

                            // Polls once per frame until the widget has any result. The chosen
                            // answer is not read, so the download scene loads either way.
                            while (widget.result == QuestionResult.None)
                            {
                                yield return null;
                            }
                        }

                        // Load download scene.
                        SceneHelper.LoadDownloadScene();
                    }
                }
            }
        }

        observer.OnNext(SystemResult.Success);
        observer.OnCompleted();
    }

    void Update()
    {
        GameManager.Update();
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
}
