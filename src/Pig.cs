/*
 * Pig livestock: it sets the shadow size, switches outfit child objects, and maps produceAt to one
 * of the pig states. While idle, a Wander coroutine asks the ranch controller for an empty grid
 * cell about once a second and switches to walking toward it; hungry and produced states stop
 * wandering. Walking moves the pig only outside a stand phase of its walk clip, and harvesting
 * plays its clip and then forces a fresh state decision.
 */
using UnityEngine;
using System.Collections;

public class PigObject : LivestockObject {
  bool stopCoroutine = false;

  protected override void Start()
  {
    base.Start();
    // The size must be set before InitShadow, which reads it when spawning the shadow.
    SetShadowSize(new Vector2(1.3f, 1.8f));
    InitShadow();
  }

  public override void SetOutfit(int outfitType)
  {
    if (modelObject == null)
      return;

    // outfit type ::
    //  0 : 겉면을 제거
    //  1 : 기본
    //  2 : 겉면을 제거하지만 위 pattern, weight은 남겨둠

    modelObject.transform.Find("0").gameObject.SetActive(outfitType == 0);
    // Child "1" stays on for both 1 and 2, so outfit 2 shows the base layer plus child "2".
    modelObject.transform.Find("1").gameObject.SetActive(outfitType == 1 || outfitType == 2);
    modelObject.transform.Find("2").gameObject.SetActive(outfitType == 2);
  }

  // 자식 class에서 Override 시에는 UpdateState를 다음과 같은 구조로 내부 구현.
  public override void UpdateState(bool forced) {
    if (modelObject == null)
      return;

    // Unless forced, a running harvest is not interrupted; PigStateHarvest forces the refresh when
    // its clip ends.
    if (!forced && GetCurrentState() == E_LIVESTOCK_STATE.HARVEST)
      return;

    // Default produceAt means hungry, a past one means produced, a future one means idle with
    // wandering, which starts only on an active object.
    if (produceAt == default(System.DateTime)) {
      StopWander();
      ChangeState(new PigStateHungry(), forced);
    } else if (produceAt < ManagerBase<NetworkManager>.Instance.Now) {
      StopWander();
      ChangeState(new PigStateProduced(), forced);
    } else {
      ChangeState(new PigStateIdle(), forced);
      if (gameObject.activeInHierarchy) {
        StartCoroutine(Wander());
      }
    }
  }

  void StopWander() {
    stopCoroutine = true;
  }

  /// <summary>
  /// stopCoroutine is cleared at entry so a later UpdateState can restart wandering; the loop ends
  /// when StopWander sets it or the state leaves idle, walk and run.
  /// </summary>
  private IEnumerator Wander() {
    stopCoroutine = false;
    while (!stopCoroutine) {
      var stateID = GetCurrentState();
      if (stateID == E_LIVESTOCK_STATE.IDLE) {
        // continue re-tests the loop condition, so a stop request ends the loop here.
        if (stopCoroutine)
          continue;
        var instanceID = GetComponent<Identity>().instanceID;
        // The controller is looked up by ranchNo; if none is found the loop waits a second and
        // tries again.
        var cont = ManagerBase<RanchManager>.Instance.FindController((long)ranchNo);
        if (cont != null) {
          var point = cont.GetEmptyGridPos(instanceID , true, currentPosition);

          UpdateTargetPosition(point);
          ChangeState(new PigStateWalk(), false);
          // Skips the wait so the new walk state is read at once.
          continue;
        }
      } else if (stateID == E_LIVESTOCK_STATE.WALK || stateID == E_LIVESTOCK_STATE.RUN)
        ;
      else
        yield break;

      yield return new WaitForSeconds(1);
    }
  }

  public override void OnGather()
  {
    EnqueueChangeState(new PigStateHarvest(), false);
  }
}

//------------------------------------------------

public class PigStateIdle : LivestockState {
  public PigStateIdle() : base(E_LIVESTOCK_STATE.IDLE) {}

  public override void Enter() {
    livestock.SetOutfit(1); // 가장 기본은 0번이지만, 1로 처리하여 애니메이션이 1로 설정된 패턴을 체크한다.
    livestock.SetEye(0);
  }

  public override void Update() {
    if (0.0001f < livestock.DistanceToStop) {
      manager.ChangeState(new PigStateWalk(), false);
    }
  }
}

//------------------------------------------------

public class PigStateWalk : LivestockState {
  /// <summary>
  /// Frame numbers at 30 fps: 23/30 ≈ 0.77 s and 60/30 = 2.0 s bound the stand phase in which the
  /// pig does not move.
  /// </summary>
  const float StandFrameBegin = 23;
  const float StandFrameEnd   = 60;

  float length;

  public PigStateWalk() : base(E_LIVESTOCK_STATE.WALK) {}

  public override void Enter() {
    livestock.SetOutfit(1);
    livestock.SetEye(0);
    length = livestock.ChangeAnimation("walk01", false);
  }

  public override void Update() {
    if (livestock.DistanceToStop <= 0.0001f) {
      manager.ChangeState(new PigStateIdle(), false);
      return;
    }

    if (stateTime <= StandFrameBegin / 30f ||
        stateTime > StandFrameEnd / 30f) {
      livestock.Move(livestock.WalkSpeed);
    }

    // Restarting stateTime at the clip length keeps the stand window aligned with each loop of
    // walk01.
    if (stateTime >= length)
      ResetTime();
  }
}

//------------------------------------------------

public class PigStateHungry : LivestockState {
  public PigStateHungry() : base(E_LIVESTOCK_STATE.HUNGRY) {}

  public override void Enter() {
    livestock.SetOutfit(0);
    livestock.SetEye(0);
    // A random start between 0 and 80% of the clip keeps several animals from playing in step.
    livestock.ChangeAnimation("hungry01", false, Random.Range(0f, 0.8f));
  }
}

//------------------------------------------------

public class PigStateProduced : LivestockState {
  public PigStateProduced() : base(E_LIVESTOCK_STATE.PRODUCED) {}

  public override void Enter() {
    livestock.SetOutfit(2);
    livestock.SetEye(3);
    livestock.ChangeAnimation("produce01", false, Random.Range(0f, 0.8f));
  }
}

//------------------------------------------------

public class PigStateHarvest : LivestockState {
  float length;

  public PigStateHarvest() : base(E_LIVESTOCK_STATE.HARVEST) {}

  public override void Enter() {
    // Adding 0.3 puts back what ChangeAnimation subtracted for a non-looping clip, e.g. a 1.5 s
    // clip gives 1.2 + 0.3 = 1.5 s.
    length = livestock.ChangeAnimation("complete01", false) + 0.3f;
  }

  public override void Update() {
    // Forced so UpdateState passes its harvest guard and leaves this state.
    if (length <= stateTime)
      livestock.UpdateState(true);
  }
}
