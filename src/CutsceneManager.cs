/*
 * Plays queued cutscenes one at a time on a coroutine hosted by a separate "CutScene" GameObject.
 * Run waits for the town to be configured, then dequeues each scene, waits until it can play,
 * switches the UI into the tutorial state, steps through its Prepare and Play enumerators and
 * clears the touch triggers. Tutorial scripts are built by reflection from active blueprint
 * Tutorial rows and kept by ID. StartNextTutorial either queues the saved tutorial or asks the
 * server to add the next one, and OnTutorialChanged stores the server state and calls it again.
 * Unloading resets everything and restarts Run.
 */
using Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuavaRix;

/// <summary>
/// 시네마틱 및 튜토리얼을 담당
/// 컷신 초기화 -> 컷신 실행 -> 종료
/// </summary>

public class CutsceneManager : ManagerBase<CutsceneManager>
{
    /// <summary>
    /// 튜토리얼은 N개의 시나리오가 모여 하나의 튜토리얼 컨텐츠를 이룬다(Tutorial.bytes 참조)
    /// </summary>
    private JobRunner runner = null;

    /// <summary>
    /// Scene being run, or null between scenes; unloading casts it to TutorialBase to stop its
    /// animation, and AddToPlayList uses it to avoid queuing it again.
    /// </summary>
    private ICutscene current;

    private Queue<ICutscene> sceneQueue = new Queue<ICutscene>();

    /// <summary>
    /// Set by Stop and by unloading; Run checks it before each MoveNext, so once true the current
    /// Prepare or Play stops advancing. Next clears it so a newly queued scene is not cut short.
    /// </summary>
    private bool stopCutscene;

    private bool isPlaying = false;

    public bool IsPlaying
    {
        get
        {
            // A dequeued scene that cannot play yet clears isPlaying through
            // ChangeToTutorialState(false), so with an empty queue this reports false until that
            // scene starts.
            return isPlaying || sceneQueue.Count > 0;
        }
    }

    private Dictionary<int, ICutscene> tutorialCutscenes = new Dictionary<int, ICutscene>();

    public override void Awake()
    {
        base.Awake();

        if (runner == null)
        {
            GameObject obj = new GameObject("CutScene");
            GameManager.Scene.AttachRunner(obj);

            // Run is hosted on this runner, which lets the unload methods stop it with
            // StopAllCoroutines and start it again.
            runner = GOHelper.GetComponent<JobRunner>(obj);            
        }
        runner.StartCoroutine(Run());
        this.stopCutscene = false;
    }

    public override void Start()
    {
        base.Start();
    }

    public override void UnloadOutdoor()
    {
    }

    public override void UnloadTown()
    {
        // Coroutines stop first so Run cannot advance the scene during the reset; Run is restarted
        // last and waits again for the town to be configured. UnloadGame repeats the same steps.
        runner.StopAllCoroutines();
        if (this.current != null)
            (this.current as TutorialBase).StopAnim();
        this.stopCutscene = true;
        this.isPlaying = false;
        this.current = null;
        this.sceneQueue.Clear();
        ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();
        CutsceneUITrigger.ClearTrigger();
        this.stopCutscene = false;
        this.runner.StartCoroutine(this.Run());
        BeginnerGuide.DestroyBeginnerGuide();
    }

    public override void UnloadGame()
    {
        this.runner.StopAllCoroutines();
        if (this.current != null)
            (this.current as TutorialBase).StopAnim();
        this.stopCutscene = true;
        this.isPlaying = false;
        this.current = null;
        this.sceneQueue.Clear();
        ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();
        CutsceneUITrigger.ClearTrigger();
        this.stopCutscene = false;
        this.runner.StartCoroutine(this.Run());
        BeginnerGuide.DestroyBeginnerGuide();
    }

    public void Next(ICutscene cutscene)
    {
        stopCutscene = false;
        // The queue is not checked for duplicates here; AddToPlayList does that.
        sceneQueue.Enqueue(cutscene);
    }

    private IEnumerator Run()
    {
        // NPC 스폰이 끝나고 시작하기 위해
        while (!GameManager.IsTownConfigured())
        {
            yield return null;
        }

        bool callPrepare = true;
        while (true)
        {
            if (sceneQueue.Count == 0)
            {
                yield return null;
                continue;
            }

            isPlaying = true;

            current = sceneQueue.Dequeue();

            if (!current.IsCanPlay())
            {
                ChangeToTutorialState(false);

                while (!current.IsCanPlay())
                {
                    yield return null;
                }
            }

            ChangeToTutorialState(true);

            if (callPrepare)
            {
                var it = current.Prepare();
                // Stepping the enumerator by hand lets stopCutscene cut it off between steps; each
                // yielded value is passed on to Unity.
                while (!stopCutscene && it.MoveNext())
                {
                    yield return it.Current;
                }
            }

            // The dummy target blocks every press outside the overlay layer until the scene sets
            // its own target.
            CutsceneUITrigger.SetDummyExclusiveTouchTarget();
            {
                var it = current.Play();
                while (!stopCutscene && it.MoveNext())
                {
                    yield return it.Current;
                }
            }

            CutsceneUITrigger.ClearTrigger();

            current = null;
            isPlaying = false;
            // Prepare is skipped for the next scene while a tutorial is still available: if
            // GetHasTutorialScene still finds one after a scene ends, the next dequeued scene goes
            // straight to Play.
            callPrepare = !HasTutorial();
        }
    }

