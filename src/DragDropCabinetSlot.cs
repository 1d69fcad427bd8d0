/*
 * Drives the floating copy of a closet cabinet slot while it is dragged. OnClone hides the copy's
 * frame and icon background, remembers the source object and its AvatarCabinetSlot, puts the copy
 * under the touch and looks up the closet cabinet widget by name. Each move reports the copy's
 * transform to UIManager and shows the cloth-bag highlight only while the touch is over an
 * AvatarClothSlot or an object named BagFrame. Release reactivates the source, ends the UIManager
 * drag and lets the source slot's DragEnd decide what the drop surface means.
 */
using UnityEngine;

public class DragDropCabinetSlot : TDragDropItem
{
    GameObject orginObject;
    float deltaY;
    public AvatarCabinetSlot cabinetWidget;
    ClosetCabinetWidget targetWidget;
    protected override void OnClone(GameObject source)
    {
        transform.Find("Frame").gameObject.SetActive(false);
        transform.Find("Icon/BG").gameObject.SetActive(false);

        orginObject = source;
        cabinetWidget = source.GetComponent<AvatarCabinetSlot>();
        Vector2 pos = UICamera.currentTouch.pos;
        transform.localPosition = Vector3.zero;
        // Touch positions are in screen pixels, so converting them through the widget camera
        // places the copy under the finger.
        transform.position = ManagerBase<WidgetManager>.Instance.GetCamera().ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));

        targetWidget = ManagerBase<WidgetManager>.Instance.GetWidget<ClosetCabinetWidget>("Closet Cabinet Widget");
    }

    protected override void OnDragDropMove(Vector2 delta)
    {
        base.OnDragDropMove(delta);

        ManagerBase<UIManager>.Instance.ItemDragMove(transform);

        if (targetWidget != null)
        {
            if (UICamera.currentTouch != null && UICamera.currentTouch.current != null)
            {
                GameObject target = UICamera.currentTouch.current;
                AvatarClothSlot slot = target.GetComponent<AvatarClothSlot>();
                if (slot != null || target.name.Equals("BagFrame"))
                {
                    targetWidget.ShowPossibleClothBag(orginObject);
                }
                else
                {
                    targetWidget.HidePossibleClothBag();
                }   
            }
            else
            {
                targetWidget.HidePossibleClothBag();
            }            
        }

        deltaY += delta.y;
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);

        if (orginObject != null)
        {
            orginObject.SetActive(true);
        }

        ManagerBase<UIManager>.Instance.ItemDragRelease();
        if (cabinetWidget != null)
        {
            cabinetWidget.DragEnd(surface);
        }
    }
}
