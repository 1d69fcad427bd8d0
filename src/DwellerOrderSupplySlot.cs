/*
 * One specialty-item slot in the supply popup. UpdateView shows the item icon and how many remain
 * after subtracting copies already placed in the order, colouring the count red at zero or below.
 * It enables the DragDropDwellerOrderSlot only outside reward mode. Pressing starts a half-second
 * wait that shows the storage-item tooltip unless a release cancels it first. In order mode a drag
 * begins only after the touch moves more than 50 units downward; the drag-drop component is then
 * enabled and the list springs back to where the press started.
 */
using System.Collections;

using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

public class DwellerOrderSupplySlot : MonoBehaviour
{
    public UITexture iconTexture;
    private int haveCount = 0;
    public Stuff itemRef;
    private Vector3 startOffset;
    private UIScrollView scrollView;
    private bool isRewardMode;
    private bool waitForTooltip;

    public void UpdateView(Stuff itemRef, UIScrollView scrollView, int orderedCount, bool isRewardMode)
    {
        this.itemRef = itemRef;
        this.scrollView = scrollView;
        this.isRewardMode = isRewardMode;
        iconTexture.mainTexture = ResourceHelper.GetItemIconTextureByName(itemRef.Name);

        // Remaining count is stock minus copies already in this order. For example, 5 stored and 2
        // placed gives 3. At zero or below, OnDrag refuses to start and a click shows the guide
        // tooltip.
        haveCount = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(itemRef.ID, null) - orderedCount;
        transform.Find("Child/Storage").GetComponent<UILabel>().text = haveCount.ToString();
        transform.Find("Child/Storage").GetComponent<UILabel>().color = haveCount > 0 ? new Color32(255, 255, 255, 255) : new Color32(255, 0, 0, 255);

        this.transform.GetComponent<UIDragScrollView>().scrollView = scrollView;
        this.transform.GetComponent<DragDropDwellerOrderSlot>().enabled = !isRewardMode;
    }

    public void OnPressSlot()
    {
        StartCoroutine(WaitForTooltipOpen());
        if (isRewardMode)
            return;

        this.transform.GetComponent<DragDropDwellerOrderSlot>().enabled = false;
        // Remembers the scroll position at press time as the spring-back target used in OnDrag; x
        // is the negated clip-region centre.
        startOffset = new Vector3(-scrollView.panel.finalClipRegion.x, scrollView.transform.localPosition.y);
    }

    private IEnumerator WaitForTooltipOpen()
    {
        waitForTooltip = true;
        // realtimeSinceStartup ignores Time.timeScale, so the 0.5 second hold also works while the
        // game is slowed or paused.
        float current = Time.realtimeSinceStartup;
        while(current + 0.5f > Time.realtimeSinceStartup)
        {
            // OnReleaseSlot clears waitForTooltip, which ends the wait before the tooltip is
            // shown.
            if(!waitForTooltip)
                yield break;
            yield return null;
        }

        (ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem)
            .UpdateView(itemRef.ID, transform, StorageType.Stuff, false);
        waitForTooltip = false;
    }

    public void OnClickSlot()
    {
        var widget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerOrderSupplyWidget>("Dweller Order Supply Widget");
        // Clicking a slot with nothing left points to the guide tooltip. Otherwise a click does
        // nothing here.
        if (haveCount < 1)
        {
            widget.ShowGuideTooltip(this.transform);
            return;
        }
    }

    public void OnReleaseSlot()
    {
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");
        waitForTooltip = false;

        if (isRewardMode)
            return;

        // Disabled again on release, so each new press must pass the drag threshold in OnDrag
        // before dragging.
        this.transform.GetComponent<DragDropDwellerOrderSlot>().enabled = false;
    }

    public void SwitchToDragView()
    {
        if (isRewardMode)
            return;

        this.transform.FindChild("Child/BG").gameObject.SetActive(false);
        this.transform.FindChild("Child/Storage").gameObject.SetActive(false);
    }

    public void OnDrag()
    {
        if (isRewardMode)
            return;

        if (haveCount < 1)
            return;

        if (!GetComponent<DragDropDwellerOrderSlot>().enabled)
        {
            // Only one slot may drag at a time, coordinated through the popup's isSlotDragging
            // flag.
            if (GetComponentInParent<DwellerOrderSupplyWidget>().isSlotDragging)
                return;

            // totalDelta.y below -50 means the touch has moved more than 50 units down since the
            // press. Smaller or upward movement stays with the scroll view.
            if (UICamera.currentTouch.totalDelta.y < -50f)
            {
                UIScrollView tempScroll = GetComponent<UIDragScrollView>().scrollView;
                // This handler springs the list back to startOffset when the scroll drag ends,
                // then sets onDragFinished to null so it runs only once.
                tempScroll.onDragFinished += () =>
                {
                    SpringPanel.Begin(tempScroll.panel.cachedGameObject, startOffset, 8f);
                    tempScroll.onDragFinished = null;
                };
                GetComponent<DragDropDwellerOrderSlot>().enabled = true;
                GetComponent<DragDropDwellerOrderSlot>().StartDragging();
            }
        }
    }
}
