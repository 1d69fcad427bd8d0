using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The player's tap on a screen's shipped button, trigger or toggle: the onClick (a toggle's change) that its
/// prefab wires, run as the tap runs it. A hidden or disabled one takes no tap.</summary>
public static class JobTap
{
    public static void On(Transform button)
    {
        Assert.NotNull(button);
        Assert.True(button.gameObject.activeInHierarchy, button.name + " is hidden: " + Hidden(button));
        var uiButton = button.GetComponent<UIButton>();
        var trigger = button.GetComponent<UIEventTrigger>();
        if (uiButton != null && (trigger == null || uiButton.onClick.Count > 0))
        {
            Assert.True(uiButton.isEnabled, button.name + " is disabled");
            Assert.NotEmpty(uiButton.onClick);
            EventDelegate.Execute(uiButton.onClick);
            return;
        }
        if (trigger != null)
        {
            Assert.NotEmpty(trigger.onClick);
            EventDelegate.Execute(trigger.onClick);
            return;
        }
        var toggle = button.GetComponent<UIToggle>();
        Assert.True(toggle != null, button.name + " takes no tap");
        Assert.NotEmpty(toggle.onChange);
        toggle.value = !toggle.value;
    }

    static string Hidden(Transform t)
    {
        string path = "";
        for (; t != null; t = t.parent)
            if (!t.gameObject.activeSelf) path = t.name + (path.Length > 0 ? " > " + path : "");
        return path;
    }

    /// <summary>The player's press (held) on a slot: its trigger's onPress.</summary>
    public static void Press(Transform slot)
    {
        Assert.True(slot.gameObject.activeInHierarchy, slot.name + " is hidden");
        var trigger = slot.GetComponent<UIEventTrigger>();
        Assert.True(trigger != null && trigger.onPress.Count > 0, slot.name + " takes no press");
        EventDelegate.Execute(trigger.onPress);
    }

    /// <summary>The player's hold on a button: pressed (NGUI's touch on it) until the condition holds, then let go; the
    /// release clicks it as a tap does, unless a press handler took the click (the touch's clickNotification None).</summary>
    public static void Hold(Transform button, System.Func<bool> until)
    {
        Assert.True(button.gameObject.activeInHierarchy, button.name + " is hidden");
        var touch = UICamera.currentTouch = new UICamera.MouseOrTouch { pressed = button.gameObject, current = button.gameObject };
        button.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        bool reached = Town.RunFrames(until);
        button.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        UICamera.currentTouch = null;
        Assert.True(reached);
        if (touch.clickNotification != UICamera.ClickNotification.None)
            On(button);
    }

    public static void On(Component screen, string path)
    {
        On(screen.transform.Find(path));
    }

    /// <summary>The Main HUD's button that runs the handler.</summary>
    public static void Hud(string handler)
    {
        var hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
        var button = hud.GetComponentsInChildren<UIButton>(true).FirstOrDefault(b => b.gameObject.activeInHierarchy && b.onClick.Any(d => d.methodName == handler));
        Assert.True(button != null, "no HUD button shown runs " + handler);
        On(button.transform);
    }

    /// <summary>The settings opened by the HUD's button, on one of its tabs.</summary>
    public static SettingWidget Settings(int tab)
    {
        Hud("OnClickSetting");
        SettingWidget settings = null;
        Assert.True(Town.RunFrames(() => (settings = ManagerBase<WidgetManager>.Instance.GetWidget<SettingWidget>("Setting Widget")) != null && settings.IsExpanded()));
        On(settings, "View/Tabs/" + tab);
        return settings;
    }

    /// <summary>The HUD's menu bar opened, then one of its sub menu's buttons tapped.</summary>
    public static void TapHudMenu(string item)
    {
        var hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
        if (!hud.GetSubMenu().IsActive())
            On(hud, "RBSafe/H/MenuBar");
        On(hud, "RBSafe/H/SubMenu/" + item + "/BG");
    }

    /// <summary>The crystal confirm that a crystal payment's button shows over itself at its first tap
    /// (TDoubleClickButton), tapped: the button's own handlers run.</summary>
    public static void Confirm(Transform button)
    {
        var confirm = button.GetComponentInChildren<CrystalUseConfirmWidget>();
        Assert.True(confirm != null, button.name + " shows no crystal confirm");
        On(confirm, "Child/Msg");
    }
}
