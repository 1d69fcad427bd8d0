/*
 * Renders one dweller slot in a horizontally scrolling action list and turns a downward pull on
 * that slot into a drag-and-drop. UpdateView fills the slot from an owned dweller record, or from
 * the static dweller entry alone when the dweller is not owned, and points the slot's drag
 * forwarding at the given scroll view. PressSlot has to run before OnDrag, because it records the
 * scroll position that the panel springs back to once the drag ends. Face clicks open the detail
 * popup for unowned dwellers, or a tooltip on the parent DwellerWidget for owned ones.
 */
using Blueprint=QuavaRix.Blueprint;
using UnityEngine;

public class DwellerActionWaitSlot : MonoBehaviour {
    private const string BG_Off = "ActionIcon_NBg2Off";
    private const string BG_B = "ActionIcon_NBg2OnB";
    private const string BG_A = "ActionIcon_NBg2OnA";
    private const string BG_S = "ActionIcon_NBg2OnS";
    public DwellerData dwellerData;
    private Blueprint.Dweller dwellerRef;
    private UIScrollView scrollView;
    private Vector3 startOffset;

    /// <summary>
    /// A null dwellerData means the dweller is not owned, so the slot is drawn from dwellerRef with
    /// the off material, the off background and the B-grade face. dwellerRef is read in both
    /// branches, so it must be set.
    /// </summary>
    public void UpdateView(UIScrollView scrollView, DwellerData dwellerData, Blueprint.Dweller dwellerRef) {
        this.scrollView = scrollView;
        this.dwellerData = dwellerData;
        this.dwellerRef = dwellerRef;
        if (dwellerData != null) {
            // The icon name joins the NPC name, an underscore and the owned record's grade.
            transform.Find("Face").GetComponent<UITexture>().mainTexture = ResourceHelper.GetNpcIconTexture(
                BlueprintStorage.Instance.Tables.Npc[dwellerRef.ID].Name + "_" + dwellerData.DwellerRef.Grade.ToString()
            );
            // A running action shows the Action marker instead of the Arrow; any other state shows
            // the Arrow.
            if (dwellerData.ActionState == QuavaRix.DwellerActionState.Running) {
                transform.Find("Arrow").gameObject.SetActive(false);
                transform.Find("Action").gameObject.SetActive(true);
            } else {
                transform.Find("Arrow").gameObject.SetActive(true);
                transform.Find("Action").gameObject.SetActive(false);
            }
            // Only S, A and B pick a background; any other grade keeps the sprite left from the
            // previous call.
            if (dwellerData.DwellerRef.Grade == Blueprint.DwellerGradeType.S) {
                transform.Find("BG").GetComponent<UISprite>().spriteName = BG_S;
            } else if (dwellerData.DwellerRef.Grade == Blueprint.DwellerGradeType.A) {
                transform.Find("BG").GetComponent<UISprite>().spriteName = BG_A;
            } else if (dwellerData.DwellerRef.Grade == Blueprint.DwellerGradeType.B) {
                transform.Find("BG").GetComponent<UISprite>().spriteName = BG_B;
            }
            transform.Find("Face").GetComponent<UITexture>().material = Resources.Load<Material>("Materials/DwellerFaceOn");
        } else {
            transform.Find("Face").GetComponent<UITexture>().mainTexture = ResourceHelper.GetNpcIconTexture(
                BlueprintStorage.Instance.Tables.Npc[dwellerRef.ID].Name + "_B"
            );
            transform.Find("Face").GetComponent<UITexture>().material = Resources.Load<Material>("Materials/DwellerFaceOff");
            transform.Find("Arrow").gameObject.SetActive(false);
            transform.Find("Action").gameObject.SetActive(false);
            transform.Find("BG").GetComponent<UISprite>().spriteName = BG_Off;
        }
        // This is set on every call so that drags starting on this slot scroll the list it
        // currently belongs to.
        transform.GetComponent<UIDragScrollView>().scrollView = scrollView;
    }

    public void OnClickDwellerFace() {
        // Unowned dwellers open the detail popup so they can be invited; the popup receives a null
        // owned record and the static entry.
        if (dwellerData == null) {
            DwellerDetailWidget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Dweller Detail Widget") as DwellerDetailWidget;
            widget.myDwellerData = dwellerData;
            widget.dwellerRef = dwellerRef;
        } else if (ManagerBase<CutsceneManager>.Instance.IsPlaying) {
            return;
        } else {
            DwellerWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerWidget>("Dweller Widget");
            if (widget != null) {
                // The tooltip is anchored at this slot's transform.
                widget.TooltipActive(true, dwellerData, transform);
            }
        }
    }

    /// <summary>
    /// Passing true hides the Face, and false shows it; any open tooltip is closed either way.
    /// </summary>
    public void SwitchToDragHideFace(bool hide) {
        transform.Find("Face").gameObject.SetActive(!hide);
        DwellerWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerWidget>("Dweller Widget");
        if (widget != null) {
            widget.TooltipActive(false, null, null);
        }
    }

    /// <summary>
    /// Strips the slot down to the parts that travel with a drag and closes the tooltip.
    /// </summary>
    public void SwitchToDragView() {
        transform.Find("Arrow").gameObject.SetActive(false);
        transform.Find("BG").gameObject.SetActive(false);
        transform.Find("Reward").gameObject.SetActive(false);
        DwellerWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerWidget>("Dweller Widget");
        if (widget != null) {
            widget.TooltipActive(false, null, null);
        }
    }

    /// <summary>
    /// Disables drag-and-drop so the gesture scrolls the list until OnDrag decides otherwise. It
    /// also stores the spring target: x is the negated panel clip-region x and y is the scroll
    /// view's current local y.
    /// </summary>
    public void PressSlot() {
        transform.GetComponent<DragDropDwellerActionSlot>().enabled = false;
        startOffset = new Vector3(
            -scrollView.panel.finalClipRegion.x,
            scrollView.transform.localPosition.y,
            0
        );
    }

    public void ReleaseSlot() {
        transform.GetComponent<DragDropDwellerActionSlot>().enabled = false;
    }

    /// <summary>
    /// Only owned, idle dwellers can be pulled out. A drag already handed to
    /// DragDropDwellerActionSlot, or another slot dragging in the parent widget, is left alone.
    /// </summary>
    public void OnDrag() {
        if (dwellerData == null) {
            return;
        }

        if (dwellerData.ActionState == QuavaRix.DwellerActionState.Running) {
            return;
        }

        if (!GetComponent<DragDropDwellerActionSlot>().enabled) {
            if (GetComponentInParent<DwellerWidget>().isSlotDragging) {
                return;
            }
            // NGUI screen y grows upward, so a total delta below -50 means the touch has moved
            // more than 50 pixels down. For example, -60 starts a slot drag while -30 keeps
            // scrolling.
            if (UICamera.currentTouch.totalDelta.y < -50) {
                // When the scroll gesture ends, the panel springs back to startOffset at strength
                // 8. The handler then clears onDragFinished so it runs only once; assigning null
                // also drops any other handlers on it.
                scrollView.onDragFinished += () => {
                    SpringPanel.Begin(scrollView.panel.cachedGameObject, startOffset, 8f);
                    scrollView.onDragFinished = null;
                };
                GetComponent<DragDropDwellerActionSlot>().enabled = true;
                GetComponent<DragDropDwellerActionSlot>().StartDragging();
            }
        }
    }
}
