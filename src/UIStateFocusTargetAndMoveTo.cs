/*
 * Focuses the camera on a target, walks the player to it and then runs a caller-supplied action on
 * it, as a state machine advanced in Update. Enter switches to a focus camera, stops the target's
 * path movement and always starts at WaitForCameraUpdate. Update then waits one frame, waits for
 * the camera to go idle and starts the move. After arrival it runs the action once and settles at
 * None.
 */
using System;
using Core;
using UnityEngine;

public class UIStateFocusTargetAndMoveTo : UIStateBase
{
    public enum State
    {
        None,
        WaitForCameraUpdate,
        WaitForFocus,
        WaitForMove,
        DoAction
    };

    Transform target;
    Core.Action<Transform> action;
    State state;
    float actionTimeAt = 0;
    float stopDistance;

    public UIStateFocusTargetAndMoveTo(Transform target, float stopDistance, Core.Action<Transform> action, State state = State.DoAction)
        : base(UIState.FocusTargetAndMoveTo)
    {
        this.target = target;
        this.action = action;
        this.stopDistance = stopDistance;
        this.state = state;
    }

    public override bool HasCameraStateControl()
    {
        return true;
    }

    public override void Enter()
    {
        base.Enter();

        ManagerBase<WidgetManager>.Instance.HideWidget("Dialog Widget");
        ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").ShrinkBottom(true);
        ManagerBase<UIManager>.Instance.HideSideWidgets(false, false);

        GameManager.Scene.TownCamera.GetComponent<PlayerCamera>().ChangeState(new CameraStateTargetFocus());

        if (target != null)
        {
            GameManager.Scene.CameraController.SetLookAtTarget(target);

            // The target is expected to carry an NPC component.
            target.GetComponent<NPC>().StopPathMove();
        }

        state = State.WaitForCameraUpdate;
    }

    public override void Update()
    {
        base.Update();

        // Spends exactly one Update before isIdle is first polled.
        if (state == State.WaitForCameraUpdate)
        {
            state = State.WaitForFocus;
        }
        else if (state == State.WaitForFocus)
        {
            if (GameManager.Scene.CameraController.isIdle)
            {
                state = State.WaitForMove;

                // With a null target the state stays at WaitForMove and the action never runs.
                if (target != null)
                {
                    // A stop distance of zero follows the transform itself; any other value walks
                    // to its current position and stops that far away.
                    if (stopDistance == 0)
                    {
                        ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().MoveToTransform(target, true, GOAction.New(this.GetUIStateHostage()).OnLive(() =>
                        {
                            state = State.DoAction;
                            // Real time is used, so the 0.3 second delay before the action ignores
                            // Time.timeScale.
                            actionTimeAt = Time.realtimeSinceStartup + 0.3f;
                        }), GOAction.New(this.GetUIStateHostage()).OnLive(() =>
                        {
                            // A failed move ends the sequence at None and returns to the basic
                            // state without calling the action.
                            state = State.None;
                            actionTimeAt = Time.realtimeSinceStartup + 0.3f;
                            ManagerBase<UIManager>.Instance.ChangeToBasicState();
                        }));
                    }
                    else
                    {
                        ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().MoveTo(target.position, stopDistance, GOAction.New(this.GetUIStateHostage()).OnLive(() =>
                        {
                            state = State.DoAction;
                            actionTimeAt = Time.realtimeSinceStartup + 0.3f;
                        }), GOAction.New(this.GetUIStateHostage()).OnLive(() =>
                        {
                            state = State.None;
                            actionTimeAt = Time.realtimeSinceStartup + 0.3f;
                            ManagerBase<UIManager>.Instance.ChangeToBasicState();
                        }));
                    }
                }
            }
        }
        else if ((state == State.DoAction) && GameManager.Scene.CameraController.isIdle && actionTimeAt < Time.realtimeSinceStartup)
        {
            // Runs only after arrival, with an idle camera and the delay passed; the action gets
            // the target, and dropping to None keeps it from running again.
            action(target);

            state = State.None;
        }
    }
}
