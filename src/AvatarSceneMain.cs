/*
 * Drives the avatar-creation scene. Awake initializes the shared GameManager and the scene camera
 * and light, registers this object for input and world events, and starts background and ambient
 * audio; OnDestroy removes both registrations. Start announces the scene change, applies the
 * avatar camera preset while the makeover object is inactive, then re-enables and resets it, and
 * applies the sky environment one frame later. Horizontal drags turn the player character. Every
 * input handler returns Fallback, and the Unity lifecycle callbacks are forwarded to GameManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Core;
using QuavaRix;
using Vector3 = UnityEngine.Vector3;

public class AvatarSceneMain : MonoBehaviour, EventListener, InputListener
{
    public AvatarMaker makeoverHandler;

    public Camera camera;
    public Light light;
    
    /// <summary>
    /// Screen position of the previous touch sample. It is set on touch begin and after every move,
    /// so each move sees only the distance since the last sample.
    /// </summary>
    private Vector3 lastTouchPos;

    void Awake()
    {
        GameManager.Awake(this);
        GameManager.Scene.InitWorldEnvironment(this.camera, this.light);

        // Both registrations must be matched by the removals in OnDestroy, or the managers keep
        // calling a destroyed scene object.
        ManagerBase<InputManager>.Instance.AddInputListener(this);
        ManagerBase<WorldEventManager>.Instance.AddEventListener(this);

        ManagerBase<SoundManager>.Instance.PlayBgmAndAmbienceSound();
    }
    
    void OnDestroy()
    {
        ManagerBase<WorldEventManager>.Instance.RemoveEventListener(this);
        ManagerBase<InputManager>.Instance.RemoveInputListener(this);
    }

    IEnumerator Start()
    {
        GameManager.Start();
       
        ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.SCENE_CHANGED, new SceneChangedEventArgs(SceneType.Avatar));

        // The makeover object stays inactive while the camera preset is applied and flushed. It is
        // reactivated before Reset, so Reset runs on an active object.
        this.makeoverHandler.gameObject.SetActive(false);
        GameManager.Scene.CameraController.ApplyPreset(E_CAMERA_STATE.AvatarMaker);
        GameManager.Scene.CameraController.FlushCamera(); // Flush the camera.
        this.makeoverHandler.gameObject.SetActive(true);
        this.makeoverHandler.Reset(QuavaRix.Blueprint.Gender.Undefined);

        // Waits one frame, so the sky environment is applied on the frame after the camera and
        // makeover setup.
        yield return null;
        
        GameManager.Scene.EnvironmentController.ApplyEnvironment(E_SKY_STATE.SceneAvatar);
        FunplusAdapter.TraceRoleBuildWait();
    }

    public void BackToFrontmenu()
    {
        GameManager.LoadLevel("FrontendMenu");
    }

    void Update()
    {
        GameManager.Update();
    }

    void OnApplicationFocus(bool focus)
    {
        GameManager.OnApplicationFocus(focus);
    }

    void OnApplicationPause(bool pause)
    {
        GameManager.OnApplicationPause(pause);
    }

    void OnApplicationQuit()
    {
        GameManager.OnApplicationQuit();
    }

    public bool OnTouchDirect(RaycastHit hitInfo)
    {
        return false;
    }

    public InputResult OnTouchBegin(GameObject hitObject, Ray ray, Vector3 screenPos)
    {
        this.lastTouchPos = screenPos;

        return InputResult.Fallback;
    }

    public InputResult OnTouchMove(Ray ray, Vector3 screenPos)
    {
        // Only horizontal movement counts. For example, a drag from x=100 to x=130 gives delta 30
        // and lowers targetAngle by 30/3 = 10.
        float delta = screenPos.x - this.lastTouchPos.x;

        PlayerCharacter playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        // With no player character the delta is dropped, but lastTouchPos is still updated, so no
        // rotation is saved up for later.
        if (playerCharacter != null)
        {
            playerCharacter.targetAngle -= delta / 3f;
        }

        this.lastTouchPos = screenPos;

        return InputResult.Fallback;
    }

    public InputResult OnTouchEnd(Ray ray, Vector3 screenPos)
    {
        return InputResult.Fallback;
    }

    public InputResult OnZoom(float zoom_rate)
    {
        return InputResult.Fallback;
    }

    public InputResult OnRotate(float delta_angle)
    {
        return InputResult.Fallback;
    }

    /// <summary>
    /// Returns false on every path. A SCENE_CHANGED event for another scene type is checked, but it
    /// ends the same way as any other message.
    /// </summary>
    public virtual bool OnMessage(EventBase msg)
    {
        if (msg is WorldEvent)
        {
            E_WORLD_EVENT eventType = (E_WORLD_EVENT)msg.MsgType;

            switch (eventType)
            {
                case E_WORLD_EVENT.SCENE_CHANGED:
                    {
                        SceneChangedEventArgs scArgs = (SceneChangedEventArgs)msg.GetParam(0);

                        if (scArgs.sceneType != SceneType.Avatar)
                        {
                            return false;
                        }
                    }
                    break;
            }
        }

        return false;
    }
}
