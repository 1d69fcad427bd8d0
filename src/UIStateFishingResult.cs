/*
 * Shows the fishing result widget for a caught fish while the state is active. Enter shows the
 * widget and fills in the fish reference, grade and size, and Leave hides it; both play the pop-up
 * sound.
 */
using Core;
using QuavaRix;
using UnityEngine;

public class UIStateFishingResult : UIStateBase
{
    int fishRefID;
    short fishGrade;
    int fishSize;

    public UIStateFishingResult(int fishRefID, short fishGrade, int fishSize)
        : base(UIState.FishingResult)
    {
        this.fishRefID = fishRefID;
        this.fishGrade = fishGrade;
        this.fishSize = fishSize;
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

        FishingResultWidget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Fishing Result Widget") as FishingResultWidget;   
        // The values are assigned after ShowWidget returns, so the widget can only use them if it
        // reads them later than its own show step.
        widget.fishRefID = fishRefID;
        widget.fishGrade = fishGrade;
        widget.fishSize = fishSize;
        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Pop-UP", 0.5f, false);
        ManagerBase<DialogManager>.Instance.ResetRangeEvents();
    }

    public override void Leave()
    {
        base.Leave();

        ManagerBase<WidgetManager>.Instance.HideWidget("Fishing Result Widget");
        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Pop-UP", 0.5f, false);
    }
}
