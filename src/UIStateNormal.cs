/*
 * Sets up the default HUD layout on entry: it shows and expands the main HUD, and in the player's
 * own town it expands or shows the quest widget and event banner. Outside the player's town, the
 * banner is hidden. Unless the state was built for emotion view, the emotion widget is shrunk, and
 * it is shown first if it is not there.
 */
using UnityEngine;

public class UIStateNormal : UIStateBase
{
    private bool emotionView = false;
    
    public UIStateNormal() : base(UIState.Normal)
    {
    }

    /// <summary>
    /// Lets derived states reuse this layout under a different UIState value.
    /// </summary>
    protected UIStateNormal(UIState state) : base(state)
    {
    }

    public UIStateNormal(bool emotionView)
        : base(UIState.Normal)
    {
        this.emotionView = emotionView;
    }

    public override void Enter()
    {
        base.Enter();
        
        MainHUDWidget mainhudWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("Main HUD Widget") as MainHUDWidget;
        mainhudWidget.ExpandAll();
        
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            QuestWidget questWidget = ManagerBase<WidgetManager>.Instance.GetWidget<QuestWidget>("Quest Widget");
            if (questWidget != null)
                questWidget.Expand();
            else
                questWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("Quest Widget") as QuestWidget;
        }

        // When emotionView is true, the emotion widget is left untouched.
        if (!emotionView)
        {
            EmotionWidget emotionWidget = ManagerBase<WidgetManager>.Instance.GetWidget<EmotionWidget>("Emotion Widget");
            if (emotionWidget != null)
                emotionWidget.Shrink();
            else
            {
                emotionWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("Emotion Widget") as EmotionWidget;
                emotionWidget.Shrink();
            }
        }

        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            EventBannerWidget eventBannerWidget = ManagerBase<WidgetManager>.Instance.GetWidget<EventBannerWidget>("EventBanner Widget");
            if (eventBannerWidget != null)
                eventBannerWidget.Expand();
            else
            {
                ManagerBase<WidgetManager>.Instance.ShowWidget("EventBanner Widget");
            }
        }
        else
        {
            ManagerBase<WidgetManager>.Instance.HideWidget("EventBanner Widget");
        }

        ManagerBase<UIManager>.Instance.ShowEventPopUp();
    }

    public override void Leave()
    {
        base.Leave();
        ManagerBase<UIManager>.Instance.HideHudTips();
    }

    public override InputResult OnTouchBegin(GameObject hitObject, Ray ray, Vector3 screenPos)
    {
        base.OnTouchBegin(hitObject, ray, screenPos);
        // Any touch stops the camera's current motion before input falls through.
        GameManager.Scene.CameraController.StopCamera();
        
        return InputResult.Fallback;
    }
}
