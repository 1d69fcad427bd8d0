/*
 * Runs a tutorial step that leads the player through starting bread at the bakery factory, waiting
 * for it to bake and collecting it, then saves the tutorial as closed. Prepare brings the player
 * outdoors if needed, waits for idle, places the two NPCs and aims player and camera. Play then
 * passes through three phases keyed on the factory's live state (not started, processing,
 * complete), so a resumed tutorial skips phases already passed. Input is narrowed throughout by
 * exclusive touch targets, which are cleared before the level-up wait and the final save.
 */
using UnityEngine;
using System.Collections;
using QuavaRix;
using Vector2 = UnityEngine.Vector2;

public class T_ProduceBread : TutorialBase, ICutscene
{
	/// <summary>
	/// The warp happens only when not outdoors, and the wait needs both the outdoor flag and a UI
	/// state other than Transition, so later steps never run mid scene change.
	/// </summary>
	public IEnumerator Prepare()
	{
        if (!ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            Warp warp = SceneHelper.FindExitWarp();
            warp.OnWarp();

            yield return NTAgentHelper.WaitUntil(() =>
            {
                return ManagerBase<DataManager>.Instance.IsOutdoor()
                    && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Transition;
            });
        }

        PlayerCharacter playerCharacter = PlayerHelper.GetPlayer();

        // wait until player stop moving
        yield return NTAgentHelper.WaitUntil(() =>
        {
            return playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE;
        });

        // NPC placement waits until the player is idle; both NPCs go to fixed map coordinates.
        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Wiz), 
            new Vector2(-28f, 17f));

        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Pierre), 
            new Vector2(-33f, 10.5f));   

        // The player faces the Wiz NPC while the camera follows the player; Play later moves the
        // camera onto the factory.
        PlayerHelper.LookAt(true, new Reactive.TargetNpc(NpcRefID_Wiz));
        GameManager.Scene.CameraController.SetLookAtTarget(playerCharacter.transform);
    }

    /// <summary>
    /// Phase 1 counts as passed once the factory has a finished product, is producing, or is
    /// locked; any of the three ends the touch-guidance loop in Play.
    /// </summary>
    bool CanPassPhase1(FactoryController factoryCtrl)
    {
        return factoryCtrl.GetData().HasCompleteProduct()
            || factoryCtrl.GetData().IsProcessing()
            || factoryCtrl.GetData().IsLocked();
    }

	/// <summary>
	/// If no bakery controller is found, all guidance is skipped and only the closed-state save
	/// runs.
	/// </summary>
	public IEnumerator Play()
	{
        AgentData lemurData = NTAgentHelper.GetAgent(NpcRefID_Wiz);
        FactoryController factoryCtrl = ManagerBase<FactoryManager>.Instance.FindControllerByRefID(FactoryRefID_Bakery);
        if (factoryCtrl != null)
        {
            // Phase 1 runs only when nothing is baking or ready; for example, if bread is already
            // baking, Play goes straight to the waiting phase.
            if (!factoryCtrl.GetData().IsProcessing() && !factoryCtrl.GetData().HasCompleteProduct())
            {
                GameManager.Scene.CameraController.SetLookAtTarget(factoryCtrl.GetGameObject().transform);

                // showTarget records whether the on-map factory marker is shown, so the marker is
                // shown or hidden once per widget open/close rather than every tick.
                bool showTarget = false;
                // The body runs each tick until CanPassPhase1 holds. With the factory widget open,
                // the marker and exclusive target are removed and touch is limited to the bread
                // button; with it closed, the marker returns and the factory object is the touch
                // target again.
                yield return NTAgentHelper.DoUntil(() =>
                {                    
                    if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Factory Widget"))
                    {
                        if(showTarget)
                        {
                            SceneHelper.HideFactoryTutorialTarget();
                            ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();
                            showTarget = false;
                        }

                        FactoryWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<FactoryWidget>("Factory Widget");

                        Transform btn = widget.GetButton(ItemRefID_Bread);
                        if (btn != null)
                        {
                            CutsceneUITrigger.SetExclusiveTouchTarget(btn.gameObject, false);
                        }                       
                    }
                    else
                    {
                        // show target each time because widget can be closed
                        if (showTarget == false && !CanPassPhase1(factoryCtrl))
                        {
                            SceneHelper.ShowFactoryTutorialTarget(factoryCtrl);
                            showTarget = true;
                        }
                        
                        // Re-applied every tick while the phase is unpassed, so the factory stays
                        // the exclusive target after the widget is closed.
                        if (!CanPassPhase1(factoryCtrl))
                        {
                            ManagerBase<UIManager>.Instance.SetExclusiveTouchTarget(factoryCtrl.GetGameObject());
                        }                    
                    }
                },
                () =>
                {                    
                    return CanPassPhase1(factoryCtrl);
                });

                // Leaves the widget for the basic UI, then blocks until the factory reports
                // processing.
                ManagerBase<UIManager>.Instance.ChangeToBasicState();

                yield return NTAgentHelper.WaitUntil(() => 
                {
                    return factoryCtrl.GetData().IsProcessing();
                });
            }

            // Phase 2 runs only while production is running and nothing is ready: after the Wiz
            // line and two pauses, it opens the factory widget itself, limits touch to the
            // Working/Crystal element and waits for completion.
            if (!factoryCtrl.GetData().HasCompleteProduct() && factoryCtrl.GetData().IsProcessing())
            {
                // waiting produce bread
                yield return NTAgentHelper.TalkAndWait(lemurData, "breadfinish");

                // wait time
                yield return new WaitForSeconds(1.5f);

                // finger pointing
                GameManager.Scene.CameraController.SetLookAtTarget(factoryCtrl.GetGameObject().transform);
                yield return new WaitForSeconds(1f);
                // CloseOnTouchBG lets a background tap close the widget; the callback binds the
                // opened widget to this factory's id.
                ManagerBase<UIManager>.Instance.ChangeToGUIView<FactoryWidget>("Factory Widget",
                    GUIViewOption.Default | GUIViewOption.CloseOnTouchBG,
                    (widget) =>
                {
                    widget.SetFactoryWidgetData(factoryCtrl.ID.id);
                });
                // The widget must report active before it is looked up and its products view is
                // searched.
                yield return NTAgentHelper.WaitUntil(() =>
                {
                    return ManagerBase<WidgetManager>.Instance.IsWidgetActive("Factory Widget");
                });
                FactoryWidget factoryWidget = ManagerBase<WidgetManager>.Instance.GetWidget<FactoryWidget>("Factory Widget");
                CutsceneUITrigger.SetExclusiveTouchTarget(factoryWidget.productsView.FindChild("Working/Crystal").gameObject, true);

                yield return NTAgentHelper.WaitUntil(() =>
                {
                    return factoryCtrl.GetData().HasCompleteProduct();
                });
            }

            // Phase 3 reopens the widget only if it is closed, points at the first completed item,
            // and waits until no completed product remains.
            if (factoryCtrl.GetData().HasCompleteProduct())
            {
                // complete gather                
                if (!ManagerBase<WidgetManager>.Instance.IsWidgetActive("Factory Widget"))
                {
                    GameManager.Scene.CameraController.SetLookAtTarget(factoryCtrl.GetGameObject().transform);
                    ManagerBase<UIManager>.Instance.ChangeToGUIView<FactoryWidget>("Factory Widget",
                        GUIViewOption.Default | GUIViewOption.CloseOnTouchBG,
                        (widget) =>
                    {
                        widget.SetFactoryWidgetData(factoryCtrl.ID.id);
                    });
                    yield return NTAgentHelper.WaitUntil(() =>
                    {
                        return ManagerBase<WidgetManager>.Instance.IsWidgetActive("Factory Widget");
                    });                    
                }

                FactoryWidget factoryWidget = ManagerBase<WidgetManager>.Instance.GetWidget<FactoryWidget>("Factory Widget");
                // Polls each tick until completeGrid has a first child, makes that child the
                // exclusive target in the same tick, and ends the wait.
                yield return NTAgentHelper.WaitUntil(() =>
                {
                    if (factoryWidget.completeGrid.GetChild(0) != null)
                    {
                        CutsceneUITrigger.SetExclusiveTouchTarget(factoryWidget.completeGrid.GetChild(0).gameObject, true);
                        return true;
                    }
                    return false;
                });

                 // all products has gathered
                yield return NTAgentHelper.WaitUntil(() =>
                {
                    return !factoryCtrl.GetData().HasCompleteProduct();
                });

                // Back to the basic UI, and the cutscene-level exclusive target is dropped once
                // collection is done.
                ManagerBase<UIManager>.Instance.ChangeToBasicState();
                CutsceneUITrigger.ClearExclusiveTouchTarget(true);
            }

            // This cleanup runs for every path inside the controller check, whichever phases were
            // skipped, so no marker or exclusive target is left during the level-up wait.
            SceneHelper.HideFactoryTutorialTarget();
            ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();
            ManagerBase<UIManager>.Instance.ChangeToBasicState();

            CutsceneUITrigger.ClearTrigger(true);

            // wait until level up
            yield return NTAgentHelper.WaitUntil(() =>
            {
                // The step holds until the Level Up widget opens and then until the UI returns to
                // its basic state.
                return ManagerBase<WidgetManager>.Instance.IsWidgetActive("Level Up Widget");
            });

            yield return NTAgentHelper.WaitUntilBasicUIState();
        }

        // isLock is cleared only by the save callback, so Play ends only after SendTutorialSave
        // calls back.
        bool isLock = true;
        NetworkHelper.SendTutorialSave(0, TutorialState.Closed, () =>
        {
            isLock = false;
        });

        yield return NTAgentHelper.WaitUntil(() =>
        {
            return !isLock;
        });
	}	
}
