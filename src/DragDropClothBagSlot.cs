/*
 * Handles a dragged cloth bag slot the same way as the cabinet drag, in the other direction. The
 * floating copy hides its frame and icon background, starts under the touch, and keeps the
 * source's AvatarClothSlot and the closet cabinet widget. OnDragDropStart tells UIManager a drag
 * began and zeroes deltaY. While moving, the cabinet highlight is shown only when the touch is
 * over an AvatarCabinetSlot or an object named FG. On release the source is reactivated and the
 * source slot's DragEnd receives the surface.
 */
using UnityEngine;

public class DragDropClothBagSlot : TDragDropItem
{
    GameObject orginObject;
    float deltaY;
    public AvatarClothSlot clothWidget;
    ClosetCabinetWidget targetWidget;
    protected override void OnClone(GameObject source)
    {
        transform.Find("Frame").gameObject.SetActive(false);
        transform.Find("Icon/BG").gameObject.SetActive(false);

        orginObject = source;
        clothWidget = source.GetComponent<AvatarClothSlot>();
        Vector2 pos = UICamera.currentTouch.pos;
        transform.localPosition = Vector3.zero;
        transform.position = ManagerBase<WidgetManager>.Instance.GetCamera().ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));

        targetWidget = ManagerBase<WidgetManager>.Instance.GetWidget<ClosetCabinetWidget>("Closet Cabinet Widget");
    }

    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();

        ManagerBase<UIManager>.Instance.ItemDragStart();

        deltaY = 0f;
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
                AvatarCabinetSlot slot = target.GetComponent<AvatarCabinetSlot>();
                // Any other object under the touch, or no current touch at all, hides the
                // highlight, so it follows the pointer on every move.
                if (slot != null || target.name.Equals("FG"))
                {
                    targetWidget.ShowPossibleCabinet(orginObject);
                }
                else
                {
                    targetWidget.HidePossibleCabinet();
                }
            }
            else
            {
                targetWidget.HidePossibleCabinet();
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
        if (clothWidget != null)
        {
            // The drop's meaning is decided by the source slot, which gets the surface under the
            // pointer at release.
            clothWidget.DragEnd(surface);
        }
    }
}
