/*
 * Shows a collection tooltip with a title and a done or undone state next to a world target.
 * OnUpdateView moves the tooltip to the target, picks a placement that keeps the frame on screen,
 * and records the target's screen position. OnUpdateState hides the tooltip when the target is
 * gone or has moved more than 10 units on screen from that record.
 */
using UnityEngine;

public class TooltipCollection : PopupBaseTooltip
{
    private string title;
    private bool isCollected;
    private Transform target;
	private Vector3 targetPos;

	/// <summary>
	/// Tries a spot above, raised by height/2 + 50, then a spot to the left. It accepts the first
	/// whose rect lies inside a screen area centred on the origin, and falls back to the right
	/// without checking. Example: width 200 and height 100 at the origin give an upper candidate at
	/// (0, 100) spanning y 50 to 150. That fits when half the screen height is at least 150.
	/// </summary>
	private Vector3 GetOptimalLocalPosition(int width, int height)
	{
		var screenarea = new Rect(-ManagerBase<WidgetManager>.Instance.GetWidth() / 2, -ManagerBase<WidgetManager>.Instance.GetHeight() / 2, ManagerBase<WidgetManager>.Instance.GetWidth(), ManagerBase<WidgetManager>.Instance.GetHeight());
		var localPos = base.transform.localPosition + new Vector3(0, height / 2 + 50, 0);
		var rect = new Rect(localPos.x - (width / 2), localPos.y - height / 2, width, height);

        if (screenarea.xMin <= rect.xMin && rect.xMax <= screenarea.xMax && screenarea.yMin <= rect.yMin && rect.yMax <= screenarea.yMax)
			return localPos;

		localPos = base.transform.localPosition + new Vector3(-width / 2 - 50, 50, 0);
		rect = new Rect(localPos.x - (width / 2), localPos.y - height / 2, width, height);

		if (screenarea.xMin <= rect.xMin && rect.xMax <= screenarea.xMax && screenarea.yMin <= rect.yMin && rect.yMax <= screenarea.yMax)
			return localPos;

		localPos = base.transform.localPosition + new Vector3(width / 2 + 50, 50, 0);
		return localPos;
	}

	public void UpdateView(Transform target, string title, bool isCollected)
    {
        this.target = target;
        this.title = title;
        this.isCollected = isCollected;
        
		SetupViewTransform(transform.Find("Child"));
		Expand();
    }

    protected override void OnUpdateView()
    {
        if (target == null)
        {
            Hide();
            return;
        }
        
		var widget = viewTransform.Find("Frame").GetComponent<UIWidget>();
		// The world position is set first, so the local offsets below start from the target's
		// point in the parent's space.
		transform.position = target.position;
		transform.localPosition = GetOptimalLocalPosition(widget.width, widget.height);

        viewTransform.Find("Title").GetComponent<UILabel>().text = title;
        viewTransform.Find("State").GetComponent<UILabel>().text = isCollected ? StringUtil.GetUIString("collection_done") : StringUtil.GetUIString("collection_undone");

		targetPos = ManagerBase<WidgetManager>.Instance.GetCamera().WorldToScreenPoint(target.position);
    }

    protected override void OnUpdateState()
    {
		if (target != null)
		{
			// The z of WorldToScreenPoint is depth, so the distance also counts depth changes. The
			// target is cleared, so later updates simply keep hiding.
			if(Vector3.Distance(targetPos, ManagerBase<WidgetManager>.Instance.GetCamera().WorldToScreenPoint(target.position)) > 10)
			{
				Hide();
				target = null;
			}
		}
		else
		{
			Hide();
		}
    }
}
