/*
 * Drags a factory recipe slot and starts production when the drag travels far enough vertically.
 * On clone the source is hidden and the copy's BG is hidden. The FactoryWidget found among the
 * source's parents gets tooltip position updates, while the one fetched by name handles drag
 * start, preview and release. Both the preview and production use one test: deltaY below minus a
 * quarter of the WidgetManager height.
 */
using UnityEngine;

public class DragDropFactorySlot : TDragDropItem
{
    GameObject orginObject;
    FactoryWidget parentWidget;
    float deltaY;
    protected override void OnClone(GameObject source)
    {
        parentWidget = NGUITools.FindInParents<FactoryWidget>(source.gameObject);

        orginObject = source;
        orginObject.SetActive(false);
        transform.FindChild("BG").gameObject.SetActive(false);

        Vector2 pos = UICamera.currentTouch.pos;
        transform.localPosition = Vector3.zero;
        transform.position = ManagerBase<WidgetManager>.Instance.GetCamera().ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
    }

    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();

        ManagerBase<UIManager>.Instance.ItemDragStart();
        FactoryRecipeSlot recipe = GetComponent<FactoryRecipeSlot>();
        recipe.SwitchToDragView();

        FactoryWidget factoryWidget = ManagerBase<WidgetManager>.Instance.GetWidget<FactoryWidget>("Factory Widget");
        factoryWidget.OnDragStartFactorySlot();

        deltaY = 0f;
    }

    protected override void OnDragDropMove(Vector2 delta)
    {
        base.OnDragDropMove(delta);
        if (parentWidget != null)
        {
            parentWidget.UpdateTooltipPos(this.transform);
        }

        ManagerBase<UIManager>.Instance.ItemDragMove(transform);

        deltaY += delta.y;
        FactoryWidget factoryWidget = ManagerBase<WidgetManager>.Instance.GetWidget<FactoryWidget>("Factory Widget");
        // Example: a GetHeight of 800 gives a limit of -200, so a net deltaY of -250 shows the
        // possible slot and -150 hides it.
        if (deltaY < -(ManagerBase<WidgetManager>.Instance.GetHeight()/4))
        {
            factoryWidget.ShowPossibleSlot(orginObject);
        }
        else
        {
            factoryWidget.HidePossibleSlot();
        }
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);
        // With no source object the release stops here, before the source is reactivated and
        // before UIManager or the factory widget hear of it.
        if (orginObject == null)
        {
            return;
        }

        orginObject.SetActive(true);
        ManagerBase<UIManager>.Instance.ItemDragRelease();

        FactoryWidget factoryWidget = ManagerBase<WidgetManager>.Instance.GetWidget<FactoryWidget>("Factory Widget");

        if (factoryWidget != null)
        {
            factoryWidget.OnDragReleaseFactorySlot();
        }

        if (deltaY < -(ManagerBase<WidgetManager>.Instance.GetHeight() / 4))
        {
            factoryWidget.HidePossibleSlot();
            factoryWidget.OnMakeStart(orginObject.GetComponent<FactoryRecipeSlot>());
        }
    }
}
