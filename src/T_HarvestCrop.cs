/*
 * Runs the crop-harvest tutorial. Prepare brings the player outdoors, waits for idle, places Wiz
 * and turns the player toward him. Play has Wiz speak, then, if any unlocked plot holds a
 * harvestable crop, repeatedly marks the first valid plot until it is harvested. Opening the
 * target action widget on a plot starts PlayAnimation, which drags a finger from the harvest
 * button across the crops. When no valid plot is left, the camera returns to the player and a
 * closed tutorial save is sent and awaited.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using Reactive;
using Vector2 = UnityEngine.Vector2;

public class T_HarvestCrop : TutorialBase, ICutscene
{
    public IEnumerator Prepare()
    {
        if(DataManager.Instance.IsOutdoor() == false)
        {
            var warp = SceneHelper.FindExitWarp();
            warp.OnWarp();

            yield return NTAgentHelper.WaitUntil(() => DataManager.Instance.IsOutdoor() && UIManager.Instance.GetCurrentState() != UIState.Transition);
        }

        //점프중에 튜토리얼이 시작되면 캐릭터가 대기상태가 아닐수 있으므로 Idle상태가 될때까지 대기한다.
        var playerCharacter = PlayerHelper.GetPlayer();
        yield return NTAgentHelper.WaitUntil(() => (playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE));

        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Wiz), new Vector2(-31.5f, 12.5f));

        PlayerHelper.LookAt(true, new TargetNpc(NpcRefID_Wiz));
    }


    /// <summary>
    /// Used both to find target plots and as the stop condition for each plot, so a plot that stops
    /// qualifying ends its step. Locked plots are rejected before the crop checks.
    /// </summary>
    private bool IsValidTarget(FarmController farmCtrl)
    {
        FarmData farmData = farmCtrl.GetData();

		// 해금 안됨
		if(farmCtrl.Locked == true)
			return false;

        return (farmData.HasCrop() == true && farmData.CanHavest());
    }

    /// <summary>
    /// 튜토리얼 크롭 거두기 연출.
    /// </summary>
    public IEnumerator Play()
    {
        var playerCharacter = PlayerHelper.GetPlayer();
        GameManager.Scene.CameraController.SetLookAtTarget(playerCharacter.transform);

        var wizData = NTAgentHelper.GetAgent(NpcRefID_Wiz);
        yield return NTAgentHelper.TalkAndWait(wizData, "t01_crop");

        yield return new WaitForSeconds(1f);

        // 아직 땅 안쓴 경우 테스트를 위해 크롭 없이 넘어감
        List<FarmController> farmCtrls = ManagerBase<FarmManager>.Instance.FindControllers(playerCharacter.transform.position, obj => IsValidTarget(obj));
        // With no valid plot the harvest section is skipped and the tutorial goes straight to
        // completion.
        if(farmCtrls.Count > 0)
        {
            yield return new WaitForSeconds(1f);
            GameManager.Scene.CameraController.SetLookAtGround(farmCtrls[0].GetObject().transform.position);
            yield return new WaitForSeconds(0.5f);
            int avatarLvHarvest = DataManager.Instance.GetMyAvatar().Level;
            while(true)
            {
                // 다시 찾음. 중단된 작물을 대상에서 제외
                farmCtrls = ManagerBase<FarmManager>.Instance.FindControllers(playerCharacter.transform.position, obj => IsValidTarget(obj));
                if(farmCtrls == null || farmCtrls.Count == 0)
                    break;

                var farmCtrl = farmCtrls[0];
                GameManager.Scene.CameraController.SetLookAtGround(farmCtrl.GetObject().transform.position);

                bool showTarget = false;
                yield return NTAgentHelper.DoUntil
                (() =>
                    {
                        if(ManagerBase<WidgetManager>.Instance.IsWidgetActive("Target Action Widget"))
                        {
                            if(showTarget == true)
                            {
                                SceneHelper.HideFarmTutorialTarget();
                                UIManager.Instance.ClearExclusiveTouchTarget();
                                showTarget = false;

                                // The demonstration gets the whole list, so the finger sweeps
                                // every valid plot, not only the marked one.
                                StartAnim(PlayAnimation(farmCtrls));
                            }
                        }
                        else if(UIManager.Instance.IsItemDragging()) //아이템 드래깅 중일때
                        {
                            // While the player drags an item, the demonstration stops so it does
                            // not compete with the real drag.
                            StopAnim();
                        }
                        else
                        {
                            StopAnim();

                            if(showTarget == false)
                            {
                                SceneHelper.ShowFarmTutorialTarget(farmCtrl);
                                UIManager.Instance.SetExclusiveTouchTarget(farmCtrl.GetGameObject());
                                showTarget = true;
                            }
                        }
                    },
                    () => IsValidTarget(farmCtrl) == false
                );

                StopAnim();
                // 액션 끝날 때까지 대기
                yield return NTAgentHelper.WaitUntilBasicUIState();
                SceneHelper.HideFarmTutorialTarget();
                UIManager.Instance.ClearExclusiveTouchTarget();
            }

            GameManager.Scene.CameraController.SetLookAtTarget(playerCharacter.transform);
        }

        yield return new WaitForSeconds(1f);

        PlayerHelper.LookAt(true, new TargetNpc(NpcRefID_Wiz));

        // 완료 신호 보내기
        bool isLock = true;
        NetworkHelper.SendTutorialSave(0, QuavaRix.TutorialState.Closed, () => { isLock = false; });
        yield return NTAgentHelper.WaitUntil(() => isLock == false);
    }

    public IEnumerator PlayAnimation(List<FarmController> farmCtrls)
    {
        // Waits for the widget first, since the harvest button only exists inside it.
        yield return NTAgentHelper.WaitUntil(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Target Action Widget") == true);

        // 자동 돌리는 동안 터치 입력 방지
        {
            var widget = ManagerBase<WidgetManager>.Instance.GetWidget<TargetActionWidget>("Target Action Widget");
            Transform target = widget.GetButton(ActionButtonID.FarmHarvest);
            // Makes the harvest button the exclusive touch target while the finger demonstrates.
            CutsceneUITrigger.SetExclusiveTouchTarget(target.gameObject); //예외지역 설정.
        }

        // animIdx is not reset here, so the rounds stop once it reaches 100 or the widget is gone.
        while(animIdx < 100)
        {
            try
            {
                var targetWidget = ManagerBase<WidgetManager>.Instance.GetWidget<TargetActionWidget>("Target Action Widget");
                // Breaking inside try still runs finally, which hides the finger and effect
                // widgets.
                if(targetWidget == null)
                    break;

                var target = targetWidget.GetButton(ActionButtonID.FarmHarvest);

                var finger = ManagerBase<WidgetManager>.Instance.ShowWidget("Finger Widget").GetComponent<FingerWidget>();
                finger.target = target;
                yield return new WaitForSeconds(0.4f);
                finger.press();
                yield return new WaitForSeconds(0.4f);
                finger.drag();

                //다시 세팅해준다.
                target = targetWidget.GetButton(ActionButtonID.FarmHarvest);
                finger.SetDragIcon(target.gameObject);


                foreach(FarmController ctrl in farmCtrls)
                {
                    finger.target = ctrl.GetCropObject().transform;
                    finger.oldTarget = finger.target;
                    // Waits until the finger clears oldTarget; only then does the effect appear at
                    // the finger's position over this crop.
                    yield return NTAgentHelper.WaitUntil(() => finger.oldTarget == null);

                    var effect = ManagerBase<WidgetManager>.Instance.SpawnWidget("Effect Widget");
                    effect.transform.position = finger.transform.position;
                }
            }
            finally
            {
                ManagerBase<WidgetManager>.Instance.HideWidget("Finger Widget");
                ManagerBase<WidgetManager>.Instance.HideWidget("Effect Widget");
            }
            // Short pause between demonstration rounds, after the finger and effect are hidden.
            yield return new WaitForSeconds(0.5f);

            ++animIdx;
        }
    }
}
