/*
 * Runs the bakery tutorial. Prepare gets the player outdoors, waits for the player to go idle,
 * places the Wiz and Pierre agents and turns the player toward Wiz. If no bakery controller
 * exists, Play frames the recommended preset spot and steers touches through the HUD, the prop
 * widget's factory tab and the placement button. Meanwhile it runs a finger drag demo whenever the
 * factory tab is open and expanded, and this continues until a bakery with a positive ID exists.
 * If the bakery is still PreBuild, Play guides the player to speed up construction and waits for
 * it to become Normal, then clears the touch target and waits for the tutorial save callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Reactive;
using QuavaRix;
using Blueprint = QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class T_BuyBakery : TutorialBase, ICutscene {
  /// <summary>
  /// The placement marker is shared by both coroutines: PlayAnimation creates it, and Play's
  /// polling loop destroys it whenever the demo stops. It is null when no marker exists.
  /// </summary>
  GameObject bakerySpot;
  public T_BuyBakery(): base(){}

  public IEnumerator Prepare() {
    if(!ManagerBase<DataManager>.Instance.IsOutdoor()){
      Warp warp = SceneHelper.FindExitWarp();
      warp.OnWarp();
      yield return NTAgentHelper.WaitUntil(()=>ManagerBase<DataManager>.Instance.IsOutdoor() && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Transition);
    }

    PlayerCharacter player = PlayerHelper.GetPlayer();
    yield return NTAgentHelper.WaitUntil(()=>player.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE);

    NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Wiz), new Vector2(-28f,17f));
    NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Pierre), new Vector2(-33f,10.5f));  

    PlayerHelper.LookAt(true, new TargetNpc(NpcRefID_Wiz));

    yield return new WaitForSeconds(1f);
  }

  public IEnumerator Play() {
    yield return NTAgentHelper.WaitUntilBasicUIState();
    AgentData lemurData = NTAgentHelper.GetAgent(NpcRefID_Wiz);

    // When the bakery already exists, the whole purchase section is skipped and Play goes straight
    // to the construction checks.
    FactoryController factoryCtrl = ManagerBase<FactoryManager>.Instance.FindControllerByRefID(FactoryRefID_Bakery); // 빵집이 있는지 찾고,
    if(factoryCtrl == null) {
      yield return NTAgentHelper.TalkAndWait(lemurData, "t13_buyBakery", true);

      GameManager.Scene.CameraController.SetZoomRate(1.6f);
      yield return new WaitForSeconds(1f);

      Blueprint.Preset recommendRef = BlueprintStorage.Instance.Tables.Preset[102];
      // The raycast height at the preset's grid position puts viewPos on the ground surface; the
      // same point also anchors the demo's placement marker.
      float height = MathFunctions.GetRaycastHeightByGridPos(true, recommendRef.Pos.ToGridPos(), LayerDef.maskForGround);
      Vector3 viewPos = MathFunctions.GetWorldPhysicPosByGridPos(true, recommendRef.Pos.ToGridPos(), height);
      GameManager.Scene.CameraController.SetLookAtGround(viewPos);
      yield return new WaitForSeconds(1f);

      MainHUDWidget mainHud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
      ShowShopButton();
      CutsceneUITrigger.SetExclusiveTouchTarget(mainHud.GetFieldDecoTarget().gameObject, true);

      ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 3); // 빵집탭만 보이게 조정

      // The first delegate runs repeatedly until the second returns true. Each pass re-targets
      // touches from whichever widget is showing: the factory tab's Off button if the prop widget
      // is on another tab, "00_Place" if the MoveOutdoor widget is up, otherwise the HUD deco
      // button.
      yield return NTAgentHelper.DoUntil(()=>{
        bool isShowProp = ManagerBase<WidgetManager>.Instance.IsWidgetActive("PropSelect Widget");
        bool isShowMoveOutdoor = ManagerBase<WidgetManager>.Instance.IsWidgetActive("MoveOutdoor Widget");
        bool isProp = false; bool isExpanded = false;
        if(isShowProp) {
          PropSelectWidget propWidget = ManagerBase<WidgetManager>.Instance.GetWidget<PropSelectWidget>("PropSelect Widget");
          isExpanded = propWidget.GetComponent<WidgetBaseEx>().IsExpanded();
          isProp = propWidget.transform.Find("Child/Tabs/" + PropSelectWidget.TabFactory + "/On").gameObject.activeSelf;
          if(!isProp) {
            CutsceneUITrigger.SetExclusiveTouchTarget(propWidget.transform.Find("Child/Tabs/" + PropSelectWidget.TabFactory + "/Off/Back").gameObject, true, 0f, true);
          }
        } else if(isShowMoveOutdoor) {
          HideWidgets();
          MoveOutdoorWidget moveOutdoorWidget = ManagerBase<WidgetManager>.Instance.GetWidget<MoveOutdoorWidget>("MoveOutdoor Widget");
          CutsceneUITrigger.SetExclusiveTouchTarget(moveOutdoorWidget.buttonGrid.transform.FindChild("00_Place").gameObject, true, 0f, true);
        } else {
          CutsceneUITrigger.SetExclusiveTouchTarget(mainHud.GetFieldDecoTarget().gameObject, true);
        }

        // The demo is stopped and the marker destroyed while an item is being dragged, during
        // PlaceOutdoor, or whenever the prop widget is not showing an expanded factory tab;
        // otherwise a new PlayAnimation is handed to StartAnim.
        if(ManagerBase<UIManager>.Instance.IsItemDragging() || ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.PlaceOutdoor || !isShowProp || !isProp || !isExpanded) {
          StopAnim();
          if(bakerySpot != null) {
            GameObject.Destroy(bakerySpot);
            bakerySpot = null;
          }
        } else {
          StartAnim(PlayAnimation(viewPos, mainHud));
        }
      }, ()=>{
        FactoryController bakeryCtrl = ManagerBase<FactoryManager>.Instance.FindControllerByRefID(FactoryRefID_Bakery);
        // A controller that exists but whose ID is 0 or less keeps the loop running.
        return bakeryCtrl != null && bakeryCtrl.ID.id > 0;
      });
      ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    // The bakery is looked up again because the earlier result was null whenever the purchase
    // section ran.
    factoryCtrl = ManagerBase<FactoryManager>.Instance.FindControllerByRefID(FactoryRefID_Bakery);
    if(factoryCtrl.GetData().FactoryState == FactoryState.PreBuild) {

      // The line is played only while BuildAt is still in the future; the same test is repeated
      // after the one-second wait because time has passed.
      if(factoryCtrl.GetData().BuildAt > ManagerBase<NetworkManager>.Instance.Now) {
        yield return NTAgentHelper.TalkAndWait(lemurData, "t13_crop", false);
      }
      yield return new WaitForSeconds(1f);

      if(factoryCtrl.GetData().BuildAt > ManagerBase<NetworkManager>.Instance.Now) {
        if(ManagerBase<UIManager>.Instance.GetSelectedTarget() != factoryCtrl.GetGameObject()) {
          // The arrow is shown only when the bakery is not already selected, and it ends when the
          // construction widget opens or the factory turns Normal.
          yield return NTAgentHelper.ShowArrowBackAndWait(factoryCtrl.GetGameObject(), ()=>(ManagerBase<WidgetManager>.Instance.IsWidgetActive("UnderConstruction Widget") || (factoryCtrl.GetData().FactoryState == FactoryState.Normal)), 0f, 1f);
        }

        if(ManagerBase<WidgetManager>.Instance.IsWidgetActive("UnderConstruction Widget")) {
          UnderconstructionWidget buildWidget = ManagerBase<WidgetManager>.Instance.GetWidget<UnderconstructionWidget>("UnderConstruction Widget");
          CutsceneUITrigger.SetExclusiveTouchTarget(buildWidget.crystalView, true, 0f, true);
          yield return NTAgentHelper.WaitUntil(()=>!ManagerBase<WidgetManager>.Instance.IsWidgetActive("UnderConstruction Widget"));
        }
      }

      while(factoryCtrl.GetData().FactoryState == FactoryState.PreBuild) { // 임시 방편으로 미리 짓게 수정으로 인해 튜토리얼 컷씬이 있는 경우에도 PreBuild일 수 있음
        GameObject targetObj = factoryCtrl.GetGameObject();
        // Each arrow ends on Normal or when the controller's GameObject is replaced; in the second
        // case the loop reads the new object and points at it.
        yield return NTAgentHelper.ShowArrowBackAndWait(targetObj, ()=>(factoryCtrl.GetData().FactoryState == FactoryState.Normal || factoryCtrl.GetGameObject() != targetObj), 0f, 1f);
      }
      yield return NTAgentHelper.TalkAndWait(lemurData, "t13_bread", false);

      GameManager.Scene.CameraController.SetZoomRate(1.6f);
      yield return new WaitForSeconds(1f);
      yield return NTAgentHelper.ShowArrowBackAndWait(factoryCtrl.GetGameObject(), ()=>(factoryCtrl.GetData().FactoryState == FactoryState.Normal || factoryCtrl.GetGameObject() == null), 0f, 1f);
    }
    SceneHelper.HideFactoryTutorialTarget();
    ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();
    bool isLock = true; 
    NetworkHelper.SendTutorialSave(0, TutorialState.Closed, ()=>isLock = false);
    yield return NTAgentHelper.WaitUntil(()=>!isLock);
  }

  /// <summary>
  /// Waits for the prop widget to be expanded on the factory tab and briefly targets the bakery
  /// slot. It then repeats a press, drag and release finger demo from the slot to the marker until
  /// animIdx reaches 100 or the widget lookup returns null. The slot is made the touch target again
  /// only on the pass where animIdx equals 2.
  /// </summary>
  public IEnumerator PlayAnimation(Vector3 pos, MainHUDWidget mainHud) {
    yield return NTAgentHelper.WaitUntil(()=>ManagerBase<WidgetManager>.Instance.IsWidgetActive("PropSelect Widget"));
    PropSelectWidget propWidget = ManagerBase<WidgetManager>.Instance.GetWidget<PropSelectWidget>("PropSelect Widget");
    yield return NTAgentHelper.WaitUntil(()=>propWidget.GetComponent<WidgetBaseEx>().IsExpanded());
    yield return NTAgentHelper.WaitUntil(()=>propWidget.transform.Find("Child/Tabs/" + PropSelectWidget.TabFactory + "/On").gameObject.activeSelf);
    {
      GameObject factory = propWidget.FindSlot(FactoryRefID_Bakery);
      CutsceneUITrigger.SetExclusiveTouchTarget(factory, false, 0f, true);
      yield return new WaitForSeconds(0.5f);
    }

    while(animIdx < 100) {
      yield return NTAgentHelper.WaitUntil(()=>ManagerBase<WidgetManager>.Instance.IsWidgetActive("PropSelect Widget"));
      propWidget = ManagerBase<WidgetManager>.Instance.GetWidget<PropSelectWidget>("PropSelect Widget");
      if(propWidget == null) { 
        break;
      }
      propWidget.transform.Find("Child/Views").GetComponent<UIReuseScrollView>().enabled = false;
      yield return NTAgentHelper.WaitUntil(()=>propWidget.GetComponent<WidgetBaseEx>().IsExpanded());
      yield return NTAgentHelper.WaitUntil(()=>propWidget.transform.Find("Child/Tabs/" + PropSelectWidget.TabFactory + "/On").gameObject.activeSelf);

      GameObject factory = propWidget.FindSlot(FactoryRefID_Bakery);
      if(animIdx == 2) {
        CutsceneUITrigger.SetExclusiveTouchTarget(factory, false, 0f, true);
      }
      FingerWidget finger = ManagerBase<WidgetManager>.Instance.ShowWidget("Finger Widget").GetComponent<FingerWidget>();
      finger.target = factory.transform;
      yield return NTAgentHelper.WaitUntil(()=>ManagerBase<WidgetManager>.Instance.IsWidgetActive("Finger Widget"));
      yield return new WaitForSeconds(0.4f);
      finger.press();
      yield return new WaitForSeconds(0.4f);
      finger.drag();
      yield return new WaitForSeconds(0.5f);
      if(bakerySpot == null) {
        bakerySpot = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_PlacementGrid", GameManager.Scene.FXGroup.transform);
        // The marker sits 2 units ahead on z from the recommended ground point. It is created once
        // and reused until destroyed after the release, or by Play when the demo is stopped.
        bakerySpot.transform.position = pos + new Vector3(0, 0, 2);        
      }
      finger.target = bakerySpot.transform;
      finger.oldTarget = finger.target;
      // The wait ends when oldTarget is cleared; this coroutine never clears it itself.
      yield return NTAgentHelper.WaitUntil(()=>finger.oldTarget == null);

      finger.release();
      // The marker is destroyed after every release, so each pass spawns a fresh one.
      GameObject.Destroy(bakerySpot);
      bakerySpot = null;
      ManagerBase<WidgetManager>.Instance.HideWidget("Finger Widget");
      yield return new WaitForSeconds(0.5f);
      animIdx += 1; 
    }
  }
}
