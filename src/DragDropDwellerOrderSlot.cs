/*
 * Drags a dweller order supply slot and adds it as an order when it is released far enough
 * vertically. OnClone hides the copy's Child/BG object and puts the copy under the touch. Start
 * switches the copy to its drag view, notifies the order supply widget and zeroes deltaY. Moves
 * add to deltaY and preview the slot once it passes minus one twelfth of the WidgetManager height.
 * Release reactivates the source, notifies the widget and, past the same limit, calls
 * AddDwellerOrder.
 */
using UnityEngine;

public class DragDropDwellerOrderSlot : TDragDropItem
{
    GameObject orginObject;
    float deltaY;
    protected override void OnClone(GameObject source)
    {
        orginObject = source;
        transform.FindChild("Child/BG").gameObject.SetActive(false);
        Vector2 pos = UICamera.currentTouch.pos;
        transform.localPosition = Vector3.zero;
        transform.position = ManagerBase<WidgetManager>.Instance.GetCamera().ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
    }

    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();

        ManagerBase<UIManager>.Instance.ItemDragStart();
        GetComponent<DwellerOrderSupplySlot>().SwitchToDragView();

        DwellerOrderSupplyWidget orderWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerOrderSupplyWidget>("Dweller Order Supply Widget");
        if (orderWidget != null)
        {
            orderWidget.OnDragStartSlot();
            orderWidget.HidePossibleSlot();
        }

        deltaY = 0f;
    }

    protected override void OnDragDropMove(Vector2 delta)
    {
        base.OnDragDropMove(delta);

        ManagerBase<UIManager>.Instance.ItemDragMove(transform);

        deltaY += delta.y;

        DwellerOrderSupplyWidget orderWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerOrderSupplyWidget>("Dweller Order Supply Widget");
        if (orderWidget != null)
        {
            // With GetHeight returning 960 the limit is -80: a net deltaY of -100 previews the
            // slot, and -50 hides the preview.
            if (deltaY < -(ManagerBase<WidgetManager>.Instance.GetHeight() / 12))
            {
                orderWidget.ShowPossibleSlot(orginObject);
            }
            else
            {
                orderWidget.HidePossibleSlot();
            }
        }       
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);
        if (orginObject != null)
        {
            orginObject.SetActive(true);
        }

        ManagerBase<UIManager>.Instance.ItemDragRelease();

        DwellerOrderSupplyWidget orderWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerOrderSupplyWidget>("Dweller Order Supply Widget");
        if (orderWidget != null)
        {
            orderWidget.OnDragReleaseSlot();

            // The release test repeats the move test on the same deltaY, so the preview shown at
            // the end of the drag matches whether the order is added.
            if (deltaY < -(ManagerBase<WidgetManager>.Instance.GetHeight() / 12))
            {
                orderWidget.HidePossibleSlot();
                orderWidget.AddDwellerOrder(orginObject);
            }
        }
    }
}
