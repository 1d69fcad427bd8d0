/*
 * Places a tooltip beside a target transform, then hides it after a short delay or as soon as the
 * target moves on screen. UpdateView stores the target and expands the view. OnUpdateView
 * positions the tooltip, records the target's screen point and restarts the hide coroutine, and
 * OnUpdateState compares that recorded point with the current one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix.Blueprint;

public class TooltipDweller : PopupBaseTooltip
{
    private GameObject fieldObj;
    private long selectObjID;

    private Transform target ;
    private Vector3 targetPos;
    private float deltaTimer;
    private Coroutine hideTimer;
    private const float calcTimer = 0.3f;
    
    public TooltipDweller()
        : base()
    {
    }

    /// <summary>
    /// Returns the first of three local-space placements whose rectangle fits inside a screen-sized
    /// frame centred on the origin: above the anchor, then left of it, then right of it, the last
    /// one taken without a fit test. For width 200 and height 100 at (0, 0), the first candidate is
    /// (0, 50), spanning y 0 to 100, so its bottom edge sits on the anchor.
    /// </summary>
    private Vector3 GetOptimalLocalPosition(int width, int height)
    {
        Rect frame = new Rect(-ManagerBase<WidgetManager>.Instance.GetWidth() / 2, -ManagerBase<WidgetManager>.Instance.GetHeight() / 2, ManagerBase<WidgetManager>.Instance.GetWidth(), ManagerBase<WidgetManager>.Instance.GetHeight());

        Vector3 localPos = this.transform.localPosition + new Vector3(0, height / 2, 0);
        Rect checkRect = new Rect(localPos.x - width / 2, localPos.y - height / 2, width, height);
        if (frame.xMin <= checkRect.xMin && checkRect.xMax <= frame.xMax && frame.yMin <= checkRect.yMin && checkRect.yMax <= frame.yMax)
        {
            return localPos;
        }

        localPos = this.transform.localPosition + new Vector3(-width / 2, 0, 0);
        checkRect = new Rect(localPos.x - width / 2, localPos.y - height / 2, width, height);
        if (frame.xMin <= checkRect.xMin && checkRect.xMax <= frame.xMax && frame.yMin <= checkRect.yMin && checkRect.yMax <= frame.yMax)
        {
            return localPos;
        }

        localPos = this.transform.localPosition + new Vector3(width / 2, 0, 0);
        checkRect = new Rect(localPos.x - width / 2, localPos.y - height / 2, width, height);
        return localPos;
    }

    public void UpdateView(Transform target)
    {
        this.target = target;
        SetupViewTransform(this.transform.Find("Child"));
        Expand();
    }
    protected override void OnUpdateView()
    {
        UIWidget widget = viewTransform.Find("Frame").GetComponent<UIWidget>();

        // Setting the world position first turns the target's position into local coordinates,
        // which GetOptimalLocalPosition then reads and offsets.
        base.transform.position = target.position;
        base.transform.localPosition = GetOptimalLocalPosition(widget.width, widget.height);

        targetPos = ManagerBase<WidgetManager>.Instance.GetCamera().WorldToScreenPoint(target.position);

        // A timer still running from an earlier update is stopped, so only one counts.
        if (hideTimer != null)
        {
            StopCoroutine(hideTimer);
        }
        hideTimer = StartCoroutine(SetHideTimer());
    }

    /// <summary>
    /// Adds 0.3 before each check and waits 0.3 s after each miss, so the seventh step reaches 2.1
    /// and hides the tooltip after six waits, about 1.8 seconds.
    /// </summary>
    IEnumerator SetHideTimer()
    {
        deltaTimer = 0;
        while (true)
        {
            deltaTimer += calcTimer;
            // deltaTimer is reset when the timer starts, so a second UpdateView on the same
            // instance waits the full delay again.
            if (deltaTimer >= 2)
            {
                this.Hide();
                yield break;
            }
            yield return new WaitForSeconds(calcTimer);
        }
    }

    protected override void OnUpdateState()
    {
        if (target != null)
        {
            var cachedPos = targetPos;
            // Drift of more than 10 screen pixels from targetPos hides the tooltip, and clearing
            // target sends later updates to the else branch.
            if (Vector3.Distance(
                    cachedPos,
                    ManagerBase<WidgetManager>.Instance.GetCamera().WorldToScreenPoint(target.position)
                ) > 10)

            {
                this.Hide();
                target = null;
            }
            return;
        }
        else
        {
            this.Hide();
        }
    }

    public void OnClickShortCut()
    {
        ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Gacha Widget", GUIViewOption.Default, null));
    }
    public void OnClickThemeShop()
    {
        ManagerBase<UIManager>.Instance.ChangeToGUIView("Prop Store Widget", GUIViewOption.Default, null);
    }
}
