/*
 * Prepares the UI for a scene transition. Enter blocks input, collapses the main HUD and hides the
 * side widgets, and this state reports that it controls the camera state. Leave removes the input
 * block. Touches are swallowed while the state is active.
 */
using UnityEngine;

public class UIStateTransitionPre : UIStateBase
{
    private GOAction hideBackscreen;

    public UIStateTransitionPre()
        : base(UIState.TransitionPre)
    {
    }

    public override bool HasCameraStateControl()
    {
        return true;
    }

    public override void Enter()
    {
        base.Enter();

        var inputBlockScreen = ManagerBase<WidgetManager>.Instance.ShowWidget("InputBlockScreen");

        // Hiding is wrapped in a GOAction tied to the widget's GameObject and run later by Leave.
        // Leave needs Enter to have run first, because hideBackscreen is assigned only here.
        hideBackscreen = GOAction.New(inputBlockScreen.gameObject).OnLive(
            () => inputBlockScreen.Hide()
        );

        ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").ShrinkAll();

        ManagerBase<UIManager>.Instance.HideSideWidgets(false, false);
    }

    public override void Leave()
    {
        base.Leave();

        hideBackscreen.Do();
    }

    public override void Update()
    {
        base.Update();
    }

    protected override int GetTouchLayerMask()
    {
        return LayerDef.maskForNone;
    }

    public override InputResult OnTouchBegin(GameObject hitObject, Ray ray, Vector3 screenPos)
    {
        return InputResult.OverrideAndReturn;
    }
}
