/*
 * Shows a short text near a target, with an optional second line that a callback can refresh every
 * second, and closes after a time limit or when the target moves on screen. The public UpdateView
 * overloads fill the text fields. The private UpdateView records the target's screen point and
 * show time, expands the view and starts the refresh coroutine. OnUpdateView places the frame and
 * arranges both labels, and OnUpdateState shrinks the view on timeout or movement.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Core;

public class TooltipMessage : PopupBaseTooltip
{
    private string text;
    private string subMessage;
    private Transform target;
    private Vector3 targetPos;
    private float showTime;
    private float autoCloseInSec;
    private Func<string> updateHandler;
    private Vector3? messageBasePos;
    
    public TooltipMessage()
        : base()
    {
    }

    /// <summary>
    /// Tries placements with a 50-unit gap: above the anchor, then below it if the top edge
    /// overflows, then left and right of it, raised by 50. When both vertical tries fail, dirCoef
    /// of -1 mirrors the side offsets, so the left try moves right and down instead. The last
    /// candidate is returned without a fit test. For height 80 the first candidate is 90 above the
    /// anchor, leaving its bottom edge 50 above it.
    /// </summary>
    Vector3 GetOptimalLocalPosition(int width, int height)
    {
        Rect frame = new Rect(-ManagerBase<WidgetManager>.Instance.GetWidth() / 2, -ManagerBase<WidgetManager>.Instance.GetHeight() / 2, ManagerBase<WidgetManager>.Instance.GetWidth(), ManagerBase<WidgetManager>.Instance.GetHeight());

        int dirCoef = 1;
        Vector3 localPos = this.transform.localPosition + new Vector3(0, height / 2 + 50, 0);
        Rect checkRect = new Rect(localPos.x - width / 2, localPos.y - height / 2, width, height);
        if (frame.xMin <= checkRect.xMin && checkRect.xMax <= frame.xMax && frame.yMin <= checkRect.yMin && checkRect.yMax <= frame.yMax)
        {
            return localPos;
        }
        else if (checkRect.yMax > frame.yMax)
        {
            localPos = this.transform.localPosition - new Vector3(0, height / 2 + 50, 0);
            checkRect = new Rect(localPos.x - width / 2, localPos.y - height / 2, width, height);
            if (frame.xMin <= checkRect.xMin && checkRect.xMax <= frame.xMax && frame.yMin <= checkRect.yMin && checkRect.yMax <= frame.yMax)
            {
                return localPos;
            }

            dirCoef = -1;
        }

        localPos = this.transform.localPosition + new Vector3(-width/2 -50, 50, 0) * dirCoef;
        checkRect = new Rect(localPos.x - width / 2, localPos.y - height / 2, width, height);
        if (frame.xMin <= checkRect.xMin && checkRect.xMax <= frame.xMax && frame.yMin <= checkRect.yMin && checkRect.yMax <= frame.yMax)
        {
            return localPos;
        }

        localPos = this.transform.localPosition + new Vector3(width/2 + 50, 50, 0) * dirCoef;
        checkRect = new Rect(localPos.x - width / 2, localPos.y - height / 2, width, height);
        return localPos;
    }
    
    /// <summary>
    /// Unlike the ID-based overloads, the text is shown as given, and the sub-message and refresh
    /// handler are cleared.
    /// </summary>
    public void UpdateViewByText(string text, Transform target, float autoCloseInSec = 2.0f)
    {
        this.text = text;
        this.target = target;
        this.subMessage = null;
        this.updateHandler = null;
        this.autoCloseInSec = autoCloseInSec;
        UpdateView();
    }

    public void UpdateView(string stringID, Transform target, float autoCloseInSec = 2.0f)
    {
        UpdateView(stringID, null, target, autoCloseInSec, null);
    }

    public void UpdateView(string stringID, string subMessage, Transform target, float autoCloseInSec, Func<string> updateHandler)
    {
        this.target = target;
        this.text = StringUtil.GetUIString(stringID);
        this.subMessage = subMessage;
        this.updateHandler = updateHandler;
        this.autoCloseInSec = autoCloseInSec;
        UpdateView();
    }

    private void UpdateView()
    {
        targetPos = ManagerBase<WidgetManager>.Instance.GetCamera().WorldToScreenPoint(target.position);
        showTime = Time.realtimeSinceStartup;
        SetupViewTransform(this.transform.Find("Child"));
        Expand();

        StartCoroutine(UpdateMessage());
    }

    protected override void OnUpdateView()
    {
        if (target == null)
        {
            this.Shrink();
            return;
        }

        UIWidget widget = this.transform.Find("Child/Frame").GetComponent<UIWidget>();
        this.transform.Find("Child/Message").GetComponent<UILabel>().text = this.text;
        // The label's first local position is cached once, so the 20-unit lift for a sub-message
        // is always applied to that base and never accumulates.
        if (messageBasePos == null)
        {
            messageBasePos = this.transform.Find("Child/Message").localPosition;
        }

        this.transform.position = target.position;
        this.transform.localPosition = GetOptimalLocalPosition(widget.width, widget.height);

        Transform subView = this.transform.Find("Child/SubMessage");
        if (string.IsNullOrEmpty(subMessage))
        {
            subView.gameObject.SetActive(false);
            this.transform.Find("Child/Message").localPosition = messageBasePos.Value;
        }
        else
        {
            subView.gameObject.SetActive(true);
            subView.GetComponent<UILabel>().text = subMessage;
            // With a sub-message the message sits 20 above its original position.
            this.transform.Find("Child/Message").localPosition = messageBasePos.Value + Vector3.up * 20;
            // The frame's bottom anchor follows the sub-message label, so the frame extends to
            // include it.
            this.transform.Find("Child/Frame").GetComponent<UISprite>().bottomAnchor.target = subView;
        }
    }

    protected override void OnUpdateState()
    {
        if (target != null)
        {
            // realtimeSinceStartup ignores time scale, so the limit counts real seconds; an
            // autoCloseInSec of zero or less turns it off and leaves only the 10-pixel movement
            // check.
            if ((autoCloseInSec > 0 && showTime + autoCloseInSec < Time.realtimeSinceStartup) ||
                (Vector3.Distance(targetPos,
                                  ManagerBase<WidgetManager>.Instance.GetCamera().WorldToScreenPoint(target.position)) > 10))
            {
                Shrink();
                target = null;
            }
        }
        else
        {
            Shrink();
        }
    }

    IEnumerator UpdateMessage()
    {
        // The loop ends at once when no handler is set; otherwise it calls the handler and
        // rewrites the label once per second.
        while (updateHandler != null)
        {
            this.subMessage = updateHandler();
            Transform subView = this.transform.Find("Child/SubMessage");
            subView.GetComponent<UILabel>().text = subMessage;
            yield return new WaitForSeconds(1);
        }
    }
}
