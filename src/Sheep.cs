/*
 * Sheep livestock, built like the pig but with a run state: outfit children, a shadow, and a
 * mapping from produceAt to sheep states. While idle, Wander asks the ranch controller for an
 * empty grid cell about once a second and switches to walking. Walking turns into running when
 * more than 4 units remain and back to walking below 4. Hungry and produced states stop wandering,
 * and harvest forces a new state decision once its clip finishes.
 */
using UnityEngine;
using System.Collections;

public class SheepObject : LivestockObject {
  bool stopCoroutine = false;

  protected override void Start()
  {
    base.Start();
    SetShadowSize(new Vector2(1.3f, 1.8f));
    InitShadow();
  }

  // outfit type ::
  //  0 : 겉면을 제거
  //  1 : 기본
  //  2 : 겉면을 제거하지만 위 pattern, weight은 남겨둠
  public override void SetOutfit(int outfitType)
  {
    if (modelObject == null)
      return;

    // Outfit 2 shows children "2" and "3" and hides "1", whereas the pig's outfit 2 keeps "1" on.
    modelObject.transform.Find("0").gameObject.SetActive(outfitType == 0);
    modelObject.transform.Find("1").gameObject.SetActive(outfitType == 1);
    modelObject.transform.Find("2").gameObject.SetActive(outfitType == 2);
    modelObject.transform.Find("3").gameObject.SetActive(outfitType == 2);
  }

  // 자식 class에서 Override 시에는 UpdateState를 다음과 같은 구조로 내부 구현.
  public override void UpdateState(bool forced) {
    if (modelObject == null)
      return;

    // A harvest in progress is left running unless forced; SheepStateHarvest forces the refresh at
    // its end.
    if (!forced && GetCurrentState() == E_LIVESTOCK_STATE.HARVEST)
      return;

    // Unfed (default produceAt) is hungry, elapsed is produced, future is idle and wandering, and
    // wandering needs an active object to start the coroutine.
    if (produceAt == default(System.DateTime)) {
      StopWander();
      ChangeState(new SheepStateHungry(), forced);
    } else if (produceAt < ManagerBase<NetworkManager>.Instance.Now) {
      StopWander();
      ChangeState(new SheepStateProduced(), forced);
    } else {
      ChangeState(new SheepStateIdle(), forced);

      if (gameObject.activeInHierarchy) {
        StartCoroutine(Wander());
      }
    }
  }

  void StopWander() {
    stopCoroutine = true;
  }

  private IEnumerator Wander() {
    // Cleared at entry so a later UpdateState can restart wandering after StopWander.
    stopCoroutine = false;
    while (!stopCoroutine) {
      var stateID = GetCurrentState();
      if (stateID == E_LIVESTOCK_STATE.IDLE) {
        // 현재 Idle 상태일 때 다른 상태로 갈 수 있는 처리 확인.
        if (stopCoroutine)
          continue;

        var instanceID = GetComponent<Identity>().instanceID;
        // The controller is looked up by the sheep's instance ID; when none is found the loop
        // waits a second and retries.
        var cont = ManagerBase<RanchManager>.Instance.FindController(instanceID);
        if (cont != null) {
          var point = cont.GetEmptyGridPos(instanceID, true, currentPosition);

          // 목표위치설정!
          UpdateTargetPosition(point);
          // 이동으로 상태를 변경한다.
          ChangeState(new SheepStateWalk(), false);
          // Skips the one-second wait so the new walk state is read immediately.
          continue;
        }
      } else if (stateID == E_LIVESTOCK_STATE.WALK || stateID == E_LIVESTOCK_STATE.RUN)
        ;
      else
        yield break;

      yield return new WaitForSeconds(1);
    }
  }

  public override void OnGather() {
    EnqueueChangeState(new SheepStateHarvest(), false);
  }
}

//------------------------------------------------

public class SheepStateIdle : LivestockState {
  public SheepStateIdle() : base(E_LIVESTOCK_STATE.IDLE) {}

