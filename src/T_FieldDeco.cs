/*
 * A tutorial cutscene that guides the player through buying a cart field decoration, placing it
 * and starting its construction. If no cart is owned, Play runs a per-frame loop that reads which
 * widget is open (prop selector, outdoor move widget or neither). From that it sets the one
 * touchable UI element, scrolls the prop grid to the cart slot, and starts PlayAnimation's drag
 * hint. A second loop steers the player through the facility and under-construction widgets until
 * the cart facility leaves its INIT state. After that, Wiz talks and walks to a waypoint, and a
 * closed tutorial save is sent and awaited. PlayAnimation releases its finger widget and destroys
 * the touch target it read inside a finally block, so an early stop still tidies up.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class T_FieldDeco : TutorialBase, ICutscene
{
	public T_FieldDeco()
	{

	}

    // call before game_state subtask
    public bool GetPlayerSpawnPointOnGameStart(out Vector3 pos, out Vector3 eulerAngles)
    {
        // Out parameters must be assigned before returning; this always reports success with zero
        // position and rotation.
        pos = Vector3.zero;
        eulerAngles = Vector3.zero;
        return true;
    }

    #region ICutscene implementation

    public System.Collections.IEnumerator Prepare()
	{
        // Move to outdoor first
        if (!ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            var exitWarp = SceneHelper.FindExitWarp();
            exitWarp.OnWarp();

            // wait outdoor
            yield return NTAgentHelper.WaitUntil(() =>
                (ManagerBase<DataManager>.Instance.IsOutdoor() && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Transition));
        }
		else // set agent position after fadeIn
        {
            // When no warp is needed, Wiz is placed at once. Play sets the same position again
            // after the player is idle, which also covers the warp path.
            NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Wiz), new Vector2(-39.5f, 11.0f));
        }
        yield break;
    }

	public System.Collections.IEnumerator Play()
	{
        PlayerCharacter player = PlayerHelper.GetPlayer();
        AgentData wizData = NTAgentHelper.GetAgent(NpcRefID_Wiz);

        // wait player idle state --
        yield return NTAgentHelper.WaitUntil(() => player.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE);

        GameManager.Scene.CameraController.SetLookAtTarget(PlayerHelper.GetPlayer().transform);
		yield return new WaitForSeconds(1);

        GameManager.Scene.CameraController.SetZoomRate(1.4f);
        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Wiz), new Vector2(-39.5f, 11.0f));

        yield return null;

        // The whole buying section is skipped when a cart facility already exists, and control
        // goes straight to the construction loop.
        if (ManagerBase<DataManager>.Instance.GetFacilityCount(FieldDecoRefID_Cart) == 0)
        {
            yield return NTAgentHelper.TalkAndWait(wizData, "g07_fielddeco", allowSkip: true);
            GameManager.Scene.CameraController.SetZoomRate(2);

            yield return new WaitForSeconds(1);
            GameManager.Scene.CameraController.SetLookAtGround(new Vector3(-25, 0, 20));

            // check if basic ui state
            yield return NTAgentHelper.WaitUntilBasicUIState();

            // Set decoration default setting
            ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 5);
            // Props tab index 5 is the same tab whose On and Off children the loop below finds by
            // the name "5".
            ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.FieldProps, 0);

            // Show UI
            MainHUDWidget hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
            
            ShowShopButton();
            // At first only the HUD's field decoration button can be touched.
            CutsceneUITrigger.SetExclusiveTouchTarget(hud.GetFieldDecoTarget().gameObject);

            // Wait until user buy it
            bool isSlotScrolled = false;
            // Re-evaluated every frame until the purchase raises the cart count above zero.
            while (ManagerBase<DataManager>.Instance.GetFacilityCount(FieldDecoRefID_Cart) == 0)
            {
                var widgetActive = ManagerBase<WidgetManager>.Instance.IsWidgetActive("PropSelect Widget");
                var moveWidgetActive = ManagerBase<WidgetManager>.Instance.IsWidgetActive("MoveOutdoor Widget");
                var tabActive = false;

                if (widgetActive)
                {
                    PropSelectWidget propWidget = ManagerBase<WidgetManager>.Instance.GetWidget<PropSelectWidget>("PropSelect Widget");
                    // The tab counts as selected when its On child is active. Otherwise only the
                    // Off child is touchable, so the player must tap it.
                    tabActive = propWidget.transform.Find("Child/Tabs/" + 5 + "/On").gameObject.activeSelf;
                    if (tabActive == false)
                    {
                        StopAnim();
                        CutsceneUITrigger.SetExclusiveTouchTarget(propWidget.transform.FindChild("Child/Tabs/" + 5 + "/Off").gameObject);
                    }
                    else
                    {
                        var slot = propWidget.FindSlot(FieldDecoRefID_Cart);

                        // Scroll to property if not present
                        if (slot == null || isSlotScrolled == false)
                        {
                            var slotData = propWidget.uiGrid.Items.Find((obj) => { return (obj as PropCellData).Data.refId == FieldDecoRefID_Cart; });
                            if (slotData != null)
                            {
                                var scroll = propWidget.uiGrid.m_ReuseScrollView;
                                scroll.ResetPosition();

                                // Mathf.Max keeps a negative item index from reaching SetPosition,
                                // e.g. -1 becomes 0.
                                propWidget.uiGrid.SetPosition(Mathf.Max(0, slotData.Index));
                                isSlotScrolled = true;

                                // wait until delay shop-state update
                                while ((slot = propWidget.FindSlot(FieldDecoRefID_Cart)) == null)
                                    yield return null;
                            }
                        }

                        CutsceneUITrigger.SetExclusiveTouchTarget(slot, false);
                        
                        StartAnim(PlayAnimation());
                    }
                }
                else if (moveWidgetActive)
                {
                    StopAnim();

                    // While the outdoor move widget is open, only its "00_Place" button can be
                    // touched.
                    HideWidgets();
                    MoveOutdoorWidget moveWidget = ManagerBase<WidgetManager>.Instance.GetWidget<MoveOutdoorWidget>("MoveOutdoor Widget");
                    CutsceneUITrigger.SetExclusiveTouchTarget(moveWidget.buttonGrid.transform.FindChild("00_Place").gameObject);
                }
                else
                {
                    CutsceneUITrigger.SetExclusiveTouchTarget(hud.GetFieldDecoTarget().gameObject);
                    isSlotScrolled = false;
                }

                yield return null;
            }

            StopAnim();
            HideWidgets();

            yield return NTAgentHelper.WaitUntilBasicUIState();

            GameManager.Scene.CameraController.SetLookAtTarget(PlayerHelper.GetPlayer().transform);
            yield return new WaitForSeconds(1);

            yield return NTAgentHelper.TalkAndWait(wizData, "fielddeco_32", allowSkip: true);
        }

        // The cart is handled through its facility controller until its state leaves INIT.
        FacilityController facilityCtrl = ManagerBase<FacilityManager>.Instance.FindControllerByRefID(FieldDecoRefID_Cart);
        while (facilityCtrl.GetData().FacilityState == STATE.FieldDecoration.INIT)
        {
            var facilityWidgetActive = ManagerBase<WidgetManager>.Instance.IsWidgetActive("Facility Widget");
            var underConstructionWidgetActive = ManagerBase<WidgetManager>.Instance.IsWidgetActive("UnderConstruction Widget");

            if (facilityWidgetActive == true)
            {
                FacilityWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<FacilityWidget>("Facility Widget");
                // Only the facility widget's button is touchable; the wait returns once the UI is
                // back to its basic state.
                CutsceneUITrigger.SetExclusiveTouchTarget(widget.transform.Find("Child/Button").gameObject);

                yield return NTAgentHelper.WaitUntilBasicUIState();
            }
            else if (underConstructionWidgetActive == true)
            {
                // On first facilityWidget::onTapBuild

                HideWidgets();
                UnderconstructionWidget buildWidget = ManagerBase<WidgetManager>.Instance.GetWidget<UnderconstructionWidget>("UnderConstruction Widget");
                // Only the crystal view is touchable; the loop resumes when the under-construction
                // widget closes.
                CutsceneUITrigger.SetExclusiveTouchTarget(buildWidget.crystalView.gameObject);

                yield return NTAgentHelper.WaitUntil(() =>
                    { return ManagerBase<WidgetManager>.Instance.IsWidgetActive("UnderConstruction Widget") == false; });
            }
            else
            {
                // Wait for put a cart
                GameObject facilityObj = facilityCtrl.GetGameObject();
                // facilityObj is captured so the arrow also stops if the controller's game object
                // is replaced, as well as when a widget opens or the state changes.
                yield return NTAgentHelper.ShowArrowBackAndWait(
                    facilityCtrl.GetGameObject(), 
                    () => {
                        return
                        ManagerBase<WidgetManager>.Instance.IsWidgetActive("Facility Widget") ||
                        ManagerBase<WidgetManager>.Instance.IsWidgetActive("UnderConstruction Widget") ||
                        facilityCtrl.GetData().FacilityState != STATE.FieldDecoration.INIT ||
                        facilityCtrl.GetGameObject() != facilityObj;
                    });
            }

            yield return null;
        }

        // ---- talkings
        yield return NTAgentHelper.TalkAndWait(wizData, "g07_point", allowSkip: true);
        // Wiz walks to the "fixed" waypoint keyed by its own agent id.
        NTAgentHelper.MoveTo(
            wizData,
            true,
            true,
            new Reactive.TargetWaypoint("fixed", (int)wizData.agentID.id),
            0.0f);

        // Send save
        var isLock = true;
		// The save callback clears isLock, so Play ends only after the save has answered.
		NetworkHelper.SendTutorialSave(0, QuavaRix.TutorialState.Closed, () => { isLock = false; });
		yield return NTAgentHelper.WaitUntil(() => { return isLock == false; });
	}

	public System.Collections.IEnumerator PlayAnimation()
	{
		GameObject cart = null;
		// Polls each frame for the object Play set as exclusive touch target, which is the cart
		// slot once it exists.
		while (cart == null)
		{
			cart = ManagerBase<UIManager>.Instance.GetExclusiveTouchTargetWithOutOfCameraCheck();
			yield return null;
		}

		FingerWidget finger = null;
		try
		{
			// The touch restriction is cleared as soon as the target has been read.
			ManagerBase<UIManager>.Instance.ClearExclusiveTouchTarget();

			PropSelectWidget propWidget = ManagerBase<WidgetManager>.Instance.GetWidget<PropSelectWidget>("PropSelect Widget");
			// The slot position is read before the selector collapses and is later used as the
			// drag destination.
			Vector3 gabageCanPos = propWidget.uiGrid.GetSlotPosition(FieldDecoRefID_Cart);

			// cutscene end.
			yield return new WaitUntil(() => propWidget.IsExpand() == false);

			// Finger animation change
			GameObject anigo = ManagerBase<AgentManager>.Instance.NewAgentObj("Particles/pet_05/Lemur_Installing_Cart", 1);
			// A one-second effect is shown at the slot position and then destroyed.
			anigo.transform.position = propWidget.uiGrid.GetSlotPosition(FieldDecoRefID_Cart);
			yield return new WaitForSeconds(1.0f);
			UnityEngine.Object.Destroy(anigo);

			finger = ManagerBase<WidgetManager>.Instance.ShowWidget("Finger Widget") as FingerWidget;


			//	using change widget.
			finger.changeFinger(ManagerBase<InspectorAssistant>.Instance.Widget.FingerMoveChange);
			// The finger is set to drag from the cart target toward the saved slot position.
			finger.setTarget(cart.gameObject, FingerWidget.emFingerPosition.CENTER, false);
			finger.setDraggTarget(gabageCanPos, false, true);
			finger.setZPos(90f);

			// wait for move showStart animation
			yield return new WaitForSeconds(2.7f);
		
			// The arrow stays on the cart until the cart facility leaves INIT; if that never
			// happens, the hint runs until it is stopped.
			yield return NTAgentHelper.ShowArrowBackAndWait(
			    cart, 
			    () => {
			        return ManagerBase<FacilityManager>.Instance.FindControllerByRefID(FieldDecoRefID_Cart).GetData().FacilityState != STATE.FieldDecoration.INIT; },
			    arrow2Scale: ManagerBase<Constant>.Instance.FieldDecoCameraOffsetScale);
		}
		finally
		{
			// Destroying the target object also runs if the coroutine is stopped early through
			// StopAnim. Here finger is checked for null, as it may not be shown yet.
			if (cart != null)
			{
				if (finger != null)
					finger.target = null;
				UnityEngine.Object.Destroy(cart);
			}
			if (finger != null)
			{
				finger.release();
			}
			ManagerBase<WidgetManager>.Instance.HideWidget("Finger Widget");
		}
	}

	#endregion
}
