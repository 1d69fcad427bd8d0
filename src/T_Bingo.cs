/*
 * Runs the bingo tutorial cutscene. Prepare gets the player outdoors through the exit warp, or,
 * when already outdoors, places the Wiz agent at (-17, -0.5). Play waits for the player to go
 * idle, places and frames that agent, and plays two dialogues around an arrow that stays on the
 * bingo board until the Bingo widget opens. It then waits for that widget to close, sends the
 * agent to its fixed waypoint and holds until the tutorial save is acknowledged.
 */
using UnityEngine;
using System.Collections;
using Reactive;
using System.Collections.Generic;
using QuavaRix;
using Vector2 = UnityEngine.Vector2;

public class T_Bingo : TutorialBase , ICutscene
{
  
  public T_Bingo(): base(){}

  public bool GetPlayerSpawnPointOnGameStart (out UnityEngine.Vector3 pos, out UnityEngine.Vector3 eulerAngles) {
    pos = UnityEngine.Vector3.zero;
    eulerAngles = UnityEngine.Vector3.zero;
    return true;
  }

  public IEnumerator Prepare () {
    if(!ManagerBase<DataManager>.Instance.IsOutdoor()){
      Warp warp = SceneHelper.FindExitWarp();
      warp.OnWarp();
      // Both conditions must hold, so the cutscene resumes only after the area is outdoor and the
      // UI has left its Transition state.
      yield return NTAgentHelper.WaitUntil(()=>ManagerBase<DataManager>.Instance.IsOutdoor() && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Transition);
    }else{
      NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Wiz), new Vector2(-17f,-0.5f));
    }
  }
  
  public IEnumerator Play () {
    PlayerCharacter player = PlayerHelper.GetPlayer();
    yield return NTAgentHelper.WaitUntil(()=>player.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE);
    AgentData wiz = NTAgentHelper.GetAgent(NpcRefID_Wiz);    
    NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Wiz), new Vector2(-17f,-0.5f));
    yield return null;
    GameManager.Scene.CameraController.SetLookAtTarget(wiz.character.transform);
    yield return new WaitForSeconds(1);
    GameManager.Scene.CameraController.SetZoomRate(1.4f);
    yield return NTAgentHelper.TalkAndWait(wiz, "g06_bingo", true);
    GameManager.Scene.CameraController.SetZoomRate(1.8f);
    yield return new WaitForSeconds(1.5f);

    BingoBoard board = GameManager.Scene.Ground.GetComponent<Ground>().bingoBoard;
    yield return NTAgentHelper.ShowArrowBackAndWait(board.gameObject, ()=> ManagerBase<WidgetManager>.Instance.IsWidgetActive("Bingo Widget"), 0f, 1f);
    yield return NTAgentHelper.TalkAndWait(wiz, "g06_bingo_try", true);

    CutsceneUITrigger.ClearTrigger(true);
    yield return NTAgentHelper.WaitUntil(()=> !ManagerBase<WidgetManager>.Instance.IsWidgetActive("Bingo Widget"));
    CutsceneUITrigger.SetDummyExclusiveTouchTarget();

    NTAgentHelper.MoveTo(wiz, true, true, new TargetWaypoint("fixed", (int)wiz.agentID.id));    
    bool isLock = true; 
    // isLock is cleared only by the save callback, so Play does not complete until that callback
    // has run.
    NetworkHelper.SendTutorialSave(0, TutorialState.Closed, ()=>isLock = false);
    yield return NTAgentHelper.WaitUntil(()=>!isLock);
  }
}
