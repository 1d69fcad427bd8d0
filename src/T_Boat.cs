/*
 * Runs the dragon boat tutorial on a temporary one-boat list that is swapped into DataManager in
 * place of the player's boats and swapped back at the end. Play shows a movie and points at the
 * delivery pot until the DragonBoat widget opens. The player then taps three item boxes in turn,
 * and each tap closes one box in the temporary data and redraws the widget. Next it stages the
 * dragon leaving and returning, with camera moves and dialogue, while editing the boat's state and
 * timestamps directly. Finally it fills the reward from the tutorial blueprint, makes the player
 * tap the reward button, spawns one storage effect per reward, and waits for the tutorial save
 * callback.
 */
using System.Collections;

using UnityEngine;
using System;
using System.Collections.Generic;

using Reactive;
using QuavaRix;
using TalkType = QuavaRix.ConditionData.Type;
using Blueprint = QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

public class T_Boat : TutorialBase, ICutscene {
  public T_Boat(): base(){}

  public bool GetPlayerSpawnPointOnGameStart(out UnityEngine.Vector3 pos, out UnityEngine.Vector3 eulerAngles) {
    pos = UnityEngine.Vector3.zero;
    eulerAngles = UnityEngine.Vector3.zero;
    return true;
  }

  public IEnumerator Prepare() {
    if(!ManagerBase<DataManager>.Instance.IsOutdoor()) {
      Warp warp = SceneHelper.FindExitWarp();
      warp.OnWarp();
      yield return NTAgentHelper.WaitUntil(()=>ManagerBase<DataManager>.Instance.IsOutdoor() && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Transition);
    }
  }

