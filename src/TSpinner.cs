using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A number between minValue and maxValue, stepped by its plus and minus buttons, shown in its
/// label; a change runs onChange.
/// </summary>
public class TSpinner : MonoBehaviour
{
	public int minValue = 0;
	public int maxValue = 99;
	public UILabel label;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	int current = 0;

	public int value { get { return current; } }

	public void SetValue(int newValue)
	{
		current = Mathf.Clamp(newValue, minValue, Mathf.Max(minValue, maxValue));
		if (label != null)
			label.text = current.ToString();
		EventDelegate.Execute(onChange);
	}

	public void OnClickPlus()
	{
		if (current < maxValue)
			SetValue(current + 1);
	}

	public void OnClickMinus()
	{
		if (current > minValue)
			SetValue(current - 1);
	}
}
