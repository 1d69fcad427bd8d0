/*
 * Stages the first meeting with Wiz and Pierre. Prepare only makes sure the player is outdoors.
 * Play sets both NPCs near the player, runs Wiz's and then Pierre's dialogue, walks the player to
 * (-33, 11) and then waits for the server to acknowledge the tutorial save.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Core;
using Reactive;
using Vector2 = UnityEngine.Vector2;

public class T_MeetWiz : TutorialBase, ICutscene
{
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
    var wizData = NTAgentHelper.GetAgent(NpcRefID_Wiz);
    var pierreData = NTAgentHelper.GetAgent(NpcRefID_Pierre);

    GameManager.Scene.CameraController.SetLookAtTarget(playerCharacter.transform);
    NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Wiz), new Vector2(-24.5f, 1f));
    NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Pierre), new Vector2(-25.5f, 1.5f));
    
    NTAgentHelper.LookAt(wizData, true, new TargetPlayer());
    yield return NTAgentHelper.TalkAndWait(wizData, "t00_meet", true, true);
    
    // Wiz's move is not awaited, so Pierre's greeting starts while Wiz is still walking.
    NTAgentHelper.MoveTo(wizData, true, true, new TargetPos(-31.5f, 12.5f));
    
    yield return NTAgentHelper.TalkAndWait(pierreData, "t00_greet_pierre", true, true);
    
    GameManager.Scene.CameraController.SetLookAtTarget(playerCharacter.transform);
    PlayerHelper.MoveTo(true, new TargetPos(-33f, 11f));
    yield return PlayerHelper.WaitUntilArrive();
    
    // Pierre is sent to (-33, 10.5), the spot T_House places him at, only after the player has
    // arrived.
    NTAgentHelper.MoveTo(pierreData, true, true, new TargetPos(-33f, 10.5f));
    

    // isLock is cleared by the save callback, and the coroutine ends only after that.
    bool isLock = true;
    NetworkHelper.SendTutorialSave(0, TutorialState.Closed, ()=>
        {
          isLock = false;
        });
    // wait receive sendTutorialSave
    yield return NTAgentHelper.WaitUntil(()=>!isLock);
  }
}
