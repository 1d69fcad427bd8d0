using System;
using UnityEngine;
using Xunit;

/// <summary>The player's finger on the screen, as the engine's input hands it to the game: put down at a screen point,
/// moved and lifted over frames. A town point is taken at the screen point where the main camera shows it.</summary>
public static class Finger
{
    /// <summary>The screen point where the main camera, come to rest, shows a point of the town (its logic position on the
    /// ground).</summary>
    public static Vector3 At(Vector2 logicPos, bool outdoor = true)
    {
        return At(MathFunctions.GetWorldPhysicPosByLogicPos(outdoor, logicPos));
    }

    public static Vector3 At(Vector3 world)
    {
        Settle();
        var point = GameManager.Scene.MainCamera.WorldToScreenPoint(world);
        Assert.InRange(point.x, 0, Screen.width);
        Assert.InRange(point.y, 0, Screen.height);
        return new Vector3(point.x, point.y, 0f);
    }

    /// <summary>The player drags the town (the ground follows the finger) until a point of it shows at the screen's middle.</summary>
    public static void Pan(Vector3 world)
    {
        var camera = GameManager.Scene.MainCamera;
        for (int i = 0; i < 40; i++)
        {
            Settle();
            var middle = camera.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f));
            Vector3 look = middle.origin - middle.direction * (middle.origin.y / middle.direction.y), to = new Vector3(world.x, 0f, world.z);
            if (Vector3.Distance(look, to) < 1.5f)
                return;
            Drag(At(look + (to - look).normalized * Mathf.Min(4f, Vector3.Distance(look, to))), At(look));
        }
        Assert.Fail("The town was not dragged to " + world + " (cinematic " + UIManager.Instance.IsCinematicMode() + ", state " + UIManager.Instance.GetCurrentState()
            + ", camera move " + UIManager.Instance.IsAllowCameraMove() + ", selected " + UIManager.Instance.GetSelectedTarget() + ")");
    }

    /// <summary>Frames until the main camera comes to rest.</summary>
    public static void Settle()
    {
        var camera = GameManager.Scene.MainCamera.transform;
        Vector3 last = camera.position;
        Assert.True(Town.RunFrames(() =>
        {
            bool still = Vector3.Distance(camera.position, last) < 0.001f;
            last = camera.position;
            return still;
        }));
    }

    /// <summary>The player walks up to a point of the town, tap by tap on the ground on the way (the camera following),
    /// until it is within a few steps and on the screen.</summary>
    public static void WalkNear(Vector3 world, float near = 10f)
    {
        var player = AvatarManager.Instance.GetPlayerCharacter();
        bool aside = false;
        for (int i = 0; i < 30; i++)
        {
            Vector3 from = player.transform.position, to = new Vector3(world.x, 0f, world.z);
            float distance = Vector3.Distance(new Vector3(from.x, 0f, from.z), to);
            var shown = GameManager.Scene.MainCamera.WorldToScreenPoint(world);
            if (distance <= near && shown.x >= 0 && shown.x <= Screen.width && shown.y >= 0 && shown.y <= Screen.height)
                return;
            // A step of up to 8 units (2 towards a point near but off the screen), shorter where its point would be off the
            // screen (a step towards the camera) or on a town object (whose tap would open its menu instead); a step of 4 to
            // the side after a tap that opened one.
            float step = aside ? 4f : distance > near ? Mathf.Min(8f, distance - near + 1f) : 2f;
            Vector3 way = (to - from).normalized;
            if (aside)
                way = new Vector3(way.z, 0f, -way.x);
            Settle();
            var camera = GameManager.Scene.MainCamera;
            for (var point = camera.WorldToScreenPoint(from + way * step);
                step > 1f && (point.x < 0 || point.x > Screen.width || point.y < 0 || point.y > Screen.height
                    || InputManager.Instance.GetRaycastHitObject(camera.ScreenPointToRay(point)) != null);
                point = camera.WorldToScreenPoint(from + way * step))
                step /= 2f;
            Tap(At(from + way * step));
            PlayerLoop.RunUntil(() => player.GetCurrentCharacterState() != E_CHARACTER_STATE.IDLE, 30);
            Assert.True(Town.RunFrames(() => player.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE));
            // The tap came on a town object (one that walked under the finger, or one over every point of the step) and
            // opened it: its view is closed by its own close button (its menu, by the next step's tap beside it; an NPC's
            // talk, by taps through it to its No), and the player steps aside.
            aside = UIManager.Instance.GetCurrentState() == UIState.GUIView || UIManager.Instance.GetCurrentState() == UIState.Dialog
                || UIManager.Instance.GetSelectedTarget() != null;
            Assert.True(Town.RunFrames(() =>
            {
                if (UIManager.Instance.GetCurrentState() == UIState.Dialog)
                {
                    var talk = WidgetManager.Instance.GetWidget<DialogWidget>("Dialog Widget").transform;
                    var no = talk.Find("Child/Buttons/1_No");
                    JobTap.On(no.gameObject.activeInHierarchy ? no : talk.Find("Touch"));
                    return false;
                }
                if (UIManager.Instance.GetCurrentState() != UIState.GUIView)
                    return true;
                foreach (var button in WidgetManager.Instance.GetUIRoot().GetComponentsInChildren<UIButton>())
                    if (button.onClick.Exists(d => d.methodName == "OnClickClose"))
                        EventDelegate.Execute(button.onClick);
                return false;
            }));
        }
        Assert.Fail("The player did not come near " + world + " (at " + player.transform.position + ", UI state " + UIManager.Instance.GetCurrentState() + ", selected " + UIManager.Instance.GetSelectedTarget() + ")");
    }

    /// <summary>A tap on a town object (the player walked up to it first), and the target action menu that it opens; once
    /// more if the first tap ran the object's default action instead (an aquarium's reward due is collected first).</summary>
    public static TargetActionWidget TapObject(GameObject target)
    {
        WalkNear(target.transform.position);
        return TapMenu(target);
    }

    /// <summary>A tap on a town object (the player walked up to it first) whose default action the tap runs.</summary>
    public static void TapOn(GameObject target)
    {
        WalkNear(target.transform.position);
        Assert.True(Town.RunFrames(() => UIManager.Instance.GetCurrentState() == UIState.Normal));
        Tap(At(target.transform.position + Vector3.up * 0.5f));
    }

    static TargetActionWidget TapMenu(GameObject target)
    {
        TargetActionWidget menu = null;
        Func<bool> open = () => (menu = WidgetManager.Instance.GetWidget<TargetActionWidget>("Target Action Widget")) != null && menu.IsExpanded();
        for (int i = 0; i < 2 && !open(); i++)
        {
            Assert.True(Town.RunFrames(() => UIManager.Instance.GetCurrentState() == UIState.Normal));
            Tap(At(target.transform.position + Vector3.up * 0.5f));
            PlayerLoop.RunUntil(open, 100, 0.02f);
        }
        Assert.True(Town.RunFrames(open));
        return menu;
    }

    /// <summary>A tap on an action of the target action menu: the UI camera tells the touched button of its click.</summary>
    public static void TapAction(TargetActionWidget menu, ActionButtonID action)
    {
        var button = menu.GetButton(action);
        Assert.NotNull(button);
        button.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>A tap: down at the point for a frame, then lifted.</summary>
    public static void Tap(Vector3 screenPoint)
    {
        Input.Touch(screenPoint);
        PlayerLoop.RunFrame();
        Input.Release();
        PlayerLoop.RunFrame();
    }

    /// <summary>A long press: held at the point until the condition holds, then lifted.</summary>
    public static void Press(Vector3 screenPoint, Func<bool> until)
    {
        Input.Touch(screenPoint);
        bool reached = Town.RunFrames(until);
        Input.Release();
        PlayerLoop.RunFrame();
        Assert.True(reached);
    }

    /// <summary>A drag: down at one point, moved over frames to the other, lifted there.</summary>
    public static void Drag(Vector3 from, Vector3 to, int steps = 10)
    {
        Input.Touch(from);
        PlayerLoop.RunFrame();
        for (int i = 1; i <= steps; i++)
        {
            Input.Touch(Vector3.Lerp(from, to, (float)i / steps));
            PlayerLoop.RunFrame();
        }
        Input.Release();
        PlayerLoop.RunFrame();
    }

    /// <summary>A tap on a town object whose default action the tap runs, tapped again while what it opens has not come
    /// (the camera, turning back to the player after a drag, can move the object from under the finger).</summary>
    public static void TapOn(GameObject target, Func<bool> opened)
    {
        for (int i = 0; i < 3 && !opened(); i++)
        {
            TapOn(target);
            PlayerLoop.RunUntil(opened, 300, 0.02f);
        }
        Assert.True(Town.RunFrames(opened));
    }

    /// <summary>A slot or button of a widget dragged out over the town, as the UI camera tells it: pressed where it shows,
    /// moved first by the lead (the move that turns a list's drag into the slot's own), then in steps over each town point
    /// in turn (the engine's finger there too once the item drags), and let go over the last.</summary>
    public static void DragOut(GameObject slot, Vector2 lead, params Vector3[] over)
    {
        DragOut(slot, lead, Array.ConvertAll(over, world => (Func<Vector3>)(() => world)));
    }

    /// <summary>The same, over points read again at each step (the part of an animal that is in sight now).</summary>
    public static void DragOut(GameObject slot, Vector2 lead, Func<Vector3>[] over)
    {
        PlayerLoop.RunFrame();
        var ui = ManagerBase<WidgetManager>.Instance.GetCamera();
        Vector3 start = ui.WorldToScreenPoint(slot.transform.position);
        var touch = UICamera.currentTouch = new UICamera.MouseOrTouch { pos = new Vector2(start.x, start.y), lastPos = new Vector2(start.x, start.y), pressed = slot, dragged = slot, current = slot };
        slot.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        PlayerLoop.RunFrame();
        touch.dragged.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
        void Move(Vector2 delta)
        {
            touch.lastPos = touch.pos;
            touch.delta = delta;
            touch.pos += delta;
            touch.totalDelta += delta;
            touch.deltaTime += Time.deltaTime;
            touch.dragged.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
            if (UIManager.Instance.IsItemDragging())
                Input.Touch(touch.pos);
            PlayerLoop.RunFrame();
        }
        for (int i = 0; i < 5; i++)
            Move(lead / 5);
        // The game reads the drag where the dragged item is (a storage item's button, offset as it starts its drag, is not
        // under the finger): the item is steered over each point, the finger moving by the same amounts.
        foreach (var world in over)
            for (int i = 0; i < 10; i++)
            {
                var point = GameManager.Scene.MainCamera.WorldToScreenPoint(world());
                Vector2 at = UIManager.Instance.IsItemDragging() ? (Vector2)ui.WorldToScreenPoint(touch.dragged.transform.position) : touch.pos;
                Move((new Vector2(point.x, point.y) - at) / Mathf.Max(1, 5 - i));
            }
        touch.dragged.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
        touch.pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        UICamera.currentTouch = null;
        Input.Release();
        PlayerLoop.RunFrame();
    }
}