    private void ChangeToTutorialState(bool isPlaying)
    {
        this.isPlaying = isPlaying;

        if ((!isPlaying && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Tutorial)
            || (isPlaying && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal))
        {
            // 튜토리얼 진행 중 튜토리얼이 아닌 상태로 바꾸지 못하도록 하고, 튜토리얼이 아닌 상태에서 튜토리얼 상태로 바꾸지 못하도록 한다.
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
        }
    }

    public TutorialBase GetCurrentTutorial()
    {
        return (current == null)? null : current as TutorialBase;
    }

    #region Tutorial
    /// <summary>
    /// 튜토리얼 스크립트를 생성해 ID와 같이 key로 저장함
    /// </summary>
    public void CreateTutorialScenes()
    {
        tutorialCutscenes.Clear();

        foreach (KeyValuePair<int, QuavaRix.Blueprint.Tutorial> kvp in BlueprintStorage.Instance.Tables.Tutorial.Records)
        {
            QuavaRix.Blueprint.Tutorial tutorialRef = kvp.Value;

            if (!tutorialRef.Activation)
                continue;

            // A row named Animal maps to class T_Animal. Type.GetType with an unqualified name
            // searches the calling assembly and mscorlib; rows whose class is missing or not an
            // ICutscene are skipped.
            Type t = Type.GetType("T_" + tutorialRef.Name);
            if (t != null)
            {
                var v = Activator.CreateInstance(t) as ICutscene;
                if (v != null)
                {
                    tutorialCutscenes.Add(tutorialRef.ID, v);
                }
            }
        }
    }

    /// <summary>
    /// tutorialRef를 key 값으로 가지는 스크립트 반환
    /// </summary>
    public ICutscene GetTutorialCutscene(int tutorialRef)
    {
        if (tutorialCutscenes.ContainsKey(tutorialRef))
        {
            return tutorialCutscenes[tutorialRef];
        }
        return null;
    }

    /// <summary>
    /// 활성화되어 있으면서 다음 튜토리얼 단계 반환
    /// </summary>
    public ICutscene GetNextTutorialCutscene(int tutorialRef)
    {
        foreach (KeyValuePair<int, ICutscene> kvp in tutorialCutscenes)
        {
            // Returns the first entry in dictionary enumeration order whose ID is above
            // tutorialRef and whose row is active; with IDs 1, 2, 4, 5 in that order and a saved
            // ID 2, it returns the script for 4.
            if (tutorialRef < kvp.Key)
            {
                var cutscene = kvp.Value;
                if (cutscene != null)
                {
                    QuavaRix.Blueprint.Tutorial tutorialRec = BlueprintStorage.Instance.Tables.Tutorial[kvp.Key];
                    if (tutorialRec != null && tutorialRec.Activation == true)
                        return cutscene;
                }
            }

        }
        return null;
    }

    /// <summary>
    /// 컷신에 매핑된 ID 반환
    /// </summary>
    public int GetTutorialIndex(ICutscene cutscene)
    {
        foreach (KeyValuePair<int, ICutscene> kvp in tutorialCutscenes)
        {
            if (kvp.Value == cutscene)
            {
                return kvp.Key;
            }
        }
        // 0 marks a scene that is not a tutorial script; CheckLevel then looks up row 0.
        return 0;
    }

