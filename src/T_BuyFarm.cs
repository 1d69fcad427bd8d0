/*
 * Runs a tutorial scene that gets the player to own seven farm plots. Prepare moves the player
 * outdoors, waits for idle and places two NPCs. If fewer than seven plots exist, Play talks,
 * frames the camera near the first plot and then polls the UI. Each poll steers the exclusive
 * touch target to the next needed button and starts or stops a drag hint. The hint coroutine and
 * Play share farmSpot, nearPos and the inherited animIdx counter. Play ends with a farewell
 * dialogue and a tutorial save that it waits on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Reactive;

public class T_BuyFarm : TutorialBase, ICutscene	// farm tutorial scene
{
    /// <summary>
    /// Placement-grid effect that the hint spawns as its drop point. Play destroys it after the
    /// poll loop if a pass left it alive.
    /// </summary>
    GameObject				farmSpot;
    /// <summary>
    /// Ground point just past the first plot. Play sets it before any hint starts, and
    /// PlayAnimation reads it as the place for farmSpot.
    /// </summary>
    Vector3					nearPos = Vector3.zero;


    public IEnumerator Prepare()
	{
        // Indoors, the exit warp is triggered and the wait also requires the UI to leave
        // Transition, so the NPC placement below happens in the outdoor scene.
        if (!ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            var warp = SceneHelper.FindExitWarp();

            warp.OnWarp();
            yield return NTAgentHelper.WaitUntil(() => ManagerBase<DataManager>.Instance.IsOutdoor() &&
                                                !(ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Transition));
        }

        PlayerCharacter playerCharacter = PlayerHelper.GetPlayer();
        yield return NTAgentHelper.WaitUntil(() => (playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE));

        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Wiz), new Vector2(-28f, 17f));
        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Pierre), new Vector2(-33f, 10.5f));
        PlayerHelper.LookAt(true, new TargetNpc(NpcRefID_Wiz));

        yield return new WaitForSeconds(1.0f);
    }


    /// <summary>
    /// True only for a plot whose data reports no crop.
    /// </summary>
    private bool IsValidTarget( FarmController farmCtrl )
    {
        FarmData data = farmCtrl.GetData();
        return !data.HasCrop();
    }


    public IEnumerator Play()
    {
        yield return NTAgentHelper.WaitUntilBasicUIState();
        AgentData wiz = NTAgentHelper.GetAgent(NpcRefID_Wiz);
        PlayerCharacter playerCharacter = PlayerHelper.GetPlayer();
        // With a null filter, this first count includes every controller whatever its FarmID.
        List<FarmController> farmCtrls = ManagerBase<FarmManager>.Instance.FindControllers(Vector2.zero, null);
        // Target plot count; when at least this many already exist, Play goes straight to the
        // farewell.
        int farmCount = 7;

        if (farmCtrls.Count < farmCount)
        {
            yield return new WaitForSeconds(1.0f);
            GameManager.Scene.CameraController.SetLookAtTarget(playerCharacter.transform);
            yield return new WaitForSeconds(1.0f);

            yield return NTAgentHelper.TalkAndWait(wiz, "t12_buyFarm", true, true);

            // The first controller found anchors both the camera and the hint's drop point.
            FarmController firstFarm = farmCtrls[0];
            Vector2 farmPos = firstFarm.GetObject().GetComponent<PhysicalObject>().currentPosition;
            // Maps the plot's 2D position to world space, x to x and y to z, then shifts z by 2: a
            // plot at (-20, 5) gives nearPos (-20, 0, 7).
            nearPos = new Vector3(farmPos.x, 0, farmPos.y + 2);

            GameManager.Scene.CameraController.SetZoomRate(1.6f);
            GameManager.Scene.CameraController.SetLookAtGround(nearPos);
            yield return new WaitForSeconds(1.0f);

            var mainHud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");

            ShowShopButton();
            // Until the poll takes over, only the HUD field-deco button accepts touch, and props
            // tab 1 is preselected to match the "Child/Tabs/1" paths checked below.
            CutsceneUITrigger.SetExclusiveTouchTarget(mainHud.GetFieldDecoTarget().gameObject, true, 0f, false);
            ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 1);

            yield return NTAgentHelper.DoUntil(() =>
            {
                // Each poll picks one touch target. With the prop picker open, it is the tab 1
                // back button if that tab is off. With the move-outdoor menu open, it is that
                // menu's place button, after other widgets are hidden. Otherwise it is the HUD
                // field-deco button.
                bool bPropSelectEnabled = ManagerBase<WidgetManager>.Instance.IsWidgetActive("PropSelect Widget");
                bool bMoveOutdoor = ManagerBase<WidgetManager>.Instance.IsWidgetActive("MoveOutdoor Widget");
                bool bTabOn = false;
                bool bIsExpanded = false;

                if (bPropSelectEnabled)
                {
                    var widget = ManagerBase<WidgetManager>.Instance.GetWidget<PropSelectWidget>("PropSelect Widget");

                    bIsExpanded = widget.GetComponent<WidgetBaseEx>().IsExpanded();

                    bTabOn = widget.transform.Find("Child/Tabs/" + 1 + "/On").gameObject.activeSelf;
                    if (!bTabOn)
                        CutsceneUITrigger.SetExclusiveTouchTarget(widget.transform.Find("Child/Tabs/" + 1 + "/Off/Back").gameObject, true, 0f, true);
                }
                else if (bMoveOutdoor)
                {
                    HideWidgets();

                    var widget = ManagerBase<WidgetManager>.Instance.GetWidget<MoveOutdoorWidget>("MoveOutdoor Widget");
                    CutsceneUITrigger.SetExclusiveTouchTarget(widget.buttonGrid.transform.FindChild("00_Place").gameObject, true, 0f, true);
                }
                else
                    CutsceneUITrigger.SetExclusiveTouchTarget(mainHud.GetFieldDecoTarget().gameObject, true, 0f, false);
                
                
                // The hint runs only while the picker is open, expanded and on tab 1, and the
                // player is neither dragging nor already placing outdoors; any other state stops
                // it.
                if (ManagerBase<UIManager>.Instance.IsItemDragging() || ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.PlaceOutdoor || !bPropSelectEnabled || !bTabOn || !bIsExpanded)
                    StopAnim();
                else
                    StartAnim(PlayAnimation( firstFarm, mainHud ));

                // Refreshed at the end of each poll with a FarmID > 0 filter, so the stop
                // condition counts only plots with a nonzero id: with 4 such plots the player must
                // add 3 more.
                farmCtrls = ManagerBase<FarmManager>.Instance.FindControllers(Vector2.zero, (obj) => obj.GetData().FarmID > 0);
            }, () => farmCtrls.Count >= farmCount);

            // Teardown runs in order: hide widgets, drop the cutscene touch target, return the UI
            // to its basic state, then clear the UI manager's own touch target.
            HideWidgets();

            CutsceneUITrigger.ClearExclusiveTouchTarget(true);
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
            ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();

            // A hint pass stopped mid-drag can leave the grid effect alive, so it is removed here.
            if (farmSpot != null)
            {
                GameObject.Destroy(farmSpot);
                farmSpot = null;
            }
        }
        // Waits for idle even when the plot branch was skipped, so the farewell starts only with
        // the player standing still.
        yield return NTAgentHelper.WaitUntilCharacterIdle(playerCharacter);

        yield return NTAgentHelper.TalkAndWait(wiz, "t11_bye", true, true);

        // isLock is cleared only inside the save callback, so Play finishes only after that
        // callback runs.
        bool isLock = true;
        NetworkHelper.SendTutorialSave(0, QuavaRix.TutorialState.Closed, () =>
        {
            isLock = false;
        });
        yield return NTAgentHelper.WaitUntil( () => !isLock );
    }


    /// <summary>
    /// Loops drag-hint passes. Each pass waits for the prop picker to be open, expanded and on tab
    /// 1, then points the finger at the farm slot, presses and drags. It then retargets the finger
    /// at the grid at nearPos and releases it after arrival.
    /// </summary>
    public IEnumerator PlayAnimation( FarmController farmCtrl, MainHUDWidget mainHud )
    {
        yield return new WaitForSeconds(0.5f);

        // Runs while the inherited animIdx is under 100, adding one per finished pass.
        while (animIdx < 100)
        {
            yield return NTAgentHelper.WaitUntil(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("PropSelect Widget"));

            var propWidget = ManagerBase<WidgetManager>.Instance.GetWidget<PropSelectWidget>("PropSelect Widget");
            // The hint ends here if the picker widget cannot be fetched.
            if (propWidget == null)
                break;

            yield return NTAgentHelper.WaitUntil(() => propWidget.GetComponent<WidgetBaseEx>().IsExpanded());
            yield return NTAgentHelper.WaitUntil(() => propWidget.transform.Find("Child/Tabs/" + 1 + "/On").gameObject.activeSelf);

            GameObject farm = propWidget.FindSlot(PropRefID_Farm);

            // From the third pass (animIdx 2) on, touch is also narrowed to the farm slot.
            if (animIdx >= 2)
                CutsceneUITrigger.SetExclusiveTouchTarget(farm, false, 0f, true);

            var finger = ManagerBase<WidgetManager>.Instance.ShowWidget("Finger Widget").GetComponent<FingerWidget>();
            finger.target = farm.transform;

            // Press and drag begin only once the finger widget is active, with 0.4 s between steps
            // so each one shows.
            yield return NTAgentHelper.WaitUntil(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Finger Widget"));

            yield return new WaitForSeconds(0.4f);

            finger.press();

            yield return new WaitForSeconds(0.4f);

            finger.drag();

            yield return new WaitForSeconds(0.5f);

            // Spawned only when missing, so a grid left behind by a stopped pass is reused in
            // place.
            if (farmSpot == null)
            {
                farmSpot = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_PlacementGrid", GameManager.Scene.FXGroup.transform);
                farmSpot.transform.position = nearPos;
            }

            finger.target = farmSpot.transform;
            // Setting oldTarget to the same transform arms the wait below, which ends only once
            // oldTarget is cleared outside this method.
            finger.oldTarget = finger.target;

            // waiting..
            yield return NTAgentHelper.WaitUntil(() => finger.oldTarget == null);

            finger.release();
            // The grid is destroyed and the field nulled at the end of each full pass, so the next
            // pass spawns a fresh one.
            GameObject.Destroy(farmSpot);
            farmSpot = null;

            ManagerBase<WidgetManager>.Instance.HideWidget("Finger Widget");
            yield return new WaitForSeconds(0.5f);

            animIdx++;
        }
    }


    /// <summary>
    /// Crop-seed variant. It waits for the seed widget, then on each pass drags the corn button's
    /// icon across each given farm in list order, spawning an effect widget at the finger on each
    /// arrival.
    /// </summary>
    public IEnumerator PlayAnimation( List<FarmController> farmCtrls )
    {
        yield return NTAgentHelper.WaitUntil(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Crop Seed Widget"));

        while (animIdx < 100)
        {
            try
            {
                var targetWidget = ManagerBase<WidgetManager>.Instance.GetWidget<CropSeedWidget>("Crop Seed Widget");
                // If the seed widget cannot be fetched, the hint ends.
                if (targetWidget == null)
                    break;

                var item = targetWidget.GetButton(ItemRefID_Corn);


                // From the third pass (animIdx 2) on, touch is also narrowed to the corn button.
                if (animIdx >= 2)
                    CutsceneUITrigger.SetExclusiveTouchTarget(item.gameObject, false, 0f, true);

                var finger = ManagerBase<WidgetManager>.Instance.ShowWidget("Finger Widget").GetComponent<FingerWidget>();
                finger.target = item;

                yield return new WaitForSeconds(0.4f);

                finger.press();

                yield return new WaitForSeconds(0.4f);

                finger.drag();

                // The button is fetched again after the drag starts and handed to the finger as
                // the icon it carries.
                item = targetWidget.GetButton(ItemRefID_Corn);
                finger.SetDragIcon(item.gameObject);

                foreach (var ctrl in farmCtrls)
                {
                    // The finger visits each farm in turn, and each leg waits for oldTarget to be
                    // cleared before the next farm; an empty list goes straight to cleanup.
                    finger.target = ctrl.GetObject().transform;
                    finger.oldTarget = finger.target;

                    yield return NTAgentHelper.WaitUntil(() => finger.oldTarget == null);

                    GameObject effect = ManagerBase<WidgetManager>.Instance.SpawnWidget("Effect Widget");
                    effect.transform.position = finger.transform.position;
                }

            }
            finally
            {
                // Runs after a full pass or a break, hiding both the finger and the effect
                // widgets.
                ManagerBase<WidgetManager>.Instance.HideWidget("Finger Widget");
                ManagerBase<WidgetManager>.Instance.HideWidget("Effect Widget");
            }

            yield return new WaitForSeconds(0.5f);

            // One more pass counted toward the limit of 100.
            animIdx++;
        }
    }

}
