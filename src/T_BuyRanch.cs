/*
 * Runs a tutorial scene that has the player buy and place the tutorial ranch. Prepare brings the
 * player outdoors, places two NPCs and centers the camera on the player. Only when no controller
 * matches the ranch reference id does Play poll the prop picker, steering touch and starting or
 * stopping a drag hint each poll. The poll ends once a matching ranch with a nonzero RanchID
 * exists. The hint spawns ranchSpot on each pass, and Play removes any left over. Play ends in
 * every case with a tutorial save that it waits on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Reactive;

public class T_BuyRanch : TutorialBase, ICutscene   // ranch tutorial scene
{
    /// <summary>
    /// Spot that the hint animation spawns; Play destroys it if the hint was stopped before the
    /// end of its pass.
    /// </summary>
    GameObject ranchSpot;

    public IEnumerator Prepare()
	{     
        if (!ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            var warp = SceneHelper.FindExitWarp();

            warp.OnWarp();
            // When indoors, Prepare leaves through the exit warp and waits until outdoors with no
            // Transition state.
            yield return NTAgentHelper.WaitUntil(() => ManagerBase<DataManager>.Instance.IsOutdoor() &&
                                                !(ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Transition));
        }

        PlayerCharacter playerCharacter = PlayerHelper.GetPlayer();
        yield return NTAgentHelper.WaitUntil(() => (playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE));
        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Wiz), new Vector2(-28f, 17f));
        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Pierre), new Vector2(-33f, 10.5f));
        PlayerHelper.LookAt(true, new TargetNpc(NpcRefID_Wiz));

        GameManager.Scene.CameraController.SetLookAtTarget(playerCharacter.transform);
        yield return new WaitForSeconds(1.0f);
    }

    
    public IEnumerator Play()
    {
        yield return NTAgentHelper.WaitUntilBasicUIState();
        // Looked up once, so a ranch already built with this reference skips the purchase and goes
        // straight to the save.
        RanchController ranchCtrl = ManagerBase<RanchManager>.Instance.FindController(delegate(RanchController obj)
        {
            return obj.GetData().RanchRef.ID == RanchRefID;
        });

        if (ranchCtrl == null)
        {
            var mainHud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
            
            ShowShopButton();
            CutsceneUITrigger.SetExclusiveTouchTarget(mainHud.GetFieldDecoTarget().gameObject, true, 0f, true);
            // Props tab 2 matches the "Child/Tabs/2" paths read in each poll.
            ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 2);
            
            // The stop condition needs RanchID != 0 as well as the reference match, so a matching
            // ranch still at RanchID 0 keeps the loop running.
            yield return NTAgentHelper.DoUntil(() =>
            {
                var bPropSelectEnabled = ManagerBase<WidgetManager>.Instance.IsWidgetActive("PropSelect Widget");
                var bMoveOutdoor = ManagerBase<WidgetManager>.Instance.IsWidgetActive("MoveOutdoor Widget");
                bool bTabOn = false;
                bool bIsExpanded = false;

                // With the picker open, touch goes to the tab 2 back button if that tab is off;
                // with the move-outdoor menu open, to its place button; otherwise to the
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


                // The hint runs only with the picker open, expanded and on tab 2, and with no drag
                // or outdoor placement in progress.
                if (ManagerBase<UIManager>.Instance.IsItemDragging() || ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.PlaceOutdoor || !bPropSelectEnabled || !bTabOn || !bIsExpanded )
                    StopAnim();
                else
                    StartAnim(PlayAnimation(mainHud));

            }, () => ManagerBase<RanchManager>.Instance.FindController(obj => (obj.GetData().RanchID != 0 && obj.GetData().RanchRef.ID == RanchRefID)) != null);

            CutsceneUITrigger.ClearExclusiveTouchTarget(true);
            // The hint is stopped before its spot is destroyed and the widgets are hidden.
            StopAnim();
            GameObject.Destroy(ranchSpot);
            HideWidgets();
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
            ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();
            ManagerBase<UIManager>.Instance.ClearTutorialWhitelist();

            yield return new WaitForSeconds(1f);
            // After a one-second pause, the camera returns to the player.
            GameManager.Scene.CameraController.SetLookAtTarget(PlayerHelper.GetPlayer().transform);
        }

        bool isLock = true;
        // Play completes only when the save callback clears isLock.
        NetworkHelper.SendTutorialSave(0, QuavaRix.TutorialState.Closed, () =>
        {
            isLock = false;
        });
        yield return NTAgentHelper.WaitUntil( () => !isLock );
    }


    /// <summary>
    /// Each pass waits for the picker to be open, expanded and on tab 2, then points the finger at
    /// the ranch slot, presses and drags. It then retargets the finger at a freshly placed ranch
    /// spot and waits for arrival.
    /// </summary>
    public IEnumerator PlayAnimation( MainHUDWidget mainHud )
    {
        yield return NTAgentHelper.WaitUntil(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("PropSelect Widget"));

        while (animIdx < 100)
        {
            // Kept outside the try so that finally releases only a finger that was actually shown.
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

                // After finally the field still holds the destroyed object, but Unity's == null
                // reports a destroyed object as null, so each pass spawns a new spot at (-21, 0,
                // 5.5).
                if (ranchSpot == null)
                {
                    ranchSpot = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "RanchSpot", GameManager.Scene.FXGroup.transform);
                    ranchSpot.transform.position = new Vector3( -21, 0, 5.5f );
                }

                finger.target = ranchSpot.transform;
                // Arms the wait below, which ends only once oldTarget is cleared outside this
                // method.
                finger.oldTarget = finger.target;


                // waiting..
                yield return NTAgentHelper.WaitUntil(() => finger.oldTarget == null);
            }
            finally
            {
                // The spot is destroyed at the end of every pass and on break.
                GameObject.Destroy(ranchSpot);

                if (finger != null)
                    finger.release();

                ManagerBase<WidgetManager>.Instance.HideWidget("Finger Widget");
            }

            yield return new WaitForSeconds(0.5f);

            // Counts a finished pass toward the limit of 100.
            animIdx++;
        }
    }
}
