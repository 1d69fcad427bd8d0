/*
 * Teaches delivering an order. Prepare brings the player outdoors and places Wiz near the order
 * board. Play moves the camera, Wiz and the player to the board and opens orders if the avatar has
 * none. If a deliverable order exists and nothing is delivered yet, it forces a delivery through
 * the Deliver button. It then shows the balloon while the delivered order is collected, and ends
 * by waiting for the server's save acknowledgment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Core;
using Reactive;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class T_OrderBoard : TutorialBase, ICutscene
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
    
    // Start of cutscene
    var wiz = NTAgentHelper.GetAgent(NpcRefID_Wiz);
    NTAgentHelper.SetPosition(wiz, new Vector2(-32.5f, -3.6f));
  }
  
  /// <summary>
  /// Phase 1 is passed when there is no deliverable order or the avatar already has a delivered
  /// order. For example, a null order returns true without consulting DataManager.
  /// </summary>
  bool CanPassPhase1(BoardOrderItemData order)
  {
    return order == null || ManagerBase<DataManager>.Instance.GetMyAvatar().GetDeliveredOrder() != null;
  }
  
  public IEnumerator Play()
  {
    var playerCharacter = PlayerHelper.GetPlayer();
    var wiz = NTAgentHelper.GetAgent(NpcRefID_Wiz);
    var orderBoard = GameManager.Scene.Ground.GetComponent<Ground>().orderBoard;
    var hotAirBalloon = GameManager.Scene.Ground.GetComponent<Ground>().hotAirBalloon;

    yield return NTAgentHelper.WaitUntil(()=> playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE);
    
    // The camera zooms to 1.6 on the player, turns to the board a second later, and eases to 1.4 a
    // second after that.
    GameManager.Scene.CameraController.SetZoomRate(1.6f);
    yield return new WaitForSeconds(1f);
    GameManager.Scene.CameraController.SetLookAtTarget(orderBoard.gameObject.transform);
    yield return new WaitForSeconds(1f);
    GameManager.Scene.CameraController.SetZoomRate(1.4f);
    
    // This MoveTo is followed by an explicit wait on IsArrived before the player is moved.
    NTAgentHelper.MoveTo(wiz, true, false, new TargetPos(-32.5f, -3.8f));
    yield return NTAgentHelper.WaitUntil(()=>wiz.character.IsArrived());
    PlayerHelper.MoveTo(true, new TargetPos(-33f, -2.5f));
    yield return PlayerHelper.WaitUntilArrive();
    
    // 오더가 없으면 오픈 시킨다. 
    if(ManagerBase<DataManager>.Instance.GetMyAvatar().Orders == null || ManagerBase<DataManager>.Instance.GetMyAvatar().Orders.Count == 0)
    NetworkHelper.SendBoardOrderOpen();
    // Orders is requested only when it is null or empty. The wait then polls until the list is
    // filled, whichever path fills it.
    yield return NTAgentHelper.WaitUntil(()=>ManagerBase<DataManager>.Instance.GetMyAvatar().Orders != null && ManagerBase<DataManager>.Instance.GetMyAvatar().Orders.Count > 0);
    
    // Order
    BoardOrderItemData order = ManagerBase<DataManager>.Instance.GetMyAvatar().GetDeliverableOrder();
    // The delivery lesson is skipped when the player needs no delivery or already has one
    // delivered.
    if(!CanPassPhase1(order)) { 
      yield return NTAgentHelper.TalkAndWait(wiz, "g10_order", true, true);
      
      GameManager.Scene.CameraController.SetZoomRate(1.5f);
      yield return NTAgentHelper.ShowArrowBackAndWait(orderBoard.gameObject, ()=>ManagerBase<WidgetManager>.Instance.IsWidgetActive("Board Order Widget"));
      var widget = ManagerBase<WidgetManager>.Instance.GetWidget<BoardOrderWidget>("Board Order Widget");
    
      // Slots are children named by SlotNo. For example, SlotNo 3 is child "3", and its button
      // path is "3/Child/On/Deliver".
      yield return NTAgentHelper.WaitUntil(()=>widget.slotGrid.transform.Find(order.SlotNo.ToString()) != null);
    
      var button = widget.slotGrid.transform.Find(order.SlotNo.ToString() + "/Child/On/Deliver");
      CutsceneUITrigger.SetExclusiveTouchTarget(button.gameObject, true, 0f, true);
    
      yield return NTAgentHelper.WaitUntil(()=>!ManagerBase<WidgetManager>.Instance.IsWidgetActive("Board Order Widget"));
      CutsceneUITrigger.ClearExclusiveTouchTarget();
    
      // Closing the board is not enough by itself; the order must also show up as delivered.
      yield return NTAgentHelper.WaitUntil(()=>CanPassPhase1(order));
      
      // 풍선 보내서 살짝 보여줌
      GameManager.Scene.CameraController.SetLookAtTarget(hotAirBalloon.transform);
      yield return new WaitForSeconds(2f);
    }

    // This also catches a delivery that already existed before Play, since it is read fresh here.
    BoardOrderItemData deliveringOrder = ManagerBase<DataManager>.Instance.GetMyAvatar().GetDeliveredOrder();
    if(deliveringOrder != null) { 
      yield return NTAgentHelper.TalkAndWait(wiz, "g10_order_reward", true, true);
      
      var compOrderBoard = orderBoard.GetComponent<OrderBoard>();
      // When the board's animation progress is below 0.9, the remaining time is set to 3 seconds.
      if(compOrderBoard.GetAnimProgressValue() < 0.9f) { 
        compOrderBoard.SetRemainTime(3f);
      }
      
      GameManager.Scene.CameraController.SetLookAtTarget(hotAirBalloon.transform);
      // First waits for DeliveringOrder to clear, then keeps the arrow on the balloon until no
      // delivered order remains.
      yield return NTAgentHelper.WaitUntil(()=>ManagerBase<DataManager>.Instance.GetMyAvatar().DeliveringOrder == null);
      yield return NTAgentHelper.ShowArrowBackAndWait(hotAirBalloon.gameObject, ()=>ManagerBase<DataManager>.Instance.GetMyAvatar().GetDeliveredOrder() == null, 0f, 0f);
    }
    
    NTAgentHelper.MoveTo(wiz, true, true, new TargetWaypoint("fixed", (int)wiz.agentID.id), 0f);

    // isLock is cleared only by the save callback, so Play returns after the server responds.
    bool isLock = true;
    NetworkHelper.SendTutorialSave(0, TutorialState.Closed, ()=>
        {
          isLock = false;
        });
    // wait receive sendTutorialSave
    yield return NTAgentHelper.WaitUntil(()=>!isLock);
  }
}
