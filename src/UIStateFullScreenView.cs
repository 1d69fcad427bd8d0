/*
 * Shows a full-screen UI over the scene and swallows touches that begin while it is up. Enter
 * creates the layout for the chosen screen, hands it to the initializer, and can hide the UI root
 * and main camera. Leave re-enables them under the same flag and destroys the created object.
 */
using System;
using Core;
using QuavaRix;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class UIStateFullScreenView : UIStateBase
{
    FullScreenUI fsUI;
    GameObject uiObject;
    Core.Action<GameObject> initializer;
    bool turnOffBackground;

    UIStateFullScreenView()
        : base(UIState.FullScreenView)
    {

    }

    public UIStateFullScreenView(FullScreenUI fsUI, bool turnOffBackground, Core.Action<GameObject> initializer)
        : base(UIState.FullScreenView)
    {
        this.fsUI = fsUI;
        this.initializer = initializer;
        this.turnOffBackground = turnOffBackground;
    }

    public override void Enter()
    {
        base.Enter();

        switch (fsUI)
        {
            case FullScreenUI.Shop:
                // Only the Shop value creates an object, so for any other value the initializer
                // receives null on the first Enter.
                if(uiObject == null)
                {
                    uiObject = GameObject.Instantiate(Resources.Load("Prefabs/Layout/UI Root (ShopUI)", typeof(GameObject))) as GameObject;
                }
                break;
        }

        if (initializer != null)
        {
            initializer(uiObject);
        }

        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Pop-UP", 0.5f, false);

        // The same flag guards re-enabling in Leave, so the root and camera are switched back on
        // only when they were switched off here.
        if (turnOffBackground)
        {
            ManagerBase<WidgetManager>.Instance.GetUIRoot().gameObject.SetActive(false);
            GameManager.Scene.MainCamera.enabled = false;
        }

        ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").ShrinkAll();
        ManagerBase<UIManager>.Instance.HideSideWidgets(false, false);
        ManagerBase<DialogManager>.Instance.ResetRangeEvents();
    }

    public override void Leave()
    {
        base.Leave();

        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Pop-UP", 0.5f, false);

        if (turnOffBackground)
        {
            ManagerBase<WidgetManager>.Instance.GetUIRoot().gameObject.SetActive(true);
            GameManager.Scene.MainCamera.enabled = true;
        }

        GameObject.Destroy(uiObject);
    }

    public override InputResult OnTouchBegin(GameObject hitObject, Ray ray, Vector3 screenPos)
    {
        return InputResult.OverrideAndReturn;
    }
}
