/*
 * Teaches pond fishing. Prepare only makes sure the player is outdoors. Play points the camera at
 * the pond, brings Pierre and the player there, and leads the player to open the reel widget. It
 * lets the player fish once, reacts to whether the fish was caught, then returns Pierre to his
 * waypoint and waits for the server to acknowledge the tutorial save.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Core;
using Reactive;
using Vector3 = UnityEngine.Vector3;

public class T_PondFishing : TutorialBase, ICutscene
{
  /// <summary>
  /// Returns zero position and rotation and reports true.
  /// </summary>
  public bool GetPlayerSpawnPointOnGameStart(out Vector3 pos, out Vector3 eulerAngles)
  {
    pos = Vector3.zero;
    eulerAngles = Vector3.zero;
    return true;
  }

  public IEnumerator Prepare()
  {
    // On the outdoor
    if (!ManagerBase<DataManager>.Instance.IsOutdoor()) {
      Warp warp = SceneHelper.FindExitWarp();
      warp.OnWarp();
      yield return NTAgentHelper.WaitUntil(() => ManagerBase<DataManager>.Instance.IsOutdoor() &&
                                           ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Transition);
    }
  }

  public IEnumerator Play()
  {
    var playerCharacter = PlayerHelper.GetPlayer();
    var pierre = NTAgentHelper.GetAgent(NpcRefID_Pierre);
    
    yield return NTAgentHelper.WaitUntil(()=> playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE);
    
    var pond = GameManager.Scene.Ground.GetComponent<Ground>().pond;
    GameManager.Scene.CameraController.SetLookAtGround(pond.transform.position);
    GameManager.Scene.CameraController.SetZoomRate(1.6f);
    
    NTAgentHelper.MoveTo(pierre, true, true, new TargetPos(18.3f, -34f));
    PlayerHelper.MoveTo(true, new TargetPos(18.5f, -32));
    // Both moves start together. The waits then run in sequence, Pierre first and then the player.
    yield return NTAgentHelper.WaitUntilArrive(pierre, false);
    yield return PlayerHelper.WaitUntilArrive();
    
    // 피에르, 대물낚시 대회가 있는거 알아? 여기서 하니까 한번 참가해볼래?
    // The pond
    yield return NTAgentHelper.TalkAndWait(pierre, "01_fishingcontest_01", true, true);
    
    yield return NTAgentHelper.ShowArrowBackAndWait(pond.gameObject, () =>ManagerBase<WidgetManager>.Instance.IsWidgetActive("Pond Fishing Reel Widget"), -4f);
    // The touch restriction from the arrow step is lifted once the reel widget is open.
    ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();
    
    // 설명 시작
    yield return NTAgentHelper.TalkAndWait(pierre, "01_fishingcontest_04", false, true);
    
    var reelWidget = ManagerBase<WidgetManager>.Instance.GetWidget<PondFishingReelWidget>("Pond Fishing Reel Widget");
    // The whole reel widget becomes the only touch target for the fishing attempt.
    CutsceneUITrigger.SetExclusiveTouchTarget(reelWidget.gameObject, true, 0f, true);
    
    // The UI state is captured while fishing is active, because after the return to basic state it
    // can no longer be read from the UIManager. The as-cast gives null if the state is not
    // UIStatePondFishing.
    var uistate = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePondFishing;
    
    yield return NTAgentHelper.WaitUntilBasicUIState();
    
    // The catch result is read from the captured state after fishing ends and decides which line
    // Pierre says.
    bool isCatched = uistate.GetIsCatched();
    if(isCatched) {
      // 잡았으면 "잡았네요."
      yield return NTAgentHelper.TalkAndWait(pierre, "01_fishingsuccess_01", true, true);
    }
    else {
      // 놓쳤으면 "아깝네요. 잡혔어도 이상하지 않았는데."
      yield return NTAgentHelper.TalkAndWait(pierre, "01_fishingfail_02", true, true);
    }
    
    yield return NTAgentHelper.TalkAndWait(pierre, "01_fishingcontest_09", true, true);
    
    // Pierre walks back to the "fixed" waypoint indexed by his agent id.
    NTAgentHelper.MoveTo(pierre, true, true, new TargetWaypoint("fixed", (int)pierre.agentID.id), 0f);
    
    // The coroutine holds on isLock until the save callback clears it.
    bool isLock = true;
    NetworkHelper.SendTutorialSave(0, TutorialState.Closed, ()=>
        {
          isLock = false;
        });
    // wait receive sendTutorialSave
    yield return NTAgentHelper.WaitUntil(()=>!isLock);
  }
}
