/*
 * Opens a widget by ID as a full view with a backscreen behind it. The options flags decide the
 * HUD layout, whether the quest side widget stays, whether the background dims and whether
 * touching it closes the view. Enter logs the view, shows the backscreen and widget and runs the
 * initializer. Leave hides them again and reopens chat when asked. In co-op mode both report the
 * UI state to peers, and zoom input is swallowed.
 */
using System;
using Core;
using QuavaRix;
using UnityEngine;

public class UIStateGUIView : UIStateBase
{
    string widgetID;
    GUIViewOption options;

    Core.Action<WidgetBase> initializer;

    UIStateGUIView()
        : base(UIState.GUIView)
    {
    }

    public UIStateGUIView(string widgetID, GUIViewOption options = GUIViewOption.Default, Core.Action<WidgetBase> initializer = null)
        : base(UIState.GUIView)
    {
        this.widgetID = widgetID;
        this.options = options;
        this.initializer = initializer;
    }

    public override void Enter()
    {
        base.Enter();

        ManagerBase<EventLogManager>.Instance.SetSceneData(EventKeys.GUIView, widgetID);

        // With the Default flag, the bottom HUD is shrunk unless BottomHUD is also set, in which
        // case the whole HUD is expanded; without Default, the whole HUD is shrunk.
        if ((options & GUIViewOption.Default) == GUIViewOption.Default)
        {
            if ((options & GUIViewOption.BottomHUD) != GUIViewOption.BottomHUD)
            {
                ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").ShrinkBottom(true);
            }
            else
            {
                ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").ExpandAll();
            }
        }
        else
        {
            ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").ShrinkAll();
        }

        ManagerBase<UIManager>.Instance.HideSideWidgets((options & GUIViewOption.Quest) == GUIViewOption.Quest, false);
        ManagerBase<WidgetManager>.Instance.HideWidget("Dialog Widget");

        // backscreen
        {
            Backscreen backscreen = ManagerBase<WidgetManager>.Instance.ShowWidget("Backscreen") as Backscreen;

            if((options & GUIViewOption.CloseOnTouchBG) == GUIViewOption.CloseOnTouchBG)
            {
                backscreen.onTouch = GOAction.New(this.GetUIStateHostage()).OnLive(() =>
                    { 
                        ManagerBase<UIManager>.Instance.ChangeToBasicState();
                    });
            }
            else
            {
                backscreen.onTouch = null;
            }

            backscreen.dimBackground = !((options & GUIViewOption.NoDim) == GUIViewOption.NoDim);
            backscreen.SetBgState();
            // The collider is off only when the backscreen neither closes the view on touch nor
            // dims.
            backscreen.SetColliderEnabled(backscreen.onTouch != null || backscreen.dimBackground);
        }

        // An already active widget with this ID is destroyed before ShowWidget, so the initializer
        // works on the widget returned by that call.
        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive(widgetID))
            ManagerBase<WidgetManager>.Instance.DestroyWidget(widgetID);

        var widget = ManagerBase<WidgetManager>.Instance.ShowWidget(widgetID);

        if(initializer != null)
        {
            initializer(widget);
        }

        ManagerBase<UIManager>.Instance.DeselectObject();

        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Pop-UP", 0.5f, false);
        ManagerBase<DialogManager>.Instance.ResetRangeEvents();

        if (GameManager.CurrentMode == GameMode.CoOp)
        {
            PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
            CharacterNetSync netSync = player.GetComponent<CharacterNetSync>();

            // Each report takes a fresh sync ID; Leave sends Idle as the counterpart.
            NetworkHelper.P2P.SendUpdateUIState(netSync.NextSyncID(), UIState.GUIView);
        }
    }

    public override void Leave()
    {
        base.Leave();

        WidgetBase widget = ManagerBase<WidgetManager>.Instance.GetWidget<WidgetBase>(widgetID);

        if (widget != null)
        {
            // Stackable widgets are closed through HideStackWidgetsUntil with this widget; other
            // layer modes use a plain hide by ID.
            if (widget.layerMode == WidgetLayerMode.SingleLayerStackable)
            {
                ManagerBase<WidgetManager>.Instance.HideStackWidgetsUntil(widget);
            }
            else
            {
                ManagerBase<WidgetManager>.Instance.HideWidget(widgetID);
            }
        }

        ManagerBase<WidgetManager>.Instance.HideWidget("Backscreen");

        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Pop-UP", 0.5f, false);

        if (GameManager.CurrentMode == GameMode.CoOp)
        {
            PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
            CharacterNetSync netSync = player.GetComponent<CharacterNetSync>();

            NetworkHelper.P2P.SendUpdateUIState(netSync.NextSyncID(), UIState.Idle);
        }

        // Chat is shown again on leave only when the Chat flag was set.
        if ((options & GUIViewOption.Chat) == GUIViewOption.Chat) {
            ManagerBase<WidgetManager>.Instance.ShowWidget("Chat Widget");
        }
    }

    public override InputResult OnZoom(float zoom_rate)
    {
        return InputResult.OverrideAndReturn;
    }
}
