/*
 * Guides the player to make cow feed at the forage mixer when the avatar's storage lookup for it
 * returns 0, then saves the tutorial as closed. Prepare brings the player outdoors, waits for
 * idle, places the two NPCs and turns the player toward the Wiz NPC. Play uses the same
 * not-started, processing and complete phases keyed on the mixer's state as the bread tutorial.
 * While the factory widget is open in phase 1, StartAnim is called with PlayAnimation, a looping
 * finger demonstration of dragging the feed button onto slot 0, and StopAnim is called when the
 * widget closes or the phase ends.
 */
using UnityEngine;
using System.Collections;
using QuavaRix;
using Vector2 = UnityEngine.Vector2;

public class T_ProduceFeed : TutorialBase, ICutscene
{
	/// <summary>
	/// Unlike the bread tutorial, Prepare leaves the camera target unchanged.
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

        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Wiz), 
            new Vector2(-28f, 17f));

        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Pierre), 
            new Vector2(-33f, 10.5f));   

        PlayerHelper.LookAt(true, new Reactive.TargetNpc(NpcRefID_Wiz));
    }

    /// <summary>
    /// Same pass rule as the bakery tutorial: ready, processing or locked ends the first phase.
    /// </summary>
    bool CanPassPhase1(FactoryController factoryCtrl)
    {
        return factoryCtrl.GetData().HasCompleteProduct()
            || factoryCtrl.GetData().IsProcessing()
            || factoryCtrl.GetData().IsLocked();
    }

	public IEnumerator Play()
	{
        AgentData lemurData = NTAgentHelper.GetAgent(NpcRefID_Wiz);
        // The lookup's result is used as a count; guidance runs only when it is 0, so a player
        // already holding feed goes straight to the save.
        int stuffCount = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(ItemRefID_CowFeed);
        if (stuffCount == 0)
        {
            FactoryController factoryCtrl = ManagerBase<FactoryManager>.Instance.FindControllerByRefID(FactoryRefID_ForageMixer);

            // Phase 1 is entered whenever nothing is ready, even if production is already running;
            // in that case CanPassPhase1 is already true and the loop exits on its condition.
            if (!factoryCtrl.GetData().HasCompleteProduct())
            {
                yield return NTAgentHelper.TalkAndWait(lemurData, "t4_hungry_chicken");

                yield return new WaitForSeconds(1f);

                GameManager.Scene.CameraController.SetLookAtTarget(factoryCtrl.GetGameObject().transform);

                bool showTarget = false;
                // Each tick: with the widget open, hide the map marker and call StartAnim with a
                // new PlayAnimation; with it closed, call StopAnim, show the marker again and keep
                // the mixer as the exclusive touch target until phase 1 passes.
                yield return NTAgentHelper.DoUntil(()=>
                {
                    if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Factory Widget"))
                    {
                        if(showTarget)
                        {
                            SceneHelper.HideFactoryTutorialTarget();
                            ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();
                            showTarget = false;
                        }

                        StartAnim(PlayAnimation(factoryCtrl));
                    }
                    else
                    {
                        StopAnim();
                        
                        // show target each time because widget can be closed
                        if (showTarget == false && !CanPassPhase1(factoryCtrl))
                        {
                            SceneHelper.ShowFactoryTutorialTarget(factoryCtrl);
                            showTarget = true;
                        }
                        
                        if (!CanPassPhase1(factoryCtrl))
                        {
                            ManagerBase<UIManager>.Instance.SetExclusiveTouchTarget(factoryCtrl.GetGameObject());
                        }                                        
                    }
                },
                ()=>
                {
                    return CanPassPhase1(factoryCtrl);
                });

                // Animation, marker and exclusive target are all torn down right after the loop,
                // before the lock wait.
                StopAnim();

                SceneHelper.HideFactoryTutorialTarget();
                ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();
                ManagerBase<UIManager>.Instance.ChangeToBasicState();

                // Blocks while the mixer reports locked, so a loop exit through IsLocked waits
                // here until it unlocks.
                yield return NTAgentHelper.WaitUntil(() =>
                {
                    return !factoryCtrl.GetData().IsLocked();
                });
            }

            // Phase 2 mirrors the bread tutorial with its own dialogue key: the Working/Crystal
            // element becomes the only touch target until a product is ready.
            if (!factoryCtrl.GetData().HasCompleteProduct() && factoryCtrl.GetData().IsProcessing())
            {
                // waiting
                yield return NTAgentHelper.TalkAndWait(lemurData, "t3_use_diamond");
                                
                yield return new WaitForSeconds(1.5f);

                GameManager.Scene.CameraController.SetLookAtTarget(factoryCtrl.GetGameObject().transform);

                yield return new WaitForSeconds(1f);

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

                FactoryWidget factoryWidget = ManagerBase<WidgetManager>.Instance.GetWidget<FactoryWidget>("Factory Widget");

                CutsceneUITrigger.SetExclusiveTouchTarget(factoryWidget.productsView.FindChild("Working/Crystal").gameObject, true);

                yield return NTAgentHelper.WaitUntil(() =>
                {
                    return factoryCtrl.GetData().HasCompleteProduct();
                });
            }

            // Phase 3 opens the widget only if it is closed, points at the first completed item
            // and finishes when nothing remains to collect.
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
                // Polls until completeGrid has a first child, then makes that child the exclusive
                // target and ends the wait in the same tick.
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

                ManagerBase<UIManager>.Instance.ChangeToBasicState();
                CutsceneUITrigger.ClearExclusiveTouchTarget(true);
            }    
        }

        // The save callback clears isLock; polling it keeps Play running until SendTutorialSave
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

    /// <summary>
    /// animIdx is a field, not a local, so the count of 100 demonstration passes is shared by every
    /// PlayAnimation run on this instance.
    /// </summary>
    private int animIdx = 0;
    public IEnumerator PlayAnimation(FactoryController factoryCtrl)
    {
        FactoryWidget targetWidget = ManagerBase<WidgetManager>.Instance.GetWidget<FactoryWidget>("Factory Widget");

        // Waits until the widget exposes a feed button, then pauses 0.5 s before targeting it.
        yield return NTAgentHelper.WaitUntil(()=>
        {
            return targetWidget.GetButton(ItemRefID_CowFeed) != null;
        });

        yield return new WaitForSeconds(0.5f);

        Transform item = targetWidget.GetButton(ItemRefID_CowFeed);
        if (item!= null)
        {
            CutsceneUITrigger.SetExclusiveTouchTarget(item.gameObject, false);
        }
        
        // Each pass shows the finger on the feed button, presses after 0.4 s, drags after another
        // 0.4 s, then aims at slot 0 and waits for oldTarget to clear before hiding the finger;
        // fixed delays add up to 1.3 s per pass.
        while (animIdx < 100)
        {
            FingerWidget finger = ManagerBase<WidgetManager>.Instance
                .ShowWidget("Finger Widget").GetComponent<FingerWidget>();
            finger.target = item;
            
            yield return new WaitForSeconds(0.4f);
            
            finger.press();
            
            yield return new WaitForSeconds(0.4f);
            
            finger.drag();
            // The button is fetched again before the drag so the drag icon uses the current button
            // object.
            item = targetWidget.GetButton(ItemRefID_CowFeed);
            finger.SetDragIcon(item.gameObject);

            finger.target = targetWidget.GetSlot(0);
            // oldTarget is set to the slot and polled for null; each pass ends only when
            // FingerWidget clears it.
            finger.oldTarget = finger.target;
            yield return NTAgentHelper.WaitUntil(()=>
            {
                return finger.oldTarget == null;
            });
            ManagerBase<WidgetManager>.Instance.HideWidget("Finger Widget");

            yield return new WaitForSeconds(0.5f);
            ++animIdx;
        }
    }
}
