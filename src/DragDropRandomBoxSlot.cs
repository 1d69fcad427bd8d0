/*
 * Drags a random box slot and sets it as the new random box when the drag travels far enough in
 * the positive y direction. OnClone hides the copy's BG and puts it under the touch. Start
 * switches to the drag view, notifies the random box widget, clears its preview and zeroes deltaY.
 * Unlike the other slot drags here, the test is deltaY above one sixth of the WidgetManager
 * height.
 */
using UnityEngine;

public class DragDropRandomBoxSlot : TDragDropItem
{
    GameObject orginObject;
    float deltaY;

    protected override void OnClone(GameObject source)
    {
        orginObject = source;
        transform.FindChild("BG").gameObject.SetActive(false);

        Vector2 pos = UICamera.currentTouch.pos;
        transform.localPosition = Vector3.zero;
        transform.position = ManagerBase<WidgetManager>.Instance.GetCamera().ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));

    }

    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();

        ManagerBase<UIManager>.Instance.ItemDragStart();
        GetComponent<RandomBoxSlot>().SwitchToDragView();

        RandomBoxWidget randomBoxWidget = ManagerBase<WidgetManager>.Instance.GetWidget<RandomBoxWidget>("RandomBox Widget");

        if (randomBoxWidget != null)
        {
            randomBoxWidget.OnDragStartSlot();
            randomBoxWidget.HidePossibleSlot();
        }

        deltaY = 0f;
    }

    protected override void OnDragDropMove(Vector2 delta)
    {
        base.OnDragDropMove(delta);

        ManagerBase<UIManager>.Instance.ItemDragMove(transform);

        deltaY += delta.y;

        RandomBoxWidget randomBoxWidget = ManagerBase<WidgetManager>.Instance.GetWidget<RandomBoxWidget>("RandomBox Widget");

        if (randomBoxWidget != null)
        {
            // Example: a GetHeight of 720 gives a limit of 120, so a net deltaY of 150 previews
            // the slot, while 100 or any negative total hides it.
            if (deltaY > ManagerBase<WidgetManager>.Instance.GetHeight() / 6)
            {
                randomBoxWidget.ShowPossibleSlot(orginObject);
            }
            else
            {
                randomBoxWidget.HidePossibleSlot();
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

        RandomBoxWidget randomBoxWidget = ManagerBase<WidgetManager>.Instance.GetWidget<RandomBoxWidget>("RandomBox Widget");

        if (randomBoxWidget != null)
        {
            randomBoxWidget.OnDragReleaseSlot();

            // The release repeats the move test, and SetNewRandomBox receives the source object,
            // not the dragged copy.
            if (deltaY > ManagerBase<WidgetManager>.Instance.GetHeight() / 6)
            {
                randomBoxWidget.HidePossibleSlot();
                randomBoxWidget.SetNewRandomBox(orginObject);
            }
        }
    }
}
