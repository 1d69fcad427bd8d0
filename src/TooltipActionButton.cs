/*
 * Shows a tooltip for a crop or stuff blueprint next to a world object. UpdateView stores the
 * target and ref ID and expands the popup. OnUpdateView fills in the name, the owned count and,
 * for crops, the growth time, then places the tooltip beside the target. OnUpdateState hides it
 * once the target is destroyed.
 */
using UnityEngine;

using BlueprintHelper = BlueprintExtensions;

public class TooltipActionButton : PopupBaseTooltip
{
	private Transform target;
	private	int refID;
	private const float fixedHeight = 15f;
	private bool cropOffsetApplied;

	public void UpdateView(Transform target, int refId)
	{
		this.target = target;
		this.refID = refId;

		SetupViewTransform(transform.Find("Child"));
		Expand();
	}

	protected override void OnUpdateView()
	{
		// The Crop table is tried first, and only a null row falls back to the Stuff table with
		// the same ID.
		var crop = BlueprintStorage.Instance.Tables.Crop[refID];
		if (crop != null)
		{
			viewTransform.Find("Name").GetComponent<UILabel>().text = crop.L10N().ExtName;
			var count = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage.FindItemByRefID(crop.ID);
			viewTransform.Find("Sub/Have").GetComponent<UILabel>().text = "x" + count.ToString();
			// CoolTime is read as minutes, so 90 gives 1 hour 30 minutes.
			var time = System.TimeSpan.FromMinutes(crop.CoolTime);
			viewTransform.Find("Sub/Time").GetComponent<UILabel>().text = StringUtil.GetFullTimeSpanString(time);
			viewTransform.Find("Sub/TimeText").gameObject.SetActive(true);
			viewTransform.Find("Sub/Time").gameObject.SetActive(true);

			// These offsets add to the current positions, so they are applied only once.
			if (!cropOffsetApplied)
			{
				viewTransform.Find("Sub/Time").localPosition += new Vector3(0f, fixedHeight, 0f);
				viewTransform.Find("Sub/TimeText").localPosition += new Vector3(0f, fixedHeight, 0f);

				viewTransform.Find("Sub/Have").localPosition -= new Vector3(0f, fixedHeight, 0f);
				viewTransform.Find("Sub/HaveText").localPosition -= new Vector3(0f, fixedHeight, 0f);
				cropOffsetApplied = true;
			}
		}
		else
		{
			// If neither table has the ID, the method returns before repositioning.
			var stuff = BlueprintStorage.Instance.Tables.Stuff[refID];
			if (stuff == null)
				return;

			viewTransform.Find("Name").GetComponent<UILabel>().text = stuff.L10N().ExtName;
			var count = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(stuff.ID);
			viewTransform.Find("Sub/Have").GetComponent<UILabel>().text = "x" + count.ToString();

			// Stuff rows hide the time row but do not undo crop offsets applied earlier, so the
			// Have rows stay shifted down.
			viewTransform.Find("Sub/TimeText").gameObject.SetActive(false);
			viewTransform.Find("Sub/Time").gameObject.SetActive(false);
		}

		// The tooltip sits 0.8 world units to the right of the target.
		Vector3 pos = target.position;
		pos.x += 0.8f;
		transform.position = pos;
	}

	protected override void OnUpdateState()
	{
		// A destroyed Unity object compares equal to null, so the tooltip hides once the target is
		// gone.
		if (target == null)
		{
			Hide();
		}
	}
}