  public IEnumerator Play() {
    AgentData agent = NTAgentHelper.GetAgent(NpcRefID_Wiz);
    yield return NTAgentHelper.PlayAndWait(StartMovie(GetType().Name));

    DeliveryPot deliveryPot = GameManager.Scene.Ground.GetComponent<Ground>().deliveryPot;
    deliveryPot.SetDragonAdded();
    yield return NTAgentHelper.ShowArrowBackAndWait(deliveryPot.gameObject, ()=>ManagerBase<WidgetManager>.Instance.IsWidgetActive("DragonBoat Widget"), 0f, 1f);

    // The player's real list is held in oldBoatList and set back near the end of Play, so the taps
    // and state changes below act on the tutorial list only.
    Dictionary<int, BoatData> tutorialBoatList = new Dictionary<int, BoatData>();
    SetBoatData(tutorialBoatList);
    Dictionary<int, BoatData> oldBoatList = ManagerBase<DataManager>.Instance.GetBoatList();
    ManagerBase<DataManager>.Instance.SetBoatList(tutorialBoatList);

    DragonBoatWidget boatWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DragonBoatWidget>("DragonBoat Widget");
    boatWidget.UpdateDragonBoat(true, true);

    int boxIndex = 0;
    bool isClicked = false;
    // Three passes, with boxIndex 0 to 2, match the three boxes built in SetBoatData, and the grid
    // child name is boxIndex + 1. The tap handler reads boxIndex when it fires, which is before
    // the increment, so tapping child "2" closes BoxList[1].
    while(boxIndex <= 2) {
      Transform boatbox = boatWidget.transform.Find("Child/BoatItem1/Exist/Boat-Send/ItemGrid/" + (boxIndex + 1) + "/Item");
      // The flag is reset before each box is targeted, so each wait ends only on a tap of that
      // pass's box.
      isClicked = false;
      CutsceneUITrigger.SetExclusiveTouchTarget(boatbox.gameObject, true, 0f, true, () => {
        isClicked = true;
        tutorialBoatList[1].BoxList[boxIndex].BoxState = BoatBoxState.Closed;
        boatWidget.UpdateDragonBoat(false);
      });
      yield return NTAgentHelper.WaitUntil(()=>isClicked);

      boxIndex += 1;
    }
    CutsceneUITrigger.ClearExclusiveTouchTarget(true);
    CutsceneUITrigger.SetDummyExclusiveTouchTarget();

    tutorialBoatList[1].BoatState = BoatState.SupplyDone;
    yield return new WaitForSeconds(0.1f);
    ManagerBase<UIManager>.Instance.ChangeToBasicState();

    DeliveryPotUnbroken unbroken = deliveryPot.unbroken.GetComponentInChildren<DeliveryPotUnbroken>(true);
    if(unbroken == null || unbroken.dragons == null || unbroken.dragons.Count == 0) {
      yield break;
    }
    GameManager.Scene.CameraController.SetLookAtTarget(unbroken.dragons[0].transform);

    tutorialBoatList[1].BoatState = BoatState.SupplyDone;
    // RewardAt starts 10000 seconds after DepartAt; after the dragon is called back it is moved to
    // one second before Now and CoolTimeSkipped is set.
    tutorialBoatList[1].DepartAt = ManagerBase<NetworkManager>.Instance.Now;
    tutorialBoatList[1].RewardAt = ManagerBase<NetworkManager>.Instance.Now.AddSeconds(10000);

    deliveryPot.SetDragonLeave(0);
    yield return new WaitForSeconds(13);

    yield return NTAgentHelper.TalkAndWait(agent, "g_boat_dragon", true);

    SetBoatReward(tutorialBoatList);
    GameManager.Scene.CameraController.SetLookAtTarget(unbroken.dragons[0].transform);
    unbroken.dragons[0].GetComponent<DeliveryDragon>().Hide();
    tutorialBoatList[1].RewardAt = ManagerBase<NetworkManager>.Instance.Now.AddSeconds(-1);
    tutorialBoatList[1].CoolTimeSkipped = true;
    deliveryPot.SetDragonCall(0);
    yield return new WaitForSeconds(10);

    yield return NTAgentHelper.TalkAndWait(agent, "g_boat_reward", true);
    yield return NTAgentHelper.ShowArrowBackAndWait(deliveryPot.gameObject, ()=>ManagerBase<WidgetManager>.Instance.IsWidgetActive("DragonBoat Widget"), 0f, 1f);
    // The widget is looked up again because ChangeToBasicState closed it and the arrow step
    // reopened it.
    boatWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DragonBoatWidget>("DragonBoat Widget");
    Transform rewardBtn = boatWidget.transform.Find("Child/BoatItem1/Button-Reward");
    isClicked = false;
    CutsceneUITrigger.SetExclusiveTouchTarget(rewardBtn.gameObject, true, 0f, true, () => {
      isClicked = true;
    });
    yield return NTAgentHelper.WaitUntil(()=>isClicked);
    CutsceneUITrigger.ClearExclusiveTouchTarget(true);
    boatWidget.dragonBoatList[0].GetComponent<DragonBoat>().ClearBoatBox();
    boatWidget.dragonBoatList[0].GetComponent<DragonBoat>().MoveOutViewForReward();
    // One storage effect is spawned per reward item, 0.3 s apart, so three items take 0.9 s before
    // the 2 s pause.
    foreach(RewardItem reward in tutorialBoatList[1].RewardList) {
      Jobs.SpawnStorageFX(Vector3.zero, 0, reward.ItemRef, reward.Count, false);
      yield return new WaitForSeconds(0.3f);
    }
    yield return new WaitForSeconds(2);
    ManagerBase<UIManager>.Instance.ChangeToBasicState();
    yield return NTAgentHelper.TalkAndWait(agent, "g_boat_bye", true);

    NTAgentHelper.MoveTo(agent, true, true, new TargetWaypoint("fixed", (int)agent.agentID.id));
    ManagerBase<DataManager>.Instance.SetBoatList(oldBoatList);
    bool isLock = true; 
    NetworkHelper.SendTutorialSave(0, TutorialState.Closed, ()=>isLock = false);
    yield return NTAgentHelper.WaitUntil(()=>!isLock);
  }

  /// <summary>
  /// Builds the entry under key 1, which Play indexes throughout: a Supplying boat whose boxes 1 to
  /// 3 each start Opened with one BoatItemRefID.
  /// </summary>
  void SetBoatData(Dictionary<int, BoatData> tutorialBoatList){
    BoatBox box1 = new BoatBox(){BoxNo = 1, BoxState = BoatBoxState.Opened, ItemRef = BoatItemRefID, ItemCount = 1};
    BoatBox box2 = new BoatBox(){BoxNo = 2, BoxState = BoatBoxState.Opened, ItemRef = BoatItemRefID, ItemCount = 1};
    BoatBox box3 = new BoatBox(){BoxNo = 3, BoxState = BoatBoxState.Opened, ItemRef = BoatItemRefID, ItemCount = 1};
    Boat boat = new Boat(){BoatState = BoatState.Supplying, BoxList = new List<BoatBox>(){box1, box2, box3}};
    tutorialBoatList.Add(1, new BoatData(boat));
  }

  void SetBoatReward(Dictionary<int, BoatData> tutorialBoatList){
    // The Tutorial blueprint row is chosen by this cutscene's tutorial index; RewardList keeps its
    // previous value when that row has no Stuff.
    Blueprint.Tutorial bp = BlueprintStorage.Instance.Tables.Tutorial[ManagerBase<CutsceneManager>.Instance.GetTutorialIndex(this)];
    if(bp.Stuff != null) {
      tutorialBoatList[1].RewardList = bp.Stuff;
    }
  }
}
