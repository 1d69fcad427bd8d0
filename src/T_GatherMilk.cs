/*
 * Runs the milk-gathering tutorial as a cutscene. Prepare brings the player outdoors if needed,
 * waits for the player to be idle, places Wiz and Pierre, and turns the player toward Wiz. Play
 * then loops while the ranch still has livestock with product. On each pass it aims the camera at
 * the ranch and keeps an arrow and an exclusive touch target on it until the target action widget
 * opens, which starts the PlayAnimation finger demonstration. After all product is gathered it
 * waits for the level up widget and basic UI, then sends a closed tutorial save and waits for its
 * callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using Reactive;
using Vector2 = UnityEngine.Vector2;

public class T_GatherMilk : TutorialBase, ICutscene
{
    /// <summary>
    /// Warps out through the exit warp when indoors, because the NPC positions set below are
    /// outdoor coordinates.
    /// </summary>
    public IEnumerator Prepare()
    {
        if(DataManager.Instance.IsOutdoor() == false)
        {
            var warp = SceneHelper.FindExitWarp();

            warp.OnWarp();

            // Both conditions are needed: being outdoors alone could still be mid-transition,
            // before the new scene is usable.
            yield return NTAgentHelper.WaitUntil(() => DataManager.Instance.IsOutdoor() && UIManager.Instance.GetCurrentState() != UIState.Transition);
        }

        //점프중에 튜토리얼이 시작되면 캐릭터가 대기상태가 아닐수 있으므로 Idle상태가 될때까지 대기한다.
        var playerCharacter = PlayerHelper.GetPlayer();
        yield return NTAgentHelper.WaitUntil(() => (playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE));

        // Fixed world positions for the two NPCs in this scene; the player is then turned to face
        // Wiz.
        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Wiz), new Vector2(-28f, 17f));
        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Pierre), new Vector2(-33f, 10.5f));

        PlayerHelper.LookAt(true, new TargetNpc(NpcRefID_Wiz));
    }

    public IEnumerator Play()
    {
        // 유효한 생산 가축 필터링
        RanchController ranchCtrl = ManagerBase<RanchManager>.Instance.FindController(obj => (obj.GetData().RanchRef.ID == RanchRefID));
        // This list is taken once, before the loop, and is what PlayAnimation walks; the loop
        // itself re-queries with FindLivestock on every pass.
        List<LivestockData> livestockDatas = ranchCtrl.GetData().FindLivestocks(obj => obj.HasProduct());
        while(true)
        {
            yield return new WaitForSeconds(1f);
            // A null result means no animal has product left, which ends the loop and moves on to
            // the completion signal.
            LivestockData livestockData = ranchCtrl.GetData().FindLivestock(obj => obj.HasProduct());

            //테스트를 위한 방어코드
            if(livestockData == null)
            {
                break;
            }

            GameManager.Scene.CameraController.SetLookAtGround(ranchCtrl.GetGameObject().transform.position);

            // Tracks whether this code currently shows the arrow and exclusive touch target, so
            // each is set or cleared once per change rather than on every step of DoUntil.
            bool showTarget = false;
            yield return NTAgentHelper.DoUntil
            (() =>
                {
                    // The target action widget is open, so the player has touched the ranch: the
                    // arrow and touch restriction are removed and the demonstration starts once.
                    if(ManagerBase<WidgetManager>.Instance.IsWidgetActive("Target Action Widget"))
                    {
                        if(showTarget == true)
                        {
                            ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Back Widget");
                            UIManager.Instance.ClearExclusiveTouchTarget();
                            showTarget = false;

                            StartAnim(PlayAnimation(livestockDatas));
                        }
                    }
                    else if(UIManager.Instance.GetCurrentState() == UIState.SelectMultiTarget)
                    {
                        // During multi-target selection the demonstration stops, but the arrow is
                        // not shown again.
                        StopAnim();
                    }
                    else
                    {
                        StopAnim();

                        // The arrow and touch restriction return only while the UI is in the
                        // Tutorial state.
                        if(showTarget == false && UIManager.Instance.GetCurrentState() == UIState.Tutorial)
                        {
                            var follow = ManagerBase<WidgetManager>.Instance.ShowWidget("Touch Arrow Back Widget").GetComponent<TFollowObject>();
                            follow.target = ranchCtrl.GetGameObject().transform;
                            follow.height = 2f;
                            UIManager.Instance.SetExclusiveTouchTarget(ranchCtrl.GetGameObject());
                            showTarget = true;
                        }
                    }
                },
                () => ranchCtrl.GetData().CalcLivestockCountHasProduct() == 0
            );

            // Clears the demonstration, touch restriction and cutscene trigger before waiting, so
            // none of them stays active during the reward flow.
            StopAnim();
            ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();
            CutsceneUITrigger.ClearTrigger(true);

            // 액션 끝날 때까지 대기
            yield return NTAgentHelper.WaitUntil(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Level Up Widget") == true);
			yield return NTAgentHelper.WaitUntilBasicUIState();

            yield return new WaitForSeconds(1f);
        }

        // 완료 신호 보내기
        bool isLock = true;
        // The callback clears isLock, so Play only finishes after the save has been acknowledged.
        NetworkHelper.SendTutorialSave(0, QuavaRix.TutorialState.Closed, () => { isLock = false; });
        yield return NTAgentHelper.WaitUntil(() => isLock == false);
    }

    /// <summary>
    /// Disables the farm tutorial trigger's collider, then for each livestock shows its effect
    /// target and a finger that presses and holds it before both are hidden again.
    /// </summary>
    public IEnumerator PlayAnimation(List<LivestockData> livestockDatas)
    {
        Transform triggerTransform = SceneHelper.FindFarmTutorialTrigger(targetActionTriggerID);
        if(triggerTransform != null)
        {
            CutsceneUITrigger.SetExclusiveTouchTarget(triggerTransform.gameObject, false);
            triggerTransform.GetComponent<BoxCollider>().enabled = false;
        }

        FingerWidget finger = null;
        try
        {
            foreach(LivestockData data in livestockDatas)
            {
                Transform transform = SceneHelper.ShowFarmTutorialTarget(data.LivestockRef.EFFECT_RES, targetActionTriggerID);
                yield return new WaitForSeconds(0.4f);
                finger = ManagerBase<WidgetManager>.Instance.ShowWidget("Finger Widget").GetComponent<FingerWidget>();
                finger.target = transform;
                finger.press();
                // Together with the next wait, the finger stays pressed for 10.4 seconds per
                // animal.
                yield return new WaitForSeconds(0.4f);
                yield return new WaitForSeconds(10f);
                finger.release();
                // Waits one frame after the release before hiding the target and the finger.
                yield return null;
                SceneHelper.HideFarmTutorialTarget();
                ManagerBase<WidgetManager>.Instance.HideWidget("Finger Widget");
            }
        }
        finally
        {
            // Runs when the iterator completes or is disposed early, so a finger that is still
            // pressed is released and hidden.
            if(finger != null)
                finger.release();

            ManagerBase<WidgetManager>.Instance.HideWidget("Finger Widget");
        }
    }
}
