using UnityEngine;

/// <summary>
/// Shows the name of its item in the message tooltip while its object is pressed.
/// </summary>
public class TItemTooltip : MonoBehaviour
{
	public TItemType itemType = TItemType.None;
	public int itemRef;

	public void SetItem(TItemType type, int refID)
	{
		itemType = type;
		itemRef = refID;
	}

	void OnPress(bool pressed)
	{
		if (itemType == TItemType.None)
			return;

		if (pressed)
			(ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Message") as TooltipMessage).UpdateViewByText(TItemView.GetName(itemType, itemRef), transform);
		else
			ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Message");
	}
}
