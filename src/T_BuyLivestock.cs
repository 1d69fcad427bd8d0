/*
 * Runs a tutorial scene that has the player fill the tutorial ranch to three animals. Prepare
 * brings the player outdoors, places two NPCs and centers the camera on the player. When the ranch
 * exists with fewer than three animals, Play talks, whitelists the missing count and polls the
 * prop picker until the ranch holds three. Each poll steers touch and starts or stops a drag hint.
 * The hint coroutine and Play share checkOrb and the inherited animIdx. Play ends in every case by
 * sending a tutorial save and waiting for its callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Reactive;

public class T_BuyLivestock : TutorialBase, ICutscene   // ranch tutorial scene
{    
    /// <summary>
    /// Placement-grid effect that the hint animation spawns and keeps across passes; Play destroys
    /// it when the scene ends.
    /// </summary>
    GameObject checkOrb;

    public IEnumerator Prepare()
	{
        if (!ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            var warp = SceneHelper.FindExitWarp();

            warp.OnWarp();
            // Indoors, the exit warp fires, and the wait lasts until the player is outdoors and
            // the UI is out of Transition.
            yield return NTAgentHelper.WaitUntil(() => ManagerBase<DataManager>.Instance.IsOutdoor() &&
                                                !(ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Transition));
        }

        PlayerCharacter playerCharacter = PlayerHelper.GetPlayer();
        yield return NTAgentHelper.WaitUntil(() => (playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE));

        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Wiz), new Vector2(-28f, 17f));
        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Pierre), new Vector2(-33f, 10.5f));
        PlayerHelper.LookAt(true, new TargetNpc(NpcRefID_Wiz));

        // The camera is put on the player here, before Play's dialogue starts.
        GameManager.Scene.CameraController.SetLookAtTarget(playerCharacter.transform);
        yield return new WaitForSeconds(1.0f);
    }
    

    public IEnumerator Play()
    {
        yield return NTAgentHelper.WaitUntilBasicUIState();
        // The tutorial ranch is picked by its reference id; if none matches, ranchCtrl is null and
        // the scene goes straight to the save.
        RanchController ranchCtrl = ManagerBase<RanchManager>.Instance.FindController(delegate(RanchController obj)
        {
            return obj.GetData().RanchRef.ID == RanchRefID;
        });

        // Three animals is the goal; the same number also sets the whitelist count and the stop
        // condition.
        if ((ranchCtrl != null) && ranchCtrl.GetData().Livestocks.Count < 3)
        {
            var wizData = NTAgentHelper.GetAgent(NpcRefID_Wiz);
           
            yield return NTAgentHelper.TalkAndWait(wizData, "t4_buy_chicken", true, true);
            yield return new WaitForSeconds(1.0f);

            GameManager.Scene.CameraController.SetZoomRate(1.6f);
            GameManager.Scene.CameraController.SetLookAtTarget(ranchCtrl.GetGameObject().transform);
            yield return new WaitForSeconds(1.0f);

            var mainHud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
            // The whitelist count is the number of animals still missing: a ranch with 1 animal
            // gives 3 - 1 = 2.
            ManagerBase<UIManager>.Instance.SetTutorialWhitelist(new UIManager.TutorialWhitelistElement()
            {
                widgetID = "Main HUD Widget",
                context = "T_BuyChicken",
                refID = LivestockRefID_Cow,
                count = 3 - ranchCtrl.GetData().Livestocks.Count,
            });
            
            ShowShopButton();
            // Touch starts limited to the HUD field-deco button, and props tab 2 is preselected to
            // match the "Child/Tabs/2" paths checked in the poll.
            CutsceneUITrigger.SetExclusiveTouchTarget(mainHud.GetFieldDecoTarget().gameObject, true, 0f, true);
            ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 2);

            yield return NTAgentHelper.DoUntil(() =>
            {
                var bPropSelectEnabled = ManagerBase<WidgetManager>.Instance.IsWidgetActive("PropSelect Widget");
                var bMoveOutdoor = ManagerBase<WidgetManager>.Instance.IsWidgetActive("MoveOutdoor Widget");
                bool bTabOn = false;
                bool bIsExpanded = false;

                // Touch target per poll: the tab 2 back button when the picker is open on another
                // tab; the move-outdoor place button after hiding widgets; otherwise the
                // field-deco button.
                if (bPropSelectEnabled)
                {
                    var widget = ManagerBase<WidgetManager>.Instance.GetWidget<PropSelectWidget>("PropSelect Widget");
                    bIsExpanded = widget.GetComponent<WidgetBaseEx>().IsExpanded();

                    bTabOn = widget.transform.Find("Child/Tabs/" + 2 + "/On").gameObject.activeSelf;
                    if (!bTabOn)
                        CutsceneUITrigger.SetExclusiveTouchTarget(widget.transform.Find("Child/Tabs/" + 2 + "/Off/Back").gameObject, true, 0f, true);
                }
                else if (bMoveOutdoor)
                {
                    HideWidgets();

                    var widget = ManagerBase<WidgetManager>.Instance.GetWidget<MoveOutdoorWidget>("MoveOutdoor Widget");
                    CutsceneUITrigger.SetExclusiveTouchTarget(widget.buttonGrid.transform.FindChild("00_Place").gameObject, true, 0f, true);
                }
                else
                    CutsceneUITrigger.SetExclusiveTouchTarget(mainHud.GetFieldDecoTarget().gameObject, true, 0f, false);

                // The hint runs only while the picker is open, expanded and on tab 2, with no drag
                // or outdoor placement under way.
                if (ManagerBase<UIManager>.Instance.IsItemDragging() || ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.PlaceOutdoor || !bPropSelectEnabled || !bTabOn || !bIsExpanded)
                    StopAnim();
                else
                    StartAnim(PlayAnimation(ranchCtrl, mainHud));

            }, () => ranchCtrl.GetData().Livestocks.Count >= 3);

            CutsceneUITrigger.ClearExclusiveTouchTarget(true);
            // Stopping the animation hides the finger, and its grid goes, before the widgets are hidden.
            StopAnim();
            // The field is nulled after Destroy so that no later check sees a stale grid.
            if (checkOrb != null)
            {
                UnityEngine.Object.Destroy(checkOrb);
                checkOrb = null;
            }
            HideWidgets();
            // After the touch target is cleared, the UI returns to its basic state, its touch
            // target is dropped and the whitelist set above is removed.
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
            ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();
            ManagerBase<UIManager>.Instance.ClearTutorialWhitelist();

            // One-second pause after teardown before the save.
            yield return new WaitForSeconds(1f);
        }

        bool isLock = true;
        // Play completes only after the save callback clears isLock.
        NetworkHelper.SendTutorialSave(0, QuavaRix.TutorialState.Closed, () =>
        {
            isLock = false;
        });
        yield return NTAgentHelper.WaitUntil( () => !isLock );
    }


    /// <summary>
    /// Each pass waits for the picker to be open, expanded and on tab 2, then points the finger at
    /// the ranch slot, presses and drags. It then retargets the finger at checkOrb and waits for
    /// arrival.
    /// </summary>
    public IEnumerator PlayAnimation( RanchController ranchCtrl, MainHUDWidget mainHud )
    {
        yield return NTAgentHelper.WaitUntil(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("PropSelect Widget"));

        while (animIdx < 100)
        {
            // Declared outside the try so that finally can release a finger that was shown; it
            // stays null if the pass breaks earlier.
            FingerWidget finger = null;

            try
            {
                yield return NTAgentHelper.WaitUntil(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("PropSelect Widget"));

                var propWidget = ManagerBase<WidgetManager>.Instance.GetWidget<PropSelectWidget>("PropSelect Widget");
                if (propWidget == null)
                    break;

                yield return NTAgentHelper.WaitUntil(() => (propWidget.GetComponent<WidgetBaseEx>().IsExpanded()));
                yield return NTAgentHelper.WaitUntil(() => (propWidget.transform.Find("Child/Tabs/" + 2 + "/On").gameObject.activeSelf));

                GameObject ranch = propWidget.FindSlot(PropRefID_Ranch);

                // From the third pass (animIdx 2) on, touch is also limited to the ranch slot.
                if (animIdx >= 2)
                    CutsceneUITrigger.SetExclusiveTouchTarget(ranch, false, 0f, true);

                finger = ManagerBase<WidgetManager>.Instance.ShowWidget("Finger Widget").GetComponent<FingerWidget>();
                finger.target = ranch.transform;

                yield return NTAgentHelper.WaitUntil(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("Finger Widget"));

                yield return new WaitForSeconds(0.4f);

                finger.press();

                yield return new WaitForSeconds(0.4f);

                finger.drag();


                yield return new WaitForSeconds(0.5f);

                // Spawned once at the fixed world point (-24, 0, 6) and kept across passes, since
                // the finally block does not destroy it.
                if (checkOrb == null)
                {
                    checkOrb = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_PlacementGrid", GameManager.Scene.FXGroup.transform);
                    checkOrb.transform.position = new Vector3( -24, 0, 6 );
                }


                finger.target = checkOrb.transform;
                // Matching oldTarget to target arms the wait, which ends only once oldTarget is
                // cleared outside this method.
                finger.oldTarget = finger.target;


                // waiting..
                yield return NTAgentHelper.WaitUntil(() => finger.oldTarget == null);
            }
            finally
            {
                // Releases and hides the finger after each full pass or break.
                if (finger != null)
                    finger.release();

                ManagerBase<WidgetManager>.Instance.HideWidget("Finger Widget");
            }

            yield return new WaitForSeconds(0.5f);

            // Counts a finished pass toward the limit of 100.
            animIdx++;
        }
    }

    /// <summary>
    /// Static ground positions, created once when the class is first used.
    /// </summary>
    public static TargetPos LemurPositionAfterBuyChicken = new TargetPos(-29.8f, 9.4f);
    public static TargetPos PlayerPositionAfterBuyChicken = new TargetPos(-33f, 9.6f);
}
