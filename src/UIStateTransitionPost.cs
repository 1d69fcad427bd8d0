/*
 * Runs once a scene transition has finished. It shows the input-blocking widget, broadcasts the
 * post-transition world event, then picks a camera state for where the player ended up. Run does
 * all its work synchronously and ends without yielding a frame, and the blocking widget stays up
 * until Leave hides it. While this state is active, no layer is touch-targetable and every
 * touch-begin is swallowed.
 */
using System.Collections;
using UnityEngine;

public class UIStateTransitionPost : UIStateBase
{
    /// <summary>
    /// Kept so Leave can hide the same widget instance that Run showed. It stays null if Leave runs
    /// before Run.
    /// </summary>
    private WidgetBase inputBlockScreen;

    public UIStateTransitionPost()
        : base(UIState.TransitionPost)
    {
    }

    public override IEnumerator Run()
    {
        inputBlockScreen = ManagerBase<WidgetManager>.Instance.ShowWidget("InputBlockScreen");

        ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.SCENE_TRANSITION_POST);

        CheckCameraState();

        yield break;
    }

    public override void Leave()
    {
        base.Leave();

        // Unity's object truth test is false for null or destroyed objects, so Leave does nothing
        // if Run never ran or the widget is already gone.
        if (inputBlockScreen)
        {
            inputBlockScreen.Hide();
        }
    }

    /// <summary>
    /// Camera states are chosen in priority order. A riding player in TRAIN_RUN gets TownArrive.
    /// Otherwise, outdoors gets OutdoorEnter when the previous scene was an interior (nonzero
    /// prevInteriorID) and OutdoorInit when it was not. Indoors gets IndoorInit. Each change is
    /// skipped when the camera is already in the target state.
    /// </summary>
    private void CheckCameraState()
    {
        PlayerCharacter playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        PlayerCamera playerCamera = GameManager.Scene.TownCamera.GetComponent<PlayerCamera>();
        E_CAMERA_STATE currentCameraState = playerCamera.GetCurrentState();

        // A riding player who is not in TRAIN_RUN matches none of the inner cases, so the camera
        // is left as it is. It does not fall through to the outdoor or indoor checks.
        if (playerCharacter != null &&
            playerCharacter.onRiding)
        {
            if (playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.TRAIN_RUN)
            {
                if (currentCameraState != E_CAMERA_STATE.TownArrive)
                {
                    playerCamera.ChangeState(new CameraStateTownArrive());
                }
            }
        }
        else if (ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            OutdoorSceneChangedEventArgs eventArgs = ManagerBase<UIManager>.Instance.LastSceneChangedEventArgs as OutdoorSceneChangedEventArgs;

            // If the last scene-change arguments are missing or are not the outdoor type, the
            // camera is left unchanged.
            if (eventArgs != null)
            {
                if (eventArgs.prevInteriorID.id != 0)
                {
                    if (currentCameraState != E_CAMERA_STATE.OutdoorEnter)
                    {
                        playerCamera.ChangeState(new CameraStateOutdoorEnter());
                    }
                }
                else
                {
                    if (currentCameraState != E_CAMERA_STATE.OutdoorInit)
                    {
                        playerCamera.ChangeState(new CameraStateOutdoorInit());

                        // currentCameraState was read before ChangeState, so this checks the state
                        // being left. The camera is flushed only when coming out of SceneChange.
                        if (currentCameraState == E_CAMERA_STATE.SceneChange)
                        {
                            GameManager.Scene.CameraController.FlushCamera();
                        }
                    }
                }
            }
        }
        else
        {
            if (currentCameraState != E_CAMERA_STATE.IndoorInit)
            {
                playerCamera.ChangeState(new CameraStateIndoorInit());

                if (currentCameraState == E_CAMERA_STATE.SceneChange)
                {
                    GameManager.Scene.CameraController.FlushCamera();
                }
            }
        }
    }

    protected override int GetTouchLayerMask()
    {
        return LayerDef.maskForNone;
    }

    /// <summary>
    /// Together with the empty layer mask, this keeps every touch from reaching the scene while the
    /// transition completes.
    /// </summary>
    public override InputResult OnTouchBegin(GameObject hitObject, Ray ray, Vector3 screenPos)
    {
        return InputResult.OverrideAndReturn;
    }
}
