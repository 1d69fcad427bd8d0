/*
 * Runs the house tutorial as a cutscene. Prepare brings the player outdoors, places Pierre and Wiz
 * beside the house and points the player and camera at them. Play leads a player with no head
 * accessory into the house through the enter button. Indoors it has them place the closet from
 * furniture storage if one is still unplaced, open the closet, equip a head accessory from the
 * cloth bag and leave through the exit warp. It ends by sending both NPCs to their fixed waypoints
 * and holding until the server answers the tutorial save through a captured flag.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Core;
using Reactive;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;


public partial class T_House : TutorialBase, ICutscene
{
  /// <summary>
  /// Prepare must finish before Play. It leaves the player outdoors, with both NPCs at their
  /// outdoor spots and the camera on the player.
  /// </summary>
  public IEnumerator Prepare()
  {
    // On the outdoor
    if (!ManagerBase<DataManager>.Instance.IsOutdoor()) {
      // The NPC coordinates set below are outdoor positions; Play respawns Pierre at the same
      // (-33, 10.5) after the player comes back out.
      Warp warp = SceneHelper.FindExitWarp();
      warp.OnWarp();
      // Both checks are needed because the data can already report outdoor while the UI is still
      // in its Transition state.
      yield return NTAgentHelper.WaitUntil(() => ManagerBase<DataManager>.Instance.IsOutdoor() &&
                                           ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Transition);
    }
    
    // Start cutscene
    var playerCharacter = PlayerHelper.GetPlayer();
    // Repositioning waits for the player to reach IDLE, so it happens after the warp or any
    // running action ends.
    yield return NTAgentHelper.WaitUntil(()=> playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE);
    
    // 시작 위치 조정
    NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Pierre), new Vector2(-33f, 10.5f)); // 피에르 위치 조정
    NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Wiz), new Vector2(-35f, 10.5f)); // 위즈 위치 조정
    
    PlayerHelper.LookAt(true, new TargetNpc(NpcRefID_Pierre));
    GameManager.Scene.CameraController.SetLookAtTarget(playerCharacter.transform);
    
    yield return new WaitForSeconds(1f);
  }
  
  /// <summary>
  /// Play checks live game state at each stage rather than following a fixed script, so it copes
  /// with starting indoors or with the closet or accessory already handled.
  /// </summary>
  public IEnumerator Play()
  {
    var playerCharacter = PlayerHelper.GetPlayer();
    var wiz = NTAgentHelper.GetAgent(NpcRefID_Wiz);
    var pierre = NTAgentHelper.GetAgent(NpcRefID_Pierre);
    // The HUD is looked up once by name and reused for the Home Deco, menu bar and sub-menu
    // targets.
    var hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget"); 
    yield return NTAgentHelper.WaitUntil(()=> playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE);
    
    // Entering runs only outdoors with an empty HeadAcc socket. A player who is outdoors and
    // already wears one skips this block and the indoor block, and goes straight to the closing
    // talk.
    if(ManagerBase<DataManager>.Instance.IsOutdoor() && playerCharacter.GetEquipment(Socket.HeadAcc) == null) { 
      // 집에 들어가기
      yield return NTAgentHelper.TalkAndWait(pierre, "g8_house_enter", true, true);
      yield return new WaitForSeconds(1f);
      
      var house = ManagerBase<BuildingManager>.Instance.FindHouseController().GetGameObject().transform;
      // The arrow stays on the house until the Target Action Widget becomes active.
      yield return NTAgentHelper.ShowArrowBackAndWait(house.gameObject, ()=>ManagerBase<WidgetManager>.Instance.IsWidgetActive("Target Action Widget"));
      
      var targetWidget = ManagerBase<WidgetManager>.Instance.GetWidget<TargetActionWidget>("Target Action Widget");
      var button = targetWidget.GetButton(ActionButtonID.BuildingEnter);
      // Touch is then limited to the BuildingEnter button of that widget.
      CutsceneUITrigger.SetExclusiveTouchTarget(button.gameObject, true, 0f, true);
      
      // Waits until the player is indoors and the UI has settled into Tutorial or Normal after the
      // transition.
      yield return NTAgentHelper.WaitUntil(()=> !ManagerBase<DataManager>.Instance.IsOutdoor() &&
                                          (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Tutorial ||
                                          ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal
                                          ));
    }
    // The indoor steps run after entering through the block above and also whenever Play starts
    // indoors.
    if(!ManagerBase<DataManager>.Instance.IsOutdoor()) { 
      // Only the player object takes touches while the first line of dialogue is set up.
      ManagerBase<UIManager>.Instance.SetExclusiveTouchTarget(PlayerHelper.GetPlayer().gameObject); 
      // The exit warp is fetched now and used at the end. A null warp is handled there by lifting
      // the touch restriction instead.
      Warp warp = SceneHelper.FindExitWarp();
      yield return new WaitForSeconds(1f);

      // Closet
      // If player did not have closet yet
      HouseInteriorData interior = ManagerBase<DataManager>.Instance.GetMyHouse().InteriorData;
      List<StorageFurnitureItemData> items = new List<StorageFurnitureItemData>();
      // FindItemByType fills items and returns the count. A count of 0 skips closet placement
      // entirely.
      int count = ManagerBase<DataManager>.Instance.GetMyAvatar().FurnitureStorage.FindItemByType(FurnitureType.Furniture, items);
      if(count != 0) { 
        // Placement is taught only when storage holds the closet with UnusedCount above 0. If it
        // is absent or every copy is placed, flow goes straight to opening the closet.
        if(items.Find(obj=>obj.FurnitureRef.ID == ClosetRefID && obj.UnusedCount > 0) != null) { 
          CutsceneUITrigger.ClearExclusiveTouchTarget();
          yield return NTAgentHelper.TalkAndWait(pierre, "g8_set_bed", false, true);
          ShowShopButton(); // 상점 버튼 열기 (꾸미기 설정)
          CutsceneUITrigger.SetExclusiveTouchTarget(hud.GetHomeDecoTarget().gameObject, true, 0f, true); // Home Deco
          // 옷장이 인테리어에 놓여질때까지 대기
          while(interior.DecoList == null || interior.DecoList.Count == 0 || !interior.DecoList.Exists(a=>a.ItemRef == ClosetRefID)) { 
            // Home Deco 를 누르면 열리는 widget에서 Target 전환
            bool widgetActive = ManagerBase<WidgetManager>.Instance.IsWidgetActive("Place Indoor Widget");
            // Each frame the loop checks which widget is open and moves the single touch target to
            // match: the closet slot in Place Indoor Widget, the 00_Place button in MoveIndoor
            // Widget, or otherwise Home Deco again. It exits once DecoList holds an entry whose
            // ItemRef is ClosetRefID.
            bool moveWidgetActive = ManagerBase<WidgetManager>.Instance.IsWidgetActive("MoveIndoor Widget");
            bool expanded = false;
            if(widgetActive) { // Prop 탭 터치
              var propWidget = ManagerBase<WidgetManager>.Instance.GetWidget<PlaceIndoorWidget>("Place Indoor Widget");
              // expanded is read only while the place widget is open. Otherwise it stays false,
              // which forces StopAnim below.
              expanded = propWidget.GetComponent<WidgetBaseEx>().IsExpanded();
              // 슬롯
              var go = propWidget.FindSlot(ClosetRefID);
              // FindSlot can return null. The previous target then stays and the next frame tries
              // again.
              if(go != null) { 
                CutsceneUITrigger.SetExclusiveTouchTarget(go.gameObject, false, 0f, true);
              }
            }
            else if(moveWidgetActive) { 
              // Other widgets are hidden before the touch target moves to the place button.
              HideWidgets();
              MoveIndoorWidget moveWidget = ManagerBase<WidgetManager>.Instance.GetWidget<MoveIndoorWidget>("MoveIndoor Widget");
              CutsceneUITrigger.SetExclusiveTouchTarget(moveWidget.buttonGrid.transform.FindChild("00_Place").gameObject, true, 0f, true);
            }
            else { // home deco 탭 터치
              CutsceneUITrigger.SetExclusiveTouchTarget(hud.GetHomeDecoTarget().gameObject, true, 0f, true);
            }

            // The hint animation plays only when the place widget is open and expanded, nothing is
            // being dragged and the UI state is not PlaceIndoor. For example, once the closet is
            // dragged into the room, IsItemDragging turns true and the animation stops.
            if(ManagerBase<UIManager>.Instance.IsItemDragging() || ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.PlaceIndoor || !widgetActive || !expanded) { 
              StopAnim();
            }
            else { 
              StartAnim(PlayAnimation());
            }
            // Yielding null makes the loop run once per frame.
            yield return null;
          }
          // The loop can exit while the animation is running, so it is stopped again before the UI
          // is reset to basic state.
          StopAnim();
          
          HideWidgets();
          CutsceneUITrigger.ClearExclusiveTouchTarget();
          ManagerBase<UIManager>.Instance.ChangeToBasicState();
          
          yield return NTAgentHelper.TalkAndWait(pierre, "g8_lay_down_bed", false, true);

          yield return new WaitForSeconds(1f);
        }
      }
      
      
      // Closet
      yield return NTAgentHelper.TalkAndWait(wiz, "g08_cloth_28", false, true);
      
      // The closet is expected in the room at this point, whether it was placed just now or
      // earlier.
      var furnitureCtrl = ManagerBase<FurnitureManager>.Instance.FindController(ClosetRefID);
      yield return NTAgentHelper.ShowArrowBackAndWait(furnitureCtrl.GetGameObject(), ()=>ManagerBase<WidgetManager>.Instance.IsWidgetActive("Closet Cabinet Widget"));
      
      // Cloth tab
      var closetWidget = ManagerBase<WidgetManager>.Instance.GetWidget<ClosetCabinetWidget>("Closet Cabinet Widget");
      closetWidget.ChangeTab(1); // Cloth tab
      yield return NTAgentHelper.TalkAndWait(wiz, "g08_cloth_29", false, true);
      // Only the close button is touchable. Closing the popup returns the UI to basic state, which
      // the next wait detects.
      CutsceneUITrigger.SetExclusiveTouchTarget(closetWidget.transform.Find("Child/ClosePopUp").gameObject, true, 0f, true);
  
      yield return NTAgentHelper.WaitUntilBasicUIState();
      // Find returns null when the avatar has no cloth bag of type HeadAcc.
      var clothbagHeadAcc = ManagerBase<DataManager>.Instance.GetMyAvatar().ClothBagList.Find(a=>a.ClothBagType == ClothBagType.HeadAcc);
      
      yield return NTAgentHelper.WaitUntil(()=> playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE);
      
      // Equipping is taught only if the socket is still empty and the HeadAcc bag holds at least
      // one item.
      if(playerCharacter.GetEquipment(Socket.HeadAcc) == null && clothbagHeadAcc != null && clothbagHeadAcc.ItemList != null && clothbagHeadAcc.ItemList.Count > 0) { 
        // 호키 장착
        ShowSocialButton();
        CutsceneUITrigger.SetExclusiveTouchTarget(hud.GetMenuBarTarget().gameObject, true, 180f, true); // menu bar
        yield return NTAgentHelper.WaitUntil(()=>hud.GetSubMenu().IsActive());
        CutsceneUITrigger.SetExclusiveTouchTarget(hud.GetSubMenu().GetClothBagTarget().Find("BG").gameObject, true, 0f, false); // cloth bag, only touchable
        // The step ends only when something is actually equipped in the HeadAcc socket.
        yield return NTAgentHelper.WaitUntil(()=>playerCharacter.GetEquipment(Socket.HeadAcc) != null);
        HideWidgets();
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
        yield return new WaitForSeconds(2f);
      }
      
      // 집에서 나가기
      if (warp != null) { 
        // The fishing target is placed at the warp's x and z with y 0 and used as a touch marker.
        // Its FishingSpot child is hidden, and WarpFX makes a click walk the player out.
        GameObject fishingSpot = ManagerBase<UIManager>.Instance.SetFishingTarget(new Vector3(warp.transform.position.x, 0f, warp.transform.position.z));
        fishingSpot.transform.FindChild("FishingSpot").gameObject.SetActive(false);
        // 문 앞에가면 fx 뜸. 터치해서 나갈 수 있음.
        fishingSpot.AddComponent<WarpFX>();

        ManagerBase<UIManager>.Instance.SetExclusiveTouchTarget(fishingSpot);
        var gameObject = warp.gameObject;
        // Height 0 puts the arrow at the warp's own level.
        ManagerBase<WidgetManager>.Instance.ShowWidget("Touch Arrow Back Widget", gameObject.transform).GetComponent<TFollowObject>().height = 0f;
        GameManager.Scene.CameraController.SetLookAtTarget(warp.transform);
      }
      else { 
        ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();
      }
      
      // Entering Transition means the player has started warping out, so the arrow can go.
      yield return NTAgentHelper.WaitUntil(()=>ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Transition);
      ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Back Widget");

      yield return NTAgentHelper.WaitUntil(()=>ManagerBase<DataManager>.Instance.IsOutdoor() &&
                                          (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Tutorial ||
                                          ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal
                                          ));
      
      ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Back Widget");
      
      // Pierre is respawned outside at the spot Prepare gave him.
      NTAgentHelper.SpawnAtOutdoor(pierre, new TargetPos(-33f, 10.5f));
    }

    yield return NTAgentHelper.TalkAndWait(wiz, "g08_cloth_end", true, true);
    // Both NPCs return to their "fixed" waypoint, indexed by their own agent id.
    NTAgentHelper.MoveTo(wiz, true, true, new TargetWaypoint("fixed", (int)wiz.agentID.id), 0f);
    NTAgentHelper.MoveTo(pierre, true, true, new TargetWaypoint("fixed", (int)pierre.agentID.id), 0f);
    
    // The coroutine stays blocked until the save callback clears isLock, so the tutorial does not
    // end before the server responds.
    bool isLock = true;
    NetworkHelper.SendTutorialSave(0, TutorialState.Closed, ()=>
        {
          isLock = false;
        });
    // wait receive sendTutorialSave
    yield return NTAgentHelper.WaitUntil(()=>!isLock);
  }
  
  /// <summary>
  /// True only when the cabinet list exists and contains an entry whose EquipmentRef equals
  /// EquipmentRefID.
  /// </summary>
  bool HasItemInCloset()
  {
    var list = ManagerBase<DataManager>.Instance.GetMyAvatar().ClothCabinetItemList;
    if (list != null) return list.Exists(a=>a.EquipmentRef == EquipmentRefID);
    return false;
  }
  
  /// <summary>
  /// A touchable effect attached to the exit marker. A click sends the player to the exit warp, and
  /// the warp fires on arrival.
  /// </summary>
  private class WarpFX : TouchableFX
  {
    public override void OnClick()
    {
      Warp warp = SceneHelper.FindExitWarp();
      // OnWarp runs only in the arrival callback, so the player visibly walks to the door first.
      PlayerHelper.GetPlayer().MoveTo(warp.transform.position, 0f, ()=> { 
        warp.OnWarp();
      });
    }
  }
}
