/*
 * Makes the dragged copy of a storage item choose button carry the same action and target as its
 * source, then hands the whole drag to that action's draggable. The draggable gets DragStart on
 * start, DragMove with the copy's transform on each move, and DragRelease with the surface on
 * release. Starting also closes the action menu while the fishing rod widget is active and hides
 * the action button tooltip.
 */
using UnityEngine;

public class DragDropStorageItemChooseItem : TDragDropItem
{
    ITargetAction action;
    protected override void OnClone(GameObject source)
    {
        StorageItemChooseButton data = source.GetComponent<StorageItemChooseButton>();
        StorageItemChooseButton caller = GetComponent<StorageItemChooseButton>();
        caller.action = data.action;
        caller.target = data.target;

        Vector2 pos = UICamera.currentTouch.pos;
        transform.localPosition = Vector3.zero;
        transform.position = ManagerBase<WidgetManager>.Instance.GetCamera().ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
    }

    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();

        StorageItemChooseButton stcButton = GetComponent<StorageItemChooseButton>();

        // Move and release use this cached action, so both depend on OnDragDropStart having run
        // first.
        action = stcButton.action;

        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Fishing Rod Widget"))
        {
            ManagerBase<UIManager>.Instance.ActionCtrl.HideActionMenu();
        }

        stcButton.SwitchToDragView();
        action.GetDraggable().DragStart();
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Action Button");
    }

    protected override void OnDragDropMove(Vector2 delta)
    {
        base.OnDragDropMove(delta);
        action.GetDraggable().DragMove(transform);
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);
        action.GetDraggable().DragRelease(surface);
    }
}
