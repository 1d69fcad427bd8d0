/*
 * Drags a dweller action slot and runs its action when the drag travels far enough vertically.
 * While dragging, the source slot hides its face and the copy shows its drag view, and the dweller
 * widget is told when the drag starts and ends. deltaY sums every vertical move and is compared
 * with minus one eighth of the WidgetManager height, both to preview the target slot and, on
 * release, to decide whether the action runs.
 */
using UnityEngine;

public class DragDropDwellerActionSlot : TDragDropItem
{
    GameObject orginObject;
    float deltaY;
    protected override void OnClone(GameObject source)
    {
        orginObject = source;

        Vector2 pos = UICamera.currentTouch.pos;
        transform.localPosition = Vector3.zero;
        transform.position = ManagerBase<WidgetManager>.Instance.GetCamera().ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
    }

    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();

        ManagerBase<UIManager>.Instance.ItemDragStart();
        // The source only hides its face here; release restores it with
        // SwitchToDragHideFace(false).
        orginObject.transform.GetComponent<DwellerActionWaitSlot>().SwitchToDragHideFace(true);
        GetComponent<DwellerActionWaitSlot>().SwitchToDragView();

        DwellerWidget dwellerWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerWidget>("Dweller Widget");
        if (dwellerWidget != null)
        {
            dwellerWidget.OnDragStartActionSlot();
            dwellerWidget.HidePossibleActionSlot();
        }

        deltaY = 0f;
    }

    protected override void OnDragDropMove(Vector2 delta)
    {
        base.OnDragDropMove(delta);

        ManagerBase<UIManager>.Instance.ItemDragMove(transform);

        deltaY += delta.y;

        DwellerWidget dwellerWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerWidget>("Dweller Widget");
        if (dwellerWidget != null)
        {
            // Example: with GetHeight returning 800 the limit is -100, so a net deltaY of -120
            // shows the possible slot and -80 hides it.
            if (deltaY < -(ManagerBase<WidgetManager>.Instance.GetHeight()/8))
            {
                dwellerWidget.ShowPossibleActionSlot(orginObject);
            }
            else
            {
                dwellerWidget.HidePossibleActionSlot();
            }
        }
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);

        ManagerBase<UIManager>.Instance.ItemDragRelease();
        if (orginObject != null)
        {
            orginObject.transform.GetComponent<DwellerActionWaitSlot>().SwitchToDragHideFace(false);
        }

        DwellerWidget dwellerWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerWidget>("Dweller Widget");
        if (dwellerWidget != null)
        {
            dwellerWidget.OnDragReleaseActionSlot();

            // OnDragReleaseActionSlot runs on every release, but the action runs only when the
            // final total is still past the same limit.
            if (deltaY < -(ManagerBase<WidgetManager>.Instance.GetHeight() / 8))
            {
                dwellerWidget.HidePossibleActionSlot();
                dwellerWidget.RunDwellerActionSlot(orginObject);
            }
        }
    }
}
