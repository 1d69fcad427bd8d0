/*
 * Runs the shellfish gathering tutorial as a cutscene. Prepare warps the player outdoors. Play
 * looks for a shellfish with a live GameObject; if one exists and the stuff storage can take one
 * more item, it places the Wiz agent, plays dialogue, and repeatedly points the player at the
 * shellfish, limiting touches to the gather button until the shellfish is gone. Either way, Play
 * ends by sending a Closed tutorial save and waiting for its callback.
 */
using System;
using System.Collections;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public partial class T_WildObject : TutorialBase, ICutscene {
    public bool GetPlayerSpawnPointOnGameStart(out Vector3 pos, out Vector3 eulerAngles) {
        pos = Vector3.zero;
        eulerAngles = Vector3.zero;

        return true;
    }

    public IEnumerator Prepare() {
        if (!ManagerBase<DataManager>.Instance.IsOutdoor()) {
            Warp outdoorExit = SceneHelper.FindExitWarp();
            outdoorExit.OnWarp();
            yield return WaitUntil(() => ManagerBase<DataManager>.Instance.IsOutdoor() && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Transition);
        }
    }

    public IEnumerator Play() {
        PlayerCharacter player = PlayerHelper.GetPlayer();
        AgentData wiz = GetAgent(NpcRefID_Wiz);

        ShellfishController shellfishCtrl = null;
        // Every controller with a GameObject overwrites the variable, so the last one visited is
        // used.
        ManagerBase<ShellfishManager>.Instance.ForEach(a => {
            if (a.GetGameObject() != null) {
                shellfishCtrl = a;
            }
        });

        // 보관함에 넣을 수 없으면 플레이 불가능.
        bool canInsertToStorage = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.CanInsertToStorage(1);
        
        if (shellfishCtrl != null && canInsertToStorage) {
            Vector3 shellfishPosition = shellfishCtrl.GetGameObject().transform.position;

            yield return WaitUntil(() => player.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE);
            SetPosition(wiz, new Vector2(-56f, 56f));
            GameManager.Scene.CameraController.SetLookAtGround(new Vector3(-56f, 0f, 58f));
            yield return new WaitForSeconds(1f);
            GameManager.Scene.CameraController.SetZoomRate(1.4f);
            yield return new WaitForSeconds(1.0f);
			yield return WaitUntil(() => wiz.character.IsArrived(false));
            yield return TalkAndWait(wiz, "g05_get_shellfish", true, true);
            GameManager.Scene.CameraController.SetZoomRate(1.8f);
            yield return new WaitForSeconds(1.5f);

			// 바닷가에서 손으로 패류 채취.
			while (ManagerBase<ShellfishManager>.Instance.FindController(shellfishCtrl.ID) != null && shellfishCtrl.GetGameObject()) {
                // Each round shows an arrow at the shellfish until the Target Action widget opens;
                // then only the gather button takes touches while the hint animation runs.
                yield return ShowArrowBackAndWait(shellfishCtrl.GetGameObject(), () => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Target Action Widget"), 0f, 1f);
				TargetActionWidget targetWidget = ManagerBase<WidgetManager>.Instance.GetWidget<TargetActionWidget>("Target Action Widget");
				Transform button = targetWidget.GetButton(ActionButtonID.WildShellfishGather);
				CutsceneUITrigger.SetExclusiveTouchTarget(button.gameObject, false);

                StartAnim(PlayAnimation(shellfishCtrl));

                yield return WaitUntil(() => !ManagerBase<WidgetManager>.Instance.IsWidgetActive("Target Action Widget"));
				// Once the widget closes, the hint stops and the loop waits until no item is being
				// dragged and the UI is back in the tutorial state before checking again.
				StopAnim();
                yield return WaitUntil(() => !ManagerBase<WidgetManager>.Instance.IsWidgetActive("Target Action Widget") && !ManagerBase<UIManager>.Instance.IsItemDragging());
                yield return WaitUntil(() => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Tutorial);
			}

			// Stops any hint left running and lifts the touch restriction before the closing
			// dialogue.
			StopAnim();
			CutsceneUITrigger.ClearExclusiveTouchTarget(true);
            
            yield return WaitUntil(() => player.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE);
            GameManager.Scene.CameraController.SetLookAtGround(new Vector3(-56f, 0f, 58f));
            yield return TalkAndWait(wiz, "g05_good", true, true);
            MoveTo(wiz, true, true, new Reactive.TargetWaypoint("fixed", (int)wiz.agentID.id), 0f);
            
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
        }
        
        bool isLock = true;
        NetworkHelper.SendTutorialSave(0, TutorialState.Closed, () => { isLock = false; });
        yield return WaitUntil(() => !isLock);
    }
}
