/*
 * A tutorial cutscene that walks the player through feeding the hungry animals of one ranch.
 * Prepare warps the player outdoors if needed, waits for the idle state, places Wiz and Pierre,
 * and aims the camera at the player. Play has Wiz talk, then checks the ranch once a second until
 * none of its livestock is hungry. Within each check, a per-frame DoUntil callback reacts to the
 * UI: it offers the ranch as the selectable target, and once the target action widget opens it
 * starts PlayAnimation, which points a finger widget at each hungry animal in turn. Play ends by
 * sending a closed tutorial save and waiting for its callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class T_FeedLivestock : TutorialBase, ICutscene
{
    public T_FeedLivestock()
    {

    }

    #region ICutscene implementation

    public System.Collections.IEnumerator Prepare()
    {
        // Move to outdoor first
        if (!ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            // The warp does not finish at once, so the wait below needs both the outdoor flag and
            // the end of the transition UI state.
            var exitWarp = SceneHelper.FindExitWarp();
            exitWarp.OnWarp();

            // wait
            yield return NTAgentHelper.WaitUntil(() => 
                (ManagerBase<DataManager>.Instance.IsOutdoor() && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Transition));
        }

        PlayerCharacter player = PlayerHelper.GetPlayer();

        // wait player idle state --
        yield return NTAgentHelper.WaitUntil(() => player.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE);

        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Wiz), new Vector2(-28, 17));
        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Pierre), new Vector2(-33, 10.5f));

        PlayerHelper.LookAt(true, new Reactive.TargetNpc(NpcRefID_Wiz));
        GameManager.Scene.CameraController.SetLookAtTarget(player.transform);
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// True only when the controller's livestock data reports hunger; the DoUntil callback uses it
    /// to decide whether to offer the ranch for selection.
    /// </summary>
    private bool IsValidTarget(LivestockController livestockCtrl)
    {
        var livestockData = livestockCtrl.GetData();
        return livestockData.IsHungry();
    }

    public System.Collections.IEnumerator Play()
    {
        // -- play code
        
        PlayerCharacter player = PlayerHelper.GetPlayer();
        PlayerHelper.GetPlayer().canRun = true;
        PlayerHelper.GetPlayer().ResetMove();
        // wait walk
        yield return new WaitForSeconds(1);

        GameManager.Scene.CameraController.SetLookAtTarget(player.transform);
        yield return new WaitForSeconds(1);

        // ---- talkings
        var lemurData = NTAgentHelper.GetAgent(NpcRefID_Wiz);
        yield return NTAgentHelper.TalkAndWait(lemurData, "t5_feed_chicken", allowSkip: true);
        
        yield return new WaitForSeconds(1);
        
        // The ranch is matched by RanchRefID; ranchCtrl is dereferenced below without a null
        // check, so that ranch must exist.
        var ranchCtrl = ManagerBase<RanchManager>.Instance.FindController((obj) => { return obj.GetData().RanchRef.ID == RanchRefID; });
        
        // This hungry list is taken once and is passed unchanged to every later PlayAnimation run;
        // it is not refreshed inside the loop.
        var livestockDatas = ranchCtrl.GetData().FindLivestocks((obj) => { return obj.IsHungry(); });

        yield return new WaitForSeconds(1);

        // gradually focus to each pet
        if (livestockDatas != null && livestockDatas.Count > 0)
        {
            // The camera zooms onto the ranch only if at least one animal was hungry at this
            // point.
            GameManager.Scene.CameraController.SetLookAtGround(ranchCtrl.GetGameObject().transform.position);
            GameManager.Scene.CameraController.SetZoomRate(1.6f);
        }

        // wait until user has fed
        while (true)
        {
            yield return new WaitForSeconds(1);

            // get to-be-selected hungry pets
            var livestockData = ranchCtrl.GetData().FindLivestock((obj) => { return obj.IsHungry(); });
            // FindLivestock returns null once no animal is hungry, and that ends the loop.
            if (livestockData == null)
                break; // nothing hungry -- got fed
            // chickenCtrl belongs to the first hungry animal found in this pass, and IsValidTarget
            // checks it.
            var chickenCtrl = ManagerBase<LivestockManager>.Instance.FindController(livestockData.RanchNo, livestockData.AnimalNo);

            GameManager.Scene.CameraController.SetLookAtGround(ranchCtrl.GetGameObject().transform.position);
            // showTarget records that the ranch has been offered for selection. It keeps the
            // selection from being re-sent every frame, and the finger animation starts only after
            // the ranch has been offered.
            bool showTarget = false;
            yield return NTAgentHelper.DoUntil(() =>
            {
                if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Target Action Widget"))
                {
                    if (showTarget)
                    {
                        ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();
                        showTarget = false;
                        StartAnim(PlayAnimation(livestockDatas));
                    }
                }
                else if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.SelectMultiTarget)
                {
                    StopAnim();
                }
                else
                {
                    StopAnim();

                    if (!showTarget && IsValidTarget(chickenCtrl))
                    {
                        ManagerBase<UIManager>.Instance.TryToUpdateSingleTargetSelection(ranchCtrl.GetGameObject());
                        showTarget = true;
                    }
                }
            }, () => { return ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Tutorial; });

            // Runs once the UI has left the Tutorial state: the hint, touch restriction and
            // selection are all cleared, and the loop waits for the basic UI before checking
            // hunger again.
            StopAnim();

            ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();
            ManagerBase<UIManager>.Instance.DeselectObject();
            yield return NTAgentHelper.WaitUntilBasicUIState();
        }

        yield return new WaitForSeconds(1);

        // Send save
        var isLock = true;
		// The save callback clears isLock, so Play completes only after the save has answered.
		NetworkHelper.SendTutorialSave(0, QuavaRix.TutorialState.Closed, () => { isLock = false; });
		yield return NTAgentHelper.WaitUntil(() => { return isLock == false; });
    }

    /// <summary>
    /// Runs through the given animals in order. For each one it shows the finger on that animal,
    /// waits until the finger has lost its target, then waits until the target action widget is
    /// expanded before it releases and hides the finger.
    /// </summary>
    public System.Collections.IEnumerator PlayAnimation(List<LivestockData> livestockDatas)
    {
        // gradually focus to each pet
        foreach (var livestockData in livestockDatas)
        {
            var livestockCtrl = ManagerBase<LivestockManager>.Instance.FindController(livestockData.RanchNo, livestockData.AnimalNo);
			var livestockTr = livestockCtrl.GetGameObject().transform;

            var finger = ManagerBase<WidgetManager>.Instance.ShowWidget("Finger Widget") as FingerWidget;


            finger.setTarget(livestockTr.gameObject, false, 10f);
            finger.resetShow(null);

			yield return new WaitUntil(() => { return finger.selfTarget == null || finger.oldTarget == null; });
			// One extra frame passes before the target action widget is read.
			yield return null;

			TargetActionWidget targetWidget = ManagerBase<WidgetManager>.Instance.GetWidget<TargetActionWidget>("Target Action Widget");
			yield return new WaitUntil(() => { return targetWidget.GetComponent<WidgetBaseEx>().IsExpanded(); });

			finger.release();
			ManagerBase<WidgetManager>.Instance.HideWidget("Finger Widget");
        }
    }

    #endregion
}
