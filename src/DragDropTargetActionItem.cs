/*
 * Handles the drag copy of a target action button: the source's action is copied onto the copy's
 * button, and start, move and release are forwarded to that action's draggable. Starting deselects
 * the current object unless UIManager is in cinematic mode, switches the button to its drag view
 * and hides the action button tooltip.
 */
using UnityEngine;

public class DragDropTargetActionItem : TDragDropItem
{
    ITargetAction action;
    protected override void OnClone(GameObject source)
    {
        TargetActionButton data = source.GetComponent<TargetActionButton>();
        TargetActionButton caller = GetComponent<TargetActionButton>();
        caller.action = data.action;

        Vector2 pos = UICamera.currentTouch.pos;
        transform.localPosition = Vector3.zero;
        transform.position = ManagerBase<WidgetManager>.Instance.GetCamera().ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
    }

    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();

        if (ManagerBase<UIManager>.Instance.IsCinematicMode() == false)
        {
            ManagerBase<UIManager>.Instance.DeselectObject();
        }

        TargetActionButton taButton = GetComponent<TargetActionButton>();
        action = taButton.action;

        taButton.SwitchToDragView();
        action.GetDraggable().DragStart();
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Action Button");
    }

    protected override void OnDragDropMove(Vector2 delta)
    {
        base.OnDragDropMove(delta);
		// Only this move checks for a null action or draggable. After DragMove runs, the copy is
		// placed again under the current touch, so its position keeps following the touch point.
		if (action != null && action.GetDraggable() != null)
		{
			action.GetDraggable ().DragMove (transform);
		}

        Vector2 pos = UICamera.currentTouch.pos;
        transform.localPosition = Vector3.zero;
        transform.position = ManagerBase<WidgetManager>.Instance.GetCamera().ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);
        action.GetDraggable().DragRelease(surface);
    }
}