    /// <summary>
    /// 서버에 저장된 튜토리얼 상태에 따라 다음 튜토리얼 스크립트 진행
    /// <para/>1. 시작인 경우 다른 서버 데이터와 동일하게 OnTutorialChanged 함수로 진행
    /// <para/>2. 중간에 닫은 경우 계속 진행, 이미 완료한 경우 넘기고 다음 튜토리얼 진행
    /// </summary>
    public bool StartNextTutorial()
    {
        if (!GameConfig.Build.UseTutorial)
            return false;
        
        Tutorial data = ManagerBase<DataManager>.Instance.GetMyAvatar().Tutorial;

        bool resumeSaved = false;
        if (data != null)
        {
            QuavaRix.Blueprint.Tutorial tutorialRec = BlueprintStorage.Instance.Tables.Tutorial[data.TutorialRef];
            resumeSaved = tutorialRec != null && tutorialRec.Activation;
            // The saved tutorial is resumed only when its row is active and its state is neither
            // Closed nor Undefined; resuming queues it and returns false.
            resumeSaved = resumeSaved && (data.State != TutorialState.Closed && data.State != TutorialState.Undefined);
        }
        if (resumeSaved)
        {
            AddToPlayList(data.TutorialRef);
        }
        else
        {
            // Without saved data the search starts after ID 0.
            int tutorialRef = data == null ? 0 : data.TutorialRef;
            ICutscene next = GetNextTutorialCutscene(tutorialRef);

            if (next != null && next.IsCanPlay())
            {
                tutorialRef = GetTutorialIndex(next);
                if (CheckLevel(tutorialRef))
                {
                    // Nothing is queued here; the server is asked to record Add for this ID, and
                    // if OnTutorialChanged then receives that ID with Add, the resume branch
                    // queues the script.
                    NetworkHelper.SendTutorialSave(tutorialRef, TutorialState.Add);
                    return true;
                }
            }
                
        }
        return false;
    }

    private void AddToPlayList(int tutorialRefId)
    {
        // Can be null if the ID has no script, in which case nothing is queued.
        var current = GetTutorialCutscene(tutorialRefId);
        // Skips a scene already playing or queued, so repeated updates for the same tutorial do
        // not play it twice.
        if (current != null && current != this.current && !sceneQueue.Contains(current))
        {
            Next(current);
        }
    }

    /// <summary>
    /// 사용할 수 있는 튜토리얼이 있는 지 반환
    /// </summary>
    public bool HasTutorial()
    {
        return GetHasTutorialScene() != null;
    }

    /// <summary>
    /// 조건이 충족된 튜토리얼 컷신 반환
    /// </summary>
    public ICutscene GetHasTutorialScene()
    {
        if (!GameConfig.Build.UseTutorial)
            return null;

        Tutorial db = ManagerBase<DataManager>.Instance.GetMyAvatar().Tutorial;

        int tutorialRef = 0;
        ICutscene retCutscene = null;
        if (db != null)
        {
            tutorialRef = db.TutorialRef;
            // Unlike StartNextTutorial, an Undefined state counts as pending here and IsCanPlay is
            // not checked; if the saved tutorial fails, the next active one after it is tried.
            if (CheckActivation(tutorialRef))
            {
                if (db.State != TutorialState.Closed)
                {
                    retCutscene = GetTutorialCutscene(tutorialRef);
                    if (retCutscene != null && CheckLevel(retCutscene))
                    {
                        return retCutscene;
                    }
                }
            }
        }

        retCutscene = GetNextTutorialCutscene(tutorialRef);
        if (retCutscene != null && CheckLevel(retCutscene))
        {
            return retCutscene;
        }
        return null;
    }

    /// <summary>
    /// 튜토리얼이 활성화되어 있는 지 반환
    /// </summary>
    private bool CheckActivation(int tutorialRefId)
    {
        var tutorialRec = BlueprintStorage.Instance.Tables.Tutorial[tutorialRefId];
        return tutorialRec != null && tutorialRec.Activation;
    }

    /// <summary>
    /// 현재 캐릭터 레벨이 튜토리얼 요구 레벨을 충족했는 지 반환
    /// </summary>
    private bool CheckLevel(int tutorialRefId)
    {
        var tutorialRec = BlueprintStorage.Instance.Tables.Tutorial[tutorialRefId];
        return tutorialRec != null && (ManagerBase<DataManager>.Instance.GetMyAvatar().Level >= tutorialRec.LevLimit);
    }

    private bool CheckLevel(ICutscene scene)
    {
        int tutorialRefId = ManagerBase<CutsceneManager>.Instance.GetTutorialIndex(scene);
        return CheckLevel(tutorialRefId);
    }

    /// <summary>
    /// 서버에서 받은 튜토리얼 값으로 재생
    /// </summary>
    public void OnTutorialChanged(int tutorialRef, TutorialState state)
    {
        // The avatar's tutorial data is replaced first because StartNextTutorial reads it.
        ManagerBase<DataManager>.Instance.GetMyAvatar().Tutorial = new Tutorial{State = state, TutorialRef = tutorialRef};
        bool hasNext = StartNextTutorial();

        //다음 튜토리얼이 없고 하던 튜토리얼을 닫은 경우 다시 평상시로 돌림
        if (hasNext == false && state == TutorialState.Closed
            && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Tutorial)
        {
            Stop();
        }
    }

    /// <summary>
    /// 스크립트 진행 강제 종료
    /// </summary>
    public void Stop()
    {
        // Only raises the flag; Run exits both step loops, clears the triggers and waits for the
        // next queued scene.
        this.stopCutscene = true;
        ChangeToTutorialState(false);
        CutsceneUITrigger.ClearTrigger();
        ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();

        ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Back Widget");
        ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Surface Widget");
    }
    #endregion
}