  public override void Enter() {
    livestock.SetOutfit(1); // 가장 기본은 0번이지만, 1로 처리하여 애니메이션이 1로 설정된 패턴을 체크한다.
    livestock.SetEye(0);
  }

  public override void Update() {
    if (0.0001f < livestock.DistanceToStop) {
      manager.ChangeState(new SheepStateWalk(), false);
    }
  }
}

//------------------------------------------------

public class SheepStateWalk : LivestockState {
  /// <summary>
  /// At 30 fps these frames fall about 0.77 s and 2.0 s into walk01; between them the sheep stands
  /// still.
  /// </summary>
  const float StandFrameBegin = 23;
  const float StandFrameEnd   = 60;

  float length;

  public SheepStateWalk() : base(E_LIVESTOCK_STATE.WALK) {}

  public override void Enter() {
    livestock.SetOutfit(1);
    livestock.SetEye(0);
    length = livestock.ChangeAnimation("walk01", false);
  }

  public override void Update() {
    if (livestock.DistanceToStop <= 0.0001f) {
      manager.ChangeState(new SheepStateIdle(), false);
      return;
    }

    // Distances above 4 switch to running; SheepStateRun switches back below 4, and at exactly 4
    // the current state is kept.
    if (4f < livestock.DistanceToStop) {
      manager.ChangeState(new SheepStateRun(), false);
      return;
    }

    if (stateTime <= StandFrameBegin / 30f ||
        StandFrameEnd / 30f < stateTime) {
      livestock.Move(livestock.WalkSpeed);
      // 이동 구간이 아닌 다리 X자로 대기하고 있을 때는 이동하지 않도록 처리.
    }

    // stateTime restarts each time the clip length passes, so the stand window repeats every
    // cycle.
    if (stateTime >= length)
      ResetTime();
  }
}

//------------------------------------------------

public class SheepStateRun : LivestockState {
  public SheepStateRun() : base(E_LIVESTOCK_STATE.RUN) {}

  public override void Enter() {
    livestock.SetOutfit(1);
    livestock.SetEye(0);
    livestock.ChangeAnimation("run01", false);
  }

  public override void Update() {
    if (livestock.DistanceToStop <= 0.0001f) {
      manager.ChangeState(new SheepStateIdle(), false);
      return;
    }

    if (livestock.DistanceToStop < 4f) {
      manager.ChangeState(new SheepStateWalk(), false);
      return;
    }

    // Moves at RunSpeed every frame, with no stand phase.
    livestock.Move(livestock.RunSpeed);

    // 달리기 상태는 t모니터링 따로 하지 않고 그냥 계속 달리게 한다.
  }
}

//------------------------------------------------

public class SheepStateHungry : LivestockState {
  public SheepStateHungry() : base(E_LIVESTOCK_STATE.HUNGRY) {}

  public override void Enter() {
    livestock.SetOutfit(0);
    livestock.SetEye(0);
    // A random start between 0 and 80% of the clip keeps the herd out of step; a draw of exactly 0
    // leaves the clip time unchanged.
    livestock.ChangeAnimation("hungry01", false, Random.Range(0f, 0.8f));
  }
}

//------------------------------------------------

public class SheepStateProduced : LivestockState {
  public SheepStateProduced() : base(E_LIVESTOCK_STATE.PRODUCED) {}

  public override void Enter() {
    livestock.SetOutfit(2);
    livestock.SetEye(3);
    livestock.ChangeAnimation("produce01", false, Random.Range(0f, 0.8f));
  }
}

//------------------------------------------------

public class SheepStateHarvest : LivestockState {
  float length;

  public SheepStateHarvest() : base(E_LIVESTOCK_STATE.HARVEST) {}

  public override void Enter() {
    // The extra 0.3 s cancels ChangeAnimation's cross-fade subtraction for a non-looping clip, so
    // the wait equals the full clip.
    length = livestock.ChangeAnimation("complete01", false) + 0.3f;
  }

  public override void Update() {
    // Forced so UpdateState skips its harvest guard and picks the next state.
    if (length <= stateTime)
      livestock.UpdateState(true);
  }
}
