using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the widgets that belong to one world object (locators, marks), one per widget ID: the
/// first Show spawns the widget, later ones show it again, and the widgets go with the object.
/// </summary>
public class WidgetHolder : MonoBehaviour
{
	protected Dictionary<string, WidgetBase> widgets = new Dictionary<string, WidgetBase>();

	public WidgetBase Show(string widgetID)
	{
		WidgetBase widget;
		if (!widgets.TryGetValue(widgetID, out widget) || widget == null)
		{
			GameObject widgetObj = ManagerBase<WidgetManager>.Instance.SpawnWidget(widgetID);
			if (widgetObj == null)
				return null;
			widget = widgetObj.GetComponent<WidgetBase>();
			if (widget == null)
				return null;
			widget.widgetID = widgetID;
			widgets[widgetID] = widget;
			OnSpawned(widget);
		}
		widget.Show();
		return widget;
	}

	public void Hide(string widgetID)
	{
		WidgetBase widget;
		if (widgets.TryGetValue(widgetID, out widget) && widget != null)
			widget.Hide();
	}

	protected virtual void OnSpawned(WidgetBase widget)
	{
	}

	protected virtual void OnDestroy()
	{
		foreach (WidgetBase widget in widgets.Values)
			if (widget != null)
				Destroy(widget.gameObject);
		widgets.Clear();
	}
}
